// Stand-in for the host's plugin SDK: products and the modifier groups a dish offers.
using System;
using System.Collections.Generic;

namespace Resto.Front.Api.Data.Assortment
{
    public interface IProduct
    {
        Guid Id { get; }
        string Name { get; }
        string Number { get; }
    }

    public interface IProductGroup
    {
        string Number { get; }
    }

    public interface IGroupModifier
    {
        IProductGroup ProductGroup { get; }
        IReadOnlyList<IChildModifier> Items { get; }
    }

    public interface IChildModifier
    {
        IProduct Product { get; }
        int MaximumAmount { get; }
    }

    public sealed class Product : IProduct
    {
        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
        public string Number { get; set; }

        /// <summary>
        /// The modifier groups that an order item of this product offers.
        /// </summary>
        public List<IGroupModifier> GroupModifiers { get; } = new List<IGroupModifier>();
    }

    public sealed class ProductGroup : IProductGroup
    {
        public string Number { get; set; }
    }

    public sealed class GroupModifier : IGroupModifier
    {
        public IProductGroup ProductGroup { get; set; }
        public List<IChildModifier> Items { get; } = new List<IChildModifier>();
        IReadOnlyList<IChildModifier> IGroupModifier.Items => Items;
    }

    public sealed class ChildModifier : IChildModifier
    {
        public IProduct Product { get; set; }
        public int MaximumAmount { get; set; }
    }
}
