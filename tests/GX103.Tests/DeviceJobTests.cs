/*
 * xUnit facts that drive MainViewModel, and in one case DeviceManagerImpl, against StandInUnit
 * instances and check the text reported in Informations or GPSZonesContent. Most facts read a unit
 * into a fresh view model with ReadInto, run one job and, where the job changes the unit, read it
 * again to see that the change stuck. The PIN 1513 used throughout is the one the Unit stub starts
 * with. Only the last fact needs no unit; it lists whatever serial ports the machine has.
 */
using System;
using System.IO.Ports;
using Xunit;

namespace GX103.Tests
{
    public class DeviceJobTests
    {
        [Fact]
        public void TheClockIsSetFromTheFormOrThePc()
        {
            // The using block disposes the unit even when an assertion throws.
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                vm.SelectedDate = new DateTime(2027, 3, 4, 5, 6, 0);
                vm.WriteDateToDevice();
                Assert.Equal("Successfully set date on device!", vm.Informations);
                // The upper bound is one minute later because time passes between the write and
                // the read-back.
                Assert.InRange(unit.ReadInto().SelectedDate, new DateTime(2027, 3, 4, 5, 6, 0), new DateTime(2027, 3, 4, 5, 7, 0));

                vm.UseSystemTime();
                vm.WriteDateToDevice();
                // The window runs from two minutes before to one minute after now, to allow for
                // the time the write and the read take.
                Assert.InRange(unit.ReadInto().SelectedDate, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(1));
            }
        }

        [Fact]
        public void ThePinIsChangedOnlyToFourDigits()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                vm.NewDevPIN = "12";
                vm.DevicePinChange();
                // A PIN of 2 and one of 5 characters both give the same refusal, so only a length
                // of exactly 4 gets through.
                Assert.Equal("Unable to set PIN on device!\n\n\nNew PIN must be 4 digits long!", vm.Informations);
                vm.NewDevPIN = "12345";
                vm.DevicePinChange();
                Assert.Equal("Unable to set PIN on device!\n\n\nNew PIN must be 4 digits long!", vm.Informations);

                vm.NewDevPIN = "4321";
                vm.DevicePinChange();
                Assert.Equal("Successfully changed PIN on device!", vm.Informations);
                // After the change only the new PIN reads the unit; the old one makes
                // IsDeviceCorrect false.
                Assert.True(unit.ReadInto("4321").IsDeviceCorrect);
                Assert.False(unit.ReadInto("1513").IsDeviceCorrect);
            }
        }

        [Fact]
        public void TheStatusReportIsShown()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                vm.ReadStatus();
                Assert.Contains("Alarm:Disable", vm.Informations);
                Assert.Contains("Lock:off", vm.Informations);
                // The report must hold the reply lines but not the command that was echoed back.
                Assert.DoesNotContain("TEST STATUS", vm.Informations);
            }
        }

        [Fact]
        public void GpsZonesAreCheckedWrittenReadDeletedAndGuarded()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                vm.Latitude1Value = "48.137154"; vm.Longitude1Value = "11.575382";
                vm.Latitude2Value = "48.200000"; vm.Longitude2Value = "011.600000";
                vm.AreCoordinatesCorrectMethod();
                // "11.575382" is refused and "011.575382" accepted, so the check expects
                // longitudes with three degree digits, as Longitude2Value has.
                Assert.False(vm.AreCoordinatesCorrect);
                vm.Longitude1Value = "011.575382";
                vm.AreCoordinatesCorrectMethod();
                Assert.True(vm.AreCoordinatesCorrect);

                // Index 1 turns the second latitude to S, as the read-back "48.200000S" shows; the
                // others stay at N and E.
                vm.Latitude2SelectedIndex = 1;
                vm.WriteZoneToDevice();
                Assert.Equal("Successfully set GPSZONE on device!", vm.GPSZonesContent);
                vm.ZoneToBeRead = 1;
                vm.ReadZone();
                Assert.Contains("48.137154N 011.575382E 48.200000S 011.600000E", vm.GPSZonesContent);

                vm.DeleteZone();
                Assert.Equal("Successfully deleted GPSZONE number 1 from device!", vm.GPSZonesContent);
                vm.ReadZone();
                Assert.Contains("empty", vm.GPSZonesContent);

                // Each call flips the zone guard, so two calls give on and then off.
                vm.DeactivateZone();
                Assert.EndsWith("GPSZone: on", vm.GPSZonesContent);
                vm.DeactivateZone();
                Assert.EndsWith("GPSZone: off", vm.GPSZonesContent);
            }
        }

        [Fact]
        public void GpsAndAlarmsAreSwitchedOnAndOff()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                vm.EnableGPS();
                Assert.Equal("Successfully enabled GPS on device!", vm.GPSZonesContent);
                Assert.True(vm.IsGPSEnabled && !vm.IsGPSDisabled);
                vm.EnableAllAlarmsVM();
                Assert.Equal("Successfully enabled alarms on device!", vm.Informations);
                Assert.True(vm.IsAlarmEnabled && !vm.IsAlarmDisabled);
                Assert.True(unit.ReadInto().IsAlarmEnabled);

                vm.DisableGPS();
                Assert.Equal("Successfully disabled GPS on device!", vm.GPSZonesContent);
                Assert.True(vm.IsGPSDisabled && !vm.IsGPSEnabled);
                vm.DisableAllAlarmsVM();
                Assert.Equal("Successfully disabled alarms on device!", vm.Informations);
                Assert.True(vm.IsAlarmDisabled && !vm.IsAlarmEnabled);
            }
        }

        [Fact]
        public void AFactoryResetBringsBackTheDefaults()
        {
            using (var unit = new StandInUnit())
            {
                IDevice device = new DeviceManagerImpl().GetDevice(unit.Port);
                device.Open();
                // A job that succeeds returns ""; a refusal returns its reason and detail joined
                // by "\n".
                Assert.Equal("", device.EnableGPS("1513"));
                Assert.Equal("Wrong PIN\nCommand refused", device.FactoryReset("0000"));
                // The refused reset must leave GPS on.
                Assert.True(device.GetDeviceConf("1513").GPS);

                Assert.Equal("", device.FactoryReset("1513"));
                Assert.False(device.GetDeviceConf("1513").GPS);
                device.Close();
            }
        }

        [Fact]
        public void AfterClosingThePortTheNextReadOpensThePortThenSelected()
        {
            using (var first = new StandInUnit())
            using (var second = new StandInUnit())
            {
                var vm = first.ReadInto();
                vm.ClosePort();
                Assert.False(vm.IsDeviceCorrect || vm.OkIsVisibleRead);
                // The first unit is gone before the second read, so that read can only succeed on
                // the newly selected port.
                first.Dispose();

                vm.SelectedPort = second.Port;
                // Clearing the flag first keeps a true left from the first read from passing the
                // check.
                vm.OkIsVisibleRead = false;
                vm.ReadFromDevice();
                // The outcome is checked only once the read has set one of the two flags.
                Wait.Until(() => vm.OkIsVisibleRead || vm.ErrorIsVisibleRead, "the second read");
                Assert.True(vm.OkIsVisibleRead);
            }
        }

        [Fact]
        public void RefreshComListsThePortsAndSelectsTheFirst()
        {
            var vm = new ViewModels.MainViewModel();
            // Starting from -1 means the check below can pass only if RefreshCOM selects index 0
            // itself.
            vm.cmbSelectedIndex = -1;
            vm.RefreshCOM();
            Assert.Equal(SerialPort.GetPortNames(), vm.ComPorts);
            Assert.Equal(0, vm.cmbSelectedIndex);
        }
    }
}
