/*
 * Collects the settings from the main view into a new GX103Configuration and sends it to the
 * device with the PIN, using a background worker instead of the calling thread. WriteToDevice
 * attaches two handlers to a new BackgroundWorker and starts it. The work handler maps each group
 * of radio buttons, checkboxes and time pickers onto the config's strings, numbers and flags, then
 * calls Device.SetDeviceConf. The completed handler turns the resulting Error text into a success
 * or failure message. The two handlers pass the result only through the shared Error property, and
 * the three visibility flags switch the view between its waiting, OK and error states.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Threading;


namespace GX103.ViewModels
{
    public partial class MainViewModel : PropertyChangedBase
    {
        #region Writing

        /// <summary>
        /// Returns as soon as the worker starts, so the outcome shows up later through Informations
        /// and the visibility flags, not as a return value. Each call builds its own worker, but
        /// every run writes to the same Error, Informations and visibility properties.
        /// </summary>
        public void WriteToDevice()
        {
            // No progress or cancellation handler is attached, so the view sees only the start
            // state set by the work handler and the final state set by the completed handler.
            BackgroundWorker OpenWorker = new BackgroundWorker();

            // The work handler runs on a thread-pool thread and reads each view-model property
            // when it reaches it. The config therefore reflects the view as it is during the run,
            // not as it was when WriteToDevice was called.
            OpenWorker.DoWork += new DoWorkEventHandler((object o, DoWorkEventArgs ea) =>
            {
                // Switching to the waiting state first clears any OK or error panel left from an
                // earlier write before the device call begins.
                OkIsVisible = false;
                ErrorIsVisible = false;
                WaitIsVisible = true;

                // An exception from building the config or from the device call leaves its message
                // in Error, so the completed handler reports the write as failed.
                try
                {
                    // Because a new config is built for every write, any field this handler never
                    // assigns keeps the value the new object starts with, not the value from the
                    // previous write. Examples are Beep when neither beep option is set and
                    // MapType when no map is checked.
                    GX103Configuration config = new GX103Configuration();

                    // Fixed slot counts: six phone numbers, each with one call type. Holdalarms
                    // has eight entries, but only indices 0 to 5 are filled below. Holdalarms2 has
                    // eight entries: the seven weekdays plus an all-days entry at index 7.
                    config.Tels = new string[6];
                    config.Holdalarms = new string[8];
                    config.Holdalarms2 = new string[8];
                    config.TelTypes = new string[6];

                    // The device name is passed on as typed, with no length or character check
                    // here.
                    config.DeviceName = DeviceName;

                    // English gives "EN". German gives "DE", and so does the case where neither
                    // language flag is set, which makes DE the fallback.
                    if (isEnglish)
                    {
                        config.Language = "EN";
                    }
                    else if (isGerman)
                    {
                        config.Language = "DE";
                    }
                    else
                    {
                        config.Language = "DE";
                    }

                    // Numbers are copied by position without any check, so an empty or null TELn
                    // reaches the config unchanged in slot n-1.
                    config.Tels[0] = TEL1;
                    config.Tels[1] = TEL2;
                    config.Tels[2] = TEL3;
                    config.Tels[3] = TEL4;
                    config.Tels[4] = TEL5;
                    config.Tels[5] = TEL6;

                    // Only the hour of the picked time is sent, so 06:45 gives 6. With the
                    // interval disabled, the value 24 is sent whatever time is picked.
                    if (StatusIntervalEnabled)
                    {
                        config.StatusInterval = StatusIntervalValue.Hour;
                    }
                    else
                    {
                        config.StatusInterval = 24;
                    }

                    // For each of the six numbers the checks run Call, then SMS, then None, so a
                    // later true flag overrides an earlier one. If none of the three is set, the
                    // entry stays null. The codes are "C" for call, "S" for SMS and "0" for none.
                    if (Call1)
                    {
                        config.TelTypes[0] = "C";
                    }
                    if (SMS1)
                    {
                        config.TelTypes[0] = "S";
                    }
                    if (None1)
                    {
                        config.TelTypes[0] = "0";
                    }

                    // The second number follows the same order: None beats SMS, which beats Call.
                    if (Call2)
                    {
                        config.TelTypes[1] = "C";
                    }
                    if (SMS2)
                    {
                        config.TelTypes[1] = "S";
                    }
                    if (None2)
                    {
                        config.TelTypes[1] = "0";
                    }

                    if (Call3)
                    {
                        config.TelTypes[2] = "C";
                    }
                    if (SMS3)
                    {
                        config.TelTypes[2] = "S";
                    }
                    if (None3)
                    {
                        config.TelTypes[2] = "0";
                    }

                    if (Call4)
                    {
                        config.TelTypes[3] = "C";
                    }
                    if (SMS4)
                    {
                        config.TelTypes[3] = "S";
                    }
                    if (None4)
                    {
                        config.TelTypes[3] = "0";
                    }

                    if (Call5)
                    {
                        config.TelTypes[4] = "C";
                    }
                    if (SMS5)
                    {
                        config.TelTypes[4] = "S";
                    }
                    if (None5)
                    {
                        config.TelTypes[4] = "0";
                    }

                    if (Call6)
                    {
                        config.TelTypes[5] = "C";
                    }
                    if (SMS6)
                    {
                        config.TelTypes[5] = "S";
                    }
                    if (None6)
                    {
                        config.TelTypes[5] = "0";
                    }

                    // Each of the seven numeric settings from here to Shock follows one rule:
                    // enabled sends the slider value and disabled sends 0. A disabled setting and
                    // an enabled one at value 0 therefore produce the same config value.
                    if (SpeakerEnabled)
                    {
                        config.Speaker = SpeakerValue;
                    }
                    else
                    {
                        config.Speaker = 0;
                    }

                    if (MelodyEnabled)
                    {
                        config.Melody = MelodyValue;
                    }
                    else
                    {
                        config.Melody = 0;
                    }

                    if (MicrophoneEnabled)
                    {
                        config.Microphone = MicrophoneValue;
                    }
                    else
                    {
                        config.Microphone = 0;
                    }

                    if (VolumeEnabled)
                    {
                        config.Volume = VolumeValue;
                    }
                    else
                    {
                        config.Volume = 0;
                    }

                    if (VoiceEnabled)
                    {
                        config.Voice = VoiceValue;
                    }
                    else
                    {
                        config.Voice = 0;
                    }

                    if (MoveEnabled)
                    {
                        config.Move = MoveValue;
                    }
                    else
                    {
                        config.Move = 0;
                    }

                    if (ShockEnabled)
                    {
                        config.Shock = ShockValue;
                    }
                    else
                    {
                        config.Shock = 0;
                    }

                    // LEDs simply mirrors the checkbox.
                    if (LedsEnabled)
                    {
                        config.LEDs = true;
                    }
                    else
                    {
                        config.LEDs = false;
                    }

                    // Beep is set only by the explicit on and off options. With neither set,
                    // config.Beep keeps its initial value. If both were set, off wins because it
                    // is checked second.
                    if (BeepIsOn)
                    {
                        config.Beep = true;
                    }
                    if (BeepIsOff)
                    {
                        config.Beep = false;
                    }

                    // OFF also clears the view's IncallAll and IncallGPSMAP flags, and this must
                    // happen before the checks further down. Without it, a still-set IncallGPSMAP
                    // would replace "OFF" with "GPSMAP", and IncallAll would still be sent.
                    if (IncallOff)
                    {
                        config.Incall = "OFF";

                        IncallAll = false;
                        IncallGPSMAP = false;
                    }
                    // Later checks override earlier ones in the order OFF, GPS, CALLSILENT, ALERT,
                    // GPSMAP, so the last set option in that list is the one sent. With none set,
                    // Incall keeps its initial value.
                    if (IncallGPS)
                    {
                        config.Incall = "GPS";
                    }
                    if (IncallSilent)
                    {
                        config.Incall = "CALLSILENT";
                    }
                    if (IncallAlarm)
                    {
                        config.Incall = "ALERT";
                    }
                    if (IncallGPSMAP)
                    {
                        config.Incall = "GPSMAP";
                    }
                    // config.IncallAll is only ever set to true here. When the flag is clear, it
                    // keeps its initial value.
                    if (IncallAll)
                    {
                        config.IncallAll = true;
                    }

                    // The idle alarm and GPS save values are copied unchanged; neither has an
                    // enable flag.
                    config.Idlealarm = IdlealarmValue;
                    config.GPSSave = GPSValue;

                    // Relay modes override in the order ON, OFF, ALARM. ALARM is the only relay
                    // mode that carries a time, RelayAlarmValue.
                    if (RelayIsOn)
                    {
                        config.Relay = "ON";
                    }
                    if (RelayIsOff)
                    {
                        config.Relay = "OFF";

                        // Forcing Extern to "OFF" only holds if none of the Extern options below
                        // is set, because those checks run afterwards and replace it.
                        config.Extern = "OFF";
                    }
                    if (RelayAlarm)
                    {
                        config.Relay = "ALARM";
                        config.RelayTime = RelayAlarmValue;
                    }

                    // NO and NC each send their own time value, while PIR and COMMANDER send none
                    // and leave ExternTime unassigned. Later options override earlier ones in the
                    // order NO, NC, PIR, COMMANDER.
                    if (ExternNO)
                    {
                        config.Extern = "NO";
                        config.ExternTime = ExternNOValue;
                    }
                    if (ExternNC)
                    {
                        config.Extern = "NC";
                        config.ExternTime = ExternNCValue;
                    }
                    if (ExternPIR)
                    {
                        // Only the PIR mode assigns config.PIR. The other modes leave it at its
                        // initial value.
                        config.Extern = "PIR";

                        // Sensitivity index 0 maps to LOW and 1 maps to MID. Any other value,
                        // including a negative one, maps to HIGH.
                        switch (ExternType)
                        {
                            case 0:
                                config.PIR = "LOW";
                                break;
                            case 1:
                                config.PIR = "MID";
                                break;
                            default:
                                config.PIR = "HIGH";
                                break;
                        }
                    }

                    // COMMANDER is checked last, so it wins over any other extern option that is
                    // also set.
                    if (ExternCommander)
                    {
                        config.Extern = "COMMANDER";
                    }

                    // A hold alarm is sent only if at least one weekday is ticked. Otherwise the
                    // slot becomes "off" and its from and to times are dropped. The six hold-alarm
                    // blocks are identical apart from their property names and slot index.
                    if (Holdalarm1Su || Holdalarm1Mo || Holdalarm1Tu || Holdalarm1We || Holdalarm1Th || Holdalarm1Fr || Holdalarm1Sa)
                    {
                        // The mask has seven characters, Sunday first, with '1' for a ticked day
                        // and '0' otherwise. Ticking Monday to Friday gives "0111110".
                        char[] days = new char[7];
                        if (Holdalarm1Su == true)
                        {
                            days[0] = '1';
                        }
                        else
                        {
                            days[0] = '0';
                        }

                        if (Holdalarm1Mo == true)
                        {
                            days[1] = '1';
                        }
                        else
                        {
                            days[1] = '0';
                        }

                        if (Holdalarm1Tu == true)
                        {
                            days[2] = '1';
                        }
                        else
                        {
                            days[2] = '0';
                        }

                        if (Holdalarm1We == true)
                        {
                            days[3] = '1';
                        }
                        else
                        {
                            days[3] = '0';
                        }

                        if (Holdalarm1Th == true)
                        {
                            days[4] = '1';
                        }
                        else
                        {
                            days[4] = '0';
                        }

                        if (Holdalarm1Fr == true)
                        {
                            days[5] = '1';
                        }
                        else
                        {
                            days[5] = '0';
                        }

                        if (Holdalarm1Sa == true)
                        {
                            days[6] = '1';
                        }
                        else
                        {
                            days[6] = '0';
                        }

                        // The fields are space-separated: from hour, from minute, to hour, to
                        // minute, then the day mask. Hours and minutes are written as plain
                        // numbers without padding, so 8:05 to 17:30 on weekdays gives "8 5 17 30
                        // 0111110". The left operand is already a string, so each mask character
                        // is appended as a character, not as a number.
                        config.Holdalarms[0] = Holdalarm1FromValue.Hour + " " + Holdalarm1FromValue.Minute +
                            " " + Holdalarm1ToValue.Hour + " " + Holdalarm1ToValue.Minute +
                            " " + days[0] + days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                    }
                    else
                    {
                        // The literal "off" marks an unused slot. Indices 6 and 7 of Holdalarms
                        // are never written and stay null.
                        config.Holdalarms[0] = "off";
                    }

                    // The second slot, index 1, is built exactly like the first.
                    if (Holdalarm2Su || Holdalarm2Mo || Holdalarm2Tu || Holdalarm2We || Holdalarm2Th || Holdalarm2Fr || Holdalarm2Sa)
                    {
                        char[] days = new char[7];
                        if (Holdalarm2Su == true)
                        {
                            days[0] = '1';
                        }
                        else
                        {
                            days[0] = '0';
                        }

                        if (Holdalarm2Mo == true)
                        {
                            days[1] = '1';
                        }
                        else
                        {
                            days[1] = '0';
                        }

                        if (Holdalarm2Tu == true)
                        {
                            days[2] = '1';
                        }
                        else
                        {
                            days[2] = '0';
                        }

                        if (Holdalarm2We == true)
                        {
                            days[3] = '1';
                        }
                        else
                        {
                            days[3] = '0';
                        }

                        if (Holdalarm2Th == true)
                        {
                            days[4] = '1';
                        }
                        else
                        {
                            days[4] = '0';
                        }

                        if (Holdalarm2Fr == true)
                        {
                            days[5] = '1';
                        }
                        else
                        {
                            days[5] = '0';
                        }

                        if (Holdalarm2Sa == true)
                        {
                            days[6] = '1';
                        }
                        else
                        {
                            days[6] = '0';
                        }

                        // Same format as slot 0. For example, 22:00 to 6:00 on Saturday and Sunday
                        // gives "22 0 6 0 1000001".
                        config.Holdalarms[1] = Holdalarm2FromValue.Hour + " " + Holdalarm2FromValue.Minute +
                            " " + Holdalarm2ToValue.Hour + " " + Holdalarm2ToValue.Minute +
                            " " + days[0] + days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                    }
                    else
                    {
                        config.Holdalarms[1] = "off";
                    }

                    // The third slot, index 2, uses the same rule and format.
                    if (Holdalarm3Su || Holdalarm3Mo || Holdalarm3Tu || Holdalarm3We || Holdalarm3Th || Holdalarm3Fr || Holdalarm3Sa)
                    {
                        char[] days = new char[7];
                        if (Holdalarm3Su == true)
                        {
                            days[0] = '1';
                        }
                        else
                        {
                            days[0] = '0';
                        }

                        if (Holdalarm3Mo == true)
                        {
                            days[1] = '1';
                        }
                        else
                        {
                            days[1] = '0';
                        }

                        if (Holdalarm3Tu == true)
                        {
                            days[2] = '1';
                        }
                        else
                        {
                            days[2] = '0';
                        }

                        if (Holdalarm3We == true)
                        {
                            days[3] = '1';
                        }
                        else
                        {
                            days[3] = '0';
                        }

                        if (Holdalarm3Th == true)
                        {
                            days[4] = '1';
                        }
                        else
                        {
                            days[4] = '0';
                        }

                        if (Holdalarm3Fr == true)
                        {
                            days[5] = '1';
                        }
                        else
                        {
                            days[5] = '0';
                        }

                        if (Holdalarm3Sa == true)
                        {
                            days[6] = '1';
                        }
                        else
                        {
                            days[6] = '0';
                        }

                        config.Holdalarms[2] = Holdalarm3FromValue.Hour + " " + Holdalarm3FromValue.Minute +
                            " " + Holdalarm3ToValue.Hour + " " + Holdalarm3ToValue.Minute +
                            " " + days[0] + days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                    }
                    else
                    {
                        config.Holdalarms[2] = "off";
                    }

                    // The fourth slot, index 3, uses the same rule and format.
                    if (Holdalarm4Su || Holdalarm4Mo || Holdalarm4Tu || Holdalarm4We || Holdalarm4Th || Holdalarm4Fr || Holdalarm4Sa)
                    {
                        char[] days = new char[7];
                        if (Holdalarm4Su == true)
                        {
                            days[0] = '1';
                        }
                        else
                        {
                            days[0] = '0';
                        }

                        if (Holdalarm4Mo == true)
                        {
                            days[1] = '1';
                        }
                        else
                        {
                            days[1] = '0';
                        }

                        if (Holdalarm4Tu == true)
                        {
                            days[2] = '1';
                        }
                        else
                        {
                            days[2] = '0';
                        }

                        if (Holdalarm4We == true)
                        {
                            days[3] = '1';
                        }
                        else
                        {
                            days[3] = '0';
                        }

                        if (Holdalarm4Th == true)
                        {
                            days[4] = '1';
                        }
                        else
                        {
                            days[4] = '0';
                        }

                        if (Holdalarm4Fr == true)
                        {
                            days[5] = '1';
                        }
                        else
                        {
                            days[5] = '0';
                        }

                        if (Holdalarm4Sa == true)
                        {
                            days[6] = '1';
                        }
                        else
                        {
                            days[6] = '0';
                        }

                        config.Holdalarms[3] = Holdalarm4FromValue.Hour + " " + Holdalarm4FromValue.Minute +
                            " " + Holdalarm4ToValue.Hour + " " + Holdalarm4ToValue.Minute +
                            " " + days[0] + days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                    }
                    else
                    {
                        config.Holdalarms[3] = "off";
                    }

                    // The fifth slot, index 4, uses the same rule and format.
                    if (Holdalarm5Su || Holdalarm5Mo || Holdalarm5Tu || Holdalarm5We || Holdalarm5Th || Holdalarm5Fr || Holdalarm5Sa)
                    {
                        char[] days = new char[7];
                        if (Holdalarm5Su == true)
                        {
                            days[0] = '1';
                        }
                        else
                        {
                            days[0] = '0';
                        }

                        if (Holdalarm5Mo == true)
                        {
                            days[1] = '1';
                        }
                        else
                        {
                            days[1] = '0';
                        }

                        if (Holdalarm5Tu == true)
                        {
                            days[2] = '1';
                        }
                        else
                        {
                            days[2] = '0';
                        }

                        if (Holdalarm5We == true)
                        {
                            days[3] = '1';
                        }
                        else
                        {
                            days[3] = '0';
                        }

                        if (Holdalarm5Th == true)
                        {
                            days[4] = '1';
                        }
                        else
                        {
                            days[4] = '0';
                        }

                        if (Holdalarm5Fr == true)
                        {
                            days[5] = '1';
                        }
                        else
                        {
                            days[5] = '0';
                        }

                        if (Holdalarm5Sa == true)
                        {
                            days[6] = '1';
                        }
                        else
                        {
                            days[6] = '0';
                        }

                        config.Holdalarms[4] = Holdalarm5FromValue.Hour + " " + Holdalarm5FromValue.Minute +
                            " " + Holdalarm5ToValue.Hour + " " + Holdalarm5ToValue.Minute +
                            " " + days[0] + days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                    }
                    else
                    {
                        config.Holdalarms[4] = "off";
                    }

                    // The sixth and last filled slot, index 5, uses the same rule and format.
                    if (Holdalarm6Su || Holdalarm6Mo || Holdalarm6Tu || Holdalarm6We || Holdalarm6Th || Holdalarm6Fr || Holdalarm6Sa)
                    {
                        char[] days = new char[7];
                        if (Holdalarm6Su == true)
                        {
                            days[0] = '1';
                        }
                        else
                        {
                            days[0] = '0';
                        }

                        if (Holdalarm6Mo == true)
                        {
                            days[1] = '1';
                        }
                        else
                        {
                            days[1] = '0';
                        }

                        if (Holdalarm6Tu == true)
                        {
                            days[2] = '1';
                        }
                        else
                        {
                            days[2] = '0';
                        }

                        if (Holdalarm6We == true)
                        {
                            days[3] = '1';
                        }
                        else
                        {
                            days[3] = '0';
                        }

                        if (Holdalarm6Th == true)
                        {
                            days[4] = '1';
                        }
                        else
                        {
                            days[4] = '0';
                        }

                        if (Holdalarm6Fr == true)
                        {
                            days[5] = '1';
                        }
                        else
                        {
                            days[5] = '0';
                        }

                        if (Holdalarm6Sa == true)
                        {
                            days[6] = '1';
                        }
                        else
                        {
                            days[6] = '0';
                        }

                        config.Holdalarms[5] = Holdalarm6FromValue.Hour + " " + Holdalarm6FromValue.Minute +
                            " " + Holdalarm6ToValue.Hour + " " + Holdalarm6ToValue.Minute +
                            " " + days[0] + days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                    }
                    else
                    {
                        config.Holdalarms[5] = "off";
                    }

                    // The second schedule uses colons instead of spaces and has no day mask,
                    // because the index gives the day: 0 is Sunday through 6 Saturday, and 7 means
                    // every day. An unchecked entry is the empty string, not "off" or null.
                    if (AllDays)
                    {
                        // For example, every day from 7:00 to 19:15 gives "7:0:19:15"; minutes are
                        // not zero-padded.
                        config.Holdalarms2[7] = AllDaysFromValue.Hour + ":" + AllDaysFromValue.Minute + ":" + AllDaysToValue.Hour + ":" + AllDaysToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[7] = "";
                    }

                    // Index 0 is Sunday, matching the first character of the hold-alarm day masks
                    // above.
                    if (Sunday)
                    {
                        config.Holdalarms2[0] = SundayFromValue.Hour + ":" + SundayFromValue.Minute + ":" + SundayToValue.Hour + ":" + SundayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[0] = "";
                    }

                    if (Monday)
                    {
                        config.Holdalarms2[1] = MondayFromValue.Hour + ":" + MondayFromValue.Minute + ":" + MondayToValue.Hour + ":" + MondayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[1] = "";
                    }

                    if (Tuesday)
                    {
                        config.Holdalarms2[2] = TuesdayFromValue.Hour + ":" + TuesdayFromValue.Minute + ":" + TuesdayToValue.Hour + ":" + TuesdayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[2] = "";
                    }

                    if (Wednesday)
                    {
                        config.Holdalarms2[3] = WednesdayFromValue.Hour + ":" + WednesdayFromValue.Minute + ":" + WednesdayToValue.Hour + ":" + WednesdayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[3] = "";
                    }

                    if (Thursday)
                    {
                        config.Holdalarms2[4] = ThursdayFromValue.Hour + ":" + ThursdayFromValue.Minute + ":" + ThursdayToValue.Hour + ":" + ThursdayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[4] = "";
                    }

                    if (Friday)
                    {
                        config.Holdalarms2[5] = FridayFromValue.Hour + ":" + FridayFromValue.Minute + ":" + FridayToValue.Hour + ":" + FridayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[5] = "";
                    }

                    if (Saturday)
                    {
                        config.Holdalarms2[6] = SaturdayFromValue.Hour + ":" + SaturdayFromValue.Minute + ":" + SaturdayToValue.Hour + ":" + SaturdayToValue.Minute;
                    }
                    else
                    {
                        config.Holdalarms2[6] = "";
                    }

                    // These four flags are only ever set to true. When a box is unchecked, the
                    // config keeps its initial value rather than being set to false.
                    if (LockEnabled)
                    {
                        config.Lock = true;
                    }

                    if (USBEnabled)
                    {
                        config.USB = true;
                    }

                    if (DiagnoseEnabled)
                    {
                        config.Diagnose = true;
                    }

                    if (LonghearEnabled)
                    {
                        config.Longhear = true;
                    }

                    // The alarm value is sent only when the alarm is enabled. When it is disabled,
                    // GSMAlarmValue is not assigned at all, and the same holds for GPSAlarmValue
                    // below.
                    if (GSMALARMEnabled)
                    {
                        config.GSMAlarm = true;
                        config.GSMAlarmValue = GSMALARMValue;
                    }
                    else
                    {
                        config.GSMAlarm = false;

                    }
                    if (GPSALARMEnabled)
                    {
                        config.GPSAlarm = true;
                        config.GPSAlarmValue = GPSALARMValue;
                    }
                    else
                    {
                        config.GPSAlarm = false;
                    }
                    // Unlike the GSM and GPS alarms, the GPS map alarm is a plain flag with no
                    // value.
                    if (GPSMAPALARMEnabled)
                    {
                        config.GPSMAPAlarm = true;
                    }
                    else
                    {
                        config.GPSMAPAlarm = false;

                    }

                    // Google zoom codes are 100 plus the selected index, so index 3 gives 103. An
                    // index outside 0 to 6 falls back to 100.
                    if (GoogleChecked)
                    {
                        config.MapType = "Google";
                        switch (SelectedMapZoom)
                        {
                            case 0:
                                config.MapZoom = 100;
                                break;
                            case 1:
                                config.MapZoom = 101;
                                break;
                            case 2:
                                config.MapZoom = 102;
                                break;
                            case 3:
                                config.MapZoom = 103;
                                break;
                            case 4:
                                config.MapZoom = 104;
                                break;
                            case 5:
                                config.MapZoom = 105;
                                break;
                            case 6:
                                config.MapZoom = 106;
                                break;
                            default:
                                config.MapZoom = 100;
                                break;

                        }
                    }

                    // OSM is checked after Google, so if both were set, OSM's type and zoom win.
                    // OSM zoom codes equal the index 0 to 6, anything else falls back to 0, and
                    // this range does not overlap the Google codes. If neither map type is set,
                    // MapType and MapZoom stay unassigned.
                    if (OSMChecked)
                    {
                        config.MapType = "OSM";
                        switch (SelectedMapZoom)
                        {
                            case 0:
                                config.MapZoom = 0;
                                break;
                            case 1:
                                config.MapZoom = 1;
                                break;
                            case 2:
                                config.MapZoom = 2;
                                break;
                            case 3:
                                config.MapZoom = 3;
                                break;
                            case 4:
                                config.MapZoom = 4;
                                break;
                            case 5:
                                config.MapZoom = 5;
                                break;
                            case 6:
                                config.MapZoom = 6;
                                break;
                            default:
                                config.MapZoom = 0;
                                break;

                        }
                    }
                    
                    // Each of the four custom alert texts sends the typed text when enabled and
                    // null when disabled. Text left in the box is therefore not sent once its
                    // checkbox is cleared.
                    if (CustomMoveTextEnabled == true)
                    {
                        config.MoveCustomTextEnabled = true;
                        config.MoveCustomText = CustomMoveText;
                    }
                    else
                    {
                        config.MoveCustomTextEnabled = false;
                        config.MoveCustomText = null;
                    }

                    if (CustomVoiceTextEnabled == true)
                    {
                        config.VoiceCustomTextEnabled = true;
                        config.VoiceCustomText = CustomVoiceText;
                    }
                    else
                    {
                        config.VoiceCustomTextEnabled = false;
                        config.VoiceCustomText = null;
                    }
                    if (CustomShockTextEnabled == true)
                    {
                        config.ShockCustomTextEnabled = true;
                        config.ShockCustomText = CustomShockText;
                    }
                    else
                    {
                        config.ShockCustomTextEnabled = false;
                        config.ShockCustomText = null;
                    }

                    if (CustomExternTextEnabled == true)
                    {
                        config.ExternCustomTextEnabled = true;
                        config.ExternCustomText = CustomExternText;
                    }
                    else
                    {
                        config.ExternCustomTextEnabled = false;
                        config.ExternCustomText = null;
                    }

                    // Notruf mirrors the Notruftaste checkbox.
                    if (Notruftaste == true)
                    {
                        config.Notruf = true;
                    }
                    else
                    {
                        config.Notruf = false;
                    }
                    
                    // The returned string becomes Error, which the completed handler reads.
                    // Exactly "" counts as success, and any other value, including null, is shown
                    // as the failure reason. Either this line or the catch always assigns Error,
                    // so a result from an earlier write never carries over.
                    Error = Device.SetDeviceConf(DevPIN, config);

                }
                catch (Exception e)
                {
                    // Only the message is kept; the exception's type and stack trace are dropped.
                    Error = e.Message;
                }
                // The 100 ms pause runs on success and failure alike, just before the work handler
                // returns and the completed handler is raised.
                Thread.Sleep(100);
            });

            // Leaves exactly one of the three visibility flags true and fills Informations with
            // the matching text.
            OpenWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((object o, RunWorkerCompletedEventArgs ea) =>
            {
                // This runs on the thread that called RunWorkerAsync. Only an exactly empty Error
                // counts as success. If SetDeviceConf threw, Error holds the exception's message.
                if (Error == "")
                {
                    // On success the waiting panel is hidden and only the OK panel is shown.
                    Informations = "Successfully changed configuration on device!";

                    WaitIsVisible = false;
                    ErrorIsVisible = false;
                    OkIsVisible = true;
                }
                else
                {
                    // The failure text places three line breaks between the fixed heading and the
                    // device or exception message.
                    Informations = "Unable to set config on device!\n\n\n" + Error;

                    OkIsVisible = false;
                    WaitIsVisible = false;
                    ErrorIsVisible = true;
                }
            });

            // Starts the work handler and returns at once. Calling WriteToDevice again before this
            // run completes starts a second worker that shares Error and the visibility flags with
            // the first.
            OpenWorker.RunWorkerAsync();

        }

        #endregion
    }
}
