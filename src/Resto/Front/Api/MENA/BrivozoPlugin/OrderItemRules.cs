/*
 * A line is editable only while it is not deleted and its status is still Added.
 */
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.MENA.BrivozoPlugin
{
    internal static class OrderItemRules
    {
        public static bool IsEditable(IOrderRootItem item) =>
            !item.Deleted &&
            item.Status == OrderItemStatus.Added;
    }
}
