// Stand-in for the host's plugin SDK: an order with its guests, items and modifiers.
using System.Collections.Generic;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api.Data.Orders
{
    public enum OrderItemStatus
    {
        Added,
        Printed
    }

    public interface IOrder
    {
        int Number { get; }
        IReadOnlyList<IOrderRootItem> Items { get; }
        IReadOnlyList<IGuest> Guests { get; }
        IOrderType OrderType { get; }
    }

    public interface IGuest
    {
        string Name { get; }
    }

    public interface IOrderRootItem
    {
        bool Deleted { get; }
        OrderItemStatus Status { get; }
    }

    public interface IOrderProductItem : IOrderRootItem
    {
        IProduct Product { get; }
        IReadOnlyList<IOrderModifierItem> AssignedModifiers { get; }
        IReadOnlyList<IGroupModifier> AvailableGroupModifiers { get; }
    }

    public interface IOrderModifierItem
    {
        bool Deleted { get; }
        IProductGroup ProductGroup { get; }
    }

    public sealed class Order : IOrder
    {
        public int Number { get; set; }
        public List<IOrderRootItem> Items { get; } = new List<IOrderRootItem>();
        public List<IGuest> Guests { get; } = new List<IGuest>();
        public IOrderType OrderType { get; set; }
        IReadOnlyList<IOrderRootItem> IOrder.Items => Items;
        IReadOnlyList<IGuest> IOrder.Guests => Guests;
    }

    public sealed class Guest : IGuest
    {
        public string Name { get; set; }
    }

    public sealed class OrderProductItem : IOrderProductItem
    {
        private readonly Product product;

        public OrderProductItem(Product product, decimal amount, IGuest guest)
        {
            this.product = product;
            Amount = amount;
            Guest = guest;
        }

        public IProduct Product => product;
        public decimal Amount { get; }
        public IGuest Guest { get; }
        public bool Deleted { get; set; }
        public OrderItemStatus Status { get; set; } = OrderItemStatus.Added;
        public List<IOrderModifierItem> AssignedModifiers { get; } = new List<IOrderModifierItem>();
        public IReadOnlyList<IGroupModifier> AvailableGroupModifiers => product.GroupModifiers;
        IReadOnlyList<IOrderModifierItem> IOrderProductItem.AssignedModifiers => AssignedModifiers;
    }

    public sealed class OrderModifierItem : IOrderModifierItem
    {
        public int Amount { get; set; }
        public IProduct Product { get; set; }
        public IProductGroup ProductGroup { get; set; }
        public bool Deleted { get; set; }
    }
}
