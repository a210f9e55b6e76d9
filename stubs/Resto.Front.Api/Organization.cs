// Stand-in for the host's plugin SDK: the order types a restaurant sets up.
namespace Resto.Front.Api.Data.Organization
{
    public interface IOrderType
    {
        string Name { get; }
    }

    public sealed class OrderType : IOrderType
    {
        public string Name { get; set; }
    }
}
