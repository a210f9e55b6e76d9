/*
 * Tests drive BrivozoPlugin through the stub host services and check how it changes an order when
 * the payment screen opens. Each test builds a catalogue with the two service products, a burger
 * offering modifier group 11077 (bag up to 1, cutlery up to 2) and a soup offering none, plus an
 * order with one guest. It then calls Start, optionally adds items, calls Pay with an order type,
 * and inspects the live items and modifiers. Start must come before Pay, because Start sets
 * PluginContext.Operations and creates the plugin.
 */
using System;
using System.IO;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.MENA.BrivozoPlugin;
using Xunit;

namespace Brivozo.Tests
{
    /// <summary>
    /// Each test hands the plugin its services as the host does, past the host's licence check, and
    /// opens the payment screen for an order with one guest.
    /// </summary>
    public sealed class BrivozoPluginTests : IDisposable
    {
        /// <summary>
        /// These are the strings Modifiers builds for the burger after a take-away visit: each
        /// child of group 11077 at its MaximumAmount, so bag 9001 at 1 and cutlery 9002 at 2.
        /// </summary>
        private static readonly string[] TakeAwayModifiers = { "9001 x 1", "9002 x 2" };

        /// <summary>
        /// The startup test expects the log to name SKU 1200000360 when Dine In is missing, so the
        /// plugin looks up these service products by Number.
        /// </summary>
        private readonly Product takeAway = new Product { Number = "1200000361", Name = "Take Away" };
        private readonly Product dineIn = new Product { Number = "1200000360", Name = "Dine In" };
        private readonly Product bag = new Product { Number = "9001", Name = "Paper bag" };
        private readonly Product cutlery = new Product { Number = "9002", Name = "Cutlery set" };
        private readonly Product burger = new Product { Number = "101", Name = "Burger" };
        private readonly Product soup = new Product { Number = "103", Name = "Soup" };
        private readonly GroupModifier takeAwayGroup = new GroupModifier { ProductGroup = new ProductGroup { Number = "11077" } };
        private readonly Guest guest = new Guest { Name = "Guest 1" };
        private readonly Order order = new Order { Number = 42 };
        /// <summary>
        /// TextLog writes the plugin's log here, so tests can search it with log.ToString().
        /// </summary>
        private readonly StringWriter log = new StringWriter();
        private readonly Notifications notifications = new Notifications();
        /// <summary>
        /// This stays null when the constructor throws in Start, which is why Dispose uses ?.
        /// </summary>
        private BrivozoPlugin plugin;

        /// <summary>
        /// xUnit creates a new instance for each test, so the order and catalogue are fresh each
        /// time. PluginContext is static, so every test reassigns it.
        /// </summary>
        public BrivozoPluginTests()
        {
            takeAwayGroup.Items.Add(new ChildModifier { Product = bag, MaximumAmount = 1 });
            takeAwayGroup.Items.Add(new ChildModifier { Product = cutlery, MaximumAmount = 2 });
            burger.GroupModifiers.Add(takeAwayGroup);
            order.Guests.Add(guest);
            PluginContext.Log = new TextLog(log);
            PluginContext.Notifications = notifications;
        }

        public void Dispose() => plugin?.Dispose();

        /// <summary>
        /// With no arguments the full catalogue is used. Passing products limits what the operation
        /// service offers; the startup test does this to leave Dine In out.
        /// </summary>
        private void Start(params Product[] activeProducts)
        {
            PluginContext.Operations = new OperationService(activeProducts.Length > 0 ? activeProducts : new[] { takeAway, dineIn, bag, cutlery, burger, soup });
            plugin = new BrivozoPlugin();
        }

        /// <summary>
        /// A null name gives an order with no type. The assertions read the order straight after
        /// this call.
        /// </summary>
        private void Pay(string orderType)
        {
            order.OrderType = orderType == null ? null : new OrderType { Name = orderType };
            notifications.OpenPaymentScreen(order, PluginContext.Operations);
        }

        /// <summary>
        /// New items have amount 1, belong to the shared guest and default to Added. Printed marks
        /// items the plugin is expected to leave alone.
        /// </summary>
        private OrderProductItem Add(Product product, OrderItemStatus status = OrderItemStatus.Added)
        {
            var item = new OrderProductItem(product, decimal.One, guest) { Status = status };
            order.Items.Add(item);
            return item;
        }

        /// <summary>
        /// The bag modifier is put on the item directly, not through an edit session, to stand for
        /// one left by an earlier visit.
        /// </summary>
        private void AddTakeAwayModifier(OrderProductItem item) =>
            item.AssignedModifiers.Add(new OrderModifierItem { Amount = 1, Product = bag, ProductGroup = takeAwayGroup.ProductGroup });

