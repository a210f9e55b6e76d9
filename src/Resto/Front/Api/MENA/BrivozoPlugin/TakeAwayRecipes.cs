/*
 * Syncs take-away modifiers on each editable product line. On take-away orders the configured
 * modifier group is re-added in full; on all other orders its modifiers are removed. The group is
 * found by its Number against the configured SKU, and every edit goes into the caller's session.
 */
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Editors;

namespace Resto.Front.Api.MENA.BrivozoPlugin
{
    /// <summary>
    /// Common functions for Take away recipe / mods
    /// </summary>
    internal sealed class TakeAwayRecipes
    {
        private readonly string takeAwayModGroupSku;

        public TakeAwayRecipes(string takeAwayModGroupSku) => this.takeAwayModGroupSku = takeAwayModGroupSku;

        public void UpdateTakeAwayMods(IEditSession ses, IOrder order)
        {
            var isTakeAway = OrderTypeRules.IsTakeAway(order);

            foreach (var orderItem in order.Items)
            {
                var productItem = orderItem as IOrderProductItem;

                // Lines past Added status are left as they are, so they keep their modifiers
                // whatever the order type.
                if (productItem == null || !OrderItemRules.IsEditable(productItem)) continue;

                var alreadyAddedTakeAwayMods = GetAlreadyAddedTakeAwayMods(productItem);

                if (isTakeAway)
                {
                    AddTakeAwayMods(ses, order, productItem, alreadyAddedTakeAwayMods);
                }
                else
                {
                    RemoveTakeAwayMods(ses, order, productItem, alreadyAddedTakeAwayMods);
                }
            }
        }

        private List<IOrderModifierItem> GetAlreadyAddedTakeAwayMods(IOrderProductItem productItem)
        {
            var alreadyAddedTakeAwayMods = new List<IOrderModifierItem>();

            foreach (var mod in productItem.AssignedModifiers)
            {
                if (mod.Deleted)
                    continue;

                // Modifiers without a product group never match, because the null-conditional
                // yields null.
                if (mod.ProductGroup?.Number == takeAwayModGroupSku)
                    alreadyAddedTakeAwayMods.Add(mod);
            }

            return alreadyAddedTakeAwayMods;
        }

        private void AddTakeAwayMods(IEditSession ses, IOrder order, IOrderProductItem productItem, List<IOrderModifierItem> alreadyAddedTakeAwayMods)
        {
            // If the line's product offers no such group, the method returns before deleting
            // anything, so existing modifiers stay as they are and nothing is added.
            var takeAwayGroup = productItem.AvailableGroupModifiers.FirstOrDefault(group => group.ProductGroup.Number == takeAwayModGroupSku);

            if (takeAwayGroup == null)
                return;

            // Existing take-away modifiers are deleted first and then each group item is added at
            // its MaximumAmount, so repeated runs replace rather than stack them. For example, a
            // group of two items with maximum 1 leaves two modifiers of amount 1 after every run.
            foreach (var takeAwayMod in alreadyAddedTakeAwayMods)
            {
                ses.DeleteOrderModifierItem(order, productItem, takeAwayMod);
            }

            foreach (var modItem in takeAwayGroup.Items)
            {
                ses.AddOrderModifierItem(modItem.MaximumAmount, modItem.Product, takeAwayGroup.ProductGroup, order, productItem);
            }
        }

        private void RemoveTakeAwayMods(IEditSession ses, IOrder order, IOrderProductItem productItem, List<IOrderModifierItem> alreadyAddedTakeAwayMods)
        {
            foreach (var takeAwayMod in alreadyAddedTakeAwayMods)
            {
                ses.DeleteOrderModifierItem(order, productItem, takeAwayMod);
            }
        }
    }
}
