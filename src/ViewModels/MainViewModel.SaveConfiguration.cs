/*
 * Collects the view model's current settings into a new GX103Configuration and writes it to a
 * .gxconf file chosen in a save dialog. SaveConfiguration reads the bound properties in a fixed
 * order and turns checkbox and radio-button groups into codes, day masks and time strings. It then
 * hands the finished object to the class's serializer. Where several flags of one group are true,
 * the later assignment wins, so the order of the if blocks decides the stored value. Besides
 * writing the file, the only change it makes to the view model is clearing two incall flags when
 * incall is off.
 */
using System.IO;
using System.Windows.Forms;
using Caliburn.Micro;

namespace GX103.ViewModels
{
    public partial class MainViewModel : PropertyChangedBase
    {
        //SAVE
        public void SaveConfiguration()
        {
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing to a folder here does not shift later relative paths.
            SaveFileDialog save = new SaveFileDialog
            {
                Filter = "(*.gxconf)|*.gxconf",
                RestoreDirectory = true
            };
            // Cancelling or closing the dialog skips everything below: no file is written and no
            // view-model flag is changed.
            if (save.ShowDialog() == DialogResult.OK)
            {
                var configfile = new GX103Configuration();

                // The arrays are sized for the fixed slots filled below, six phone numbers with
                // their types and eight entries in each holdalarm array. Any slot not assigned
                // stays null.
                configfile.Tels = new string[6];
                configfile.Holdalarms = new string[8];
                configfile.Holdalarms2 = new string[8];
                configfile.TelTypes = new string[6];

                configfile.DeviceName = DeviceName;

                // Any state other than English, including no language flag at all, is stored as
                // DE.
                if (isEnglish)
                {
                    configfile.Language = "EN";
                }
                else if(isGerman)
                {
                    configfile.Language = "DE";
                }
                else
                {
                    configfile.Language = "DE";
                }

                // Phone numbers are copied exactly as entered, with no checking or trimming.
                configfile.Tels[0] = TEL1;
                configfile.Tels[1] = TEL2;
                configfile.Tels[2] = TEL3;
                configfile.Tels[3] = TEL4;
                configfile.Tels[4] = TEL5;
                configfile.Tels[5] = TEL6;


                // Only the hour part of StatusIntervalValue is kept and the minutes are dropped,
                // so an enabled interval of 06:45 is stored as 6. A disabled interval is stored as
                // 24.
                if (StatusIntervalEnabled)
                {
                    configfile.StatusInterval = StatusIntervalValue.Hour;
                }
                else
                {
                    configfile.StatusInterval = 24;
                }

                // Each number's type comes from three flags checked in the order Call, SMS, None.
                // If more than one is true, the last one wins (None over SMS over Call), and if
                // none is true the slot stays null.
                if (Call1)
                    configfile.TelTypes[0] = "C";
                if (SMS1)
                    configfile.TelTypes[0] = "S";
                if (None1)
                    configfile.TelTypes[0] = "0";

                if (Call2)
                    configfile.TelTypes[1] = "C";
                if (SMS2)
                    configfile.TelTypes[1] = "S";
                if (None2)
                    configfile.TelTypes[1] = "0";

                if (Call3)
                    configfile.TelTypes[2] = "C";
                if (SMS3)
                    configfile.TelTypes[2] = "S";
                if (None3)
                    configfile.TelTypes[2] = "0";

                if (Call4)
                    configfile.TelTypes[3] = "C";
                if (SMS4)
                    configfile.TelTypes[3] = "S";
                if (None4)
                    configfile.TelTypes[3] = "0";

                if (Call5)
                    configfile.TelTypes[4] = "C";
                if (SMS5)
                    configfile.TelTypes[4] = "S";
                if (None5)
                    configfile.TelTypes[4] = "0";

                if (Call6)
                    configfile.TelTypes[5] = "C";
                if (SMS6)
                    configfile.TelTypes[5] = "S";
                if (None6)
                    configfile.TelTypes[5] = "0";


                // For this and the following enabled/value pairs (Melody, Microphone, Volume,
                // Voice, Move, Shock), a disabled setting is written as 0 whatever its value
                // property holds.
                if (SpeakerEnabled)
                {
                    configfile.Speaker = SpeakerValue;
                }
                else
                {
                    configfile.Speaker = 0;
                }

                if (MelodyEnabled)
                {
                    configfile.Melody = MelodyValue;
                }
                else
                {
                    configfile.Melody = 0;
                }

                if (MicrophoneEnabled)
                {
                    configfile.Microphone = MicrophoneValue;
                }
                else
                {
                    configfile.Microphone = 0;
                }

                if (VolumeEnabled)
                {
                    configfile.Volume = VolumeValue;
                }
                else
                {
                    configfile.Volume = 0;
                }


                if (VoiceEnabled)
                {
                    configfile.Voice = VoiceValue;
                }
                else
                {
                    configfile.Voice = 0;
                }

                if (MoveEnabled)
                {
                    configfile.Move = MoveValue;
                }
                else
                {
                    configfile.Move = 0;
                }

                if (ShockEnabled)
                {
                    configfile.Shock = ShockValue;
                }
                else
                {
                    configfile.Shock = 0;
                }


                if (LedsEnabled)
                {
                    configfile.LEDs = true;
                }
                else
                {
                    configfile.LEDs = false;
                }

                // Beep is set only by its two flags. If neither is true, the field keeps the value
                // the new configuration object starts with. If both are true, BeepIsOff wins
                // because it is checked second.
                if (BeepIsOn)
                {
                    configfile.Beep = true;
                }
                if (BeepIsOff)
                {
                    configfile.Beep = false;
                }

                // Clearing IncallAll and IncallGPSMAP on the view model itself, before their
                // checks further down, stops an OFF selection from being overwritten by GPSMAP or
                // from setting IncallAll. This step changes the view model's own flags as well as
                // the saved object.
                if (IncallOff)
                {
                    configfile.Incall = "OFF";
                    IncallAll = false;
                    IncallGPSMAP = false;
                }
                // The remaining incall modes overwrite each other in this order, so the last true
                // flag among GPS, CALLSILENT, ALERT and GPSMAP decides Incall.
                if (IncallGPS)
                {
                    configfile.Incall = "GPS";
                }
                if (IncallSilent)
                {
                    configfile.Incall = "CALLSILENT";
                }
                if (IncallAlarm)
                {
                    configfile.Incall = "ALERT";
                }
                if (IncallGPSMAP)
                {
                    configfile.Incall = "GPSMAP";
                }
                // IncallAll is only ever set to true here. When the flag is false, the field is
                // left as the new object has it.
                if (IncallAll)
                {
                    configfile.IncallAll = true;
                }

                // Idle alarm and GPS save values are copied with no enabled check.
                configfile.Idlealarm = IdlealarmValue;
                configfile.GPSSave = GPSValue;


                // Relay and Extern share this block. RelayIsOff also writes Extern as OFF, but any
                // Extern flag checked afterwards replaces that value.
                if (RelayIsOn)
                {
                    configfile.Relay = "ON";
                }
                if (RelayIsOff)
                {
                    configfile.Relay = "OFF";
                    configfile.Extern = "OFF";
                }
                if (RelayAlarm)
                {
                    configfile.Relay = "ALARM";
                    // RelayTime is written only in ALARM mode. In ON or OFF mode it keeps the new
                    // object's initial value.
                    configfile.RelayTime = RelayAlarmValue;
                }
                if (ExternNO)
                {
                    configfile.Extern = "NO";
                    // ExternTime comes from the NO or NC value, whichever branch runs last. PIR
                    // and COMMANDER do not touch it.
                    configfile.ExternTime = ExternNOValue;
                }
                if (ExternNC)
                {
                    configfile.Extern = "NC";
                    configfile.ExternTime = ExternNCValue;
                }
                if (ExternPIR)
                {
                    configfile.Extern = "PIR";
                    // ExternType 0 maps to LOW and 1 to MID. Every other value, including
                    // negatives, maps to HIGH.
                    if (ExternType == 0)
                        configfile.PIR = "LOW";
                    else if (ExternType == 1)
                        configfile.PIR = "MID";
                    else
                        configfile.PIR = "HIGH";
                }
                // COMMANDER is checked last, so it wins over NO, NC and PIR if several are set. An
                // ExternTime or PIR written by an earlier branch still stays in the object.
                if (ExternCommander)
                {
                    configfile.Extern = "COMMANDER";
                }

                // HOLDALARMS
                if (Holdalarm1Su || Holdalarm1Mo || Holdalarm1Tu || Holdalarm1We || Holdalarm1Th ||
                    Holdalarm1Fr || Holdalarm1Sa)
                {
                    // The day mask has seven characters, from Sunday at index 0 to Saturday at
                    // index 6, with '1' for a selected day and '0' otherwise.
                    char[] days = new char[7];

                    if (Holdalarm1Su)
                        days[0] = '1';
                    else
                        days[0] = '0';

                    if (Holdalarm1Mo)
                        days[1] = '1';
                    else
                        days[1] = '0';

                    if (Holdalarm1Tu)
                        days[2] = '1';
                    else
                        days[2] = '0';

                    if (Holdalarm1We)
                        days[3] = '1';
                    else
                        days[3] = '0';

                    if (Holdalarm1Th)
                        days[4] = '1';
                    else
                        days[4] = '0';

                    if (Holdalarm1Fr)
                        days[5] = '1';
                    else
                        days[5] = '0';

                    if (Holdalarm1Sa)
                        days[6] = '1';
                    else
                        days[6] = '0';

                    // The entry is fromHour, fromMinute, toHour, toMinute and the mask, separated
                    // by single spaces, with unpadded numbers. For example, 07:05 to 18:30 on
                    // Monday and Friday gives "7 5 18 30 0100010".
                    configfile.Holdalarms[0] = Holdalarm1FromValue.Hour + " " + Holdalarm1FromValue.Minute + " " +
                                               Holdalarm1ToValue.Hour + " " + Holdalarm1ToValue.Minute + " " + days[0] +
                                               days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                }
                else
                {
                    // A schedule with no day selected is stored as "off" and its times are not
                    // saved at all.
                    configfile.Holdalarms[0] = "off";
                }

                // Schedules 2 to 6 repeat the same mask and string layout into slots 1 to 5. Slots
                // 6 and 7 of Holdalarms are never written and stay null.
                if (Holdalarm2Su || Holdalarm2Mo || Holdalarm2Tu || Holdalarm2We || Holdalarm2Th ||
                    Holdalarm2Fr || Holdalarm2Sa)
                {
                    char[] days = new char[7];

                    if (Holdalarm2Su)
                        days[0] = '1';
                    else
                        days[0] = '0';

                    if (Holdalarm2Mo)
                        days[1] = '1';
                    else
                        days[1] = '0';

                    if (Holdalarm2Tu)
                        days[2] = '1';
                    else
                        days[2] = '0';

                    if (Holdalarm2We)
                        days[3] = '1';
                    else
                        days[3] = '0';

                    if (Holdalarm2Th)
                        days[4] = '1';
                    else
                        days[4] = '0';

                    if (Holdalarm2Fr)
                        days[5] = '1';
                    else
                        days[5] = '0';

                    if (Holdalarm2Sa)
                        days[6] = '1';
                    else
                        days[6] = '0';

                    configfile.Holdalarms[1] = Holdalarm2FromValue.Hour + " " + Holdalarm2FromValue.Minute + " " +
                                               Holdalarm2ToValue.Hour + " " + Holdalarm2ToValue.Minute + " " + days[0] +
                                               days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                }
                else
                {
                    configfile.Holdalarms[1] = "off";
                }

                if (Holdalarm3Su || Holdalarm3Mo || Holdalarm3Tu || Holdalarm3We || Holdalarm3Th ||
                    Holdalarm3Fr || Holdalarm3Sa)
                {
                    char[] days = new char[7];

                    if (Holdalarm3Su)
                        days[0] = '1';
                    else
                        days[0] = '0';

                    if (Holdalarm3Mo)
                        days[1] = '1';
                    else
                        days[1] = '0';

                    if (Holdalarm3Tu)
                        days[2] = '1';
                    else
                        days[2] = '0';

                    if (Holdalarm3We)
                        days[3] = '1';
                    else
                        days[3] = '0';

                    if (Holdalarm3Th)
                        days[4] = '1';
                    else
                        days[4] = '0';

                    if (Holdalarm3Fr)
                        days[5] = '1';
                    else
                        days[5] = '0';

                    if (Holdalarm3Sa)
                        days[6] = '1';
                    else
                        days[6] = '0';

                    configfile.Holdalarms[2] = Holdalarm3FromValue.Hour + " " + Holdalarm3FromValue.Minute + " " +
                                               Holdalarm3ToValue.Hour + " " + Holdalarm3ToValue.Minute + " " + days[0] +
                                               days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                }
                else
                {
                    configfile.Holdalarms[2] = "off";
                }

                if (Holdalarm4Su || Holdalarm4Mo || Holdalarm4Tu || Holdalarm4We || Holdalarm4Th ||
                    Holdalarm4Fr || Holdalarm4Sa)
                {
                    char[] days = new char[7];

                    if (Holdalarm4Su)
                        days[0] = '1';
                    else
                        days[0] = '0';

                    if (Holdalarm4Mo)
                        days[1] = '1';
                    else
                        days[1] = '0';

                    if (Holdalarm4Tu)
                        days[2] = '1';
                    else
                        days[2] = '0';

                    if (Holdalarm4We)
                        days[3] = '1';
                    else
                        days[3] = '0';

                    if (Holdalarm4Th)
                        days[4] = '1';
                    else
                        days[4] = '0';

                    if (Holdalarm4Fr)
                        days[5] = '1';
                    else
                        days[5] = '0';

                    if (Holdalarm4Sa)
                        days[6] = '1';
                    else
                        days[6] = '0';

                    configfile.Holdalarms[3] = Holdalarm4FromValue.Hour + " " + Holdalarm4FromValue.Minute + " " +
                                               Holdalarm4ToValue.Hour + " " + Holdalarm4ToValue.Minute + " " + days[0] +
                                               days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                }
                else
                {
                    configfile.Holdalarms[3] = "off";
                }

                if (Holdalarm5Su || Holdalarm5Mo || Holdalarm5Tu || Holdalarm5We || Holdalarm5Th ||
                    Holdalarm5Fr || Holdalarm5Sa)
                {
                    char[] days = new char[7];

                    if (Holdalarm5Su)
                        days[0] = '1';
                    else
                        days[0] = '0';

                    if (Holdalarm5Mo)
                        days[1] = '1';
                    else
                        days[1] = '0';

                    if (Holdalarm5Tu)
                        days[2] = '1';
                    else
                        days[2] = '0';

                    if (Holdalarm5We)
                        days[3] = '1';
                    else
                        days[3] = '0';

                    if (Holdalarm5Th)
                        days[4] = '1';
                    else
                        days[4] = '0';

                    if (Holdalarm5Fr)
                        days[5] = '1';
                    else
                        days[5] = '0';

                    if (Holdalarm5Sa)
                        days[6] = '1';
                    else
                        days[6] = '0';

                    configfile.Holdalarms[4] = Holdalarm5FromValue.Hour + " " + Holdalarm5FromValue.Minute + " " +
                                               Holdalarm5ToValue.Hour + " " + Holdalarm5ToValue.Minute + " " + days[0] +
                                               days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                }
                else
                {
                    configfile.Holdalarms[4] = "off";
                }

                if (Holdalarm6Su || Holdalarm6Mo || Holdalarm6Tu || Holdalarm6We || Holdalarm6Th ||
                    Holdalarm6Fr || Holdalarm6Sa)
                {
                    char[] days = new char[7];

                    if (Holdalarm6Su)
                        days[0] = '1';
                    else
                        days[0] = '0';

                    if (Holdalarm6Mo)
                        days[1] = '1';
                    else
                        days[1] = '0';

                    if (Holdalarm6Tu)
                        days[2] = '1';
                    else
                        days[2] = '0';

                    if (Holdalarm6We)
                        days[3] = '1';
                    else
                        days[3] = '0';

                    if (Holdalarm6Th)
                        days[4] = '1';
                    else
                        days[4] = '0';

                    if (Holdalarm6Fr)
                        days[5] = '1';
                    else
                        days[5] = '0';

                    if (Holdalarm6Sa)
                        days[6] = '1';
                    else
                        days[6] = '0';

                    configfile.Holdalarms[5] = Holdalarm6FromValue.Hour + " " + Holdalarm6FromValue.Minute + " " +
                                               Holdalarm6ToValue.Hour + " " + Holdalarm6ToValue.Minute + " " + days[0] +
                                               days[1] + days[2] + days[3] + days[4] + days[5] + days[6];
                }
                else
                {
                    configfile.Holdalarms[5] = "off";
                }


                // Holdalarms2 holds one window per weekday at indices 0 (Sunday) to 6 (Saturday)
                // and an all-days window at index 7. Each window is an unpadded "H:M:H:M" string,
                // so 08:00 to 17:30 gives "8:0:17:30". An unchecked entry is stored as an empty
                // string, not null.
                if (AllDays == true)
                    configfile.Holdalarms2[7] = AllDaysFromValue.Hour + ":" + AllDaysFromValue.Minute + ":" +
                                                AllDaysToValue.Hour + ":" + AllDaysToValue.Minute;
                else
                    configfile.Holdalarms2[7] = "";

                if (Sunday == true)
                    configfile.Holdalarms2[0] = SundayFromValue.Hour + ":" + SundayFromValue.Minute + ":" +
                                                SundayToValue.Hour + ":" + SundayToValue.Minute;
                else
                    configfile.Holdalarms2[0] = "";


                if (Monday == true)
                    configfile.Holdalarms2[1] = MondayFromValue.Hour + ":" + MondayFromValue.Minute + ":" +
                                                MondayToValue.Hour + ":" + MondayToValue.Minute;
                else
                    configfile.Holdalarms2[1] = "";


                if (Tuesday == true)
                    configfile.Holdalarms2[2] = TuesdayFromValue.Hour + ":" + TuesdayFromValue.Minute + ":" +
                                                TuesdayToValue.Hour + ":" + TuesdayToValue.Minute;
                else
                    configfile.Holdalarms2[2] = "";


                if (Wednesday == true)
                    configfile.Holdalarms2[3] = WednesdayFromValue.Hour + ":" + WednesdayFromValue.Minute + ":" +
                                                WednesdayToValue.Hour + ":" + WednesdayToValue.Minute;
                else
                    configfile.Holdalarms2[3] = "";


                if (Thursday == true)
                    configfile.Holdalarms2[4] = ThursdayFromValue.Hour + ":" + ThursdayFromValue.Minute + ":" +
                                                ThursdayToValue.Hour + ":" + ThursdayToValue.Minute;
                else
                    configfile.Holdalarms2[4] = "";


                if (Friday == true)
                    configfile.Holdalarms2[5] = FridayFromValue.Hour + ":" + FridayFromValue.Minute + ":" +
                                                FridayToValue.Hour + ":" + FridayToValue.Minute;
                else
                    configfile.Holdalarms2[5] = "";


                if (Saturday == true)
                    configfile.Holdalarms2[6] = SaturdayFromValue.Hour + ":" + SaturdayFromValue.Minute + ":" +
                                                SaturdayToValue.Hour + ":" + SaturdayToValue.Minute;
                else
                    configfile.Holdalarms2[6] = "";


                // Lock, USB, Diagnose and Longhear are only ever set to true. When their flag is
                // off, the field keeps the new object's initial value instead of being written
                // explicitly.
                if (LockEnabled == true)
                {
                    configfile.Lock = true;
                }

                if (USBEnabled == true)
                {
                    configfile.USB = true;
                }

                if (DiagnoseEnabled == true)
                {
                    configfile.Diagnose = true;
                }

                if (LonghearEnabled == true)
                {
                    configfile.Longhear = true;
                }

                // The GSM alarm threshold is copied only when the alarm is enabled. Otherwise
                // GSMAlarmValue keeps its initial value and only the flag is written as false.
                if (GSMALARMEnabled == true)
                {
                    configfile.GSMAlarm = true;
                    configfile.GSMAlarmValue = GSMALARMValue;
                }
                else
                {
                    configfile.GSMAlarm = false;
                }

                // Same pattern as the GSM alarm: GPSAlarmValue is written only when the GPS alarm
                // is enabled.
                if (GPSALARMEnabled == true)
                {
                    configfile.GPSAlarm = true;
                    configfile.GPSAlarmValue = GPSALARMValue;
                }
                else
                {
                    configfile.GPSAlarm = false;
                }

                if (GPSMAPALARMEnabled == true)
                {
                    configfile.GPSMAPAlarm = true;
                }
                else
                {
                    configfile.GPSMAPAlarm = false;
                }

                // Google zoom codes are the selected index plus 100, so index 3 gives 103. Any
                // index outside 0 to 6 falls back to 100.
                if (GoogleChecked == true)
                {
                    configfile.MapType = "Google";
                    switch (SelectedMapZoom)
                    {
                        case 0:
                            {
                                configfile.MapZoom = 100;
                                break;
                            }
                        case 1:
                            {
                                configfile.MapZoom = 101;
                                break;
                            }
                        case 2:
                            {
                                configfile.MapZoom = 102;
                                break;
                            }
                        case 3:
                            {
                                configfile.MapZoom = 103;
                                break;
                            }
                        case 4:
                            {
                                configfile.MapZoom = 104;
                                break;
                            }
                        case 5:
                            {
                                configfile.MapZoom = 105;
                                break;
                            }
                        case 6:
                            {
                                configfile.MapZoom = 106;
                                break;
                            }
                        default:
                            {
                                configfile.MapZoom = 100;
                                break;
                            }
                    }
                }

                // OSM is checked after Google, so if both are checked, OSM's type and zoom replace
                // Google's. OSM codes equal the index, with 0 for out-of-range values. If neither
                // map is checked, MapType and MapZoom are not assigned here.
                if (OSMChecked == true)
                {
                    configfile.MapType = "OSM";
                    switch (SelectedMapZoom)
                    {
                        case 0:
                            {
                                configfile.MapZoom = 0;
                                break;
                            }
                        case 1:
                            {
                                configfile.MapZoom = 1;
                                break;
                            }
                        case 2:
                            {
                                configfile.MapZoom = 2;
                                break;
                            }
                        case 3:
                            {
                                configfile.MapZoom = 3;
                                break;
                            }
                        case 4:
                            {
                                configfile.MapZoom = 4;
                                break;
                            }
                        case 5:
                            {
                                configfile.MapZoom = 5;
                                break;
                            }
                        case 6:
                            {
                                configfile.MapZoom = 6;
                                break;
                            }
                        default:
                            {
                                configfile.MapZoom = 0;
                                break;
                            }
                    }
                }

                // A disabled custom text is stored as null rather than keeping the typed text. The
                // same rule holds for the voice, shock and extern texts below.
                if (CustomMoveTextEnabled)
                {
                    configfile.MoveCustomTextEnabled = true;
                    configfile.MoveCustomText = CustomMoveText;
                }
                else
                {
                    configfile.MoveCustomTextEnabled = false;
                    configfile.MoveCustomText = null;
                }

                if (CustomVoiceTextEnabled)
                {
                    configfile.VoiceCustomTextEnabled = true;
                    configfile.VoiceCustomText = CustomVoiceText;
                }
                else
                {
                    configfile.VoiceCustomTextEnabled = false;
                    configfile.VoiceCustomText = null;
                }

                if (CustomShockTextEnabled)
                {
                    configfile.ShockCustomTextEnabled = true;
                    configfile.ShockCustomText = CustomShockText;
                }
                else
                {
                    configfile.ShockCustomTextEnabled = false;
                    configfile.ShockCustomText = null;
                }

                if (CustomExternTextEnabled)
                {
                    configfile.ExternCustomTextEnabled = true;
                    configfile.ExternCustomText = CustomExternText;
                }
                else
                {
                    configfile.ExternCustomTextEnabled = false;
                    configfile.ExternCustomText = null;
                }

                // Notruf mirrors the Notruftaste flag directly.
                if (Notruftaste)
                {
                    configfile.Notruf = true;
                }
                else
                {
                    configfile.Notruf = false;
                }

                // The StreamWriter creates the chosen file or overwrites an existing one.
                // WriteObject writes straight to its BaseStream, bypassing the writer's own text
                // buffer, and leaving the using block disposes the writer and closes the file.
                using (StreamWriter sw = new StreamWriter(save.FileName))
                {
                    // Nothing in this method catches exceptions, so a file-access or serialization
                    // failure propagates to the caller. In that case the file may be left empty or
                    // partly written.
                    serializer.WriteObject(sw.BaseStream, configfile);
                }
            }

        }

    }
}
