/*
 * Lets the user pick a .gxconf file, deserializes it into a GX103Configuration through the class's
 * serializer field, and copies every setting into properties of this view model. Control runs top
 * to bottom in one method: dialog, file check, read, then a fixed sequence of mappings from
 * configuration fields to properties, with text codes such as "C", "S" or "NO" turned into groups
 * of boolean flags. Weekday windows and hold alarms go through the two ParseDate2 overloads, which
 * fill hour and minute arrays that become DateTime values dated today. A SerializationException
 * shows an error box, and properties assigned before any failure stay assigned.
 */
using Caliburn.Micro;
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace GX103.ViewModels
{
    public partial class MainViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Blocks while the dialog is open and does nothing if the user cancels or the chosen path
        /// no longer exists. Values are written straight into the properties as they are read, with
        /// no rollback, so an exception part way through leaves a mix of old and new settings.
        /// </summary>
        public void LoadConfiguration()
        {
            // RestoreDirectory makes the dialog restore the process's current directory after it
            // closes, so picking a file here does not move where later relative paths resolve. The
            // filter only offers files ending in .gxconf.
            OpenFileDialog ofd = new OpenFileDialog
            {
                Filter = "(*.gxconf)|*.gxconf",
                RestoreDirectory = true
            };
            // When File.Exists returns false the method returns silently, exactly as on cancel.
            if (ofd.ShowDialog() == DialogResult.OK && File.Exists(ofd.FileName))
            {
                // Only SerializationException is caught below. Other exceptions leave this method
                // and reach the caller, for example an out-of-range index from a short array in
                // the file, a FormatException from Convert.ToInt16, or an
                // ArgumentOutOfRangeException from a DateTime constructor.
                try
                {
                    // The StreamReader is used only for its BaseStream, which is handed to the
                    // serializer, so the reader's text decoding plays no part. Disposing the
                    // reader at the end of the block closes the file.
                    using (var sr = new StreamReader(ofd.FileName))
                    {

                        // conf is used without a null check, so the file must deserialize to a
                        // GX103Configuration; the as cast gives null for any other type.
                        GX103Configuration conf = serializer.ReadObject(sr.BaseStream) as GX103Configuration;
                        // The name is copied as it stands, with no trimming or validation.
                        DeviceName = conf.DeviceName;
                        // Language codes are exact and case-sensitive. Any value other than "EN"
                        // or "DE", including null, leaves IsEnglish and IsGerman as they were
                        // before loading.
                        if (conf.Language == "EN")
                        {
                            IsEnglish = true;
                            IsGerman = false;
                        }
                        else if (conf.Language == "DE")
                        {
                            IsGerman = true;
                            IsEnglish = false;
                        }
                        // Tels must hold at least six entries; positions 0 to 5 map to TEL1 to
                        // TEL6, extra entries are ignored, and fewer than six throws an
                        // out-of-range exception that is not caught here.
                        TEL1 = conf.Tels[0];
                        TEL2 = conf.Tels[1];
                        TEL3 = conf.Tels[2];
                        TEL4 = conf.Tels[3];
                        TEL5 = conf.Tels[4];
                        TEL6 = conf.Tels[5];

                        // A StatusInterval of 24 disables the interval; any other value is taken
                        // as the hour of the day. For example 6 gives today's date at 06:00 with
                        // minutes and seconds zero. A value outside 0 to 23 other than 24 makes
                        // the DateTime constructor throw ArgumentOutOfRangeException.
                        if (conf.StatusInterval == 24)
                        {
                            // StatusIntervalValue is left at its current value in this branch.
                            StatusIntervalEnabled = false;

                        }
                        else
                        {
                            StatusIntervalEnabled = true;
                            StatusIntervalValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, conf.StatusInterval, 0, 0);
                        }

                        // Each TelTypes entry picks one of three modes for the telephone number at
                        // the same position: "C" sets Call, "S" sets SMS and the digit "0" sets
                        // None, each branch clearing the other two. Any other value, including
                        // null or a lowercase letter, leaves all three flags for that number
                        // untouched. TelTypes needs at least six entries.
                        if (conf.TelTypes[0] == "C")
                        {
                            Call1 = true;
                            SMS1 = false;
                            None1 = false;
                        }
                        else if (conf.TelTypes[0] == "S")
                        {
                            Call1 = false;
                            SMS1 = true;
                            None1 = false;
                        }
                        else if (conf.TelTypes[0] == "0")
                        {
                            Call1 = false;
                            SMS1 = false;
                            None1 = true;
                        }
                        // Same mapping for the second number; the six blocks differ only in the
                        // index and the property suffix.
                        if (conf.TelTypes[1] == "C")
                        {
                            Call2 = true;
                            SMS2 = false;
                            None2 = false;
                        }
                        else if (conf.TelTypes[1] == "S")
                        {
                            Call2 = false;
                            SMS2 = true;
                            None2 = false;
                        }
                        else if (conf.TelTypes[1] == "0")
                        {
                            Call2 = false;
                            SMS2 = false;
                            None2 = true;
                        }
                        // Third number, TEL3, same three codes.
                        if (conf.TelTypes[2] == "C")
                        {
                            Call3 = true;
                            SMS3 = false;
                            None3 = false;
                        }
                        else if (conf.TelTypes[2] == "S")
                        {
                            Call3 = false;
                            SMS3 = true;
                            None3 = false;
                        }
                        else if (conf.TelTypes[2] == "0")
                        {
                            Call3 = false;
                            SMS3 = false;
                            None3 = true;
                        }
                        // Fourth number, TEL4.
                        if (conf.TelTypes[3] == "C")
                        {
                            Call4 = true;
                            SMS4 = false;
                            None4 = false;
                        }
                        else if (conf.TelTypes[3] == "S")
                        {
                            Call4 = false;
                            SMS4 = true;
                            None4 = false;
                        }
                        else if (conf.TelTypes[3] == "0")
                        {
                            Call4 = false;
                            SMS4 = false;
                            None4 = true;
                        }
                        // Fifth number, TEL5.
                        if (conf.TelTypes[4] == "C")
                        {
                            Call5 = true;
                            SMS5 = false;
                            None5 = false;
                        }
                        else if (conf.TelTypes[4] == "S")
                        {
                            Call5 = false;
                            SMS5 = true;
                            None5 = false;
                        }
                        else if (conf.TelTypes[4] == "0")
                        {
                            Call5 = false;
                            SMS5 = false;
                            None5 = true;
                        }
                        // Last of the six blocks; index 5 belongs to TEL6.
                        if (conf.TelTypes[5] == "C")
                        {
                            Call6 = true;
                            SMS6 = false;
                            None6 = false;
                        }
                        else if (conf.TelTypes[5] == "S")
                        {
                            Call6 = false;
                            SMS6 = true;
                            None6 = false;
                        }
                        else if (conf.TelTypes[5] == "0")
                        {
                            Call6 = false;
                            SMS6 = false;
                            None6 = true;
                        }

                        // Holdalarms2 holds one entry per weekday, from index 0 for Sunday to 6
                        // for Saturday, and the all-days window at index 7. An empty string means
                        // the day is inactive, and its times are reset to 00:00. A null entry
                        // throws here.
                        if (conf.Holdalarms2[0] == "")
                        {
                            // Setting both times to 00:00 of today clears any window left from an
                            // earlier load. SundayFrom is not touched in this branch.
                            Sunday = false;
                            SundayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            SundayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            // A non-empty entry turns the day on and clears AllDays; whether the
                            // week collapses to one all-days window is decided again after
                            // Saturday.
                            Sunday = true;
                            AllDays = false;
                            // t is the Holdalarms2 index handed to ParseDate2 by ref; for Sunday
                            // it is 0.
                            int t = 0;
                            // Fresh two-element arrays for each day keep one day's parsed strings
                            // out of the next day's values.
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            SundayFrom = true;
                            // Convert.ToInt16 parses each string; for example hours "07" and "17"
                            // with minutes "30" and "00" give a window from 07:30 to 17:00 today.
                            // A non-numeric string throws FormatException, and an hour above 23 or
                            // a minute above 59 makes the DateTime constructor throw
                            // ArgumentOutOfRangeException.
                            SundayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            SundayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }

                        // Each later day block mirrors Sunday's: an empty entry turns the day off
                        // with 00:00 times, a non-empty one turns it on, clears AllDays and parses
                        // its window.
                        if (conf.Holdalarms2[1] == "")
                        {
                            Monday = false;
                            MondayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            MondayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            // Monday reads index 1; the following days continue in order, Tuesday
                            // 2 through Saturday 6.
                            Monday = true;
                            AllDays = false;
                            int t = 1;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            MondayFrom = true;
                            MondayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            MondayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // Tuesday, index 2.
                        if (conf.Holdalarms2[2] == "")
                        {
                            Tuesday = false;
                            TuesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            TuesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            Tuesday = true;
                            AllDays = false;
                            int t = 2;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            TuesdayFrom = true;
                            TuesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            TuesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // Wednesday, index 3.
                        if (conf.Holdalarms2[3] == "")
                        {
                            Wednesday = false;
                            WednesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            WednesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            Wednesday = true;
                            AllDays = false;
                            int t = 3;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            WednesdayFrom = true;
                            WednesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            WednesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // Thursday, index 4.
                        if (conf.Holdalarms2[4] == "")
                        {
                            Thursday = false;
                            ThursdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            ThursdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            Thursday = true;
                            AllDays = false;
                            int t = 4;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            ThursdayFrom = true;
                            ThursdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            ThursdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // Friday, index 5.
                        if (conf.Holdalarms2[5] == "")
                        {
                            Friday = false;
                            FridayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            FridayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            Friday = true;
                            AllDays = false;
                            int t = 5;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            FridayFrom = true;
                            FridayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            FridayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // Saturday, index 6, the last single-day entry.
                        if (conf.Holdalarms2[6] == "")
                        {
                            Saturday = false;
                            SaturdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            SaturdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                        }
                        else
                        {

                            Saturday = true;
                            AllDays = false;
                            int t = 6;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            SaturdayFrom = true;
                            SaturdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            SaturdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // The collapse into one all-days window is only considered when all seven
                        // days are on; if any day is off, the single-day settings stay as loaded.
                        if (Monday && Tuesday && Wednesday && Thursday && Friday && Saturday && Sunday)
                        {
                            // Every value compared here was built from the current date with zero
                            // seconds, so the check matches each day's start and end hour and
                            // minute against Monday's. All twelve comparisons must hold for the
                            // schedule to collapse.
                            if ((MondayFromValue == TuesdayFromValue) && (MondayFromValue == WednesdayFromValue) && (MondayFromValue == ThursdayFromValue) && (MondayFromValue == FridayFromValue) && (MondayFromValue == SaturdayFromValue) && (MondayFromValue == SundayFromValue) && (MondayToValue == TuesdayToValue) && (MondayToValue == WednesdayToValue) && (MondayToValue == ThursdayToValue) && (MondayToValue == FridayToValue) && (MondayToValue == SaturdayToValue) && (MondayToValue == SundayToValue))
                            {
                                // The seven day flags are cleared and AllDays is set, replacing
                                // seven identical windows with one. The day From flags and the
                                // per-day time values set above stay in place.
                                Monday = false;
                                Tuesday = false;
                                Wednesday = false;
                                Thursday = false;
                                Friday = false;
                                Saturday = false;
                                Sunday = false;
                                AllDays = true;
                                int t = 0;
                                string[] off1 = new string[2];
                                string[] off2 = new string[2];
                                // The all-days times come from the loaded file's Sunday entry,
                                // which equals every other day here. Hours land in off1 and
                                // minutes in off2, in the same From/To order as for single days.
                                ParseDate2(ref off1, ref off2, ref t, conf);
                                // Example: if every day held 08:00 to 17:00, AllDaysFromValue
                                // becomes today at 08:00, AllDaysToValue today at 17:00, and all
                                // seven day flags read false.
                                AllDaysFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                                AllDaysToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                            }
                        }
                        // The all-days window that SaveConfiguration writes to index 7.
                        if (conf.Holdalarms2[7] != "")
                        {
                            // A non-empty index 7 sets AllDays whatever the seven day entries
                            // held, and its times overwrite any all-days times from the collapse
                            // above. The single-day flags are not cleared here, so a file with
                            // both day entries and index 7 leaves both turned on.
                            AllDays = true;
                            int t = 7;
                            string[] off1 = new string[2];
                            string[] off2 = new string[2];
                            ParseDate2(ref off1, ref off2, ref t, conf);
                            AllDaysFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[0]), Convert.ToInt16(off2[0]), 0);
                            AllDaysToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(off1[1]), Convert.ToInt16(off2[1]), 0);
                        }
                        // The twelve arrays form six pairs, one per hold alarm: time1 with time2
                        // for the first, time3 with time4 for the second, and so on. In each pair
                        // the first array gives hours and the second minutes, element 0 the From
                        // time and element 1 the To time.
                        string[] time1 = new string[2];
                        string[] time2 = new string[2];
                        string[] time3 = new string[2];
                        string[] time4 = new string[2];
                        string[] time5 = new string[2];
                        string[] time6 = new string[2];
                        string[] time7 = new string[2];
                        string[] time8 = new string[2];
                        string[] time9 = new string[2];
                        string[] time10 = new string[2];
                        string[] time11 = new string[2];
                        string[] time12 = new string[2];
                        // The indicators are read only after being passed by ref to ParseDate2; if
                        // one were still empty when read, indexing it would throw
                        // IndexOutOfRangeException.
                        string indicator1 = "";
                        string indicator2 = "";
                        string indicator3 = "";
                        string indicator4 = "";
                        string indicator5 = "";
                        string indicator6 = "";
                        // num is shared by all six ParseDate2 calls and passed by ref. The first
                        // call relies on this initial 0, while every later block assigns its index
                        // right before its call, so nothing an earlier call leaves in num carries
                        // over.
                        int num = 0;
                        // A hold alarm counts as off when its text contains "off" or "aus"
                        // anywhere, matched case-sensitively with ordinal comparison. Holdalarms
                        // must have at least six entries, and a null entry throws
                        // NullReferenceException on Contains.
                        if (conf.Holdalarms[0].Contains("off") || conf.Holdalarms[0].Contains("aus"))
                        {
                            // When off, both times reset to 00:00 today and all seven day flags
                            // are cleared.
                            Holdalarm1FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm1ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm1Mo = false;
                            Holdalarm1Tu = false;
                            Holdalarm1We = false;
                            Holdalarm1Th = false;
                            Holdalarm1Fr = false;
                            Holdalarm1Sa = false;
                            Holdalarm1Su = false;
                        }
                        else
                        {
                            // The four-argument overload with num at 0 reads Holdalarms entry 0
                            // and, besides the times, returns the day mask in indicator1.
                            ParseDate2(ref time1, ref time2, ref num, ref indicator1, conf);
                            Holdalarm1FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time1[0]), Convert.ToInt16(time2[0]), 0);
                            Holdalarm1ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time1[1]), Convert.ToInt16(time2[1]), 0);

                            // The mask starts on Sunday: character 0 is Sunday, 1 Monday through 6
                            // Saturday, and only '1' turns a day on. For example "0111110" enables
                            // Monday to Friday and disables Saturday and Sunday. The mask needs at
                            // least seven characters; any further characters are ignored.
                            if (indicator1[0] == '1') Holdalarm1Su = true; else Holdalarm1Su = false;
                            if (indicator1[1] == '1') Holdalarm1Mo = true; else Holdalarm1Mo = false;
                            if (indicator1[2] == '1') Holdalarm1Tu = true; else Holdalarm1Tu = false;
                            if (indicator1[3] == '1') Holdalarm1We = true; else Holdalarm1We = false;
                            if (indicator1[4] == '1') Holdalarm1Th = true; else Holdalarm1Th = false;
                            if (indicator1[5] == '1') Holdalarm1Fr = true; else Holdalarm1Fr = false;
                            if (indicator1[6] == '1') Holdalarm1Sa = true; else Holdalarm1Sa = false;
                        }

                        // Second hold alarm; the same off test and mask layout as the first.
                        if (conf.Holdalarms[1].Contains("off") || conf.Holdalarms[1].Contains("aus"))
                        {
                            Holdalarm2FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm2ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm2Mo = false;
                            Holdalarm2Tu = false;
                            Holdalarm2We = false;
                            Holdalarm2Th = false;
                            Holdalarm2Fr = false;
                            Holdalarm2Sa = false;
                            Holdalarm2Su = false;
                        }
                        else
                        {
                            // num is set on the same line just before the call; index 1 fills
                            // time3, time4 and indicator2 for the second hold alarm.
                            num = 1;ParseDate2(ref time3, ref time4, ref num, ref indicator2, conf);
                            Holdalarm2FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time3[0]), Convert.ToInt16(time4[0]), 0);
                            Holdalarm2ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time3[1]), Convert.ToInt16(time4[1]), 0);

                            if (indicator2[0] == '1') Holdalarm2Su = true; else Holdalarm2Su = false;
                            if (indicator2[1] == '1') Holdalarm2Mo = true; else Holdalarm2Mo = false;
                            if (indicator2[2] == '1') Holdalarm2Tu = true; else Holdalarm2Tu = false;
                            if (indicator2[3] == '1') Holdalarm2We = true; else Holdalarm2We = false;
                            if (indicator2[4] == '1') Holdalarm2Th = true; else Holdalarm2Th = false;
                            if (indicator2[5] == '1') Holdalarm2Fr = true; else Holdalarm2Fr = false;
                            if (indicator2[6] == '1') Holdalarm2Sa = true; else Holdalarm2Sa = false;
                        }

                        if (conf.Holdalarms[2].Contains("off") || conf.Holdalarms[2].Contains("aus"))
                        {
                            Holdalarm3FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm3ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm3Mo = false;
                            Holdalarm3Tu = false;
                            Holdalarm3We = false;
                            Holdalarm3Th = false;
                            Holdalarm3Fr = false;
                            Holdalarm3Sa = false;
                            Holdalarm3Su = false;
                        }
                        else
                        {
                            // Index 2 reads the third hold alarm; the remaining blocks follow with
                            // 3, 4 and 5.
                            num = 2;
                            ParseDate2(ref time5, ref time6, ref num, ref indicator3, conf);
                            Holdalarm3FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time5[0]), Convert.ToInt16(time6[0]), 0);
                            Holdalarm3ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time5[1]), Convert.ToInt16(time6[1]), 0);

                            if (indicator3[0] == '1') Holdalarm3Su = true; else Holdalarm3Su = false;
                            if (indicator3[1] == '1') Holdalarm3Mo = true; else Holdalarm3Mo = false;
                            if (indicator3[2] == '1') Holdalarm3Tu = true; else Holdalarm3Tu = false;
                            if (indicator3[3] == '1') Holdalarm3We = true; else Holdalarm3We = false;
                            if (indicator3[4] == '1') Holdalarm3Th = true; else Holdalarm3Th = false;
                            if (indicator3[5] == '1') Holdalarm3Fr = true; else Holdalarm3Fr = false;
                            if (indicator3[6] == '1') Holdalarm3Sa = true; else Holdalarm3Sa = false;
                        }
                        if (conf.Holdalarms[3].Contains("off") || conf.Holdalarms[3].Contains("aus"))
                        {
                            Holdalarm4FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm4ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm4Mo = false;
                            Holdalarm4Tu = false;
                            Holdalarm4We = false;
                            Holdalarm4Th = false;
                            Holdalarm4Fr = false;
                            Holdalarm4Sa = false;
                            Holdalarm4Su = false;
                        }
                        else
                        {
                            // Index 3 fills time7, time8 and indicator4.
                            num = 3;ParseDate2(ref time7, ref time8, ref num, ref indicator4, conf);
                            Holdalarm4FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time7[0]), Convert.ToInt16(time8[0]), 0);
                            Holdalarm4ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time7[1]), Convert.ToInt16(time8[1]), 0);

                            if (indicator4[0] == '1') Holdalarm4Su = true; else Holdalarm4Su = false;
                            if (indicator4[1] == '1') Holdalarm4Mo = true; else Holdalarm4Mo = false;
                            if (indicator4[2] == '1') Holdalarm4Tu = true; else Holdalarm4Tu = false;
                            if (indicator4[3] == '1') Holdalarm4We = true; else Holdalarm4We = false;
                            if (indicator4[4] == '1') Holdalarm4Th = true; else Holdalarm4Th = false;
                            if (indicator4[5] == '1') Holdalarm4Fr = true; else Holdalarm4Fr = false;
                            if (indicator4[6] == '1') Holdalarm4Sa = true; else Holdalarm4Sa = false;
                        }
                        if (conf.Holdalarms[4].Contains("off") || conf.Holdalarms[4].Contains("aus"))
                        {
                            Holdalarm5FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm5ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm5Mo = false;
                            Holdalarm5Tu = false;
                            Holdalarm5We = false;
                            Holdalarm5Th = false;
                            Holdalarm5Fr = false;
                            Holdalarm5Sa = false;
                            Holdalarm5Su = false;
                        }
                        else
                        {
                            // Index 4 fills time9, time10 and indicator5.
                            num = 4;ParseDate2(ref time9, ref time10, ref num, ref indicator5, conf);
                            Holdalarm5FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time9[0]), Convert.ToInt16(time10[0]), 0);
                            Holdalarm5ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time9[1]), Convert.ToInt16(time10[1]), 0);

                            if (indicator5[0] == '1') Holdalarm5Su = true; else Holdalarm5Su = false;
                            if (indicator5[1] == '1') Holdalarm5Mo = true; else Holdalarm5Mo = false;
                            if (indicator5[2] == '1') Holdalarm5Tu = true; else Holdalarm5Tu = false;
                            if (indicator5[3] == '1') Holdalarm5We = true; else Holdalarm5We = false;
                            if (indicator5[4] == '1') Holdalarm5Th = true; else Holdalarm5Th = false;
                            if (indicator5[5] == '1') Holdalarm5Fr = true; else Holdalarm5Fr = false;
                            if (indicator5[6] == '1') Holdalarm5Sa = true; else Holdalarm5Sa = false;
                        }
                        if (conf.Holdalarms[5].Contains("off") || conf.Holdalarms[5].Contains("aus"))
                        {
                            Holdalarm6FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm6ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
                            Holdalarm6Mo = false;
                            Holdalarm6Tu = false;
                            Holdalarm6We = false;
                            Holdalarm6Th = false;
                            Holdalarm6Fr = false;
                            Holdalarm6Sa = false;
                            Holdalarm6Su = false;
                        }
                        else
                        {

                            // Index 5, the last hold alarm, fills time11, time12 and indicator6.
                            num = 5;ParseDate2(ref time11, ref time12, ref num, ref indicator6, conf);
                            Holdalarm6FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time11[0]), Convert.ToInt16(time12[0]), 0);
                            Holdalarm6ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(time11[1]), Convert.ToInt16(time12[1]), 0);

                            if (indicator6[0] == '1') Holdalarm6Su = true; else Holdalarm6Su = false;
                            if (indicator6[1] == '1') Holdalarm6Mo = true; else Holdalarm6Mo = false;
                            if (indicator6[2] == '1') Holdalarm6Tu = true; else Holdalarm6Tu = false;
                            if (indicator6[3] == '1') Holdalarm6We = true; else Holdalarm6We = false;
                            if (indicator6[4] == '1') Holdalarm6Th = true; else Holdalarm6Th = false;
                            if (indicator6[5] == '1') Holdalarm6Fr = true; else Holdalarm6Fr = false;
                            if (indicator6[6] == '1') Holdalarm6Sa = true; else Holdalarm6Sa = false;
                        }

                        // For speaker, microphone, melody and volume, zero means disabled and any
                        // other value means enabled; the paired ifs are opposite conditions, so
                        // exactly one runs each time.
                        if (conf.Speaker == 0)
                        {
                            SpeakerEnabled = false;
                        }
                        if (conf.Speaker != 0)
                        {
                            SpeakerEnabled = true;
                        }
                        if (conf.Microphone == 0)
                        {
                            MicrophoneEnabled = false;
                        }
                        if (conf.Microphone != 0)
                        {
                            MicrophoneEnabled = true;
                        }
                        if (conf.Melody == 0)
                        {
                            MelodyEnabled = false;
                        }
                        if (conf.Melody != 0)
                        {
                            MelodyEnabled = true;
                        }
                        if (conf.Volume == 0)
                        {
                            VolumeEnabled = false;
                        }
                        if (conf.Volume != 0)
                        {
                            VolumeEnabled = true;
                        }
                        // Unlike Voice, Move and Shock further down, these four numbers are copied
                        // even when zero, so a disabled speaker also gets SpeakerValue 0.
                        SpeakerValue = conf.Speaker;
                        MicrophoneValue = conf.Microphone;
                        MelodyValue = conf.Melody;
                        VolumeValue = conf.Volume;
                        // The two Beep properties are written as an opposite pair.
                        if (conf.Beep == true)
                        {
                            BeepIsOn = true;
                            BeepIsOff = false;
                        }
                        else if (conf.Beep == false)
                        {
                            BeepIsOn = false;
                            BeepIsOff = true;
                        }

                        // Only these three spellings of off are recognised; Incall codes are
                        // otherwise exact and case-sensitive. Each Incall branch sets its own flag
                        // and clears IncallAll and IncallGPSMAP, but none clears the other mode
                        // flags such as IncallOff or IncallGPS, so those keep whatever value they
                        // had before loading.
                        if (conf.Incall == "off" || conf.Incall == "Off" || conf.Incall == "OFF")
                        {
                            IncallOff = true;
                            IncallGPSMAP = false;
                            IncallAll = false;
                        }
                        // GPS sets IncallGPS while IncallOff, IncallSilent and IncallAlarm are
                        // left as they were.
                        if (conf.Incall == "GPS")
                        {
                            IncallGPS = true;
                            IncallAll = false;
                            IncallGPSMAP = false;
                        }
                        // CALLSILENT sets IncallSilent with the same two flags cleared.
                        if (conf.Incall == "CALLSILENT")
                        {
                            IncallSilent = true;
                            IncallAll = false;
                            IncallGPSMAP = false;
                        }
                        // ALERT sets IncallAlarm with the same two flags cleared.
                        if (conf.Incall == "ALERT")
                        {
                            IncallAlarm = true;
                            IncallAll = false;
                            IncallGPSMAP = false;
                        }
                        // GPSMAP is the one code that turns on two flags, IncallGPSMAP and
                        // IncallGPS together.
                        if (conf.Incall == "GPSMAP")
                        {
                            IncallGPSMAP = true;
                            IncallGPS = true;
                            IncallAll = false;
                        }
                        // This runs after the mode branches, so a true conf.IncallAll overrides
                        // the IncallAll = false written by any of them. When it is false,
                        // IncallAll keeps what the branches left, which is false after any matched
                        // code.
                        if (conf.IncallAll)
                        {
                            IncallAll = true;
                        }
                        // Idle alarm and GPS save values are copied with no range check.
                        IdlealarmValue = conf.Idlealarm;
                        GPSValue = conf.GPSSave;
                        // For Voice, Move and Shock a zero means disabled, and the value property
                        // is then set to 1 rather than 0. For example Move 0 gives MoveEnabled
                        // false and MoveValue 1, while Move 5 gives MoveEnabled true and MoveValue
                        // 5.
                        if (conf.Voice != 0)
                        {
                            VoiceEnabled = true;
                            VoiceValue = conf.Voice;
                        }
                        if (conf.Voice == 0)
                        {
                            VoiceEnabled = false;
                            VoiceValue = 1;
                        }
                        // Same rule as Voice: nonzero enables and copies, zero disables and sets
                        // 1.
                        if (conf.Move != 0)
                        {
                            MoveEnabled = true;
                            MoveValue = conf.Move;
                        }
                        if (conf.Move == 0)
                        {
                            MoveEnabled = false;
                            MoveValue = 1;
                        }
                        // Same rule again for Shock.
                        if (conf.Shock != 0)
                        {
                            ShockEnabled = true;
                            ShockValue = conf.Shock;
                        }
                        if (conf.Shock == 0)
                        {
                            ShockEnabled = false;
                            ShockValue = 1;
                        }

                        // LEDs maps to LedsEnabled in both directions.
                        if (conf.LEDs)
                        {
                            LedsEnabled = true;
                        }
                        else
                        {
                            LedsEnabled = false;
                        }
                        // Extern codes are exact, case-sensitive matches. Each matching branch
                        // only sets its own flag to true; none clears the other Extern flags, and
                        // an unknown code sets nothing. NO and NC both take their value from
                        // ExternTime.
                        if (conf.Extern == "NO")
                        {
                            ExternNO = true;
                            ExternNOValue = conf.ExternTime;
                        }
                        if (conf.Extern == "NC")
                        {
                            ExternNC = true;
                            ExternNCValue = conf.ExternTime;
                        }
                        // PIR sets its flag and chooses ExternType from the PIR text below.
                        if (conf.Extern == "PIR")
                        {
                            ExternPIR = true;
                            // PIR sensitivity maps LOW to 0, MID to 1 and every other value,
                            // including null, to 2.
                            if (conf.PIR == "LOW")
                            {
                                ExternType = 0;
                            }

                            else if (conf.PIR == "MID")
                            {
                                ExternType = 1;
                            }
                            else
                            {
                                ExternType = 2;
                            }
                        }

                        // COMMANDER and OFF only set their own flag, with no value attached.
                        if (conf.Extern == "COMMANDER")
                        {
                            ExternCommander = true;
                        }
                        if (conf.Extern == "OFF")
                        {
                            ExternOff = true;
                        }
                        // Relay follows the same pattern: only the matching flag is set to true,
                        // nothing is cleared, and only ALARM copies RelayTime.
                        if (conf.Relay == "ON")
                        {
                            RelayIsOn = true;
                        }
                        if (conf.Relay == "OFF")
                        {
                            RelayIsOff = true;
                        }
                        if (conf.Relay == "ALARM")
                        {
                            RelayAlarm = true;
                            RelayAlarmValue = conf.RelayTime;
                        }
                        // Lock, Longhear, Diagnose and USB are only ever set to true here. A false
                        // value in the file leaves the property at its current value, so loading
                        // never switches these options off.
                        if (conf.Lock)
                        {
                            LockEnabled = true;
                        }

                        if (conf.Longhear)
                        {
                            LonghearEnabled = true;
                        }

                        if (conf.Diagnose)
                        {
                            DiagnoseEnabled = true;
                        }
                        if (conf.USB)
                        {
                            USBEnabled = true;
                        }
                        // Alarm and GPS are written as opposite enabled and disabled pairs in both
                        // directions.
                        if (conf.Alarm)
                        {
                            IsAlarmDisabled = false;
                            IsAlarmEnabled = true;
                        }
                        else
                        {
                            IsAlarmEnabled = false;
                            IsAlarmDisabled = true;
                        }
                        if (conf.GPS)
                        {
                            IsGPSEnabled = true;
                            IsGPSDisabled = false;
                        }
                        else
                        {
                            IsGPSEnabled = false;
                            IsGPSDisabled = true;
                        }

                        // GSMALARMValue is copied only when the flag is on; when it is off the
                        // value keeps its current contents.
                        if (conf.GSMAlarm)
                        {
                            GSMALARMEnabled = true;
                            GSMALARMValue = conf.GSMAlarmValue;
                        }
                        else
                        {
                            GSMALARMEnabled = false;
                        }
                        // GPSAlarm works like GSMAlarm: the value is copied only with the flag on.
                        if (conf.GPSAlarm)
                        {
                            GPSALARMEnabled = true;
                            GPSALARMValue = conf.GPSAlarmValue;
                        }
                        else
                        {
                            GPSALARMEnabled = false;
                        }

                        // The two GPSMAPAlarm checks are opposite conditions, so exactly one runs
                        // and GPSMAPALARMEnabled is written either way.
                        if (conf.GPSMAPAlarm)
                        {
                            GPSMAPALARMEnabled = true;
                        }

                        if (!conf.GPSMAPAlarm)
                        {
                            GPSMAPALARMEnabled = false;
                        }

                        // Map type matching is exact; only the matched option is set to true and
                        // the other is not cleared. Any other value leaves both as they were.
                        if (conf.MapType == "Google")
                        {
                            GoogleChecked = true;
                        }
                        else if (conf.MapType == "OSM")
                        {
                            OSMChecked = true;
                        }

                        // Zoom values 0 to 6 are used as they are, and 100 to 106 map to 0 to 6 by
                        // dropping the 100. For example 103 gives 3, while 7, 99 or 107 all fall
                        // to the default of 0.
                        switch (conf.MapZoom)
                        {
                            case 0:
                                SelectedMapZoom = 0;
                                break;
                            case 1:
                                SelectedMapZoom = 1;
                                break;
                            case 2:
                                SelectedMapZoom = 2;
                                break;
                            case 3:
                                SelectedMapZoom = 3;
                                break;
                            case 4:
                                SelectedMapZoom = 4;
                                break;
                            case 5:
                                SelectedMapZoom = 5;
                                break;
                            case 6:
                                SelectedMapZoom = 6;
                                break;
                            case 100:
                                SelectedMapZoom = 0;
                                break;
                            case 101:
                                SelectedMapZoom = 1;
                                break;
                            case 102:
                                SelectedMapZoom = 2;
                                break;
                            case 103:
                                SelectedMapZoom = 3;
                                break;
                            case 104:
                                SelectedMapZoom = 4;
                                break;
                            case 105:
                                SelectedMapZoom = 5;
                                break;
                            case 106:
                                SelectedMapZoom = 6;
                                break;
                            default:
                                SelectedMapZoom = 0;
                                break;
                        }
                        // Each custom text is copied only when its flag is set; otherwise the text
                        // property is set to null rather than left alone, so no text from an
                        // earlier load remains with the flag off.
                        if (conf.VoiceCustomTextEnabled)
                        {
                            CustomVoiceTextEnabled = true;
                            CustomVoiceText = conf.VoiceCustomText;
                        }
                        else
                        {
                            CustomVoiceTextEnabled = false;
                            CustomVoiceText = null;
                        }

                        // Same rule for the shock text.
                        if (conf.ShockCustomTextEnabled)
                        {
                            CustomShockTextEnabled = true;
                            CustomShockText = conf.ShockCustomText;
                        }
                        else
                        {
                            CustomShockTextEnabled = false;
                            CustomShockText = null;
                        }
                        // Same rule for the move text.
                        if (conf.MoveCustomTextEnabled)
                        {
                            CustomMoveTextEnabled = true;
                            CustomMoveText = conf.MoveCustomText;
                        }
                        else
                        {
                            CustomMoveTextEnabled = false;
                            CustomMoveText = null;
                        }
                        // Same rule for the extern text.
                        if (conf.ExternCustomTextEnabled)
                        {
                            CustomExternTextEnabled = true;
                            CustomExternText = conf.ExternCustomText;
                        }
                        else
                        {
                            CustomExternTextEnabled = false;
                            CustomExternText = null;
                        }
                        // Notruf maps to Notruftaste in both directions.
                        if (conf.Notruf)
                        {
                            Notruftaste = true;
                        }
                        else
                        {
                            Notruftaste = false;
                        }
                    }
                }
                catch (System.Runtime.Serialization.SerializationException)
                {
                    // MessageBox is written with its full namespace because System.Windows.Forms,
                    // also imported, defines a MessageBox of its own. The catch sits outside the
                    // using block, so the reader is disposed and the file closed before the box
                    // appears. The German text says the file format is wrong or the file is
                    // damaged.
                    System.Windows.MessageBox.Show("Falsches Dateiformat oder die Datei ist beschädigt.", "Fehler", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
    }
}
