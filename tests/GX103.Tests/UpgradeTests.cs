using System;
using System.Collections.Generic;
using System.Threading;
using GX103.Utilities;
using GX103.ViewModels;
using Xunit;

namespace GX103.Tests
{
    public class UpgradeTests
    {
        [Fact]
        public void FirmwareUpdaterSendsTheWholeImageWithProgress()
        {
            var image = new byte[50000];
            // Seed 1 makes the 50000-byte image the same on every run.
            new Random(1).NextBytes(image);
            using (var unit = new StandInUnit())
            {
                IDevice device = new DeviceManagerImpl().GetDevice(unit.Port);
                device.Open();
                var progress = new List<double>();
                var updater = new FirmwareUpdater(device);
                updater.UpdateProgress += progress.Add;
                updater.Upload(image);
                Thread.Sleep(2000);
                device.SendCommand("AT+CFUN=1");
                Wait.Until(() => unit.Errors.Contains("firmware image"), "the restart");
                device.Close();

                Assert.Contains("firmware image: 50000 bytes", unit.Errors);
                // Progress must end at exactly 100 and arrive in more than one report.
                Assert.Equal(100.0, progress[progress.Count - 1]);
                Assert.True(progress.Count > 1);
            }
        }

        [Fact]
        public void ParseDate2ReadsTheEntriesThatSaveConfigurationWrites()
        {
            var vm = new MainViewModel();
            var conf = new GX103Configuration { Holdalarms2 = new[] { "8:30:17:45" }, Holdalarms = new[] { "8 5 17 30 0111110" } };
            string[] hours = new string[2], minutes = new string[2];
            int index = 0;
            string days = "";
            // Reads Holdalarms2 "8:30:17:45" as hour:minute:hour:minute, giving hours 8 and 17 and
            // minutes 30 and 45.
            vm.ParseDate2(ref hours, ref minutes, ref index, conf);
            Assert.Equal(new[] { "8", "17" }, hours);
            Assert.Equal(new[] { "30", "45" }, minutes);

            // The overload with days reads Holdalarms "8 5 17 30 0111110" instead: hours 8 and 17,
            // minutes 5 and 30, and the last field as the day string.
            vm.ParseDate2(ref hours, ref minutes, ref index, ref days, conf);
            Assert.Equal(new[] { "8", "17" }, hours);
            Assert.Equal(new[] { "5", "30" }, minutes);
            Assert.Equal("0111110", days);
        }
    }
}
