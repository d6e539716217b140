// Stand-in for the "Compact 4" GSM alarm unit, for tests and tries on a machine that has none;
// it is not part of GX103. It speaks the unit's text protocol on standard input and output, so
// socat can put it behind a serial line (see README.md). It keeps the unit's settings in memory:
// a SET or RESET changes what the next TEST reports. Bytes outside a command line are kept as
// the firmware image, and AT+CFUN=1 reports the image's size on standard error and restarts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

class Unit
{
    static readonly string[] DayNames = { "Su", "Mo", "Tu", "We", "Th", "Fr", "Sa" };

    string pin = "1513";
    string name, language, imei = "353816058411234";
    TimeSpan clockOffset;
    int statusHour;
    string[] telTypes, telNumbers, dayWindows, plans;
    int speaker, microphone, melody, volume;
    bool beep, incallAll, longHear, leds, lockOn, usb, diagnose, security, gps, panic, gpsMapAlarm, zoneGuard;
    string incall, relay, externMode, pir;
    int idleAlarm, gpsSave, relayTime, externTime, voice, move, vibra, gsmAlarm, gpsAlarm, map;
    Dictionary<string, string> texts;
    string[] zones;
    long imageSize;

    static void Main()
    {
        new Unit().Run(Console.OpenStandardInput(), Console.OpenStandardOutput());
    }

    Unit()
    {
        FactoryDefaults();
    }

    void FactoryDefaults()
    {
        name = "Compact4"; language = "EN"; clockOffset = TimeSpan.Zero; statusHour = 24;
        telTypes = new[] { "0", "0", "0", "0", "0", "0" };
        telNumbers = new[] { "", "", "", "", "", "" };
        dayWindows = new string[7]; plans = new string[6];
        speaker = 5; microphone = 5; melody = 1; volume = 5; beep = true;
        incall = "off"; incallAll = false; longHear = false; idleAlarm = 7; gpsSave = 60; leds = true;
        relay = "off"; relayTime = 0; externMode = "off"; externTime = 0; pir = "low";
        voice = 0; move = 0; vibra = 0; lockOn = false; usb = false; diagnose = false; security = false;
        gps = false; panic = false; gsmAlarm = 0; gpsAlarm = 0; gpsMapAlarm = false; map = 100;
        texts = new Dictionary<string, string>();
        zones = new string[10]; zoneGuard = false;
    }

    void Run(Stream input, Stream output)
    {
        var pending = new List<byte>();
        var chunk = new byte[4096];
        int count;
        while ((count = input.Read(chunk, 0, chunk.Length)) > 0)
        {
            pending.AddRange(chunk.Take(count));
            while (pending.Count > 0)
            {
                int prefix = Math.Min(3, pending.Count);
                if (Encoding.ASCII.GetString(pending.GetRange(0, prefix).ToArray()) != "AT+".Substring(0, prefix))
                {
                    int next = pending.IndexOf((byte)'A', 1);
                    int taken = next < 0 ? pending.Count : next;
                    imageSize += taken;
                    pending.RemoveRange(0, taken);
                    continue;
                }
                int end = 0;
                while (end < pending.Count - 1 && !(pending[end] == '\r' && pending[end + 1] == '\n')) end++;
                if (end < pending.Count - 1)
                {
                    byte[] echo = pending.GetRange(0, end + 2).ToArray();
                    pending.RemoveRange(0, end + 2);
                    byte[] reply = Encoding.ASCII.GetBytes(Encoding.ASCII.GetString(echo) + Answer(Encoding.ASCII.GetString(echo, 0, end)));
                    output.Write(reply, 0, reply.Length);
                    output.Flush();
                }
                else if (pending.Count < 1024)
                {
                    break;
                }
                else
                {
                    imageSize++;
                    pending.RemoveAt(0);
                }
            }
        }
    }

    // The reply lines after the echo: each ends with CR, and OK or ERROR with two reasons closes them.
    string Answer(string line)
    {
        string[] lines;
        try
        {
            lines = Handle(line);
        }
        catch (Exception e)
        {
            lines = new[] { "", "ERROR", "Invalid parameter", e.Message };
        }
        return string.Concat(lines.Select(l => l + "\r"));
    }

    static string[] Ok(params string[] lines)
    {
        return lines.Concat(new[] { "OK" }).ToArray();
    }

