/*
 * Plugin entry object. When the EnablePlugin setting is on, the constructor creates the
 * payment-screen handler and pushes it onto a stack. Dispose pops and disposes each entry, so
 * handlers are released in reverse order of creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Resto.Front.Api.Attributes;

namespace Resto.Front.Api.MENA.BrivozoPlugin
{
    [PluginLicenseModuleId(21116401)]
    public sealed class BrivozoPlugin : IFrontPlugin
    {
        /// <summary>
        /// Store all subscription handlers here
        /// </summary>
        private readonly Stack<IDisposable> subscriptions = new Stack<IDisposable>();

        private readonly string pluginName = Assembly.GetExecutingAssembly().GetName().Name;

        /// <summary>
        /// Entry point
        /// </summary>
        public BrivozoPlugin()
        {
            PluginContext.Log.Info("Initializing " + pluginName);
            // When the setting is off nothing is subscribed, so Dispose finds an empty stack and
            // only logs that the plugin stopped.
            if (Properties.Settings.Default.EnablePlugin)
            {
                subscriptions.Push(new NavigatingToPaymentScreen());

                PluginContext.Log.Info(pluginName + " started");
            }
            else
            {
                PluginContext.Log.Warn(pluginName + " DISABLED IN CONFIG FILE");
            }
        }

        /// <summary>
        /// Unsubscribe and free resources here
        /// </summary>
        public void Dispose()
        {
            while (subscriptions.Any())
            {
                var disposable = subscriptions.Pop();
                try
                {
                    // A RemotingException is swallowed so the loop can go on disposing the
                    // remaining entries; any other exception leaves the loop and skips the final
                    // log line.
                    disposable.Dispose();
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    // that's ok if IIKO service already closed
                }
            }

            PluginContext.Log.Info(pluginName + " stopped");
        }
    }
}