        /// <summary>
        /// The cast holds because the tests and EditSession only ever add OrderProductItem. Deleted
        /// items stay in the list, so they are filtered out.
        /// </summary>
        private OrderProductItem[] Live(Product product) =>
            order.Items.Cast<OrderProductItem>().Where(i => !i.Deleted && i.Product == product).ToArray();

        /// <summary>
        /// Entries keep the order of AssignedModifiers, so comparing against TakeAwayModifiers also
        /// checks their order.
        /// </summary>
        private static string[] Modifiers(OrderProductItem item) =>
            item.AssignedModifiers.Cast<OrderModifierItem>().Where(m => !m.Deleted).Select(m => m.Product.Number + " x " + m.Amount).ToArray();

        [Fact]
        public void TakeAwayOrderGetsTakeAwayProductAndModifiers()
        {
            Start();
            var dish = Add(burger);
            var dineInItem = Add(dineIn);

            Pay("Take Away");

            Assert.Same(guest, Assert.Single(Live(takeAway)).Guest);
            // Deletion only sets the flag, so the same instance can still be inspected.
            Assert.True(dineInItem.Deleted);
            Assert.Equal(TakeAwayModifiers, Modifiers(dish));
        }

        [Fact]
        public void DineInOrderGetsDineInProductAndLosesTakeAwayModifiers()
        {
            Start();
            var dish = Add(burger);
            // The modifier and the take-away item together stand for an earlier take-away visit
            // that the dine-in visit must undo.
            AddTakeAwayModifier(dish);
            var takeAwayItem = Add(takeAway);

            Pay("Dine In");

            Assert.Single(Live(dineIn));
            Assert.True(takeAwayItem.Deleted);
            Assert.Empty(Modifiers(dish));
        }

        [Fact]
        public void StartFailsAndLogsWhenAServiceProductIsMissing()
        {
            // With only takeAway and burger offered, Dine In cannot be found, so the constructor
            // is expected to throw and log the error.
            Assert.Throws<InvalidOperationException>(() => Start(takeAway, burger));
            Assert.Contains("OrderAddon init error: Dine In product with SKU 1200000360", log.ToString());
        }

        [Fact]
        public void StoppedPluginLeavesTheOrderAsItWas()
        {
            Start();
            var dish = Add(burger);
            plugin.Dispose();

            // After Dispose the notification still fires, but the order must stay unchanged.
            Pay("Take Away");

            Assert.Equal(new IOrderRootItem[] { dish }, order.Items);
            Assert.Empty(Modifiers(dish));
        }

        [Fact]
        public void SecondVisitAddsNoSecondServiceItemAndStacksNoModifiers()
        {
            Start();
            var dish = Add(burger);

            Pay("Take Away");
            // A second visit with the same type must not add a second service item or raise the
            // modifier amounts above 1 and 2.
            Pay("Take Away");

            Assert.Single(Live(takeAway));
            Assert.Equal(TakeAwayModifiers, Modifiers(dish));
        }

        [Theory]
        [InlineData("TAKE AWAY Delivery", "1200000361")]
        [InlineData(null, "1200000360")]
        public void OrderTypeNameDecidesTheServiceProduct(string orderType, string serviceProductNumber)
        {
            Start();

            Pay(orderType);

            Assert.Equal(serviceProductNumber, Assert.Single(order.Items.Cast<OrderProductItem>()).Product.Number);
        }

        [Fact]
        public void ItemsNotAddedOrDeletedAreLeftAlone()
        {
            Start();
            // The printed Dine In item must survive a take-away visit. The deleted take-away item
            // does not count, so exactly one live take-away item is expected.
            var printedDineIn = Add(dineIn, OrderItemStatus.Printed);
            Add(takeAway).Deleted = true;
            var printedDish = Add(burger, OrderItemStatus.Printed);
            var deletedDish = Add(burger);
            deletedDish.Deleted = true;

            Pay("Take Away");

            Assert.False(printedDineIn.Deleted);
            Assert.Single(Live(takeAway));
            Assert.Empty(Modifiers(printedDish));
            Assert.Empty(Modifiers(deletedDish));
        }

        [Fact]
        public void DishWithoutTheGroupKeepsItsModifiers()
        {
            Start();
            // Soup offers no modifier groups, so its bag modifier in group 11077 is expected to
            // stay.
            var dish = Add(soup);
            AddTakeAwayModifier(dish);

            Pay("Take Away");

            Assert.Equal(new[] { "9001 x 1" }, Modifiers(dish));
        }

        [Fact]
        public void OrderWithoutGuestsIsLoggedAndRethrown()
        {
            Start();
            // With no guest to attach the service item to, Pay is expected to throw and the log to
            // name order 42.
            order.Guests.Clear();

            Assert.Throws<InvalidOperationException>(() => Pay("Take Away"));
            Assert.Contains("NavigatingToPaymentScreen order #42 has been failed", log.ToString());
        }
    }
}