    static string[] Error(string reason, string detail)
    {
        return new[] { "", "ERROR", reason, detail };
    }

    string[] Handle(string line)
    {
        if (line == "AT+CFUN=1")
        {
            Console.Error.WriteLine("firmware image: " + imageSize + " bytes; restarting");
            imageSize = 0;
            return Ok();
        }
        if (!line.StartsWith("AT+CMD=\"") || !line.EndsWith("\""))
        {
            return Error("Unknown command", line);
        }
        var words = line.Substring(8, line.Length - 9).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        if (words.Count < 2 || !words.Last().StartsWith("#"))
        {
            return Error("Unknown command", line);
        }
        if (words.Last().Substring(1) != pin)
        {
            return Error("Wrong PIN", "Command refused");
        }
        words.RemoveAt(words.Count - 1);
        string verb = words[0], subject = words[1];
        var args = words.Skip(2).ToArray();
        if (verb == "TEST") return Test(subject, args);
        if (verb == "SET") return Set(subject, args);
        if (verb == "RESET") return Reset(subject, args);
        return Error("Unknown command", verb);
    }

    string[] Test(string subject, string[] args)
    {
        DateTime clock = DateTime.Now + clockOffset;
        switch (subject)
        {
            case "NAME":
                return Ok("Name: " + name, "Product: Compact 4", "Version: 4.12", "Hardware: C4", "Language: " + language, "IMEI: " + imei);
            case "TIME":
                return Ok("Clock", "Time: " + clock.ToString("HH:mm"), "Date: " + clock.ToString("dd.MM.yy") + " " + DayNames[(int)clock.DayOfWeek],
                    "Status: " + (statusHour == 24 ? "off" : statusHour.ToString()));
            case "TEL":
                var tel = new List<string> { "Destinations" };
                for (int i = 0; i < 6; i++)
                {
                    tel.Add((telTypes[i] == "C" ? "CAL" : telTypes[i] == "S" ? "SMS" : "TEL") + (i + 1));
                    tel.Add(telNumbers[i] == "" ? "No destination" : telNumbers[i]);
                }
                return Ok(tel.ToArray());
            case "HOLDALARM":
                return Ok(new[] { "HoldAlarm" }.Concat(DayNames.Select((d, i) => d + ": " + (dayWindows[i] ?? "off"))).ToArray());
            case "HOLDALARM2":
                return Ok(new[] { "HoldAlarm2" }.Concat(plans.Select((p, i) => "P" + (i + 1) + ":" + (p ?? " off"))).ToArray());
            case "AUDIO":
                return Ok("Audio", "Speaker: " + speaker, "Microphone: " + microphone, "Melody: " + melody, "Volume: " + volume, "Beep: " + OnOff(beep));
            case "INCALL":
                return Ok("Incall", "Incall: " + incall + (incallAll ? " All" : ""), "Hear: " + (longHear ? "long" : "short"), "Extern: " + ExternState());
            case "IDLEALARM":
                return Ok("Idle alarm", "Security: " + OnOff(security), "Diagnose: " + OnOff(diagnose), "Panic: " + OnOff(panic),
                    "Idlealarm: " + idleAlarm + " days", "GPS: " + OnOff(gps), "GPSSave: " + gpsSave + " min", "LEDs: " + OnOff(leds));
            case "STATUS":
                return Status();
            case "GSMALARM":
            case "GPSMAPALARM":
                return Ok("Alarms", "Name: " + name, "IMEI: " + imei, "GPS: " + OnOff(gps), "Security: " + OnOff(security), "Diagnose: " + OnOff(diagnose),
                    "GSMAlarm: " + (gsmAlarm == 0 ? "off" : gsmAlarm + "%"), "GPSAlarm: " + (gpsAlarm == 0 ? "off" : gpsAlarm + "min"), "GPSMapAlarm: " + OnOff(gpsMapAlarm));
            case "GPSMAP":
                int zoom = 15 - 2 * (map % 100);
                return Ok("GPS map", "Map: " + (map >= 100 ? "Google" : "OSM"), map >= 100
                    ? "http://maps.google.com/maps?q=48.137154,11.575382&zoom=" + zoom
                    : "http://www.openstreetmap.org/?mlat=48.137154&mlon=11.575382&layers=M&marker=1&zoom=" + zoom);
            case "VOICE":
            case "MOVE":
            case "VIBRA":
            case "EXTERN":
                string text;
                texts.TryGetValue(subject, out text);
                return Ok(subject + " text", "Language: " + language, "Text:", text ?? DefaultText(subject));
            case "PANIC":
                return Ok("Panic", "Name: " + name, "IMEI: " + imei, "Panic: " + OnOff(panic));
            case "GPSZONE":
                if (args.Length == 0)
                    return Ok("GPS zones", "GPSZone: " + OnOff(zoneGuard));
                int zone = int.Parse(args[0]);
                return Ok("GPSZone " + zone + ": " + (zones[zone - 1] ?? "empty"));
        }
        return Error("Unknown command", subject);
    }

