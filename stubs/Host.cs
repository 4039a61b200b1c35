// Stand-in for the host's side: plain services and layers that let the plugin run outside the host.
using Rendario.Applications.Perseus.Plugin.Interfaces;
using Rendario.Applications.Perseus.Plugin.Interfaces.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Rendario.Applications.Perseus.Plugin.Stubs
{
    /// <summary>
    /// Holds one each of the host's services.
    /// </summary>
    public class ServiceFactory : IServiceFactory
    {
        private readonly object[] services = { new UIPopulationService(), new SelectionService(), new DispatcherService() };

        public T GetService<T>(params object[] args) where T : class => services.OfType<T>().FirstOrDefault();

        public IEnumerable<T> GetServices<T>(params object[] args) where T : class => services.OfType<T>();
    }

    /// <summary>
    /// Keeps the controls added to it.
    /// </summary>
    public class UIPopulationService : IUIPopulationService
    {
        public List<ITileLayerEditControl> Controls { get; } = new List<ITileLayerEditControl>();

        public void AddControl(ITileLayerEditControl control) => Controls.Add(control);
    }

    /// <summary>
    /// Raises CurrentLayerChanged whenever CurrentLayer is set.
    /// </summary>
    public class SelectionService : ISelectionService
    {
        private ILayer currentLayer;

        public event EventHandler CurrentLayerChanged;

        public ILayer CurrentLayer
        {
            get => currentLayer;
            set
            {
                currentLayer = value;
                CurrentLayerChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Runs each call at once on the calling thread.
    /// </summary>
    public class DispatcherService : IDispatcherService
    {
        public void BeginInvoke(Delegate method) => method.DynamicInvoke();
    }

    /// <summary>
    /// A plain layer that raises PropertyChanged when its Name is set.
    /// </summary>
    public class Layer : ILayer
    {
        private string name;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get => name;
            set
            {
                name = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Name)));
            }
        }
    }

    /// <summary>
    /// A tile layer that carries the GUID of the plugin it belongs to.
    /// </summary>
    public class TileLayer : Layer, ITileLayer, ILayerPluginInfo
    {
        public Guid PluginGuid { get; set; }
    }
}
