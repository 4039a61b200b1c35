using Rendario.Applications.Perseus.Plugin.Offline.Manager;
using Xunit;

namespace Rendario.Applications.Perseus.Plugin.Offline.Tests
{
    /// <summary>
    /// The switch that decides whether OfflinePlugin offers the simulated microscope manager.
    /// </summary>
    public class OfflineMicroscopeManagerTests
    {
        [Fact]
        public void IsOnlineWhenTheAppSettingsSayTrue()
        {
            Assert.True(OfflineMicroscopeManager.Online);
        }
    }
}
