using System;
using System.Configuration;

namespace Rendario.Applications.Perseus.Plugin.Offline.Manager
{
    /// <summary>
    /// The simulated microscope manager that the plugin offers when no microscope is attached.
    /// </summary>
    public class OfflineMicroscopeManager
    {
        public OfflineMicroscopeManager(Guid pluginGuid)
        {
            PluginGuid = pluginGuid;
        }

        /// <summary>
        /// True when the host application's appSettings set OfflineMicroscopeManager.Online to true;
        /// a missing key or any other value leaves it off.
        /// </summary>
        public static bool Online => ConfigurationManager.AppSettings["OfflineMicroscopeManager.Online"] == "true";

        public Guid PluginGuid
        {
            get;
            private set;
        }
    }
}
