using System;
using GX103.ViewModels;
using Xunit;

namespace GX103.Tests
{
    public class WriteTests
    {
        /// <summary>
        /// Today's date plus a time, the form in which the view model's time fields are compared.
        /// </summary>
        private static DateTime At(int hour, int minute)
        {
            return DateTime.Today.AddHours(hour).AddMinutes(minute);
        }

        private static void WriteAndWait(MainViewModel vm)
        {
            vm.WriteToDevice();
            // The result is not ready when WriteToDevice returns, so this polls until either the
            // ok flag or the error flag is set.
            Wait.Until(() => vm.OkIsVisible || vm.ErrorIsVisible, "the write");
        }

        [Fact]
        public void WriteToDeviceSendsTheFormAndAReadBringsItBack()
        {
            using (var unit = new StandInUnit())
            {
                // Starting from a read gives the view model the unit's port and current settings,
                // so only the fields changed below differ.
                var vm = unit.ReadInto();
                vm.DeviceName = "Garage";
                // The spaces are expected to be gone on read-back: "+49 171 1234567" comes back as
                // "+491711234567".
                vm.TEL1 = "+49 171 1234567"; vm.None1 = false; vm.Call1 = true;
                vm.TEL2 = "+4930123456"; vm.None2 = false; vm.SMS2 = true;
                vm.Monday = true; vm.MondayFromValue = At(8, 30); vm.MondayToValue = At(17, 45);
                vm.Holdalarm1FromValue = At(8, 5); vm.Holdalarm1ToValue = At(17, 30);
                // Monday to Friday only, so the read-back below expects Sunday and Saturday to be
                // false.
                vm.Holdalarm1Mo = vm.Holdalarm1Tu = vm.Holdalarm1We = vm.Holdalarm1Th = vm.Holdalarm1Fr = true;
                vm.SpeakerValue = 7; vm.MicrophoneValue = 3; vm.MelodyValue = 2; vm.VolumeValue = 8;
                vm.BeepIsOn = false; vm.BeepIsOff = true;
                vm.IncallOff = false; vm.IncallSilent = true; vm.IncallAll = true; vm.LonghearEnabled = true;
                vm.ExternNO = true; vm.ExternNOValue = 30;
                vm.VoiceEnabled = true; vm.VoiceValue = 3; vm.MoveEnabled = true; vm.MoveValue = 2; vm.ShockEnabled = true; vm.ShockValue = 4;
                vm.CustomMoveTextEnabled = true; vm.CustomMoveText = "Car moved";
                vm.CustomExternTextEnabled = true; vm.CustomExternText = "Door open";
                vm.StatusIntervalEnabled = true; vm.StatusIntervalValue = At(6, 0);
                vm.GSMALARMEnabled = true; vm.GSMALARMValue = 20; vm.GPSALARMEnabled = true; vm.GPSALARMValue = 15; vm.GPSMAPALARMEnabled = true;
                vm.SelectedMapZoom = 3;
                vm.LockEnabled = true; vm.USBEnabled = true; vm.DiagnoseEnabled = true; vm.LedsEnabled = false; vm.Notruftaste = true;
                vm.IdlealarmValue = 3; vm.GPSValue = 30;

                WriteAndWait(vm);
                Assert.Equal("Successfully changed configuration on device!", vm.Informations);
                Assert.True(vm.OkIsVisible);

                // A new view model, so every value asserted below came from the unit and not from
                // vm.
                var back = unit.ReadInto();
                Assert.Equal("Garage", back.DeviceName);
                Assert.Equal("+491711234567", back.TEL1);
                Assert.True(back.Call1);
                Assert.Equal("+4930123456", back.TEL2);
                Assert.True(back.SMS2);
                // TEL3 was never filled, so its type is expected to stay None.
                Assert.True(back.None3);
                Assert.True(back.Monday);
                // Only Monday was enabled, so Tuesday must come back off.
                Assert.False(back.Tuesday);
                Assert.Equal(At(8, 30), back.MondayFromValue);
                Assert.Equal(At(17, 45), back.MondayToValue);
                Assert.Equal(At(8, 5), back.Holdalarm1FromValue);
                Assert.Equal(At(17, 30), back.Holdalarm1ToValue);
                // Ordered from Sunday to Saturday.
                Assert.Equal(new[] { false, true, true, true, true, true, false },
                    new[] { back.Holdalarm1Su, back.Holdalarm1Mo, back.Holdalarm1Tu, back.Holdalarm1We, back.Holdalarm1Th, back.Holdalarm1Fr, back.Holdalarm1Sa });
                Assert.Equal(new[] { 7, 3, 2, 8 }, new[] { back.SpeakerValue, back.MicrophoneValue, back.MelodyValue, back.VolumeValue });
                Assert.True(back.BeepIsOff);
                Assert.True(back.IncallSilent);
                Assert.True(back.IncallAll);
                Assert.True(back.LonghearEnabled);
                Assert.True(back.ExternNO);
                Assert.Equal(30, back.ExternNOValue);
                Assert.Equal(new[] { 3, 2, 4 }, new[] { back.VoiceValue, back.MoveValue, back.ShockValue });
                Assert.Equal("Car moved", back.CustomMoveText);
                Assert.Equal("Door open", back.CustomExternText);
                Assert.False(back.CustomVoiceTextEnabled);
                Assert.True(back.StatusIntervalEnabled);
                // Only the hour of the status interval is compared.
                Assert.Equal(6, back.StatusIntervalValue.Hour);
                Assert.Equal(20, back.GSMALARMValue);
                Assert.Equal(15, back.GPSALARMValue);
                Assert.True(back.GPSMAPALARMEnabled);
                Assert.Equal(3, back.SelectedMapZoom);
                Assert.True(back.LockEnabled && back.USBEnabled && back.DiagnoseEnabled && back.Notruftaste);
                Assert.False(back.LedsEnabled);
                Assert.Equal(3, back.IdlealarmValue);
                Assert.Equal(30, back.GPSValue);
            }
        }