    string[] Status()
    {
        return Ok("Status", "Alarm:" + (diagnose ? "Diagnose" : security ? "Enable" : "Disable"), "Name:" + name, "IMEI:" + imei, "GPS:" + OnOff(gps),
            "Panic:" + OnOff(panic), "Move:" + OffOr(move), "Vibra:" + OffOr(vibra), "Voice:" + OffOr(voice), "USB:" + OnOff(usb),
            "HoldAlarm2:" + OnOff(plans.Any(p => p != null)), "Lock:" + OnOff(lockOn));
    }

    string[] Set(string subject, string[] args)
    {
        switch (subject)
        {
            case "NAME": name = string.Join(" ", args); break;
            case "LANGUAGE":
                if (args[0] != "EN" && args[0] != "DE") return Error("Invalid parameter", args[0]);
                language = args[0];
                break;
            case "TEL1": case "TEL2": case "TEL3": case "TEL4": case "TEL5": case "TEL6":
                if (args[0] != "C" && args[0] != "S" && args[0] != "0") return Error("Invalid parameter", args[0]);
                int slot = subject[3] - '1';
                telTypes[slot] = args[0];
                telNumbers[slot] = args[1];
                break;
            case "HOLDALARM":
                foreach (string day in args.Skip(4)) dayWindows[Array.IndexOf(DayNames, day)] = Window(args);
                break;
            case "HOLDALARM2":
                int free = Array.IndexOf(plans, null);
                if (free < 0) return Error("No free plan", "Reset a plan first");
                plans[free] = Window(args) + " " + string.Concat(DayNames.Select(d => args.Skip(4).Contains(d) ? "1" : "0"));
                break;
            case "AUDIO":
                speaker = int.Parse(args[0]); microphone = int.Parse(args[1]); melody = int.Parse(args[2]); volume = int.Parse(args[3]); beep = args[4] == "1";
                break;
            case "INCALL": incall = args[0]; incallAll = args.Length > 1 && args[1] == "ALL"; break;
            case "IDLEALARM": idleAlarm = int.Parse(args[0]); break;
            case "GPSSAVE": gpsSave = int.Parse(args[0]); break;
            case "RELAY":
                if (args.Length > 0) { relay = "alarm"; relayTime = int.Parse(args[1]); }
                else relay = "on";
                break;
            case "EXTERN":
                if (args[0] == "TEXT") { texts[subject] = string.Join(" ", args.Skip(1)); break; }
                if (args[0] == "PIR") pir = args[1].ToLower();
                else externTime = int.Parse(args[1]);
                externMode = args[0];
                break;
            case "COMMANDER": externMode = "Cmd"; break;
            case "VOICE": case "MOVE": case "VIBRA":
                if (args[0] == "TEXT") { texts[subject] = string.Join(" ", args.Skip(1)); break; }
                int level = int.Parse(args[0]);
                if (subject == "VOICE") voice = level; else if (subject == "MOVE") move = level; else vibra = level;
                break;
            case "STATUS": statusHour = int.Parse(args[1]); break;
            case "GSMALARM": gsmAlarm = int.Parse(args[0]); break;
            case "GPSALARM": gpsAlarm = int.Parse(args[0]); break;
            case "GPSMAP":
                int setting = int.Parse(args[0]);
                if (setting % 100 > 6 || setting > 106) return Error("Invalid parameter", args[0]);
                map = setting;
                break;
            case "TIME":
                clockOffset = new DateTime(2000 + int.Parse(args[4]), int.Parse(args[3]), int.Parse(args[2]), int.Parse(args[0]), int.Parse(args[1]), 0) - DateTime.Now;
                break;
            case "PIN":
                if (args[0].Length != 4 || !args[0].All(char.IsDigit)) return Error("Invalid PIN", args[0]);
                pin = args[0];
                break;
            case "GPSZONE":
                if (args.Length == 0) { zoneGuard = true; return Test("GPSZONE", args); }
                int next = Array.IndexOf(zones, null);
                if (next < 0) return Error("No free zone", "Delete a zone first");
                zones[next] = string.Join(" ", args.Take(4));
                break;
            case "GPS": gps = true; return Status();
            case "SECURITY": security = true; return Status();
            default:
                return Switch(subject, true);
        }
        return Ok();
    }

