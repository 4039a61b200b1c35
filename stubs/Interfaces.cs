// Stand-in for the host's plugin interface assembly: only the members that the plugin, the example and the tests use.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Rendario.Applications.Perseus.Plugin.Interfaces
{
    /// <summary>
    /// Hands out services by type.
    /// </summary>
    public interface IServiceFactory
    {
        T GetService<T>(params object[] args) where T : class;

        IEnumerable<T> GetServices<T>(params object[] args) where T : class;
    }

    /// <summary>
    /// Describes a plugin by a readable name.
    /// </summary>
    public interface IPluginDescriptor
    {
        string PluginName { get; }
    }

    /// <summary>
    /// A plugin as the host loads it through MEF.
    /// </summary>
    public interface IPluginFactory : IServiceFactory, IPluginDescriptor
    {
        void Initialize(IServiceFactory serviceFactory);

        Version InterfaceVersion { get; }

        string Name { get; }

        Version Version { get; }

        Guid PluginGuid { get; }

        bool Active { get; }

        void Close();
    }

    /// <summary>
    /// A layer of the host's document.
    /// </summary>
    public interface ILayer : INotifyPropertyChanged
    {
        string Name { get; set; }
    }

    /// <summary>
    /// A layer made of tiles.
    /// </summary>
    public interface ITileLayer : ILayer
    {
    }

    /// <summary>
    /// Tells which plugin a layer belongs to.
    /// </summary>
    public interface ILayerPluginInfo
    {
        Guid PluginGuid { get; }
    }

    /// <summary>
    /// A control that edits the tile layers it can serve.
    /// </summary>
    public interface ITileLayerEditControl
    {
        bool CanServe(ITileLayer layer);

        System.Windows.Controls.Control Control { get; }

        Guid PluginGuid { get; }
    }
}

namespace Rendario.Applications.Perseus.Plugin.Interfaces.Services
{
    /// <summary>
    /// Adds plugin controls to the host's UI.
    /// </summary>
    public interface IUIPopulationService
    {
        void AddControl(ITileLayerEditControl control);
    }

    /// <summary>
    /// The host's current layer selection.
    /// </summary>
    public interface ISelectionService
    {
        event EventHandler CurrentLayerChanged;

        ILayer CurrentLayer { get; }
    }

    /// <summary>
    /// Runs calls on the host's UI thread.
    /// </summary>
    public interface IDispatcherService
    {
        void BeginInvoke(Delegate method);
    }
}
