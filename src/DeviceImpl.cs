/*
 * Drives a device over a serial port with text commands of the form AT+CMD="VERB ITEM args #pin",
 * each ended with CR LF, and reads replies by splitting the decoded text on CR and taking values
 * from fixed segment positions. Open must run before any command, and every method writes and then
 * reads on the one shared SerialPort, so calls must not overlap. There are two ways of reading
 * replies: a fixed 100 or 150 ms pause followed by a single Read of up to 1024 bytes, or
 * GetErrorFlag, which polls for up to two seconds until it sees an error word or OK. Most setters
 * return an empty string on success and the device's text otherwise. SetDeviceConf chains many
 * such setters and stops at the first failure, while GetDeviceConf runs a series of TEST queries
 * to fill a configuration object.
 */
using System;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using System.Windows;
using System.Diagnostics;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace GX103
{
    /// <summary>
    /// Implements IDevice on one SerialPort. Each public operation is a write followed by one or
    /// more reads on that port, so two calls running at once on the same instance would read each
    /// other's replies.
    /// </summary>
    public class DeviceImpl : IDevice
    {
        /// <summary>
        /// The port handed to the constructor. Only this class can replace it, and the code shown
        /// never does after construction. Its IsOpen state decides whether SendCommand writes
        /// anything and whether ReadZone and ReadStatus do any work.
        /// </summary>
        public SerialPort PortHandler { get; private set; }

        /// <summary>
        /// Stores the port without opening it or changing its settings. Baud rate, timeouts and
        /// similar settings stay as the caller set them, and Open has to be called before any
        /// command is sent.
        /// </summary>
        internal DeviceImpl(SerialPort port)
        {
            this.PortHandler = port;
        }

        public void Open()
        {
            PortHandler.Open();
            // Both buffers are cleared right after opening, so bytes left over from earlier
            // traffic are not parsed as the reply to the first command.
            PortHandler.DiscardInBuffer();
            PortHandler.DiscardOutBuffer();
        }

        public void Close()
        {
            // The underlying stream is flushed first so that a pending write goes out before the
            // buffers are discarded. BaseStream throws InvalidOperationException when the port is
            // not open, so Close is only valid after Open.
            PortHandler.BaseStream.Flush();
            PortHandler.DiscardInBuffer();
            PortHandler.DiscardOutBuffer();
            PortHandler.Close();
        }

        /// <summary>
        /// Returns the port's IsOpen value unchanged.
        /// </summary>
        public bool isOpened()
        {
            if (PortHandler.IsOpen)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sends the same TEST NAME query that GetProductName and GetDeviceConf use and builds a
        /// SoftVersion from the fourth CR-separated segment, index 3. Any failure is caught and
        /// gives null: a read exception on a closed port, a reply with fewer than four segments, or
        /// an exception from the SoftVersion constructor.
        /// </summary>
        public SoftVersion GetVersion(string SIMPIN)
        {
            SoftVersion ret = null;
            try
            {
                // The PIN is appended after '#' exactly as given here and in every other command.
                // No method in this class checks its format except changePIN, which checks the new
                // PIN only.
                SendCommand("AT+CMD=\"TEST NAME #" + SIMPIN + "\"");
                // The 100 ms pause gives the device time to start answering before the single
                // Read. Only what has arrived by then, up to 1024 bytes, gets parsed.
                Thread.Sleep(100);
                byte[] br = new byte[1024];
                string[] tokensWithCR = { "\r" };
                PortHandler.Read(br, 0, br.Length);
                // The whole buffer is decoded, so the text is always 1024 characters long, with
                // NUL characters after the bytes actually received. Split works on that padded
                // text.
                ret = new SoftVersion(Encoding.ASCII.GetString(br).Split(tokensWithCR, StringSplitOptions.None)[3]);
            }
            catch (Exception)
            { }
            return ret;
        }

        /// <summary>
        /// Sends the same query as GetVersion but takes the third segment, index 2. It checks the
        /// segment count first, so a short reply returns null without an exception. Exceptions from
        /// the port are still caught and also give null.
        /// </summary>
        public ProductName GetProductName(string SIMPIN)
        {
            ProductName ret = null;
            try
            {
                SendCommand("AT+CMD=\"TEST NAME #" + SIMPIN + "\"");
                Thread.Sleep(100);
                byte[] br = new byte[1024];
                PortHandler.Read(br, 0, br.Length);

                string[] tokensWithCR = { "\r" };
                String[] tmpArr = Encoding.ASCII.GetString(br).Split(tokensWithCR, StringSplitOptions.None);
                // A length above 2 guarantees that index 2 exists. For example, a reply of "A\rB"
                // splits into two segments, and ret stays null.
                if (tmpArr.Length > 2)
                {
                    ret = new ProductName(tmpArr[2]);
                }
            }
            catch (Exception)
            { }
            return ret;
        }

        /// <summary>
        /// Waits for the device's verdict on the command just sent and reports it through both ref
        /// parameters. On OK, ErrorFlag is false and responseStr is empty. On an error word or a
        /// timeout, ErrorFlag is true and responseStr holds a message. Every normal exit overwrites
        /// both values, so what the caller passes in does not matter. SetDeviceConf relies on the
        /// flag to stop its chain at the first failure.
        /// </summary>
        public void GetErrorFlag(ref string responseStr, ref bool ErrorFlag)
        {
            // The initial 150 ms delay lets the reply start arriving before the first Read.
            Thread.Sleep(150);

            Stopwatch sw = new Stopwatch();
            sw.Start();

            bool runFlag = true;

            // The 2000 ms limit is checked only between reads. A single blocking Read can
            // therefore push the actual wait past the limit by as long as that Read takes.
            while (sw.ElapsedMilliseconds < 2000 & runFlag)
            {
                byte[] br = new byte[1024];
                // Each pass reads into a fresh buffer and replaces responseStr, so text from an
                // earlier pass is not kept. If a reply is split across two reads, only the later
                // part is judged.
                PortHandler.Read(br, 0, br.Length);
                responseStr = Encoding.ASCII.GetString(br);

                // Error words are tested before OK, so a chunk that contains both "ERROR" and "OK"
                // counts as an error. "INFO:" is also treated as a failure, which stops
                // SetDeviceConf just like a real error.
                if (responseStr.Contains("ERROR") || responseStr.Contains("FEHLER") || responseStr.Contains("INFO:"))
                {

                    string[] tmpArr, tokensWithCR = { "\r" };

                    try
                    {
                        tmpArr = responseStr.Split(tokensWithCR, StringSplitOptions.None);
                        // The message is the fourth and fifth CR-separated segments joined by a
                        // newline. If the chunk has fewer than five segments, the index exception
                        // is swallowed and responseStr stays the whole raw chunk, NUL padding
                        // included.
                        responseStr = tmpArr[3] + "\n" + tmpArr[4];
                    }
                    catch (Exception) { }

                    ErrorFlag = true;
                    sw.Stop();
                    runFlag = false;
                }
                else if (responseStr.Contains("OK"))
                {
                    // On OK the text is cleared, which is why an empty result from the setters
                    // means success.
                    ErrorFlag = false;
                    responseStr = "";
                    sw.Stop();
                    runFlag = false;
                }
            }

            // runFlag is cleared as soon as a reply is matched, so this check only fires when no
            // recognised reply arrived within the limit.
            if (runFlag)
            {
                // ErrorFlag is set even though nothing negative was read, so SetDeviceConf also
                // stops its chain when the device stays silent.
                ErrorFlag = true;
                responseStr = "Timeout occured, please make sure that device is connected correctly!";
            }
        }

        /// <summary>
        /// Toggles the GPS zone setting. It reads the current state with TEST GPSZONE, then sends
        /// SET GPSZONE when that state is off or aus and RESET GPSZONE otherwise. It then reads the
        /// reply and returns its second and third segments joined by a newline if the third holds a
        /// known state word, or an empty string if not. Nothing here catches exceptions, so a reply
        /// with fewer than three segments, or with no colon in the third, throws to the caller.
        /// </summary>
        public string DeactivateGPSProtection(string SIMPIN)
        {
            bool ErrorFlag = false;
            string status = "";

            string[] tokensWithCR, tmpArr;
            tokensWithCR = new string[] { "\r" };
            // This first command only queries the state; nothing changes on the device until the
            // SET or RESET below.
            SendCommand("AT+CMD=\"TEST GPSZONE #" + SIMPIN + "\"");
            Thread.Sleep(150);
            byte[] br = new byte[1024];
            PortHandler.Read(br, 0, br.Length);

            status = Encoding.ASCII.GetString(br);
            tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
            // The third segment is read as label:value, and response[1] is the text after the
            // first colon. It is trimmed before each comparison, so for example "Zone: off" yields
            // "off" and leads to SET GPSZONE.
            string[] response = tmpArr[2].Split(new char[] { ':' });

            if (!ErrorFlag)
            {
                if (response[1].Trim() == "off" || response[1].Trim() == "aus")
                {
                    SendCommand("AT+CMD=\"SET GPSZONE #" + SIMPIN + "\"");

                }
                else
                {
                    SendCommand("AT+CMD=\"RESET GPSZONE #" + SIMPIN + "\"");
                }
            }
            // A second fixed 150 ms pause comes before reading the reply to SET or RESET.
            // SendCommand discarded the input buffer when it wrote, so leftovers from the first
            // reply are not read here.
            Thread.Sleep(150);
            br = new byte[1024];
            PortHandler.Read(br, 0, br.Length);

            status = Encoding.ASCII.GetString(br);
            tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
            response = tmpArr[2].Split(new char[] { ':' });

            // Any of the four state words, in either spelling, counts as a valid reply. The
            // returned text shows the state the device reports after the toggle.
            if (response[1].Trim() == "off" || response[1].Trim() == "aus" || response[1].Trim() == "on" || response[1].Trim() == "ein")
            {
                ErrorFlag = false;
                status = tmpArr[1] + "\n" + tmpArr[2];
            }
            else
            {
                ErrorFlag = true;
                status = "";
            }

            return status;

        }

        /// <summary>
        /// Clears one GPS zone with RESET GPSZONE followed by the zone number. For example, Zone 3
        /// sends AT+CMD="RESET GPSZONE 3 #&lt;pin&gt;" plus CR LF. Zone is sent as given, without
        /// the 1 to 10 check that ReadZone applies. The result comes from GetErrorFlag: empty on
        /// OK, otherwise the device message or the timeout text.
        /// </summary>
        public string DeleteZone(string SIMPIN, int Zone)
        {
            bool ErrorFlag = false;
            string response = "";

            if (!ErrorFlag)
            {
                SendCommand("AT+CMD=\"RESET GPSZONE " + Zone + " #" + SIMPIN + "\"");
            }

            GetErrorFlag(ref response, ref ErrorFlag);

            return response;
        }

        /// <summary>
        /// Defines a GPS zone from two latitude and longitude pairs. Each *Type code picks the
        /// hemisphere letter appended to its coordinate: 0 gives W for a longitude and N for a
        /// latitude, 1 gives E or S, and any other value keeps the defaults E and N. The coordinate
        /// strings are inserted unchanged, so their number format is whatever the caller supplies.
        /// </summary>
        public string WriteZoneToDevice(string SIMPIN, string Lat1, string Long1, string Lat2, string Long2, int Lat1Type, int Lat2Type, int Long1Type, int Long2Type)
        {
            bool ErrorFlag = false;
            string status = "";

            string Long1Typeval = "E", Long2Typeval = "E", Lat1Typeval = "N", Lat2Typeval = "N";

            // Example: Lat1 "48.1" with Lat1Type 1 and Long1 "11.5" with Long1Type 0 appear in the
            // command as "48.1S 11.5W".
            if (Long1Type == 0) { Long1Typeval = "W"; }
            if (Long1Type == 1) { Long1Typeval = "E"; }
            if (Long2Type == 0) { Long2Typeval = "W"; }
            if (Long2Type == 1) { Long2Typeval = "E"; }
            if (Lat1Type == 0) { Lat1Typeval = "N"; }
            if (Lat1Type == 1) { Lat1Typeval = "S"; }
            if (Lat2Type == 0) { Lat2Typeval = "N"; }
            if (Lat2Type == 1) { Lat2Typeval = "S"; }

            if (!ErrorFlag)
            {
                // The command is SET GPSZONE lat1 long1 lat2 long2, each with its letter attached
                // and separated by single spaces, then the #pin suffix. GetErrorFlag then decides
                // success.
                SendCommand("AT+CMD=\"SET GPSZONE "
                    + Lat1 + Lat1Typeval + " "
                    + Long1 + Long1Typeval + " "
                    + Lat2 + Lat2Typeval + " "
                    + Long2 + Long2Typeval + " " + "#" + SIMPIN + "\"");
            }

            GetErrorFlag(ref status, ref ErrorFlag);

            return status;
        }

        /// <summary>
        /// Switches GPS on with SET GPS. It returns an empty string only when the reply confirms
        /// the change: the reply must contain "GPS", and the text after the first colon in its
        /// sixth CR-separated segment must be exactly "on" or "ein". In every other case the raw
        /// decoded reply, NUL padding included, is returned.
        /// </summary>
        public string EnableGPS(string SIMPIN)
        {
            int ErrorFlag = 0;
            string response = "";

            if (ErrorFlag == 0)
            {
                SendCommand("AT+CMD=\"SET GPS #" + SIMPIN + "\"");
            }

            // Unlike the setters that use GetErrorFlag, this waits a fixed 150 ms and reads once.
            // A reply that is still arriving may be parsed incomplete and is then returned as
            // unconfirmed raw text.
            Thread.Sleep(150);
            byte[] br = new byte[1024];
            PortHandler.Read(br, 0, br.Length);
            response = Encoding.ASCII.GetString(br);

            if (response.Contains("GPS"))
            {
                string[] tmpArr, tokensWithCR = { "\r" };
                try
                {
                    tmpArr = response.Split(tokensWithCR, StringSplitOptions.None);
                    string[] dataFound = tmpArr[5].Split(new char[] { ':' });
                    // The value is compared as is, without trimming, so a space after the colon
                    // prevents a match. An out-of-range segment index is caught and leaves the raw
                    // reply as the result.
                    if (dataFound[1] == "on" || dataFound[1] == "ein")
                    {
                        response = "";
                    }
                }
                catch (Exception) { }
            }

            return response;
        }

        /// <summary>
        /// Works like EnableGPS but sends RESET GPS. It returns an empty string only when the sixth
        /// segment reads exactly "off" or "aus" after the first colon, and the raw reply otherwise.
        /// </summary>
        public string DisableGPS(string SIMPIN)
        {
            int ErrorFlag = 0;
            string response = "";

            if (ErrorFlag == 0)
            {
                SendCommand("AT+CMD=\"RESET GPS #" + SIMPIN + "\"");
            }

            Thread.Sleep(150);
            byte[] br = new byte[1024];
            PortHandler.Read(br, 0, br.Length);
            response = Encoding.ASCII.GetString(br);

            if (response.Contains("GPS"))
            {
                string[] tmpArr, tokensWithCR = { "\r" };
                try
                {
                    tmpArr = response.Split(tokensWithCR, StringSplitOptions.None);
                    string[] dataFound = tmpArr[5].Split(new char[] { ':' });
                    if (dataFound[1] == "off" || dataFound[1] == "aus")
                    {
                        response = "";
                    }
                }
                catch (Exception) { }
            }

            return response;
        }

        /// <summary>
        /// Sends SET SECURITY and confirms it from the third reply segment. An empty string comes
        /// back only when the reply contains "Alarm" anywhere and the text after the first colon of
        /// segment 2 is exactly "Enable". Any other reply, or a parse exception, returns the raw
        /// decoded text.
        /// </summary>
        public string EnableAllAlarms(string SIMPIN)
        {
            int ErrorFlag = 0;
            string response = "";

            if (ErrorFlag == 0)
            {
                SendCommand("AT+CMD=\"SET SECURITY #" + SIMPIN + "\"");
            }

            Thread.Sleep(150);
            byte[] br = new byte[1024];
            PortHandler.Read(br, 0, br.Length);
            response = Encoding.ASCII.GetString(br);

            if (response.Contains("Alarm"))
            {
                string[] tmpArr, tokensWithCR = { "\r" };
                try
                {
                    tmpArr = response.Split(tokensWithCR, StringSplitOptions.None);
                    string[] dataFound = tmpArr[2].Split(new char[] { ':' });
                    if (dataFound[1] == "Enable")
                    {
                        response = "";
                    }
                }
                catch (Exception) { }
            }

            return response;
        }

        /// <summary>
        /// Counterpart of EnableAllAlarms using RESET SECURITY; it expects "Disable" in the same
        /// position, compared untrimmed.
        /// </summary>
        public string DisableAllAlarms(string SIMPIN)
        {
            int ErrorFlag = 0;
            string response = "";

            if (ErrorFlag == 0)
            {
                SendCommand("AT+CMD=\"RESET SECURITY #" + SIMPIN + "\"");
            }

            Thread.Sleep(150);
            byte[] br = new byte[1024];
            PortHandler.Read(br, 0, br.Length);
            response = Encoding.ASCII.GetString(br);

            if (response.Contains("Alarm"))
            {
                string[] tmpArr, tokensWithCR = { "\r" };
                try
                {
                    tmpArr = response.Split(tokensWithCR, StringSplitOptions.None);
                    string[] dataFound = tmpArr[2].Split(new char[] { ':' });
                    if (dataFound[1] == "Disable")
                    {
                        response = "";
                    }
                }
                catch (Exception) { }
            }

            return response;
        }

        /// <summary>
        /// Sends RESET SETUP with its fixed numeric argument and reports through GetErrorFlag: an
        /// empty string on OK, otherwise the device message or the timeout text.
        /// </summary>
        public string FactoryReset(string SIMPIN)
        {
            bool ErrorFlag = false;
            string response = "";

            if (!ErrorFlag)
            {
                SendCommand("AT+CMD=\"RESET SETUP 12345678 #" + SIMPIN + "\"");
            }

            GetErrorFlag(ref response, ref ErrorFlag);

            return response;
        }

        /// <summary>
        /// Writes a whole configuration as a long chain of SET and RESET commands, each checked
        /// through GetErrorFlag. Every step is guarded by ErrorFlag, so the first command that is
        /// rejected or unanswered skips all later steps, and status keeps that step's message.
        /// Steps already applied before a failure stay applied on the device. Apart from the Tels
        /// cleanup, the config arrays are indexed only when their step is reached, so an array that
        /// is too short throws only at that point.
        /// </summary>
        public string SetDeviceConf(string SIMPIN, GX103Configuration config)
        {
            bool ErrorFlag = false;
            string status = "";

            if (!ErrorFlag)
            {
                // The name, like every text value below, is placed verbatim inside the quoted
                // command, just before the #pin suffix.
                SendCommand("AT+CMD=\"SET NAME " + config.DeviceName + " #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                SendCommand("AT+CMD=\"SET LANGUAGE " + config.Language + " #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            // All six numbers are passed through Helpers.RemoveWhitespace and the results written
            // back into config.Tels, so this call changes the caller's configuration object. This
            // loop runs unconditionally and needs at least six Tels entries.
            for (int i = 0; i <= 5; i++)
            {
                config.Tels[i] = Helpers.RemoveWhitespace(config.Tels[i]);
            }

            if (!ErrorFlag)
            {
                // Each of the six slots is either set to type and number or reset when its number
                // is empty, so a blank slot in the configuration clears that slot on the device.
                // Slot index i maps to TEL(i+1); for example, TelTypes[0] t and Tels[0] n give SET
                // TEL1 t n #<pin>.
                if (config.Tels[0] != "")
                {
                    SendCommand("AT+CMD=\"SET TEL1 " + config.TelTypes[0] + " " + config.Tels[0] + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET TEL1 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }

            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Tels[1] != "")
                {
                    SendCommand("AT+CMD=\"SET TEL2 " + config.TelTypes[1] + " " + config.Tels[1] + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET TEL2 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Tels[2] != "")
                {
                    SendCommand("AT+CMD=\"SET TEL3 " + config.TelTypes[2] + " " + config.Tels[2] + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET TEL3 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Tels[3] != "")
                {
                    SendCommand("AT+CMD=\"SET TEL4 " + config.TelTypes[3] + " " + config.Tels[3] + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET TEL4 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Tels[4] != "")
                {
                    SendCommand("AT+CMD=\"SET TEL5 " + config.TelTypes[4] + " " + config.Tels[4] + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET TEL5 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Tels[5] != "")
                {
                    SendCommand("AT+CMD=\"SET TEL6 " + config.TelTypes[5] + " " + config.Tels[5] + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET TEL6 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // All HOLDALARM entries are cleared first, so the following steps only set the
                // non-empty ones. An empty Holdalarms2 entry therefore ends up off on the device.
                SendCommand("AT+CMD=\"RESET HOLDALARM ALL #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            // A Holdalarms2 entry is colon-separated, and its first four fields become four
            // space-separated arguments. The array index picks the day suffix: 0 Su, 1 Mo and so
            // on to 6 Sa, then 7 for all seven days. For example, "08:00:17:30" at index 1 sends
            // SET HOLDALARM 08 00 17 30 Mo #<pin>. Fewer than four fields throws
            // IndexOutOfRangeException, and fields after the fourth are ignored.
            if (!ErrorFlag && config.Holdalarms2[0] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[0].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Su #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag && config.Holdalarms2[1] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[1].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Mo #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag && config.Holdalarms2[2] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[2].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Tu #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag && config.Holdalarms2[3] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[3].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " We #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag && config.Holdalarms2[4] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[4].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Th #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag && config.Holdalarms2[5] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[5].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Fr #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag && config.Holdalarms2[6] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[6].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Sa #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            // Index 7 is the every-day entry, so Holdalarms2 needs eight entries when this step is
            // reached.
            if (!ErrorFlag && config.Holdalarms2[7] != "")
            {
                string[] holdalarmsplit = config.Holdalarms2[7].Split(new char[] { ':' });
                SendCommand("AT+CMD=\"SET HOLDALARM " + holdalarmsplit[0] + " " + holdalarmsplit[1] + " " + holdalarmsplit[2] + " " + holdalarmsplit[3] + " Su Mo Tu We Th Fr Sa #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // HOLDALARM2 is cleared as a whole too. Each of the six Holdalarms entries is then
                // either reset by slot number or set in full, and slot n takes Holdalarms[n-1].
                SendCommand("AT+CMD=\"RESET HOLDALARM2 ALL #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // An entry containing "off" anywhere resets slot 1. Otherwise the entry is split
                // on single spaces: fields 0 to 3 are sent as given, and field 4 is a
                // seven-character day mask in the order Su Mo Tu We Th Fr Sa, where '1' adds that
                // day. For example, "07 00 18 00 0111110" gives days " Mo Tu We Th Fr", so the
                // command has two spaces before Mo. A mask shorter than seven characters throws,
                // and consecutive spaces create empty fields that shift the mask.
                if (config.Holdalarms[0].Contains("off"))
                {
                    SendCommand("AT+CMD=\"RESET HOLDALARM2 1 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    string days = "";
                    string[] holdalarmspiecesofoneplan = config.Holdalarms[0].Split(new char[] { ' ' });
                    string dayspattern = holdalarmspiecesofoneplan[4];
                    if (dayspattern[0] == '1') { days += " Su"; }
                    if (dayspattern[1] == '1') { days += " Mo"; }
                    if (dayspattern[2] == '1') { days += " Tu"; }
                    if (dayspattern[3] == '1') { days += " We"; }
                    if (dayspattern[4] == '1') { days += " Th"; }
                    if (dayspattern[5] == '1') { days += " Fr"; }
                    if (dayspattern[6] == '1') { days += " Sa"; }
                    SendCommand("AT+CMD=\"SET HOLDALARM2 " + holdalarmspiecesofoneplan[0] + " " + holdalarmspiecesofoneplan[1] + " " + holdalarmspiecesofoneplan[2] + " " + holdalarmspiecesofoneplan[3] + " " + days + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Holdalarms[1].Contains("off"))
                {
                    SendCommand("AT+CMD=\"RESET HOLDALARM2 2 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    string days = "";
                    string[] holdalarmspiecesofoneplan = config.Holdalarms[1].Split(new char[] { ' ' });
                    string dayspattern = holdalarmspiecesofoneplan[4];
                    if (dayspattern[0] == '1') { days += " Su"; }
                    if (dayspattern[1] == '1') { days += " Mo"; }
                    if (dayspattern[2] == '1') { days += " Tu"; }
                    if (dayspattern[3] == '1') { days += " We"; }
                    if (dayspattern[4] == '1') { days += " Th"; }
                    if (dayspattern[5] == '1') { days += " Fr"; }
                    if (dayspattern[6] == '1') { days += " Sa"; }
                    SendCommand("AT+CMD=\"SET HOLDALARM2 " + holdalarmspiecesofoneplan[0] + " " + holdalarmspiecesofoneplan[1] + " " + holdalarmspiecesofoneplan[2] + " " + holdalarmspiecesofoneplan[3] + " " + days + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Holdalarms[2].Contains("off"))
                {
                    SendCommand("AT+CMD=\"RESET HOLDALARM2 3 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    string days = "";
                    string[] holdalarmspiecesofoneplan = config.Holdalarms[2].Split(new char[] { ' ' });
                    string dayspattern = holdalarmspiecesofoneplan[4];
                    if (dayspattern[0] == '1') { days += " Su"; }
                    if (dayspattern[1] == '1') { days += " Mo"; }
                    if (dayspattern[2] == '1') { days += " Tu"; }
                    if (dayspattern[3] == '1') { days += " We"; }
                    if (dayspattern[4] == '1') { days += " Th"; }
                    if (dayspattern[5] == '1') { days += " Fr"; }
                    if (dayspattern[6] == '1') { days += " Sa"; }
                    SendCommand("AT+CMD=\"SET HOLDALARM2 " + holdalarmspiecesofoneplan[0] + " " + holdalarmspiecesofoneplan[1] + " " + holdalarmspiecesofoneplan[2] + " " + holdalarmspiecesofoneplan[3] + " " + days + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Holdalarms[3].Contains("off"))
                {
                    SendCommand("AT+CMD=\"RESET HOLDALARM2 4 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    string days = "";
                    string[] holdalarmspiecesofoneplan = config.Holdalarms[3].Split(new char[] { ' ' });
                    string dayspattern = holdalarmspiecesofoneplan[4];
                    if (dayspattern[0] == '1') { days += " Su"; }
                    if (dayspattern[1] == '1') { days += " Mo"; }
                    if (dayspattern[2] == '1') { days += " Tu"; }
                    if (dayspattern[3] == '1') { days += " We"; }
                    if (dayspattern[4] == '1') { days += " Th"; }
                    if (dayspattern[5] == '1') { days += " Fr"; }
                    if (dayspattern[6] == '1') { days += " Sa"; }
                    SendCommand("AT+CMD=\"SET HOLDALARM2 " + holdalarmspiecesofoneplan[0] + " " + holdalarmspiecesofoneplan[1] + " " + holdalarmspiecesofoneplan[2] + " " + holdalarmspiecesofoneplan[3] + " " + days + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Holdalarms[4].Contains("off"))
                {
                    SendCommand("AT+CMD=\"RESET HOLDALARM2 5 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    string days = "";
                    string[] holdalarmspiecesofoneplan = config.Holdalarms[4].Split(new char[] { ' ' });
                    string dayspattern = holdalarmspiecesofoneplan[4];
                    if (dayspattern[0] == '1') { days += " Su"; }
                    if (dayspattern[1] == '1') { days += " Mo"; }
                    if (dayspattern[2] == '1') { days += " Tu"; }
                    if (dayspattern[3] == '1') { days += " We"; }
                    if (dayspattern[4] == '1') { days += " Th"; }
                    if (dayspattern[5] == '1') { days += " Fr"; }
                    if (dayspattern[6] == '1') { days += " Sa"; }
                    SendCommand("AT+CMD=\"SET HOLDALARM2 " + holdalarmspiecesofoneplan[0] + " " + holdalarmspiecesofoneplan[1] + " " + holdalarmspiecesofoneplan[2] + " " + holdalarmspiecesofoneplan[3] + " " + days + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Holdalarms[5].Contains("off"))
                {
                    SendCommand("AT+CMD=\"RESET HOLDALARM2 6 #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
                else
                {
                    string days = "";
                    string[] holdalarmspiecesofoneplan = config.Holdalarms[5].Split(new char[] { ' ' });
                    string dayspattern = holdalarmspiecesofoneplan[4];
                    if (dayspattern[0] == '1') { days += " Su"; }
                    if (dayspattern[1] == '1') { days += " Mo"; }
                    if (dayspattern[2] == '1') { days += " Tu"; }
                    if (dayspattern[3] == '1') { days += " We"; }
                    if (dayspattern[4] == '1') { days += " Th"; }
                    if (dayspattern[5] == '1') { days += " Fr"; }
                    if (dayspattern[6] == '1') { days += " Sa"; }
                    SendCommand("AT+CMD=\"SET HOLDALARM2 " + holdalarmspiecesofoneplan[0] + " " + holdalarmspiecesofoneplan[1] + " " + holdalarmspiecesofoneplan[2] + " " + holdalarmspiecesofoneplan[3] + " " + days + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                int AudiobeepLocal = 0;
                if (config.Beep) { AudiobeepLocal = 1; }
                if (!config.Beep) { AudiobeepLocal = 0; }
                // Beep is sent as 1 or 0, after speaker, microphone, melody and volume in that
                // order, each in its default string form.
                SendCommand("AT+CMD=\"SET AUDIO " + config.Speaker + " " + config.Microphone + " " + config.Melody + " " + config.Volume + " " + AudiobeepLocal + " #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // An Incall value of exactly "OFF" resets INCALL whatever IncallAll says. Any
                // other value is sent with SET INCALL, followed by " ALL" when IncallAll is true.
                // The comparison is case-sensitive, so "off" would be sent as a SET value.
                if (config.IncallAll)
                {
                    if (config.Incall == "OFF")
                        SendCommand("AT+CMD=\"RESET INCALL #" + SIMPIN + "\"");
                    else
                        SendCommand("AT+CMD=\"SET INCALL " + config.Incall + " ALL #" + SIMPIN + "\"");
                }
                else
                {
                    if (config.Incall == "OFF")
                        SendCommand("AT+CMD=\"RESET INCALL #" + SIMPIN + "\"");
                    else
                        SendCommand("AT+CMD=\"SET INCALL " + config.Incall + " #" + SIMPIN + "\"");
                }
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // The idle alarm and then the GPS save value are always sent as numbers in their
                // default string form.
                SendCommand("AT+CMD=\"SET IDLEALARM " + config.Idlealarm + " #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                SendCommand("AT+CMD=\"SET GPSSAVE " + config.GPSSave + " #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(100);

            if (!ErrorFlag)
            {
                // The Extern and Relay steps below first reset whatever might conflict with the
                // requested modes and then set them, with no pauses between steps. For example,
                // Relay "ALARM" with Extern "OFF" sends RESET COMMANDER, RESET EXTERN and SET
                // RELAY ALARM RelayTime. Extern "NO" with Relay "OFF" sends RESET COMMANDER, RESET
                // RELAY, RESET RELAY ALARM, RESET EXTERN and SET EXTERN NO ExternTime. A value
                // outside the listed strings triggers none of the steps keyed on it.
                if (config.Extern == "NO" || config.Extern == "NC" || config.Extern == "PIR" || config.Relay == "OFF" || config.Relay == "ON" || config.Relay == "ALARM")
                {
                    SendCommand("AT+CMD=\"RESET COMMANDER #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Relay == "ON" || config.Relay == "ALARM" || config.Extern == "OFF" || config.Extern == "COMMANDER")
                {
                    SendCommand("AT+CMD=\"RESET EXTERN #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Relay == "ON")
                {
                    SendCommand("AT+CMD=\"SET RELAY #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Relay == "ALARM")
                {
                    SendCommand("AT+CMD=\"SET RELAY ALARM " + config.RelayTime + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Extern == "NO" || config.Extern == "NC" || config.Extern == "PIR" || config.Extern == "COMMANDER" || config.Relay == "OFF")
                {
                    SendCommand("AT+CMD=\"RESET RELAY #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Extern == "NO" || config.Extern == "NC" || config.Extern == "PIR" || config.Extern == "COMMANDER" || config.Relay == "OFF")
                {
                    SendCommand("AT+CMD=\"RESET RELAY ALARM #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Relay == "OFF")
                {
                    SendCommand("AT+CMD=\"RESET EXTERN #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Extern == "NO" || config.Extern == "NC")
                {
                    // NO and NC send ExternTime, while PIR sends the PIR string in the same
                    // position. GetDeviceConf reads all three back from its second TEST INCALL
                    // reply.
                    SendCommand("AT+CMD=\"SET EXTERN " + config.Extern + " " + config.ExternTime + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Extern == "PIR")
                {
                    SendCommand("AT+CMD=\"SET EXTERN " + config.Extern + " " + config.PIR + " #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            if (!ErrorFlag)
            {
                if (config.Extern == "COMMANDER")
                {
                    SendCommand("AT+CMD=\"SET COMMANDER #" + SIMPIN + "\"");
                    GetErrorFlag(ref status, ref ErrorFlag);
                }
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // Voice, Move and Shock use 0 to mean off. A value of 0 sends RESET, and any other
                // value is sent as the SET argument.
                if (config.Voice != 0)
                {
                    SendCommand("AT+CMD=\"SET VOICE " + config.Voice + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET VOICE #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Move != 0)
                {
                    SendCommand("AT+CMD=\"SET MOVE " + config.Move + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET MOVE #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Shock != 0)
                {
                    // Shock is written with the VIBRA keyword, both here and in the custom text
                    // step further down.
                    SendCommand("AT+CMD=\"SET VIBRA " + config.Shock + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET VIBRA #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // Lock, USB, Diagnose and Longhear are plain switches: true sends SET, false sends
                // RESET, and each reply is checked through GetErrorFlag.
                if (config.Lock)
                {
                    SendCommand("AT+CMD=\"SET LOCK #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET LOCK #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.USB)
                {
                    SendCommand("AT+CMD=\"SET USB #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET USB #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Diagnose)
                {
                    SendCommand("AT+CMD=\"SET DIAGNOSE #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET DIAGNOSE #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.Longhear)
                {
                    SendCommand("AT+CMD=\"SET LONGHEAR #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET LONGHEAR #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // The value 24 stands for off here and sends RESET STATUS instead of an interval.
                // GetDeviceConf maps an off status interval back to 24, so a configuration that is
                // read and written back unchanged keeps the setting.
                if (config.StatusInterval == 24)
                {
                    SendCommand("AT+CMD=\"RESET STATUS #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"SET STATUS INTERVAL " + config.StatusInterval + " #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // GSMAlarm and GPSAlarm each combine a switch with a value, and the value is sent
                // only while the switch is on.
                if (config.GSMAlarm)
                {
                    SendCommand("AT+CMD=\"SET GSMALARM " + config.GSMAlarmValue + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET GSMALARM #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.LEDs)
                {
                    SendCommand("AT+CMD=\"SET LEDS #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET LEDS #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.GPSAlarm)
                {
                    SendCommand("AT+CMD=\"SET GPSALARM " + config.GPSAlarmValue + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET GPSALARM #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.GPSMAPAlarm)
                {
                    SendCommand("AT+CMD=\"SET GPSMAPALARM #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET GPSMAPALARM #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // The map zoom is always sent; MapType is not written by this method.
                SendCommand("AT+CMD=\"SET GPSMAP " + config.MapZoom + " #" + SIMPIN + "\"");
                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // A custom text is sent only when its Enabled flag is set, placed verbatim inside
                // the quoted command. A disabled text resets the device to its own wording, which
                // GetDeviceConf recognises and reports as Enabled false.
                if (config.MoveCustomTextEnabled)
                {
                    SendCommand("AT+CMD=\"SET MOVE TEXT " + config.MoveCustomText + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET MOVE TEXT #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.VoiceCustomTextEnabled)
                {
                    SendCommand("AT+CMD=\"SET VOICE TEXT " + config.VoiceCustomText + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET VOICE TEXT #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.ShockCustomTextEnabled)
                {
                    SendCommand("AT+CMD=\"SET VIBRA TEXT " + config.ShockCustomText + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET VIBRA TEXT #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                if (config.ExternCustomTextEnabled)
                {
                    SendCommand("AT+CMD=\"SET EXTERN TEXT " + config.ExternCustomText + " #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET EXTERN TEXT #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            Thread.Sleep(50);

            if (!ErrorFlag)
            {
                // Notruf maps to the PANIC switch.
                if (config.Notruf)
                {
                    SendCommand("AT+CMD=\"SET PANIC #" + SIMPIN + "\"");
                }
                else
                {
                    SendCommand("AT+CMD=\"RESET PANIC #" + SIMPIN + "\"");
                }

                GetErrorFlag(ref status, ref ErrorFlag);
            }

            // The caller gets an empty string on success; on failure, status still holds the
            // message from the step that failed.
            if (!ErrorFlag)
            {
                status = "";
            }

            return status;
        }

        /// <summary>
        /// Reads the device settings into a new configuration through a series of TEST commands.
        /// Each is followed by a 100 ms pause and one Read, and values are taken from fixed
        /// CR-separated segments, usually the text after the first colon. If the first reply
        /// contains "ERROR", the default configuration is returned. Nothing is caught, so a
        /// differently laid out reply or a non-numeric value where a number is converted throws
        /// out. Lock, USB, GPS and Longhear are only ever set to true, so they keep their defaults
        /// when the device reports off.
        /// </summary>
        public GX103Configuration GetDeviceConf(string SIMPIN)
        {
            GX103Configuration ret = new GX103Configuration();

            SendCommand("AT+CMD=\"TEST NAME #" + SIMPIN + "\"");
            Thread.Sleep(100);
            byte[] br = new byte[1024];
            // br is reused for every query and zeroed before each Read, so a shorter reply never
            // carries bytes from the previous one. The decoded string is still always 1024
            // characters long.
            string[] tmpArr, tokensWithCR = { "\r" }, dataFound;
            PortHandler.Read(br, 0, br.Length);
            string status = Encoding.ASCII.GetString(br);

            if (!status.Contains("ERROR"))
            {
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // From the TEST NAME reply, segment 1 is the name, 5 the language and 6 the IMEI,
                // each read as label:value. Only the part up to the next colon is kept, so a name
                // that contains ':' is cut short.
                dataFound = tmpArr[1].Split(new char[] { ':' });
                string tmpStr1 = dataFound[1];
                // Drops the single character right after the colon. An empty value there makes
                // Substring throw ArgumentOutOfRangeException.
                tmpStr1 = tmpStr1.Substring(1);
                ret.DeviceName = tmpStr1;

                dataFound = tmpArr[5].Split(new char[] { ':' });
                string tmpStr2 = dataFound[1];
                tmpStr2 = tmpStr2.Substring(1);
                ret.Language = tmpStr2;

                dataFound = tmpArr[6].Split(new char[] { ':' });
                string tmpStr3 = dataFound[1];
                tmpStr3 = tmpStr3.Substring(1);
                ret.DeviceIMEI = tmpStr3;

                SendCommand("AT+CMD=\"TEST TIME #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // Segment 2 of TEST TIME holds a label and HH:MM, which the colon split breaks
                // into three parts. Rejoining parts 1 and 2 and dropping the leading character
                // turns " 14:05" into "14:05". Segment 3 holds DD.MM.YY before its first space,
                // which is split into day, month and year.
                dataFound = tmpArr[2].Split(new char[] { ':' });
                string time = dataFound[1] + ":" + dataFound[2];
                time = time.Substring(1);
                dataFound = tmpArr[3].Split(new char[] { ':' });
                string time2 = dataFound[1].Substring(1);
                string[] time3 = time2.Split(new char[] { ' ' })[0].Split(new char[] { '.' });
                dataFound = tmpArr[4].Split(new char[] { ':' });
                // Segment 4 is the status interval. Off in either spelling maps to 24, the value
                // SetDeviceConf turns back into RESET STATUS, and anything else must parse as a
                // 16-bit integer.
                if (dataFound[1].Trim() == "aus" || dataFound[1].Trim() == "off")
                {
                    ret.StatusInterval = 24;
                }
                else
                {
                    ret.StatusInterval = Convert.ToInt16(dataFound[1].Trim());
                }
                // The year always gets the prefix "20", so a two-digit YY becomes 20YY and only
                // years 2000 to 2099 can result.
                string year = "20";
                year += time3[2];
                string month = time3[1];
                string day = time3[0];
                string hour = time.Split(new char[] { ':' })[0];
                string minute = time.Split(new char[] { ':' })[1];

                int yearInt = Convert.ToInt32(year);
                int monthInt = Convert.ToInt32(month);
                int dayInt = Convert.ToInt32(day);
                int hourInt = Convert.ToInt32(hour);
                int minuteInt = Convert.ToInt32(minute);

                // Seconds are set to 0. An impossible day, month, hour or minute throws
                // ArgumentOutOfRangeException.
                DateTime DeviceDate = new DateTime(yearInt, monthInt, dayInt, hourInt, minuteInt, 0);

                ret.DeviceDate = DeviceDate;

                SendCommand("AT+CMD=\"TEST TEL #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                string[] tels = new string[6];
                string[] telTypes = new string[6];

                // TEST TEL gives type and number on alternating segments starting at index 2. Slot
                // k takes its type from segment 2k and its number from segment 2k+1, so slot 1
                // uses 2 and 3 and slot 6 uses 12 and 13. Whole segments are stored, without
                // splitting at a colon.
                tels[0] = tmpArr[3];
                tels[1] = tmpArr[5];
                tels[2] = tmpArr[7];
                tels[3] = tmpArr[9];
                tels[4] = tmpArr[11];
                tels[5] = tmpArr[13];

                telTypes[0] = tmpArr[2];
                telTypes[1] = tmpArr[4];
                telTypes[2] = tmpArr[6];
                telTypes[3] = tmpArr[8];
                telTypes[4] = tmpArr[10];
                telTypes[5] = tmpArr[12];

                for (int i = 0; i <= 5; i++)
                {
                    // Both wordings for an empty slot become an empty string, which SetDeviceConf
                    // turns into RESET TEL for that slot.
                    if (tels[i] == "No destination") { tels[i] = ""; }
                    if (tels[i] == "leer") { tels[i] = ""; }
                }

                ret.Tels = tels;

                ret.TelTypes = telTypes;

                SendCommand("AT+CMD=\"TEST HOLDALARM #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);

                // 7 items in holdalarms v2
                string[] HoldAlarmv2s = new string[7];
                // The TEST HOLDALARM reply fills Holdalarms2, and the TEST HOLDALARM2 reply below
                // fills Holdalarms. SetDeviceConf uses the same pairing when it writes them back.
                // Segments are stored whole, as received.
                HoldAlarmv2s[0] = tmpArr[2]; // Su
                HoldAlarmv2s[1] = tmpArr[3]; // Mo
                HoldAlarmv2s[2] = tmpArr[4]; // Tu
                HoldAlarmv2s[3] = tmpArr[5]; // We
                HoldAlarmv2s[4] = tmpArr[6]; // Th
                HoldAlarmv2s[5] = tmpArr[7]; // Fr
                HoldAlarmv2s[6] = tmpArr[8]; // Sa
                ret.Holdalarms2 = HoldAlarmv2s;

                SendCommand("AT+CMD=\"TEST HOLDALARM2 #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);

                // 6 items in holdalarms2
                string[] HoldAlarm2s = new string[6];
                HoldAlarm2s[0] = tmpArr[2];
                HoldAlarm2s[1] = tmpArr[3];
                HoldAlarm2s[2] = tmpArr[4];
                HoldAlarm2s[3] = tmpArr[5];
                HoldAlarm2s[4] = tmpArr[6];
                HoldAlarm2s[5] = tmpArr[7];
                ret.Holdalarms = HoldAlarm2s;

                SendCommand("AT+CMD=\"TEST AUDIO #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // TEST AUDIO segments 2 to 5 are speaker, microphone, melody and volume, each
                // trimmed and parsed as a 16-bit integer. Segment 6 is the beep switch, and a word
                // other than the four known ones leaves Beep at its default.
                dataFound = tmpArr[2].Split(new char[] { ':' });
                ret.Speaker = Convert.ToInt16(dataFound[1].Trim());

                dataFound = tmpArr[3].Split(new char[] { ':' });
                ret.Microphone = Convert.ToInt16(dataFound[1].Trim());

                dataFound = tmpArr[4].Split(new char[] { ':' });
                ret.Melody = Convert.ToInt16(dataFound[1].Trim());

                dataFound = tmpArr[5].Split(new char[] { ':' });
                ret.Volume = Convert.ToInt16(dataFound[1].Trim());

                dataFound = tmpArr[6].Split(new char[] { ':' });
                string tmpBeep = dataFound[1].Trim();
                if (tmpBeep == "on" || tmpBeep == "ein")
                {
                    ret.Beep = true;
                }
                else if (tmpBeep == "off" || tmpBeep == "aus")
                {
                    ret.Beep = false;
                }

                SendCommand("AT+CMD=\"TEST INCALL #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                dataFound = tmpArr[2].Split(new char[] { ':' });
                // The trimmed value is split at spaces. Its first word becomes Incall, and a
                // second word of exactly "All" sets IncallAll. For example, " 2 All" gives Incall
                // "2" and IncallAll true. A one-word value sets IncallAll false, and any other
                // second word leaves it at its default.
                string[] telAssignment = dataFound[1].Trim().Split(new char[] { ' ' });
                ret.Incall = telAssignment[0];
                if (telAssignment.Length > 1)
                {
                    if (telAssignment[1] == "All")
                    {
                        ret.IncallAll = true;
                    }
                }
                else
                {
                    ret.IncallAll = false;

                }


                SendCommand("AT+CMD=\"TEST IDLEALARM #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);

                // From TEST IDLEALARM, segment 5 is the idle alarm and segment 7 the GPS save
                // value, each the first word of its value parsed as a number. Segment 8 is the LED
                // switch, where anything other than off in either spelling counts as on.
                dataFound = tmpArr[5].Split(new char[] { ':' });
                telAssignment = dataFound[1].Trim().Split(new char[] { ' ' });
                ret.Idlealarm = Convert.ToInt16(telAssignment[0]);

                dataFound = tmpArr[7].Split(new char[] { ':' });
                telAssignment = dataFound[1].Trim().Split(new char[] { ' ' });
                ret.GPSSave = Convert.ToInt16(telAssignment[0]);


                dataFound = tmpArr[8].Split(new char[] { ':' });
                if (dataFound[1].Trim() == "off" || dataFound[1].Trim() == "aus")
                {
                    ret.LEDs = false;
                }
                else { ret.LEDs = true; }

                SendCommand("AT+CMD=\"TEST STATUS #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // In TEST STATUS, segments 9, 8 and 7 are voice, shock and move. Each is either
                // off or a value whose part before '/' is the level, so "3/10" gives 3. These
                // values are compared untrimmed, so the off words match only without surrounding
                // spaces, while Convert.ToInt16 accepts leading and trailing whitespace.
                dataFound = tmpArr[9].Split(new char[] { ':' });
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                if (dataFound[1] == "off" || dataFound[1] == "aus")
                {
                    ret.Voice = 0;
                }
                else
                {
                    telAssignment = dataFound[1].Split(new char[] { '/' });
                    ret.Voice = Convert.ToInt16(telAssignment[0]);
                }

                dataFound = tmpArr[8].Split(new char[] { ':' });
                if (dataFound[1] == "off" || dataFound[1] == "aus")
                {
                    ret.Shock = 0;
                }
                else
                {
                    telAssignment = dataFound[1].Split(new char[] { '/' });
                    ret.Shock = Convert.ToInt16(telAssignment[0]);
                }

                dataFound = tmpArr[7].Split(new char[] { ':' });
                if (dataFound[1] == "off" || dataFound[1] == "aus")
                {
                    ret.Move = 0;
                }
                else
                {
                    telAssignment = dataFound[1].Split(new char[] { '/' });
                    ret.Move = Convert.ToInt16(telAssignment[0]);
                }

                // Segment 2 sets two flags together: Diagnose, Enable or Disable. Any other word
                // leaves both at their defaults.
                dataFound = tmpArr[2].Split(new char[] { ':' });
                if (dataFound[1] == "Diagnose")
                {
                    ret.Diagnose = true;
                    ret.Alarm = false;
                }
                else if (dataFound[1] == "Enable")
                {
                    ret.Alarm = true;
                    ret.Diagnose = false;
                }
                else if (dataFound[1] == "Disable")
                {
                    ret.Alarm = false;
                    ret.Diagnose = false;
                }

                // Segments 12, 10 and 5 are the lock, USB and GPS switches. Each flag is set only
                // on an on word and otherwise keeps its default.
                dataFound = tmpArr[12].Split(new char[] { ':' });
                if (dataFound[1] == "ein" || dataFound[1] == "on")
                {
                    ret.Lock = true;
                }

                dataFound = tmpArr[10].Split(new char[] { ':' });
                if (dataFound[1] == "ein" || dataFound[1] == "on")
                {
                    ret.USB = true;
                }

                dataFound = tmpArr[5].Split(new char[] { ':' });
                if (dataFound[1] == "ein" || dataFound[1] == "on")
                {
                    ret.GPS = true;
                }

                // For this segment the label before the colon decides the result, not the value:
                // HoldAlarm or HoldAlarm1 gives HoldAlarmNew false, and HoldAlarm2 gives true.
                dataFound = tmpArr[11].Split(new char[] { ':' });
                if (dataFound[0] == "HoldAlarm" || dataFound[0] == "HoldAlarm1")
                {
                    ret.HoldAlarmNew = false;
                }
                else if (dataFound[0] == "HoldAlarm2")
                {
                    ret.HoldAlarmNew = true;
                }

                // TEST INCALL is sent a second time. This time segment 4 supplies the relay and
                // external input settings, and segment 3 supplies Longhear.
                SendCommand("AT+CMD=\"TEST INCALL #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                dataFound = tmpArr[4].Split(new char[] { ':' });
                // Off in either spelling sets both Relay and Extern to "OFF", and "Cmd" selects
                // COMMANDER. The Contains checks below can still overwrite these values.
                if (dataFound[1].Trim() == "off" || dataFound[1].Trim() == "aus")
                {
                    ret.Relay = "OFF";
                    ret.Extern = "OFF";
                }

                if (dataFound[1].Trim() == "Cmd")
                {
                    ret.Extern = "COMMANDER";
                }

                // The checks run in sequence and are not exclusive, so a later match overwrites
                // Extern from an earlier one. For NO, NC, Alarm and PIR the third space-separated
                // word is the time or PIR value. Relay is assigned in the off and Alarm cases.
                if (dataFound[1].Contains("NO"))
                {
                    telAssignment = dataFound[1].Split(new char[] { ' ' });
                    ret.Extern = "NO"; ret.ExternTime = Convert.ToInt16(telAssignment[2]);

                }

                if (dataFound[1].Contains("NC"))
                {
                    telAssignment = dataFound[1].Split(new char[] { ' ' });
                    ret.Extern = "NC"; ret.ExternTime = Convert.ToInt16(telAssignment[2]);

                }

                if (dataFound[1].Contains("Alarm"))
                {
                    telAssignment = dataFound[1].Split(new char[] { ' ' });
                    ret.Relay = "ALARM"; ret.RelayTime = Convert.ToInt16(telAssignment[2]);
                }

                if (dataFound[1].Contains("PIR"))
                {
                    telAssignment = dataFound[1].Split(new char[] { ' ' });
                    ret.Extern = "PIR";
                    ret.PIR = telAssignment[2];
                }

                dataFound = tmpArr[3].Split(new char[] { ':' });
                // "long" or "lang" sets Longhear; any other value keeps the default.
                if (dataFound[1].Trim() == "long" || dataFound[1].Trim() == "lang")
                {
                    ret.Longhear = true;
                }

                SendCommand("AT+CMD=\"TEST GSMALARM #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // In TEST GSMALARM, segment 7 is the GSM alarm value with a percent sign, so "45%"
                // gives 45. Segment 8 is the GPS alarm value with a "min" suffix, so "10min" gives
                // 10. Off in either spelling clears the switch and leaves the value at its
                // default.
                dataFound = tmpArr[7].Split(new char[] { ':' });
                if (dataFound[1].Trim() == "off" || dataFound[1].Trim() == "aus")
                {
                    ret.GSMAlarm = false;
                }
                else
                {
                    ret.GSMAlarm = true;
                    ret.GSMAlarmValue = Convert.ToInt16((dataFound[1].Trim()).Replace("%", ""));
                }

                dataFound = tmpArr[8].Split(new char[] { ':' });
                if (dataFound[1].Trim() == "off" || dataFound[1].Trim() == "aus")
                {
                    ret.GPSAlarm = false;
                }
                else
                {
                    ret.GPSAlarm = true;
                    ret.GPSAlarmValue = Convert.ToInt16((dataFound[1].Trim()).Replace("min", ""));
                }

                SendCommand("AT+CMD=\"TEST GPSMAPALARM #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // Segment 9 of TEST GPSMAPALARM is the map alarm switch; only on in either
                // spelling counts as true.
                dataFound = tmpArr[9].Split(new char[] { ':' });
                if (dataFound[1].Trim() == "on" || dataFound[1].Trim() == "ein")
                {
                    ret.GPSMAPAlarm = true;
                }
                else
                {
                    ret.GPSMAPAlarm = false;
                }

                SendCommand("AT+CMD=\"TEST GPSMAP #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // Segment 3 is split at '&'. Text containing "google" takes the zoom from the
                // second piece, and text containing "openstreetmap" from the fifth, each with
                // "zoom=" removed before parsing. Text with neither keeps MapType and MapZoom at
                // their defaults.
                if (tmpArr[3].Contains("google"))
                {
                    ret.MapType = "Google";
                    dataFound = tmpArr[3].Split(new char[] { '&' });
                    ret.MapZoom = Convert.ToInt16(dataFound[1].Replace("zoom=", ""));
                }
                else if (tmpArr[3].Contains("openstreetmap"))
                {
                    ret.MapType = "OSM";
                    dataFound = tmpArr[3].Split(new char[] { '&' });
                    ret.MapZoom = Convert.ToInt16(dataFound[4].Replace("zoom=", ""));
                }

                SendCommand("AT+CMD=\"TEST VOICE TEXT #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // Segment 4 of each TEXT query is the alert text. If it contains the device's
                // built-in wording, the custom text is disabled and set to null. Any other
                // content, an empty segment included, is taken whole as the custom text.
                if (tmpArr[4].Contains("Voice alarm was released") || tmpArr[4].Contains("Der Geraeuschsensor wurde ausgeloest"))
                {
                    ret.VoiceCustomTextEnabled = false;
                    ret.VoiceCustomText = null;
                }
                else
                {
                    ret.VoiceCustomTextEnabled = true;
                    ret.VoiceCustomText = tmpArr[4];
                }

                SendCommand("AT+CMD=\"TEST MOVE TEXT #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                if (tmpArr[4].Contains("Move alarm was released") || tmpArr[4].Contains("Der Bewegungssensor wurde ausgeloest"))
                {
                    ret.MoveCustomTextEnabled = false;
                    ret.MoveCustomText = null;
                }
                else
                {
                    ret.MoveCustomTextEnabled = true;
                    ret.MoveCustomText = tmpArr[4];
                }

                SendCommand("AT+CMD=\"TEST VIBRA TEXT #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                if (tmpArr[4].Contains("Vibration alarm was released") || tmpArr[4].Contains("Vibration Alarm wurde ausgeloest"))
                {
                    ret.ShockCustomTextEnabled = false;
                    ret.ShockCustomText = null;
                }
                else
                {
                    ret.ShockCustomTextEnabled = true;
                    ret.ShockCustomText = tmpArr[4];
                }

                SendCommand("AT+CMD=\"TEST EXTERN TEXT #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // Only one built-in wording is matched for the external sensor text, so any other
                // wording is read as a custom text.
                if (tmpArr[4].Contains("External sensor alarm was released"))
                {
                    ret.ExternCustomTextEnabled = false;
                    ret.ExternCustomText = null;
                }
                else
                {
                    ret.ExternCustomTextEnabled = true;
                    ret.ExternCustomText = tmpArr[4];
                }

                SendCommand("AT+CMD=\"TEST PANIC #" + SIMPIN + "\"");
                Thread.Sleep(100);
                Array.Clear(br, 0, 1024);
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                tmpArr = status.Split(tokensWithCR, StringSplitOptions.None);
                // In TEST PANIC, segment 4 decides: anything other than off in either spelling
                // sets Notruf.
                dataFound = tmpArr[4].Split(new char[] { ':' });
                if (dataFound[1].Trim() == "off" || dataFound[1].Trim() == "aus")
                {
                    ret.Notruf = false;
                }
                else
                {
                    ret.Notruf = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Writes config.DeviceDate as SET TIME hour minute day month year. The other fields are
        /// not zero-padded, so 9:05 goes out as 9 5. The GetErrorFlag result is read but not
        /// returned, so a rejected or unanswered command is not reported to the caller.
        /// </summary>
        public void SetDeviceDate(string SIMPIN, GX103Configuration config)
        {
            bool ErrorFlag = false;
            string responseStr = "";

            if (!ErrorFlag)
            {
                string Year = Convert.ToString(config.DeviceDate.Year);
                // Drops the first two characters of the year string, which leaves the last two
                // digits of any four-digit year.
                Year = Year.Substring(2);
                SendCommand("AT+CMD=\"SET TIME " + config.DeviceDate.Hour + " " + config.DeviceDate.Minute + " " +
                    config.DeviceDate.Day + " " + config.DeviceDate.Month + " " + Year + " #" + SIMPIN + "\"");
                GetErrorFlag(ref responseStr, ref ErrorFlag);
            }
        }

        /// <summary>
        /// Reads one GPS zone's text and accepts zones 1 to 10 only. An out-of-range zone or a
        /// closed port returns an empty string without sending anything. The reply loses a
        /// fixed-length prefix and is cut at the first "OK", and a retry message is returned when
        /// "OK" is not found after the first character.
        /// </summary>
        public string ReadZone(string SIMPIN, int Zone)
        {
            string status = "";
            if (PortHandler.IsOpen)
            {
                if (Zone > 0 && Zone < 11)
                {
                    SendCommand("AT+CMD=\"TEST GPSZONE " + Zone + " #" + SIMPIN + "\"");
                    Thread.Sleep(100);
                    byte[] br = new byte[1024];
                    PortHandler.Read(br, 0, br.Length);
                    status = Encoding.ASCII.GetString(br);
                    // The decoded text is always 1024 characters because the whole buffer is
                    // decoded, so these Substring calls cannot run past the end even for a short
                    // reply. Zone 10 drops one more leading character than zones 1 to 9.
                    if (Zone == 10)
                    {
                        status = status.Substring(32);
                    }
                    else
                    {
                        status = status.Substring(31);
                    }
                    int iterator = status.IndexOf("OK");
                    // Requiring iterator > 0 also rejects an "OK" at position 0, which would leave
                    // no zone text.
                    if (iterator > 0)
                    {
                        status = status.Substring(0, iterator);
                    }
                    else
                    {
                        status = "Couldn't retrieve GPSZONE, try again!";
                    }

                }
            }

            return status;
        }

        /// <summary>
        /// Works the same way as ReadZone for TEST STATUS. A fixed 28-character prefix is dropped,
        /// and the text before the first "OK" is returned, or a retry message when none is found.
        /// An empty string means the port was closed.
        /// </summary>
        public string ReadStatus(string SIMPIN)
        {
            string status = "";
            if (PortHandler.IsOpen)
            {
                SendCommand("AT+CMD=\"TEST STATUS #" + SIMPIN + "\"");
                Thread.Sleep(100);
                byte[] br = new byte[1024];
                PortHandler.Read(br, 0, br.Length);
                status = Encoding.ASCII.GetString(br);
                status = status.Substring(28);
                int iterator = status.IndexOf("OK");
                if (iterator > 0)
                {
                    status = status.Substring(0, iterator);
                }
                else
                {
                    status = "Couldn't retrieve STATUS, try again!";
                }

            }
            return status;
        }

        /// <summary>
        /// Changes the PIN with SET PIN after checking the new value locally. Null, or anything
        /// other than exactly four ASCII digits, is refused with a message and nothing is sent.
        /// Otherwise the result comes from GetErrorFlag and is empty on success.
        /// </summary>
        public string changePIN(string SIMPIN, string newPIN)
        {
            bool ErrorFlag = false;
            string status = "";

            if (!ErrorFlag)
            {
                // The whole input must be four digits, so "12345" and "a9876" are refused.
                Regex RegEx = new Regex(@"^([0-9]{4})$");

                if (newPIN == null)
                {
                    ErrorFlag = true;
                    status = "New PIN cannot be empty!";
                }
                else
                {

                    // Because $ also matches before a final newline, "4321\n" passes the check.
                    // Convert.ToString on the Match yields only the matched "4321", and that is
                    // what gets sent.
                    Match Match = RegEx.Match(newPIN);
                    string newPINString = Convert.ToString(Match);
                    if (Match.Success)
                    {
                        SendCommand("AT+CMD=\"SET PIN " + newPINString + " #" + SIMPIN + "\"");
                        // This 100 ms pause adds to the 150 ms that GetErrorFlag waits on its own.
                        Thread.Sleep(100);
                        GetErrorFlag(ref status, ref ErrorFlag);
                    }
                    else
                    {
                        ErrorFlag = true;
                        status = "New PIN must be 4 digits long!";
                    }
                }
            }

            if (!ErrorFlag)
            {
                status = "";
            }

            return status;
        }

        /// <summary>
        /// Sends one command line. Both buffers are discarded first, so the next Read sees only
        /// bytes that arrive after this write. The text is ASCII-encoded, which turns non-ASCII
        /// characters into '?', and gets CR LF appended. On a closed port nothing is sent and no
        /// error is raised here, but the caller's following Read throws because the port is not
        /// open.
        /// </summary>
        public void SendCommand(string command)
        {
            if (PortHandler.IsOpen)
            {
                PortHandler.DiscardInBuffer();
                PortHandler.DiscardOutBuffer();
                byte[] output = Encoding.ASCII.GetBytes(command + "\r\n");
                PortHandler.Write(output, 0, output.Length);
            }
        }
    }
}
