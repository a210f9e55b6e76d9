// Stand-in for the host's plugin SDK: the plugin's entry types and the services the host hands it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Subjects;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Editors;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    /// <summary>
    /// Services of the host, set by the host before it constructs the plugin.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }
        public static IOperationService Operations { get; set; }
        public static INotificationService Notifications { get; set; }
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message, Exception exception);
    }

    public sealed class TextLog : ILog
    {
        private readonly TextWriter writer;

        public TextLog(TextWriter writer) => this.writer = writer;

        public void Info(string message) => writer.WriteLine("INFO  " + message);
        public void Warn(string message) => writer.WriteLine("WARN  " + message);
        public void Error(string message, Exception exception) => writer.WriteLine("ERROR " + message + ": " + exception.Message);
    }

    public interface ICredentials
    {
    }

    public interface IOperationService
    {
        IReadOnlyList<IProduct> GetActiveProducts();
        IEditSession CreateEditSession();
        void SubmitChanges(IEditSession session, ICredentials credentials);
        ICredentials GetDefaultCredentials();
    }

    /// <summary>
    /// Operations over a fixed list of active products; a submit applies the session's changes to its order.
    /// </summary>
    public sealed class OperationService : IOperationService
    {
        private sealed class Credentials : ICredentials
        {
        }

        private readonly IReadOnlyList<IProduct> activeProducts;

        public OperationService(IReadOnlyList<IProduct> activeProducts) => this.activeProducts = activeProducts;

        public IReadOnlyList<IProduct> GetActiveProducts() => activeProducts;
        public IEditSession CreateEditSession() => new EditSession();
        public void SubmitChanges(IEditSession session, ICredentials credentials) => ((EditSession)session).Apply();
        public ICredentials GetDefaultCredentials() => new Credentials();
    }

    public interface INotificationService
    {
        /// <summary>
        /// The order being paid, an unused argument and the operation service to edit the order with.
        /// </summary>
        IObservable<Tuple<IOrder, object, IOperationService>> NavigatingToPaymentScreen { get; }
    }

    public sealed class Notifications : INotificationService
    {
        private readonly Subject<Tuple<IOrder, object, IOperationService>> navigatingToPaymentScreen = new Subject<Tuple<IOrder, object, IOperationService>>();

        public IObservable<Tuple<IOrder, object, IOperationService>> NavigatingToPaymentScreen => navigatingToPaymentScreen;

        /// <summary>
        /// A cashier opens the payment screen for the order; a subscriber's exception reaches the caller.
        /// </summary>
        public void OpenPaymentScreen(IOrder order, IOperationService operations) =>
            navigatingToPaymentScreen.OnNext(Tuple.Create(order, (object)null, operations));
    }
}
