using System.Windows.Controls;

namespace Rendario.Applications.Perseus.Plugin.Offline.Views
{
    /// <summary>
    /// Shows the TileSetEditViewModel in its DataContext; a null DataContext leaves it empty.
    /// </summary>
    public partial class TileSetControl : UserControl
    {
        public TileSetControl()
        {
            InitializeComponent();
        }
    }
}
