using Rendario.Applications.Perseus.Plugin.Interfaces;
using System;
using System.ComponentModel;

namespace Rendario.Applications.Perseus.Plugin.Offline.ViewModels
{
    /// <summary>
    /// Edits a tile layer and relays its changes until disposed.
    /// </summary>
    public class TileSetEditViewModel : INotifyPropertyChanged, IDisposable
    {
        private readonly ITileLayer tileLayer;

        public TileSetEditViewModel(object parent, IServiceFactory serviceFactory, ITileLayer tileLayer, Guid pluginGuid)
        {
            this.tileLayer = tileLayer;
            tileLayer.PropertyChanged += tileLayer_PropertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The tile layer's name.
        /// </summary>
        public string Name
        {
            get => tileLayer.Name;
            set => tileLayer.Name = value;
        }

        private void tileLayer_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Stops listening to the tile layer.
        /// </summary>
        public void Dispose()
        {
            tileLayer.PropertyChanged -= tileLayer_PropertyChanged;
        }
    }
}