        [Fact]
        public void OneWindowForEveryDayAndTheRelayOnAlarmComeBack()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                // Sets AllDays with one window, and the read-back expects AllDays on and Monday
                // off rather than the window copied onto each day.
                vm.AllDays = true; vm.AllDaysFromValue = At(7, 0); vm.AllDaysToValue = At(22, 15);
                vm.RelayAlarm = true; vm.RelayAlarmValue = 30;
                WriteAndWait(vm);

                var back = unit.ReadInto();
                Assert.True(back.AllDays);
                Assert.False(back.Monday);
                Assert.Equal(At(7, 0), back.AllDaysFromValue);
                Assert.Equal(At(22, 15), back.AllDaysToValue);
                Assert.True(back.RelayAlarm);
                Assert.Equal(30, back.RelayAlarmValue);
            }
        }

        [Fact]
        public void ARefusalFromTheUnitIsShownWithItsReason()
        {
            using (var unit = new StandInUnit())
            {
                var vm = unit.ReadInto();
                // 0000 is not the PIN the unit was read with, so the write is expected to be
                // refused.
                vm.DevPIN = "0000";
                WriteAndWait(vm);
                // The unit's reasons follow the fixed message after three line breaks.
                Assert.Equal("Unable to set config on device!\n\n\nWrong PIN\nCommand refused", vm.Informations);
                Assert.True(vm.ErrorIsVisible);

                // A write that cannot reach the unit fails too, even after a command that succeeded.
                vm.DevPIN = "1513";
                vm.EnableGPS();
                // EnableGPS succeeds first, then ClosePort drops the connection that the write
                // would use.
                vm.ClosePort();
                WriteAndWait(vm);
                Assert.StartsWith("Unable to set config on device!", vm.Informations);
                Assert.True(vm.ErrorIsVisible);
            }
        }
    }
}
