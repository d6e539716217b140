using System;
using Xunit;

namespace GX103.Tests
{
    public class ReadTests
    {
        [Fact]
        public void ReadFromDeviceFillsTheFormFromTheUnit()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                Assert.Equal("Successfully read config from device!", vm.Informations);
                Assert.True(vm.OkIsVisibleRead);
                Assert.True(vm.IsDeviceCorrect);
                Assert.Equal("4.12", vm.SoftwareVersion);
                Assert.Equal("353816058411234", vm.DevIMEI);
                Assert.Equal("Compact4", vm.DeviceName);
                Assert.True(vm.IsEnglish);
                // The date read from the unit must lie between two minutes before and one minute
                // after the test's own clock.
                Assert.InRange(vm.SelectedDate, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(1));
                Assert.True(vm.None1);
                Assert.Equal("", vm.TEL1);
                Assert.Equal(5, vm.SpeakerValue);
                Assert.True(vm.BeepIsOn);
                Assert.True(vm.ExternOff);
                Assert.True(vm.IsAlarmDisabled);
                Assert.False(vm.StatusIntervalEnabled);
            }
        }

        [Fact]
        public void AWrongPinAsksTheUserToCheckIt()
        {
            using (var unit = new StandInUnit())
            {
                // 9999 is not ReadInto's default 1513, so the read is expected to fail with the
                // PIN hint instead of the success text.
                var vm = unit.ReadInto("9999");
                Assert.StartsWith("Cannot contact device, please check your PIN", vm.Informations);
                Assert.True(vm.ErrorIsVisibleRead);
                Assert.False(vm.IsDeviceCorrect);
            }
        }
    }
}
