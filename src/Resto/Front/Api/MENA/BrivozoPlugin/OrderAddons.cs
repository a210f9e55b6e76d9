/*
 * Makes sure an order carries the marker product that fits its type. Take-away orders lose
 * editable dine-in lines and get the take-away product if they have none; every other order gets
 * the reverse. The two marker products are looked up once at construction, and every edit is
 * recorded in the caller's session.
 */
using System;
using System.Linq;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api.MENA.BrivozoPlugin
{
    /// <summary>
    /// Common functions for Take away and Dine in logic
    /// </summary>
    internal sealed class OrderAddons
    {
        public IProduct TakeAwayProduct { get; }
        public IProduct DineInProduct { get; }

        public OrderAddons(System.Collections.Generic.IReadOnlyList<IProduct> activeProducts, string takeAwayProductSku, string dineInProductSku)
        {
            // Products are matched by Number against the configured SKUs; if several share a SKU,
            // the first in the list is used.
            TakeAwayProduct = activeProducts.FirstOrDefault(p => p.Number == takeAwayProductSku);
            DineInProduct = activeProducts.FirstOrDefault(p => p.Number == dineInProductSku);

            if (TakeAwayProduct == null)
                throw new InvalidOperationException("Take Away product with SKU " + takeAwayProductSku + " (TakeAwayProductSku) is not found among active products");

            if (DineInProduct == null)
                throw new InvalidOperationException("Dine In product with SKU " + dineInProductSku + " (DineInProductSku) is not found among active products");
        }

        /// <summary>
        /// Adds one Take Away product if order is Take Away and one Dine In product if order is Dine in
        /// </summary>
        /// <param name="ses">Current transaction</param>
        /// <param name="order">Current order</param>
        public void AddOrderAddons(Api.Editors.IEditSession ses, IOrder order)
        {
            if (OrderTypeRules.IsTakeAway(order))
            {
                // Only lines still in Added status are deleted; lines past that status are kept.
                // ToList takes a snapshot of the matches before any deletion is recorded.
                foreach (var orderItem in order.Items.Where(i => IsItemBasedOnProduct(i, DineInProduct) && OrderItemRules.IsEditable(i)).ToList())
                {
                    ses.DeleteOrderItem(order, orderItem);
                }

                var takeAwayItems = order.Items.Where(i => IsItemBasedOnProduct(i, TakeAwayProduct)).ToList();

                // Any non-deleted take-away line counts, editable or not, so repeated visits to
                // the payment screen add the product only once.
                if (takeAwayItems.Count == 0)
                {
                    // Quantity one, assigned to the first guest; First throws if the order has no
                    // guests.
                    ses.AddOrderProductItem(decimal.One, TakeAwayProduct, order, order.Guests.First());
                }
            }
            else
            {
                foreach (var orderItem in order.Items.Where(i => IsItemBasedOnProduct(i, TakeAwayProduct) && OrderItemRules.IsEditable(i)).ToList())
                {
                    ses.DeleteOrderItem(order, orderItem);
                }
                var dineInItems = order.Items.Where(i => IsItemBasedOnProduct(i, DineInProduct)).ToList();

                if (dineInItems.Count == 0)
                {
                    ses.AddOrderProductItem(decimal.One, DineInProduct, order, order.Guests.First());
                }

            }
        }

        /// <summary>
        /// Deleted lines and lines that are not product items never match. Matching uses product
        /// Id, not SKU.
        /// </summary>
        private bool IsItemBasedOnProduct(IOrderRootItem item, IProduct product)
        {
            if (item.Deleted || !(item is IOrderProductItem productItem)) return false;

            return productItem.Product.Id == product.Id;
        }
    }
}
