/*
 * An order counts as take-away when its type name contains "take away", ignoring case; a missing
 * type or name gives false.
 */
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.MENA.BrivozoPlugin
{
    internal static class OrderTypeRules
    {
        public static bool IsTakeAway(IOrder order) => order.OrderType?.Name?.IndexOf("take away", System.StringComparison.OrdinalIgnoreCase) >= 0;
    }
}
