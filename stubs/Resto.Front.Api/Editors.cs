// Stand-in for the host's plugin SDK: the edit session that records changes to an order.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.Editors
{
    public interface IEditSession
    {
        bool HasChanges { get; }
        void DeleteOrderItem(IOrder order, IOrderRootItem item);
        void AddOrderProductItem(decimal amount, IProduct product, IOrder order, IGuest guest);
        void DeleteOrderModifierItem(IOrder order, IOrderProductItem productItem, IOrderModifierItem modifier);
        void AddOrderModifierItem(int amount, IProduct product, IProductGroup productGroup, IOrder order, IOrderProductItem productItem);
    }

    /// <summary>
    /// Records each call; the order changes only when the session is submitted.
    /// </summary>
    public sealed class EditSession : IEditSession
    {
        private readonly List<Action> changes = new List<Action>();

        public bool HasChanges => changes.Count > 0;

        public void DeleteOrderItem(IOrder order, IOrderRootItem item) =>
            changes.Add(() => ((OrderProductItem)item).Deleted = true);

        public void AddOrderProductItem(decimal amount, IProduct product, IOrder order, IGuest guest) =>
            changes.Add(() => ((Order)order).Items.Add(new OrderProductItem((Product)product, amount, guest)));

        public void DeleteOrderModifierItem(IOrder order, IOrderProductItem productItem, IOrderModifierItem modifier) =>
            changes.Add(() => ((OrderModifierItem)modifier).Deleted = true);

        public void AddOrderModifierItem(int amount, IProduct product, IProductGroup productGroup, IOrder order, IOrderProductItem productItem) =>
            changes.Add(() => ((OrderProductItem)productItem).AssignedModifiers.Add(new OrderModifierItem { Amount = amount, Product = product, ProductGroup = productGroup }));

        internal void Apply() => changes.ForEach(change => change());
    }
}
