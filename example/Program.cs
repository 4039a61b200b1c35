// The host's part, done with the stand-ins in stubs/: finds the plugin through MEF and starts it.
using Rendario.Applications.Perseus.Plugin.Interfaces;
using Rendario.Applications.Perseus.Plugin.Stubs;
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

namespace Rendario.Applications.Perseus.Plugin.Offline.Example
{
    /// <summary>
    /// Loads the plugin as its host does and prints what it does.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // DirectoryCatalog scans the assemblies in the program's own directory, and Single
            // below throws unless exactly one IPluginFactory export is found there.
            var container = new CompositionContainer(new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
            var plugin = container.GetExportedValues<IPluginFactory>().Single();
            var serviceFactory = new ServiceFactory();

            // Initialize comes first because the stub's Controls list is filled only through
            // AddControl, and Controls.Single() below throws unless exactly one control was added.
            plugin.Initialize(serviceFactory);
            Console.WriteLine($"{plugin.Name} {plugin.Version}, offers: {string.Join(", ", plugin.GetServices<object>())}");

            var control = serviceFactory.GetService<UIPopulationService>().Controls.Single();
            var selectionService = serviceFactory.GetService<SelectionService>();
            var layers = new ILayer[]
            {
                new TileLayer { Name = "Tile layer of this plugin", PluginGuid = plugin.PluginGuid },
                new TileLayer { Name = "Tile layer of another plugin", PluginGuid = Guid.NewGuid() },
                new Layer { Name = "Plain layer" },
            };
            foreach (var layer in layers)
            {
                // The stub raises CurrentLayerChanged synchronously when the layer is set, so any
                // handler has already run before DataContext is read below.
                selectionService.CurrentLayer = layer;
                // Only tile layers are asked CanServe; the plain layer prints no CanServe part.
                var canServe = layer is ITileLayer tileLayer ? $", CanServe: {control.CanServe(tileLayer)}" : string.Empty;
                // A null DataContext prints as none.
                Console.WriteLine($"{layer.Name}{canServe}, DataContext: {control.Control.DataContext ?? "none"}");
            }

            plugin.Close();
        }
    }
}
