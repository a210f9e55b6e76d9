// Stand-in for the host program: it checks the plugin's licence, hands it its services, opens the
// payment screen for an order from the command line and stops the plugin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.MENA.BrivozoPlugin;

namespace FrontHost
{
    /// <summary>
    /// Stand-in for the licence server: no module is licensed.
    /// </summary>
    internal static class LicenseServer
    {
        public static bool IsLicensed(int moduleId) => false;
    }

    internal static class Program
    {
        private static int Main(string[] args)
        {
            var moduleId = typeof(BrivozoPlugin).GetCustomAttribute<PluginLicenseModuleIdAttribute>().ModuleId;
            if (!LicenseServer.IsLicensed(moduleId))
            {
                Console.Error.WriteLine("Licence module " + moduleId + " is not licensed; the plugin is not started.");
                return 1;
            }

            return Run(args);
        }

        /// <summary>
        /// Arguments: the order types (comma-separated, one payment screen visit each; empty for no type)
        /// and the numbers of the dishes on the order.
        /// </summary>
        internal static int Run(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: FrontHost.exe \"ORDER TYPE[,ORDER TYPE...]\" [DISH NUMBER...]");
                return 2;
            }

            var products = LoadProducts(Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "products.txt"));
            var guest = new Guest { Name = "Guest 1" };
            var order = new Order { Number = 1 };
            order.Guests.Add(guest);
            foreach (var number in args.Skip(1))
                order.Items.Add(new OrderProductItem(products.Single(p => p.Number == number), decimal.One, guest));

            var operations = new OperationService(products);
            var notifications = new Notifications();
            PluginContext.Log = new TextLog(Console.Out);
            PluginContext.Operations = operations;
            PluginContext.Notifications = notifications;

            BrivozoPlugin plugin;
            try
            {
                plugin = new BrivozoPlugin();
            }
            catch (Exception error)
            {
                Console.Error.WriteLine("The plugin failed to start: " + error.Message);
                return 1;
            }

            foreach (var orderType in args[0].Split(','))
            {
                order.OrderType = orderType.Length == 0 ? null : new OrderType { Name = orderType };
                notifications.OpenPaymentScreen(order, operations);
                Print(order);
            }

            plugin.Dispose();
            return 0;
        }

        private static List<Product> LoadProducts(string path)
        {
            var groups = new Dictionary<string, GroupModifier>();
            var products = new List<Product>();
            foreach (var line in File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var fields = line.Split(new[] { ' ' }, line.StartsWith("modifier") ? 5 : 4);
                if (fields[0] == "modifier")
                {
                    if (!groups.TryGetValue(fields[1], out var group))
                        groups[fields[1]] = group = new GroupModifier { ProductGroup = new ProductGroup { Number = fields[1] } };
                    var modifier = new Product { Number = fields[2], Name = fields[4] };
                    group.Items.Add(new ChildModifier { Product = modifier, MaximumAmount = int.Parse(fields[3]) });
                    products.Add(modifier);
                }
                else
                {
                    var product = new Product { Number = fields[1], Name = fields[3] };
                    if (fields[2] != "-")
                        product.GroupModifiers.AddRange(fields[2].Split(',').Select(number => groups[number]));
                    products.Add(product);
                }
            }

            return products;
        }

        private static void Print(Order order)
        {
            Console.WriteLine("Order #" + order.Number + " (" + (order.OrderType?.Name ?? "no type") + "):");
            foreach (OrderProductItem item in order.Items.Where(i => !i.Deleted))
            {
                Console.WriteLine("  " + item.Amount + " x " + item.Product.Name + " [" + item.Status + "]");
                foreach (OrderModifierItem modifier in item.AssignedModifiers.Where(m => !m.Deleted))
                    Console.WriteLine("      + " + modifier.Amount + " x " + modifier.Product.Name);
            }
        }
    }
}