    string[] Reset(string subject, string[] args)
    {
        switch (subject)
        {
            case "TEL1": case "TEL2": case "TEL3": case "TEL4": case "TEL5": case "TEL6":
                telTypes[subject[3] - '1'] = "0";
                telNumbers[subject[3] - '1'] = "";
                break;
            case "HOLDALARM": dayWindows = new string[7]; break;
            case "HOLDALARM2":
                if (args[0] == "ALL") plans = new string[6];
                else plans[int.Parse(args[0]) - 1] = null;
                break;
            case "INCALL": incall = "off"; incallAll = false; break;
            case "RELAY":
                if (args.Length == 0 || relay == "alarm") relay = "off";
                break;
            case "COMMANDER":
                if (externMode == "Cmd") externMode = "off";
                break;
            case "EXTERN": case "VOICE": case "MOVE": case "VIBRA":
                if (args.Length > 0) texts.Remove(subject);
                else if (subject == "EXTERN") externMode = "off";
                else if (subject == "VOICE") voice = 0;
                else if (subject == "MOVE") move = 0;
                else vibra = 0;
                break;
            case "STATUS": statusHour = 24; break;
            case "GSMALARM": gsmAlarm = 0; break;
            case "GPSALARM": gpsAlarm = 0; break;
            case "SETUP":
                if (args.Length == 0 || args[0] != "12345678") return Error("Invalid code", "Factory reset refused");
                FactoryDefaults();
                break;
            case "GPSZONE":
                if (args.Length == 0) { zoneGuard = false; return Test("GPSZONE", args); }
                zones[int.Parse(args[0]) - 1] = null;
                break;
            case "GPS": gps = false; return Status();
            case "SECURITY": security = false; return Status();
            default:
                return Switch(subject, false);
        }
        return Ok();
    }

    // The plain on/off settings.
    string[] Switch(string subject, bool on)
    {
        switch (subject)
        {
            case "LEDS": leds = on; break;
            case "LOCK": lockOn = on; break;
            case "USB": usb = on; break;
            case "DIAGNOSE": diagnose = on; break;
            case "LONGHEAR": longHear = on; break;
            case "PANIC": panic = on; break;
            case "GPSMAPALARM": gpsMapAlarm = on; break;
            default: return Error("Unknown command", subject);
        }
        return Ok();
    }

    // The relay and the extern input share one line of the INCALL report.
    string ExternState()
    {
        if (externMode == "NO" || externMode == "NC") return externMode + " " + externTime;
        if (externMode == "PIR") return "PIR " + pir;
        if (externMode == "Cmd") return "Cmd";
        if (relay == "alarm") return "Alarm " + relayTime;
        return relay;
    }

    string DefaultText(string subject)
    {
        bool english = language == "EN";
        switch (subject)
        {
            case "VOICE": return english ? "Voice alarm was released" : "Der Geraeuschsensor wurde ausgeloest";
            case "MOVE": return english ? "Move alarm was released" : "Der Bewegungssensor wurde ausgeloest";
            case "VIBRA": return english ? "Vibration alarm was released" : "Vibration Alarm wurde ausgeloest";
            default: return english ? "External sensor alarm was released" : "Der externe Sensor wurde ausgeloest";
        }
    }

    // "8 5 17 30" gives "08:05-17:30".
    static string Window(string[] args)
    {
        int[] t = args.Take(4).Select(int.Parse).ToArray();
        return string.Format("{0:00}:{1:00}-{2:00}:{3:00}", t[0], t[1], t[2], t[3]);
    }

    static string OnOff(bool on)
    {
        return on ? "on" : "off";
    }

    static string OffOr(int level)
    {
        return level == 0 ? "off" : level.ToString();
    }
}
