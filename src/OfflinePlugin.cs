using Rendario.Applications.Perseus.Plugin.Interfaces;
using Rendario.Applications.Perseus.Plugin.Interfaces.Services;
using Rendario.Applications.Perseus.Plugin.Offline.Manager;
using Rendario.Applications.Perseus.Plugin.Offline.ViewModels;
using Rendario.Applications.Perseus.Plugin.Offline.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Rendario.Applications.Perseus.Plugin.Offline.Plugin
{
    [InheritedExport(typeof(IPluginFactory))]
    public class OfflinePlugin : IPluginFactory
    {
        /// <summary>
        /// This GUID ties the tile set edit control to layers through CanServe, so changing it
        /// stops the control from serving layers tagged with the old value.
        /// </summary>
        private readonly static Guid guid = new Guid("{716C1DD3-03C5-4BE9-B0AE-62379FF96168}");
        private List<object> pluginList = null;
        private IServiceFactory serviceFactory = null;
        private ISelectionService selectionService = null;
        private IDispatcherService dispatcherService = null;
        private TileSetControl tileSetControl = null;
        private TileSetEditViewModel tileSetEditViewModel = null;

        /// <summary>
        /// Initialize the plugin with everything required
        /// </summary>
        /// <param name="serviceFactory">ServiceFactory object that provides all references to plugin specific objects to anyone who needs it</param>
        public void Initialize(IServiceFactory serviceFactory)
        {
            this.serviceFactory = serviceFactory;

            var uiPopulationService = serviceFactory.GetService<IUIPopulationService>();
            selectionService = serviceFactory.GetService<ISelectionService>();
            dispatcherService = serviceFactory.GetService<IDispatcherService>();

            // Need layer selection events
            selectionService.CurrentLayerChanged += selectionService_CurrentLayerChanged;

            pluginList = new List<object>();

            // The simulated microscope manager is offered as a service only when
            // OfflineMicroscopeManager.Online is true; otherwise GetService finds nothing for it.
            if (OfflineMicroscopeManager.Online)
            {
                pluginList.Add(new OfflineMicroscopeManager(PluginGuid));
            }

            // Add the Tile Set edit Control
            tileSetControl = new TileSetControl();                       
            uiPopulationService.AddControl(new TileSetEditControlPlugin(tileSetControl, PluginGuid));                                       
        }

        /// <summary>
        /// Handler for current layer changed events.  
        /// </summary>
        private void selectionService_CurrentLayerChanged(object sender, EventArgs e)
        {
            // Create a view model if this layer is a tile set.

            lock (tileSetSyncObject)
            {
                // Initialize creates the control after subscribing to CurrentLayerChanged, so an
                // event raised in between finds it null and is ignored.
                if (tileSetControl != null)
                {
                    // The previous view model is captured before being replaced so it can be
                    // disposed on the dispatcher only after the control's DataContext has moved
                    // off it; disposing it here could leave the control bound to a disposed
                    // object.
                    var oldViewModel = tileSetEditViewModel;
                    // Any layer that is not an ITileLayer, including a null selection, leaves the
                    // view model null, which clears the control's data context.
                    var tileLayer = selectionService.CurrentLayer as ITileLayer;
                    if (tileLayer != null)
                    {
                        tileSetEditViewModel = new TileSetEditViewModel(null, serviceFactory, tileLayer, PluginGuid);
                    }
                    else
                    {
                        tileSetEditViewModel = null;
                    }

                    // Assigning DataContext must happen on the UI thread, so the swap and the
                    // dispose are queued through the dispatcher instead of running on the thread
                    // that raised the selection event.
                    dispatcherService.BeginInvoke((Action)(() =>
                        {
                            // Null out the entire data context for the control, the datatemplate magic will disable it accordingly
                            tileSetControl.DataContext = tileSetEditViewModel;
                            if (oldViewModel != null)
                            {
                                oldViewModel.Dispose();
                            }
                        }));
                }
            }
        }

        /// <summary>
        /// Guards the view model swap so concurrent layer change events cannot interleave their
        /// read and replacement of tileSetEditViewModel.
        /// </summary>
        private object tileSetSyncObject = new object();

        /// <summary>
        /// Returns Interface specification version
        /// </summary>
        public Version InterfaceVersion => new Version(1, 0);

        /// <summary>
        /// Returns plugin name
        /// </summary>
        public string Name => "Offline Plugin";

        /// <summary>
        /// Returns plugin version
        /// </summary>
        public Version Version => new Version(1, 0);

        /// <summary>
        /// Returns specified type of services if exist
        /// </summary>
        /// <typeparam name="T">Specify the type</typeparam>
        /// <param name="args">Placeholder for other arguments that might be needed as IServiceFactory interface</param>
        /// <returns></returns>
        public T GetService<T>(params object[] args) where T : class
        {
            // Returns the first registered object assignable to T, in the order added, or null
            // when none matches. pluginList is created in Initialize, so calling this earlier
            // throws NullReferenceException.
            foreach (var item in pluginList)
            {
                if (item is T)
                {
                    return item as T;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns specified type of services if exists
        /// </summary>
        /// <typeparam name="T">Specify the type</typeparam>
        /// <param name="args">Placeholder for other arguments that might be needed as IServiceFactory interface</param>
        /// <returns></returns>
        public IEnumerable<T> GetServices<T>(params object[] args) where T : class
        {
            // Always returns a list, empty rather than null when nothing matches.
            var services = new List<T>();

            foreach (var item in pluginList)
            {
                if (item is T)
                {
                    services.Add(item as T);
                }
            }

            return services;
        }

        /// <summary>
        /// Returns plugin GUID
        /// </summary>
        public Guid PluginGuid => guid;

        /// <summary>
        /// Returns if the Plugin is active
        /// </summary>
        public bool Active => true;

        /// <summary>
        /// Close the plugin and dispose all objects in the plugin
        /// </summary>
        public void Close()
        {
            lock (tileSetSyncObject)
            {
                selectionService.CurrentLayerChanged -= selectionService_CurrentLayerChanged;
                tileSetEditViewModel?.Dispose();
                tileSetEditViewModel = null;
            }
        }

        /// <summary>
        /// Gets the readable name of the plugin.  Implements IPluginDescriptor.
        /// </summary>
        public string PluginName => string.Empty;
    }


    public class TileSetEditControlPlugin : ITileLayerEditControl
    {
        public TileSetEditControlPlugin(System.Windows.Controls.Control control, Guid pluginGuid)
        {
            Control = control;
            PluginGuid = pluginGuid;
        }

        public bool CanServe(ITileLayer layer)
        {
            // The cast throws InvalidCastException if the layer does not implement
            // ILayerPluginInfo; a layer is served only when it carries this plugin's GUID.
            return ((ILayerPluginInfo)layer).PluginGuid == PluginGuid;
        }

        public System.Windows.Controls.Control Control
        {
            get;
            private set;
        }

        public Guid PluginGuid
        {
            get;
            private set;
        }
    }
}
