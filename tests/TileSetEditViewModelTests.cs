/*
 * Checks that TileSetEditViewModel writes Name through to the tile layer and re-raises the layer's
 * PropertyChanged with itself as sender until Dispose unsubscribes it.
 */
using Rendario.Applications.Perseus.Plugin.Offline.ViewModels;
using Rendario.Applications.Perseus.Plugin.Stubs;
using System;
using System.Collections.Generic;
using Xunit;

namespace Rendario.Applications.Perseus.Plugin.Offline.Tests
{
    /// <summary>
    /// The view model that OfflinePlugin gives the control for a selected tile layer.
    /// </summary>
    public class TileSetEditViewModelTests
    {
        [Fact]
        public void EditsAndRelaysTheTileLayerUntilDisposed()
        {
            var tileLayer = new TileLayer { Name = "Tiles" };
            var viewModel = new TileSetEditViewModel(null, new ServiceFactory(), tileLayer, Guid.NewGuid());
            var relayed = new List<object>();
            viewModel.PropertyChanged += (sender, e) => relayed.Add(sender);

            viewModel.Name = "Edited";

            Assert.Equal("Edited", tileLayer.Name);
            // Exactly one relayed event, sent by the view model rather than the layer.
            Assert.Equal(new object[] { viewModel }, relayed);

            viewModel.Dispose();
            tileLayer.Name = "After";

            // Still one entry, because the rename after Dispose is no longer relayed.
            Assert.Single(relayed);
        }
    }
}
