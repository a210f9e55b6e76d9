/*
 * Edits an order each time the front moves to the payment screen. Both helpers are built once,
 * from settings and the active product list. Each notification then opens an edit session, lets
 * the marker-product step and then the modifier step record their edits in it, and submits the
 * session only if something changed.
 */
using System;
using System.Reactive.Disposables;
using System.Runtime.InteropServices;
using Resto.Front.Api.Editors;

namespace Resto.Front.Api.MENA.BrivozoPlugin
{
    /// <summary>
    /// Handler for all events that happen in Payment screen
    /// </summary>
    internal sealed class NavigatingToPaymentScreen: IDisposable
    {
        private readonly OrderAddons orderAddons;
        private readonly TakeAwayRecipes takeAwayRecipes;

        private readonly CompositeDisposable subscriptions = new CompositeDisposable();

        /// <summary>
        /// Subscribe to all needed events here
        /// </summary>
        public NavigatingToPaymentScreen()
        {
            try
            {
                // Throws if either configured SKU is missing from the active products; the error
                // is logged and rethrown, so the handler is not created and no subscription is
                // made.
                orderAddons = new OrderAddons(PluginContext.Operations.GetActiveProducts(), Properties.Settings.Default.TakeAwayProductSku, Properties.Settings.Default.DineInProductSku);
            }
            catch (Exception error)
            {
                PluginContext.Log.Error("OrderAddon init error", error);
                throw;
            }
            PluginContext.Log.Info("OrderAddons feature has been successfully started");
            PluginContext.Log.Info("Dine In product - " + orderAddons.DineInProduct.Name + " - SKU " + orderAddons.DineInProduct.Number);
            PluginContext.Log.Info("Take Away product - " + orderAddons.TakeAwayProduct.Name + " - SKU " + orderAddons.TakeAwayProduct.Number);

            takeAwayRecipes = new TakeAwayRecipes(Properties.Settings.Default.TakeAwayModGroupSku);

            // Item1 is the order and Item3 the operation service used to edit it. Any exception is
            // logged with the order number and rethrown to the notification source.
            subscriptions.Add(PluginContext.Notifications.NavigatingToPaymentScreen.Subscribe(x =>
            {
                try
                {
                    UpdateOrder(x.Item1, x.Item3, orderAddons, takeAwayRecipes);
                }
                catch (Exception error)
                {
                    PluginContext.Log.Error("NavigatingToPaymentScreen order #" + x.Item1.Number + " has been failed", error);
                    throw;
                }
            }));
        }

        internal static void UpdateOrder(Api.Data.Orders.IOrder order, IOperationService os, OrderAddons orderAddons, TakeAwayRecipes takeAwayRecipes)
        {
            var ses = os.CreateEditSession();

            // Both steps record into the same session, so their edits go out together in one
            // submit with default credentials.
            orderAddons.AddOrderAddons(ses, order);
            takeAwayRecipes.UpdateTakeAwayMods(ses, order);

            if (ses.HasChanges)
                os.SubmitChanges(ses, os.GetDefaultCredentials());
        }

        public void Dispose()
        {
            subscriptions.Dispose();
        }
    }
}
