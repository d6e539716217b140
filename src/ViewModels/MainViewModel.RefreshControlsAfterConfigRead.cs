/*
 * Copies the settings held in the config field into this partial view model's properties, one
 * group after another. Config strings, numbers and flags become sets of exclusive booleans, enable
 * switches and DateTime values for time pickers. Time windows come from the seven weekday entries
 * of Holdalarms2 and the six entries of Holdalarms. For each, ParseDate fills two-element from/to
 * string arrays chosen by a depth index, and the parsed hour and minute are put on today's date.
 * The weekday block must run before the all-days check, because that check compares the weekday
 * properties just set. Many groups set a property only when a config value matches, so properties
 * for unmatched values keep whatever they held before the call.
 */
using Caliburn.Micro;
using System;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

namespace GX103.ViewModels
{
    public partial class MainViewModel : PropertyChangedBase
    {
		/// <summary>
		/// Reads config in one pass and returns nothing. If ParseDate's output is non-numeric
		/// (Convert.ToInt16 throws), holds an hour above 23 or a minute above 59 (the DateTime
		/// constructor throws), or a details string is shorter than seven characters, the method
		/// stops partway: earlier properties are already updated and later ones are untouched.
		/// </summary>
		public void RefreshControlsAfterConfigRead()
		{
			DeviceName = config.DeviceName;
			// Only the exact, case-sensitive codes EN and DE switch the language pair; any other
			// value leaves both IsEnglish and IsGerman unchanged.
			if (config.Language == "EN")
			{
				IsEnglish = true;
				IsGerman = false;
			}
			else if (config.Language == "DE")
			{
				IsGerman = true;
				IsEnglish = false;
			}
			// Tels must hold at least six entries: index 0 feeds TEL1 and index 5 feeds TEL6, and
			// a shorter collection throws on indexing.
			TEL1 = config.Tels[0];
			TEL2 = config.Tels[1];
			TEL3 = config.Tels[2];
			TEL4 = config.Tels[3];
			TEL5 = config.Tels[4];
			TEL6 = config.Tels[5];
			// A status interval of 24 switches the periodic status off and leaves the picker value
			// untouched.
			if (config.StatusInterval == 24)
			{
				StatusIntervalEnabled = false;
			}
			else
			{
				StatusIntervalEnabled = true;
				// Any other interval is used as the hour of a time-of-day picker, so it must be 0
				// to 23; for example 6 gives today at 06:00:00.
				StatusIntervalValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, config.StatusInterval, 0, 0);
			}
			// Each TelTypes entry carries its own slot number in the code: entry 0 is CAL1, SMS1
			// or TEL1, and entry 5 is CAL6, SMS6 or TEL6. CAL selects Call, SMS selects SMS and
			// TEL selects None, with exactly one of the slot's three flags set true. An unmatched
			// code, such as CAL2 in entry 0, leaves that slot's flags as they were.
			if (config.TelTypes[0] == "CAL1")
			{
				Call1 = true;
				SMS1 = false;
				None1 = false;
			}
			else if (config.TelTypes[0] == "SMS1")
			{
				Call1 = false;
				SMS1 = true;
				None1 = false;
			}
			else if (config.TelTypes[0] == "TEL1")
			{
				Call1 = false;
				SMS1 = false;
				None1 = true;
			}
			if (config.TelTypes[1] == "CAL2")
			{
				Call2 = true;
				SMS2 = false;
				None2 = false;
			}
			else if (config.TelTypes[1] == "SMS2")
			{
				Call2 = false;
				SMS2 = true;
				None2 = false;
			}
			else if (config.TelTypes[1] == "TEL2")
			{
				Call2 = false;
				SMS2 = false;
				None2 = true;
			}
			if (config.TelTypes[2] == "CAL3")
			{
				Call3 = true;
				SMS3 = false;
				None3 = false;
			}
			else if (config.TelTypes[2] == "SMS3")
			{
				Call3 = false;
				SMS3 = true;
				None3 = false;
			}
			else if (config.TelTypes[2] == "TEL3")
			{
				Call3 = false;
				SMS3 = false;
				None3 = true;
			}
			if (config.TelTypes[3] == "CAL4")
			{
				Call4 = true;
				SMS4 = false;
				None4 = false;
			}
			else if (config.TelTypes[3] == "SMS4")
			{
				Call4 = false;
				SMS4 = true;
				None4 = false;
			}
			else if (config.TelTypes[3] == "TEL4")
			{
				Call4 = false;
				SMS4 = false;
				None4 = true;
			}
			if (config.TelTypes[4] == "CAL5")
			{
				Call5 = true;
				SMS5 = false;
				None5 = false;
			}
			else if (config.TelTypes[4] == "SMS5")
			{
				Call5 = false;
				SMS5 = true;
				None5 = false;
			}
			else if (config.TelTypes[4] == "TEL5")
			{
				Call5 = false;
				SMS5 = false;
				None5 = true;
			}
			if (config.TelTypes[5] == "CAL6")
			{
				Call6 = true;
				SMS6 = false;
				None6 = false;
			}
			else if (config.TelTypes[5] == "SMS6")
			{
				Call6 = false;
				SMS6 = true;
				None6 = false;
			}
			else if (config.TelTypes[5] == "TEL6")
			{
				Call6 = false;
				SMS6 = false;
				None6 = true;
			}
			// Holdalarms2 holds one entry per weekday in Sunday-first order, from index 0 Sunday
			// to index 6 Saturday. An entry containing the lowercase word aus or off marks the day
			// unused. The test is a case-sensitive substring search, so Off would not match.
			if (config.Holdalarms2[0].Contains("aus") || config.Holdalarms2[0].Contains("off"))
			{
				Sunday = false;
				// An unused day still gets defined picker values, midnight today for both ends, so
				// no stale window from an earlier read remains.
				SundayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				SundayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Sunday = true;
				// Any active day turns AllDays off here; the combined check further down may turn
				// it back on.
				AllDays = false;
				// depth tells ParseDate which entry to read and matches this day's Holdalarms2
				// index; the two arrays it fills are read by position below.
				int depth = 0;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				SundayFrom = true;
				// The arrays are read crosswise: from[0] and to[0] are the start hour and minute,
				// and from[1] and to[1] are the end hour and minute. For example, from =
				// {"08","17"} and to = {"30","45"} give a window from 08:30 to 17:45 today.
				// Convert.ToInt16 turns a null element into 0.
				SundayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				SundayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			// Same steps as the Sunday block, with depth 1 selecting the Monday entry; the
			// following blocks use depth 2 to 6 for Tuesday to Saturday.
			if (config.Holdalarms2[1].Contains("aus") || config.Holdalarms2[1].Contains("off"))
			{
				Monday = false;
				MondayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				MondayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Monday = true;
				AllDays = false;
				int depth = 1;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				MondayFrom = true;
				MondayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				MondayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			if (config.Holdalarms2[2].Contains("aus") || config.Holdalarms2[2].Contains("off"))
			{
				Tuesday = false;
				TuesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				TuesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Tuesday = true;
				AllDays = false;
				int depth = 2;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				TuesdayFrom = true;
				TuesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				TuesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			// Wednesday reads entry 3; an unused Wednesday does not touch AllDays, only active
			// days clear it.
			if (config.Holdalarms2[3].Contains("aus") || config.Holdalarms2[3].Contains("off"))
			{
				Wednesday = false;
				WednesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				WednesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Wednesday = true;
				AllDays = false;
				int depth = 3;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				WednesdayFrom = true;
				WednesdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				WednesdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			if (config.Holdalarms2[4].Contains("aus") || config.Holdalarms2[4].Contains("off"))
			{
				Thursday = false;
				ThursdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				ThursdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Thursday = true;
				AllDays = false;
				int depth = 4;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				ThursdayFrom = true;
				ThursdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				ThursdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			if (config.Holdalarms2[5].Contains("aus") || config.Holdalarms2[5].Contains("off"))
			{
				Friday = false;
				FridayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				FridayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Friday = true;
				AllDays = false;
				int depth = 5;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				FridayFrom = true;
				FridayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				FridayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			if (config.Holdalarms2[6].Contains("aus") || config.Holdalarms2[6].Contains("off"))
			{
				Saturday = false;
				SaturdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
				SaturdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
			}
			else
			{
				Saturday = true;
				AllDays = false;
				int depth = 6;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				SaturdayFrom = true;
				SaturdayFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				SaturdayToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			// When all seven days are active with identical start and end times, the per-day view
			// collapses into the single AllDays setting. If any day is off or has a different
			// window, the individual day values set above stay as they are.
			if (Monday && Tuesday && Wednesday && Thursday && Friday && Saturday && Sunday && MondayFromValue == TuesdayFromValue && MondayFromValue == WednesdayFromValue && MondayFromValue == ThursdayFromValue && MondayFromValue == FridayFromValue && MondayFromValue == SaturdayFromValue && MondayFromValue == SundayFromValue && MondayToValue == TuesdayToValue && MondayToValue == WednesdayToValue && MondayToValue == ThursdayToValue && MondayToValue == FridayToValue && MondayToValue == SaturdayToValue && MondayToValue == SundayToValue)
			{
				Monday = false;
				Tuesday = false;
				Wednesday = false;
				Thursday = false;
				Friday = false;
				Saturday = false;
				Sunday = false;
				AllDays = true;
				// Entry 0 is the Sunday entry; since every day matched, it holds the same window
				// as any other day, and it is parsed again to fill the AllDays pickers.
				int depth = 0;
				string[] from = new string[2];
				string[] to = new string[2];
				ParseDate(ref from, ref to, ref depth);
				AllDaysFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[0]), Convert.ToInt16(to[0]), 0);
				AllDaysToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from[1]), Convert.ToInt16(to[1]), 0);
			}
			// Each of the six Holdalarms slots gets its own from/to arrays and details string,
			// filled by the four-argument ParseDate overload. depth2 carries the slot index, 0 to
			// 5.
			string[] from1 = new string[2];
			string[] to1 = new string[2];
			string[] from2 = new string[2];
			string[] to2 = new string[2];
			string[] from3 = new string[2];
			string[] to3 = new string[2];
			string[] from4 = new string[2];
			string[] to4 = new string[2];
			string[] from5 = new string[2];
			string[] to5 = new string[2];
			string[] from6 = new string[2];
			string[] to6 = new string[2];
			string details1 = "";
			string details2 = "";
			string details3 = "";
			string details4 = "";
			string details5 = "";
			string details6 = "";
			int depth2 = 0;
			// Uses the same off test on the two lowercase words as the weekday block. A slot that
			// is off gets midnight pickers and has all seven day flags cleared.
			if (config.Holdalarms[0].Contains("off") || config.Holdalarms[0].Contains("aus"))
			{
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
				// depth2 is still 0 here from its declaration, which selects the first slot; each
				// later slot assigns it before its own call.
				ParseDate(ref from1, ref to1, ref depth2, ref details1);
				// The arrays are read crosswise as in the weekday block: the from array gives the
				// hours and the to array gives the minutes of the start and end.
				Holdalarm1FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from1[0]), Convert.ToInt16(to1[0]), 0);
				Holdalarm1ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from1[1]), Convert.ToInt16(to1[1]), 0);
				// details1 is a day mask read by character position in Sunday-first order: index 0
				// is Sunday, 1 Monday and so on to 6 Saturday. Only the character 1 switches a day
				// on; for example 0111110 selects Monday to Friday. The string must hold at least
				// seven characters, or indexing throws IndexOutOfRangeException.
				if (details1[0] == '1')
				{
					Holdalarm1Su = true;
				}
				else
				{
					Holdalarm1Su = false;
				}
				if (details1[1] == '1')
				{
					Holdalarm1Mo = true;
				}
				else
				{
					Holdalarm1Mo = false;
				}
				if (details1[2] == '1')
				{
					Holdalarm1Tu = true;
				}
				else
				{
					Holdalarm1Tu = false;
				}
				if (details1[3] == '1')
				{
					Holdalarm1We = true;
				}
				else
				{
					Holdalarm1We = false;
				}
				if (details1[4] == '1')
				{
					Holdalarm1Th = true;
				}
				else
				{
					Holdalarm1Th = false;
				}
				if (details1[5] == '1')
				{
					Holdalarm1Fr = true;
				}
				else
				{
					Holdalarm1Fr = false;
				}
				if (details1[6] == '1')
				{
					Holdalarm1Sa = true;
				}
				else
				{
					Holdalarm1Sa = false;
				}
			}
			if (config.Holdalarms[1].Contains("off") || config.Holdalarms[1].Contains("aus"))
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
				// Slot 2 reads entry 1, and the same pattern repeats through slot 6 with depth2
				// set to 5.
				depth2 = 1;
				ParseDate(ref from2, ref to2, ref depth2, ref details2);
				Holdalarm2FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from2[0]), Convert.ToInt16(to2[0]), 0);
				Holdalarm2ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from2[1]), Convert.ToInt16(to2[1]), 0);
				if (details2[0] == '1')
				{
					Holdalarm2Su = true;
				}
				else
				{
					Holdalarm2Su = false;
				}
				if (details2[1] == '1')
				{
					Holdalarm2Mo = true;
				}
				else
				{
					Holdalarm2Mo = false;
				}
				if (details2[2] == '1')
				{
					Holdalarm2Tu = true;
				}
				else
				{
					Holdalarm2Tu = false;
				}
				if (details2[3] == '1')
				{
					Holdalarm2We = true;
				}
				else
				{
					Holdalarm2We = false;
				}
				if (details2[4] == '1')
				{
					Holdalarm2Th = true;
				}
				else
				{
					Holdalarm2Th = false;
				}
				if (details2[5] == '1')
				{
					Holdalarm2Fr = true;
				}
				else
				{
					Holdalarm2Fr = false;
				}
				if (details2[6] == '1')
				{
					Holdalarm2Sa = true;
				}
				else
				{
					Holdalarm2Sa = false;
				}
			}
			// Slot 3 follows the same steps; its day mask details3 is decoded in the same
			// Sunday-first order.
			if (config.Holdalarms[2].Contains("off") || config.Holdalarms[2].Contains("aus"))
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
				depth2 = 2;
				ParseDate(ref from3, ref to3, ref depth2, ref details3);
				Holdalarm3FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from3[0]), Convert.ToInt16(to3[0]), 0);
				Holdalarm3ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from3[1]), Convert.ToInt16(to3[1]), 0);
				if (details3[0] == '1')
				{
					Holdalarm3Su = true;
				}
				else
				{
					Holdalarm3Su = false;
				}
				if (details3[1] == '1')
				{
					Holdalarm3Mo = true;
				}
				else
				{
					Holdalarm3Mo = false;
				}
				if (details3[2] == '1')
				{
					Holdalarm3Tu = true;
				}
				else
				{
					Holdalarm3Tu = false;
				}
				if (details3[3] == '1')
				{
					Holdalarm3We = true;
				}
				else
				{
					Holdalarm3We = false;
				}
				if (details3[4] == '1')
				{
					Holdalarm3Th = true;
				}
				else
				{
					Holdalarm3Th = false;
				}
				if (details3[5] == '1')
				{
					Holdalarm3Fr = true;
				}
				else
				{
					Holdalarm3Fr = false;
				}
				if (details3[6] == '1')
				{
					Holdalarm3Sa = true;
				}
				else
				{
					Holdalarm3Sa = false;
				}
			}
			if (config.Holdalarms[3].Contains("off") || config.Holdalarms[3].Contains("aus"))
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
				depth2 = 3;
				ParseDate(ref from4, ref to4, ref depth2, ref details4);
				Holdalarm4FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from4[0]), Convert.ToInt16(to4[0]), 0);
				Holdalarm4ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from4[1]), Convert.ToInt16(to4[1]), 0);
				if (details4[0] == '1')
				{
					Holdalarm4Su = true;
				}
				else
				{
					Holdalarm4Su = false;
				}
				if (details4[1] == '1')
				{
					Holdalarm4Mo = true;
				}
				else
				{
					Holdalarm4Mo = false;
				}
				if (details4[2] == '1')
				{
					Holdalarm4Tu = true;
				}
				else
				{
					Holdalarm4Tu = false;
				}
				if (details4[3] == '1')
				{
					Holdalarm4We = true;
				}
				else
				{
					Holdalarm4We = false;
				}
				if (details4[4] == '1')
				{
					Holdalarm4Th = true;
				}
				else
				{
					Holdalarm4Th = false;
				}
				if (details4[5] == '1')
				{
					Holdalarm4Fr = true;
				}
				else
				{
					Holdalarm4Fr = false;
				}
				if (details4[6] == '1')
				{
					Holdalarm4Sa = true;
				}
				else
				{
					Holdalarm4Sa = false;
				}
			}
			if (config.Holdalarms[4].Contains("off") || config.Holdalarms[4].Contains("aus"))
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
				depth2 = 4;
				ParseDate(ref from5, ref to5, ref depth2, ref details5);
				Holdalarm5FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from5[0]), Convert.ToInt16(to5[0]), 0);
				Holdalarm5ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from5[1]), Convert.ToInt16(to5[1]), 0);
				if (details5[0] == '1')
				{
					Holdalarm5Su = true;
				}
				else
				{
					Holdalarm5Su = false;
				}
				if (details5[1] == '1')
				{
					Holdalarm5Mo = true;
				}
				else
				{
					Holdalarm5Mo = false;
				}
				if (details5[2] == '1')
				{
					Holdalarm5Tu = true;
				}
				else
				{
					Holdalarm5Tu = false;
				}
				if (details5[3] == '1')
				{
					Holdalarm5We = true;
				}
				else
				{
					Holdalarm5We = false;
				}
				if (details5[4] == '1')
				{
					Holdalarm5Th = true;
				}
				else
				{
					Holdalarm5Th = false;
				}
				if (details5[5] == '1')
				{
					Holdalarm5Fr = true;
				}
				else
				{
					Holdalarm5Fr = false;
				}
				if (details5[6] == '1')
				{
					Holdalarm5Sa = true;
				}
				else
				{
					Holdalarm5Sa = false;
				}
			}
			if (config.Holdalarms[5].Contains("off") || config.Holdalarms[5].Contains("aus"))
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
				depth2 = 5;
				ParseDate(ref from6, ref to6, ref depth2, ref details6);
				Holdalarm6FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from6[0]), Convert.ToInt16(to6[0]), 0);
				Holdalarm6ToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt16(from6[1]), Convert.ToInt16(to6[1]), 0);
				if (details6[0] == '1')
				{
					Holdalarm6Su = true;
				}
				else
				{
					Holdalarm6Su = false;
				}
				if (details6[1] == '1')
				{
					Holdalarm6Mo = true;
				}
				else
				{
					Holdalarm6Mo = false;
				}
				if (details6[2] == '1')
				{
					Holdalarm6Tu = true;
				}
				else
				{
					Holdalarm6Tu = false;
				}
				if (details6[3] == '1')
				{
					Holdalarm6We = true;
				}
				else
				{
					Holdalarm6We = false;
				}
				if (details6[4] == '1')
				{
					Holdalarm6Th = true;
				}
				else
				{
					Holdalarm6Th = false;
				}
				if (details6[5] == '1')
				{
					Holdalarm6Fr = true;
				}
				else
				{
					Holdalarm6Fr = false;
				}
				if (details6[6] == '1')
				{
					Holdalarm6Sa = true;
				}
				else
				{
					Holdalarm6Sa = false;
				}
			}
			// Each of the four audio levels doubles as its own enable switch: zero disables the
			// control and any non-zero value enables it. The raw number is copied into the value
			// property below in either case.
			if (config.Speaker == 0)
			{
				SpeakerEnabled = false;
			}
			if (config.Speaker != 0)
			{
				SpeakerEnabled = true;
			}
			if (config.Microphone == 0)
			{
				MicrophoneEnabled = false;
			}
			if (config.Microphone != 0)
			{
				MicrophoneEnabled = true;
			}
			if (config.Melody == 0)
			{
				MelodyEnabled = false;
			}
			if (config.Melody != 0)
			{
				MelodyEnabled = true;
			}
			if (config.Volume == 0)
			{
				VolumeEnabled = false;
			}
			if (config.Volume != 0)
			{
				VolumeEnabled = true;
			}
			SpeakerValue = config.Speaker;
			MicrophoneValue = config.Microphone;
			MelodyValue = config.Melody;
			VolumeValue = config.Volume;
			// Beep is a bool, so the else branch covers every remaining case and exactly one of
			// the two radio flags ends up true.
			if (config.Beep)
			{
				BeepIsOn = true;
				BeepIsOff = false;
			}
			else if (!config.Beep)
			{
				BeepIsOn = false;
				BeepIsOff = true;
			}
			// Incall codes are compared exactly, with off accepted in two capitalizations. Each
			// match sets its own flag true and clears only IncallAll and IncallGPSMAP, leaving the
			// other Incall flags as they were; an unmatched code changes nothing.
			if (config.Incall == "off" || config.Incall == "Off")
			{
				IncallOff = true;
				IncallGPSMAP = false;
				IncallAll = false;
			}
			if (config.Incall == "GPS")
			{
				IncallGPS = true;
				IncallAll = false;
				IncallGPSMAP = false;
			}
			if (config.Incall == "CALLSILENT")
			{
				IncallSilent = true;
				IncallAll = false;
				IncallGPSMAP = false;
			}
			if (config.Incall == "ALERT")
			{
				IncallAlarm = true;
				IncallAll = false;
				IncallGPSMAP = false;
			}
			// GPSMAP sets both IncallGPSMAP and IncallGPS true.
			if (config.Incall == "GPSMAP")
			{
				IncallGPSMAP = true;
				IncallGPS = true;
				IncallAll = false;
			}
			// This runs after the mode tests, so a set IncallAll flag ends up true even though the
			// matching mode above cleared it. A false IncallAll leaves the property as the mode
			// test left it.
			if (config.IncallAll)
			{
				IncallAll = true;
			}
			IdlealarmValue = config.Idlealarm;
			GPSValue = config.GPSSave;
			// For voice, move and shock, zero means off and the value property is set to 1 rather
			// than 0. Any non-zero config value is copied as is; for example, Move 3 gives
			// MoveEnabled true and MoveValue 3.
			if (config.Voice == 0)
			{
				VoiceEnabled = false;
				VoiceValue = 1;
			}
			if (config.Voice != 0)
			{
				VoiceEnabled = true;
				VoiceValue = config.Voice;
			}
			if (config.Move == 0)
			{
				MoveEnabled = false;
				MoveValue = 1;
			}
			if (config.Move != 0)
			{
				MoveEnabled = true;
				MoveValue = config.Move;
			}
			if (config.Shock == 0)
			{
				ShockEnabled = false;
				ShockValue = 1;
			}
			if (config.Shock != 0)
			{
				ShockEnabled = true;
				ShockValue = config.Shock;
			}
			// LEDs is a bool copied through a branch, so LedsEnabled always matches it after the
			// call.
			if (config.LEDs)
			{
				LedsEnabled = true;
			}
			else
			{
				LedsEnabled = false;
			}
			// Extern modes are matched exactly, and each one only sets its own flag true without
			// clearing the flags of other modes. NO and NC also copy ExternTime into their own
			// value property.
			if (config.Extern == "NO")
			{
				ExternNO = true;
				ExternNOValue = config.ExternTime;
			}
			if (config.Extern == "NC")
			{
				ExternNC = true;
				ExternNCValue = config.ExternTime;
			}
			if (config.Extern == "PIR")
			{
				ExternPIR = true;
				// PIR sensitivity maps low to 0 and mid to 1; every other string, including null,
				// maps to 2.
				if (config.PIR == "low")
				{
					ExternType = 0;
				}
				else if (config.PIR == "mid")
				{
					ExternType = 1;
				}
				else
				{
					ExternType = 2;
				}
			}
			if (config.Extern == "COMMANDER")
			{
				ExternCommander = true;
			}
			if (config.Extern == "OFF")
			{
				ExternOff = true;
			}
			// The relay codes ON, OFF and ALARM each set only their own flag, and ALARM also
			// copies RelayTime.
			if (config.Relay == "ON")
			{
				RelayIsOn = true;
			}
			if (config.Relay == "OFF")
			{
				RelayIsOff = true;
			}
			if (config.Relay == "ALARM")
			{
				RelayAlarm = true;
				RelayAlarmValue = config.RelayTime;
			}
			// These four switches are only ever turned on here; a false config value leaves the
			// property unchanged.
			if (config.Lock)
			{
				LockEnabled = true;
			}
			if (config.Longhear)
			{
				LonghearEnabled = true;
			}
			if (config.Diagnose)
			{
				DiagnoseEnabled = true;
			}
			if (config.USB)
			{
				USBEnabled = true;
			}
			// Alarm and GPS each drive a pair of complementary flags, so exactly one flag of each
			// pair is true.
			if (config.Alarm)
			{
				IsAlarmDisabled = false;
				IsAlarmEnabled = true;
			}
			else
			{
				IsAlarmEnabled = false;
				IsAlarmDisabled = true;
			}
			if (config.GPS)
			{
				IsGPSEnabled = true;
				IsGPSDisabled = false;
			}
			else
			{
				IsGPSEnabled = false;
				IsGPSDisabled = true;
			}
			// An alarm threshold is copied only when its alarm is enabled; when the alarm is
			// disabled, the previous value stays in place.
			if (config.GSMAlarm)
			{
				GSMALARMEnabled = true;
				GSMALARMValue = config.GSMAlarmValue;
			}
			else
			{
				GSMALARMEnabled = false;
			}
			if (config.GPSAlarm)
			{
				GPSALARMEnabled = true;
				GPSALARMValue = config.GPSAlarmValue;
			}
			else
			{
				GPSALARMEnabled = false;
			}
			if (config.GPSMAPAlarm)
			{
				GPSMAPALARMEnabled = true;
			}
			if (!config.GPSMAPAlarm)
			{
				GPSMAPALARMEnabled = false;
			}
			// Map type sets only the matching flag; any value other than Google or OSM touches
			// neither flag.
			if (config.MapType == "Google")
			{
				GoogleChecked = true;
			}
			else if (config.MapType == "OSM")
			{
				OSMChecked = true;
			}
			// Zoom levels 15, 13, 11, 9, 7, 5 and 3 map to list positions 0 to 6, with each step
			// of two zoom levels moving one position; for example, zoom 9 selects index 3. Any
			// other zoom, whether even or out of range, falls back to index 0 like zoom 15.
			switch (config.MapZoom)
			{
			case 15:
				SelectedMapZoom = 0;
				break;
			case 13:
				SelectedMapZoom = 1;
				break;
			case 11:
				SelectedMapZoom = 2;
				break;
			case 9:
				SelectedMapZoom = 3;
				break;
			case 7:
				SelectedMapZoom = 4;
				break;
			case 5:
				SelectedMapZoom = 5;
				break;
			case 3:
				SelectedMapZoom = 6;
				break;
			default:
				SelectedMapZoom = 0;
				break;
			}
			// A disabled custom text clears the view model's text to null, so text from a previous
			// read does not survive a new one; the same rule holds for the shock, move and extern
			// texts below.
			if (config.VoiceCustomTextEnabled)
			{
				CustomVoiceTextEnabled = true;
				CustomVoiceText = config.VoiceCustomText;
			}
			else
			{
				CustomVoiceTextEnabled = false;
				CustomVoiceText = null;
			}
			if (config.ShockCustomTextEnabled)
			{
				CustomShockTextEnabled = true;
				CustomShockText = config.ShockCustomText;
			}
			else
			{
				CustomShockTextEnabled = false;
				CustomShockText = null;
			}
			if (config.MoveCustomTextEnabled)
			{
				CustomMoveTextEnabled = true;
				CustomMoveText = config.MoveCustomText;
			}
			else
			{
				CustomMoveTextEnabled = false;
				CustomMoveText = null;
			}
			if (config.ExternCustomTextEnabled)
			{
				CustomExternTextEnabled = true;
				CustomExternText = config.ExternCustomText;
			}
			else
			{
				CustomExternTextEnabled = false;
				CustomExternText = null;
			}
			// Notruf is copied onto Notruftaste through both branches, so the two always agree
			// after the call.
			if (config.Notruf)
			{
				Notruftaste = true;
			}
			else
			{
				Notruftaste = false;
			}
		}
    }
}
