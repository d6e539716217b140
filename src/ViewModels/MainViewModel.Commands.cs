/*
 * Provides the bindable state and view actions for a configuration tool that talks to a device
 * over a serial port. Every property setter stores its value in a backing field and raises a
 * Caliburn.Micro change notification. The action methods send a command through the shared Device
 * object with DevPIN. Most treat an empty returned string as success, report the result in
 * Informations or GPSZonesContent, and replace any exception with a fixed message. ReadFromDevice
 * creates and opens Device when it is missing. StartUpgrade and ReadFromDevice run on a
 * BackgroundWorker and update the wait/ok/error flags when they complete. ClosePort resets those
 * flags and drops Device.
 */
namespace GX103.ViewModels
{
    using Caliburn.Micro;
    using Resources;
    using System;
    using System.ComponentModel;
    using System.IO;
    using System.IO.Ports;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Threading;
    using Utilities;
    public partial class MainViewModel : PropertyChangedBase
    {
        #region AlarmCheckboxes
        /// <summary>
        /// Each setter in this region stores the value and raises a change notification on every
        /// assignment, even when the value is unchanged. None of these properties validates or
        /// links its value to another.
        /// </summary>
        public bool SMS6
        {
            get
            {
                return _SMS6;
            }
            set
            {
                _SMS6 = value;
                NotifyOfPropertyChange(() => SMS6);
            }
        }

        /// <summary>
        /// None1 to None6 follow the same store-and-notify pattern as SMS6, with no checks or side
        /// effects.
        /// </summary>
        public bool None1
        {
            get
            {
                return _None1;
            }
            set
            {
                _None1 = value;
                NotifyOfPropertyChange(() => None1);
            }
        }

        public bool None2
        {
            get
            {
                return _None2;
            }
            set
            {
                _None2 = value;
                NotifyOfPropertyChange(() => None2);
            }
        }

        public bool None3
        {
            get
            {
                return _None3;
            }
            set
            {
                _None3 = value;
                NotifyOfPropertyChange(() => None3);
            }
        }

        public bool None4
        {
            get
            {
                return _None4;
            }
            set
            {
                _None4 = value;
                NotifyOfPropertyChange(() => None4);
            }
        }

        public bool None5
        {
            get
            {
                return _None5;
            }
            set
            {
                _None5 = value;
                NotifyOfPropertyChange(() => None5);
            }
        }

        public bool None6
        {
            get
            {
                return _None6;
            }
            set
            {
                _None6 = value;
                NotifyOfPropertyChange(() => None6);
            }
        }



        #endregion AlarmCheckboxes

        #region AudioSliders
        /// <summary>
        /// The slider values are stored exactly as given. Nothing here clamps them to a range.
        /// </summary>
        public int SpeakerValue
        {
            get
            {
                return _SpeakerValue;
            }
            set
            {
                _SpeakerValue = value;
                NotifyOfPropertyChange(() => SpeakerValue);
            }
        }

        public int MicrophoneValue
        {
            get
            {
                return _MicrophoneValue;
            }
            set
            {
                _MicrophoneValue = value;
                NotifyOfPropertyChange(() => MicrophoneValue);
            }
        }

        public int MelodyValue
        {
            get
            {
                return _MelodyValue;
            }
            set
            {
                _MelodyValue = value;
                NotifyOfPropertyChange(() => MelodyValue);
            }
        }

        public int VolumeValue
        {
            get
            {
                return _VolumeValue;
            }
            set
            {
                _VolumeValue = value;
                NotifyOfPropertyChange(() => VolumeValue);
            }
        }


        /// <summary>
        /// BeepIsOn and BeepIsOff use separate fields. Setting one never clears or sets the other.
        /// </summary>
        public bool BeepIsOn
        {
            get
            {
                return _BeepIsOn;
            }
            set
            {
                _BeepIsOn = value;
                NotifyOfPropertyChange(() => BeepIsOn);
            }
        }

        public bool BeepIsOff
        {
            get
            {
                return _BeepIsOff;
            }
            set
            {
                _BeepIsOff = value;
                NotifyOfPropertyChange(() => BeepIsOff);
            }
        }

        /// <summary>
        /// The four Enabled flags are plain stored values. Setting them has no effect on the slider
        /// values above.
        /// </summary>
        public bool SpeakerEnabled
        {
            get
            {
                return _SpeakerEnabled;
            }
            set
            {
                _SpeakerEnabled = value;
                NotifyOfPropertyChange(() => SpeakerEnabled);
            }
        }

        public bool MicrophoneEnabled
        {
            get
            {
                return _MicrophoneEnabled;
            }
            set
            {
                _MicrophoneEnabled = value;
                NotifyOfPropertyChange(() => MicrophoneEnabled);
            }
        }

        public bool MelodyEnabled
        {
            get
            {
                return _MelodyEnabled;
            }
            set
            {
                _MelodyEnabled = value;
                NotifyOfPropertyChange(() => MelodyEnabled);
            }
        }

        public bool VolumeEnabled
        {
            get
            {
                return _VolumeEnabled;
            }
            set
            {
                _VolumeEnabled = value;
                NotifyOfPropertyChange(() => VolumeEnabled);
            }
        }
        #endregion AudioSliders

        #region SuccessViews
        /// <summary>
        /// OkIsVisible, ErrorIsVisible and WaitIsVisible are the status flags for write operations.
        /// The three Read variants are the ones ReadFromDevice sets. ClosePort clears all six.
        /// </summary>
        public bool OkIsVisible 
        { 
        get
            {
                return _OkIsVisible;
            }
            set
            {
                _OkIsVisible = value;
                NotifyOfPropertyChange(() => OkIsVisible);
            }
        }

        public bool ErrorIsVisible 
        {
            get
            {
                return _ErrorIsVisible;
            }
            set
            {
                _ErrorIsVisible = value;
                NotifyOfPropertyChange(() => ErrorIsVisible);
            }
        }

        public bool WaitIsVisible 
        {
            get
            {
                return _WaitIsVisible;
            }
            set
            {
                _WaitIsVisible = value;
                NotifyOfPropertyChange(() => WaitIsVisible);
            }
        }

        public bool OkIsVisibleRead
        {
            get
            {
                return _OkIsVisibleRead;
            }
            set
            {
                _OkIsVisibleRead = value;
                NotifyOfPropertyChange(() => OkIsVisibleRead);
            }
        }

        public bool ErrorIsVisibleRead 
        {
            get
            {
                return _ErrorIsVisibleRead;
            }
            set
            {
                _ErrorIsVisibleRead = value;
                NotifyOfPropertyChange(() => ErrorIsVisibleRead);
            }
        }

        public bool WaitIsVisibleRead
        {
            get
            {
                return _WaitIsVisibleRead;
            }
            set
            {
                _WaitIsVisibleRead = value;
                NotifyOfPropertyChange(() => WaitIsVisibleRead);
            }
        }

        #endregion SuccessViews

        #region Error
        /// <summary>
        /// Holds the string returned by the most recent device command. Each command overwrites it,
        /// and the methods below treat an empty value as success.
        /// </summary>
        public string Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
                NotifyOfPropertyChange(() => Error);
            }
        }
        #endregion Error

        #region TEL
        /// <summary>
        /// The TEL1 to TEL6 setters accept any string, including null or empty, without validation.
        /// </summary>
        public string TEL1
        {
            get
            {
                return _TEL1;
            }
            set
            {
                _TEL1 = value;
                NotifyOfPropertyChange(() => TEL1);
            }

        }

        public string TEL2
        {
            get
            {
                return _TEL2;
            }
            set
            {
                _TEL2 = value;
                NotifyOfPropertyChange(() => TEL2);
            }
        }

        public string TEL3
        {
            get
            {
                return _TEL3;
            }
            set
            {
                _TEL3 = value;
                NotifyOfPropertyChange(() => TEL3);
            }
        }

        public string TEL4
        {
            get
            {
                return _TEL4;
            }
            set
            {
                _TEL4 = value;
                NotifyOfPropertyChange(() => TEL4);
            }
        }

        public string TEL5
        {
            get
            {
                return _TEL5;
            }
            set
            {
                _TEL5 = value;
                NotifyOfPropertyChange(() => TEL5);
            }
        }

        public string TEL6
        {
            get
            {
                return _TEL6;
            }
            set
            {
                _TEL6 = value;
                NotifyOfPropertyChange(() => TEL6);
            }
        }
        #endregion TEL

        #region Config
        /// <summary>
        /// ReadFromDevice passes this port name to DeviceManagerImpl.GetDevice, but only when
        /// Device is null. Changing it while a device exists has no effect until ClosePort clears
        /// Device.
        /// </summary>
        public string SelectedPort
        {
            get { return selectedPort; }
            set
            {
                selectedPort = value;
                NotifyOfPropertyChange(() => SelectedPort);
            }
        }

        /// <summary>
        /// ReadFromDevice assigns the config field directly rather than through this setter. A
        /// device read therefore raises no Configuration change notification.
        /// </summary>
        public GX103Configuration Configuration
        {
            get { return config; }
            set
            {
                config = value;
                NotifyOfPropertyChange(() => Configuration);
            }
        }

        /// <summary>
        /// UseSystemTime and ReadFromDevice (from config.DeviceDate) write this value, and
        /// WriteDateToDevice sends it.
        /// </summary>
        public DateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                NotifyOfPropertyChange(() => SelectedDate);
            }
        }

        /// <summary>
        /// ReadFromDevice sets this by comparing the product name with "Compact 4", and ClosePort
        /// resets it to false.
        /// </summary>
        public bool IsDeviceCorrect
        {
            get { return isDeviceCorrect; }
            set
            {
                isDeviceCorrect = value;
                NotifyOfPropertyChange(() => IsDeviceCorrect);
            }
        }

        #endregion Config

        /// <summary>
        /// IsEnglish and IsGerman are independent fields. Setting one does not change the other.
        /// </summary>
        public bool IsEnglish
        {
            get { return isEnglish; }
            set
            {
                isEnglish = value;
                NotifyOfPropertyChange(() => IsEnglish);
            }
        }

        public bool IsGerman
        {
            get { return isGerman; }
            set
            {
                isGerman = value;
                NotifyOfPropertyChange(() => IsGerman);
            }
        }

        public string DeviceName
        {
            get { return deviceName; }
            set
            {
                deviceName = value;
                NotifyOfPropertyChange(() => DeviceName);
            }
        }

        public string Informations
        {
            get { return _Informations; }
            set
            {
                _Informations = value;
                NotifyOfPropertyChange(() => Informations);
            }
        }

        /// <summary>
        /// RefreshCOM resets this to 0 after rebuilding ComPorts. When no ports exist, 0 refers to
        /// an item in an empty list.
        /// </summary>
        public int cmbSelectedIndex
        {
            get { return _cmbSelectedIndex; }
            set
            {
                _cmbSelectedIndex = value;
                NotifyOfPropertyChange(() => cmbSelectedIndex);
            }
        }

        /// <summary>
        /// Every device command in this class sends this PIN. DevicePinChange does not update it
        /// after a successful change.
        /// </summary>
        public string DevPIN
        {
            get { return _devPIN; }
            set
            {
                _devPIN = value;
                NotifyOfPropertyChange(() => DevPIN);
            }
        }

        public string AlarmInfoTxt
        {
            get
            {
                return _AlarmInfoTxt;
            }
            set
            {
                _AlarmInfoTxt = value;
                NotifyOfPropertyChange(() => AlarmInfoTxt);
            }
        }

        

        #region GPSMethods
        public void AreCoordinatesCorrectMethod()
        {
            // Latitude needs two digits, a dot and six digits, for example "48.137154". Longitude
            // needs three digits before the dot, so 11.5 degrees must be entered as "011.575382".
            // The patterns are anchored, so extra digits or surrounding text fail the check.
            Regex latExp = new Regex(@"^(?:[0-9]{2})\.(?:[0-9]{6})$");
            Regex lngExp = new Regex(@"^(?:[0-9]{3})\.(?:[0-9]{6})$");
            // The blank check runs first, so Regex.Match is never given a null string, which would
            // throw ArgumentNullException. If any one field is blank, the result is false without
            // any pattern being tried.
            if (!String.IsNullOrWhiteSpace(Latitude1Value) && !String.IsNullOrWhiteSpace(Latitude2Value) && !String.IsNullOrWhiteSpace(Longitude1Value) && !String.IsNullOrWhiteSpace(Longitude2Value))
            {
                Match m1 = latExp.Match(Latitude1Value);
                Match m2 = latExp.Match(Latitude2Value);
                Match m3 = lngExp.Match(Longitude1Value);
                Match m4 = lngExp.Match(Longitude2Value);
                // All four must match. One latitude entered as "8.137154", with a single leading
                // digit, makes the whole result false.
                if (m1.Success == true && m2.Success == true && m3.Success == true && m4.Success == true)
                {
                    AreCoordinatesCorrect = true;
                }
                else
                {
                    AreCoordinatesCorrect = false;
                }
            }
            else
            {
                AreCoordinatesCorrect = false;
            }
        }

        #endregion GPSMethods

        #region ConfigViewButtonsMethods

        /// <summary>
        /// The list is rebuilt in the order SerialPort.GetPortNames returns the names, without
        /// sorting. Clearing first keeps ports that were removed from lingering in the list.
        /// </summary>
        public void RefreshCOM()
        {
            string[] ports = SerialPort.GetPortNames();

            ComPorts.Clear();
            foreach (var x in ports)
            {
                ComPorts.Add(x);
            }
            cmbSelectedIndex = 0;
        }

        public void UseSystemTime()
        {
            SelectedDate = System.DateTime.Now;
        }

        /// <summary>
        /// Sends the current DevPIN and NewDevPIN. An empty returned string counts as success; a
        /// non-empty one is appended to the failure text after three line breaks.
        /// </summary>
        public void DevicePinChange()
        {
            try
            {
                Error = Device.changePIN(DevPIN, NewDevPIN);
                // Blocks the calling thread for 100 ms before the message is set.
                Thread.Sleep(100);
                if (Error == "")
                {
                    Informations = "Successfully changed PIN on device!";
                }
                else
                {
                    Informations = "Unable to set PIN on device!\n\n\n" + Error;
                }

            }
            catch (Exception)
            {
                Informations = "Unable to set PIN on device!";
            }
        }

        /// <summary>
        /// The status text returned by the device is shown verbatim in Informations. On an
        /// exception, a fixed message replaces it.
        /// </summary>
        public void ReadStatus()
        {
            string status = "";
            try
            {
                status = Device.ReadStatus(DevPIN);
                Thread.Sleep(100);
                Informations = status;
            }
            catch (Exception)
            {
                Informations = "Unable to read STATUS!";
            }
        }
        #endregion ConfigViewButtonsMethods

        #region UnparseDate
        /// <summary>
        /// Reads Holdalarms[index] as two space-separated tokens. The first token splits on '-'
        /// into a start and end time, and the start time carries one field before its first colon.
        /// For "A:08:30-17:45 1234567", hours becomes {"08","17"}, minutes becomes {"30","45"} and
        /// days becomes "1234567". The hours and minutes arrays need at least two elements, and
        /// input with fewer parts throws IndexOutOfRangeException.
        /// </summary>
        public void ParseDate(ref string[] hours, ref string[] minutes, ref int index, ref string days)
        {
            string[] tokens = config.Holdalarms[index].Split(' ');
            string[] tokens1 = tokens[0].Split('-');
            string[] tokens2 = tokens1[0].Split(':');

            hours[0] = tokens2[1];
            minutes[0] = tokens2[2];

            tokens2 = tokens1[1].Split(':');

            hours[1] = tokens2[0];
            minutes[1] = tokens2[1];
            days = tokens[1];
        }

        /// <summary>
        /// Uses the config parameter, which shadows the field. It expects five space-separated
        /// tokens, so "08 30 17 45 1234567" gives hours {"08","17"}, minutes {"30","45"} and days
        /// "1234567".
        /// </summary>
        public void ParseDate2(ref string[] hours, ref string[] minutes, ref int index, ref string days, GX103Configuration config)
        {
            string[] tokens = config.Holdalarms[index].Split(' ');

            hours[0] = tokens[0];
            minutes[0] = tokens[1];

            hours[1] = tokens[2];
            minutes[1] = tokens[3];

            days = tokens[4];
        }

        /// <summary>
        /// Reads Holdalarms2[index] split on '-'. Spaces are removed only from the start hour,
        /// because that field follows a colon and a space. For "A: 08:30-17:45", tokens1 becomes
        /// {"A"," 08","30"}, so hours[0] is "08", minutes[0] is "30", hours[1] is "17" and
        /// minutes[1] is "45".
        /// </summary>
        public void ParseDate(ref string[] hours, ref string[] minutes, ref int index)
        {
            string[] tokens = config.Holdalarms2[index].Split('-');
            string[] tokens1 = tokens[0].Split(':');

            hours[0] = tokens1[1].Replace(" ", "");
            minutes[0] = tokens1[2];

            tokens1 = tokens[1].Split(':');

            hours[1] = tokens1[0];
            minutes[1] = tokens1[1];
        }

        /// <summary>
        /// Expects four colon-separated fields in Holdalarms2[index]. "08:30:17:45" gives hours
        /// {"08","17"} and minutes {"30","45"}.
        /// </summary>
        public void ParseDate2(ref string[] hours, ref string[] minutes, ref int index, GX103Configuration config)
        {
            string[] tokens = config.Holdalarms2[index].Split(':');

            hours[0] = tokens[0];
            minutes[0] = tokens[1];

            hours[1] = tokens[2];
            minutes[1] = tokens[3];
        }
        #endregion UnparseDate

        #region GPSMethods
        /// <summary>
        /// Methods for controlling GPS Zones
        /// </summary>
        public void ReadZone()
        {
            string status = "";
            try
            {
                // ZoneToBeRead picks the zone. A successful read replaces GPSZonesContent, but a
                // failure writes to Informations and leaves the previous zone text in place.
                status = Device.ReadZone(DevPIN, ZoneToBeRead);
                Thread.Sleep(100);
                GPSZonesContent = status;
                
            }
            catch (Exception)
            {
                Informations = "Unable to read GPSZONE!";
            }
        }
        #endregion GPSMethods

        #region UpdateMethods

        /// <summary>
        /// Shows a file dialog filtered to .c5 packages. Cancelling, or choosing a path that no
        /// longer exists, leaves all bundle state unchanged.
        /// </summary>
        public void SelectPackage()
        {
            OpenFileDialog ofdlg = new OpenFileDialog
            {
                Filter = "Compact5 Update Package (*.c5)|*.c5",
                RestoreDirectory = true
            };
            if (ofdlg.ShowDialog() == DialogResult.OK)
            {
                string path = ofdlg.FileName;

                if (File.Exists(path))
                {
                    // Keeps the last backslash-separated segment, so "C:\pkgs\fw.c5" shows as
                    // "fw.c5". SelectedPackage is set before the package is parsed, so it shows
                    // the new name even if parsing fails.
                    string[] tempString = path.Split('\\');
                    int index = tempString.Length;
                    string software = tempString[index - 1];
                    this.SelectedPackage = software;
                    try
                    {
                        // The UpdateBundle constructor parses the file. If it throws,
                        // updateBundle, BundleVersion and BundleDescription keep the values from
                        // the previously loaded package, and only BundleValid and UpdateResult
                        // change.
                        updateBundle = new UpdateBundle(path);
                        this.BundleVersion = updateBundle.BundleVersion;
                        this.BundleDescription = updateBundle.Description;
                        this.IsBundleDescriptionVisible = true;
                        this.BundleValid = true;
                    }
                    catch (Exception)
                    {
                        this.BundleValid = false;
                        UpdateResult = GX103.Resources.Translations.InvalidPackage;
                    }
                }
            }
        }

        public void StartUpgrade()
        {
            // Clears the previous result so an earlier success or failure does not stay visible
            // during the new upload.
            this.UpdateResult = "";
            var Updater = new FirmwareUpdater(Device);
            // Progress values come from the upload on the worker thread and are marshalled through
            // the dispatcher of the calling (UI) thread before they reach the bound UpdateProgress
            // property.
            Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
            Updater.UpdateProgress += (double val) => dispatcher.Invoke(() =>
            {
                UpdateProgress = val;
            });

            // Both worker handlers capture this flag. DoWork writes it, and RunWorkerCompleted
            // reads it only after DoWork has finished, so no extra locking is used.
            bool updateFailed = false;
            var worker = new BackgroundWorker();
            worker.DoWork += (object o, DoWorkEventArgs ea) =>
            {
                try
                {
                    // BundleValid stays false from here until the completion handler sets it back
                    // to true, whether or not the upload succeeded.
                    BundleValid = false;
                    // The steps run strictly in sequence: upload, a 2 s wait, the AT command,
                    // another 2 s wait, then closing the port. An exception at any step skips all
                    // the remaining steps.
                    Updater.Upload(updateBundle.FirmwareBinary);
                    Thread.Sleep(2000);

                    Device.SendCommand("AT+CFUN=1");

                    Thread.Sleep(2000);

                    Device.Close();
                }
                catch (Exception)
                {
                    updateFailed = true;
                    this.UpdateResult = GX103.Resources.Translations.Failed;
                }
            };
            // When BackgroundWorker is started from the WPF UI thread, it raises this handler on
            // that thread. The handler resets progress, reports Success only if DoWork caught
            // nothing, and reopens the port.
            worker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs ea) =>
            {
                this.UpdateProgress = 0.0;
                if (!updateFailed)
                {
                    this.UpdateResult = GX103.Resources.Translations.Success;
                }
                this.BundleValid = true;

                // The 1000 ms read and write timeouts are set before Open, so the reopened port
                // uses them from its first command.
                Device.PortHandler.WriteTimeout = 1000;
                Device.PortHandler.ReadTimeout = 1000;
                Device.Open();
            };
            worker.RunWorkerAsync();
        }
     
        #endregion UpdateMethods

        #region DeviceMethods

        public void ReadFromDevice()
        {
            var worker = new BackgroundWorker();
            worker.DoWork += (object o, DoWorkEventArgs ea) =>
            {
                // These flags are set at the start of DoWork, so the wait indicator shows during
                // the read. The completion handler then replaces them with exactly one visible
                // flag.
                WaitIsVisibleRead = true;
                ErrorIsVisibleRead = false;
                OkIsVisibleRead = false;
                try
                {
                    // A Device is created only when none exists. Later reads reuse it, even if
                    // SelectedPort has changed, until ClosePort sets Device to null.
                    if (Device == null)
                    {
                        var deviceManager = new DeviceManagerImpl();
                        Device = deviceManager.GetDevice(SelectedPort);
                    }

                    if (!Device.isOpened())
                    {
                        Device.Open();
                    }

                    try
                    {
                        // The product name must equal "Compact 4" exactly, with the same case. Any
                        // other name skips the version and configuration reads.
                        if (Device.GetProductName(DevPIN).Name == "Compact 4")
                        {
                            IsDeviceCorrect = true;
                        }
                        else
                        {
                            IsDeviceCorrect = false;
                        }

                        if (isDeviceCorrect)
                        {
                            currentSoftware = Device.GetVersion(DevPIN);
                            this.SoftwareVersion = currentSoftware.ToString();

                            // Overwrites the config field before RefreshControlsAfterConfigRead
                            // runs, so the refresh sees the newly read configuration.
                            config = Device.GetDeviceConf(DevPIN);
                            RefreshControlsAfterConfigRead();
                            this.DevIMEI = config.DeviceIMEI;
                            SelectedDate = config.DeviceDate;
                            Informations = "Successfully read config from device!";
                        }
                        else
                            Informations = "Cannot contact device, please check your PIN, reconnect device and restart the application!";
                        // The pause runs only when no exception occurred in this inner block.
                        Thread.Sleep(100);
                    }
                    catch (Exception)
                    {
                        // This inner catch covers failures after the port is open. The outer catch
                        // below covers device creation and Open, and its message differs only by a
                        // line break.
                        Informations = "Cannot contact device, please reconnect device and restart the application!";
                    }
                }
                catch (Exception)
                {
                    Informations = "Cannot contact device, please reconnect\ndevice and restart the application!";
                }
            };

            worker.RunWorkerCompleted += (object o, RunWorkerCompletedEventArgs ea) =>
            {
                // Success is decided by comparing Informations with the exact success text set in
                // DoWork. If either string changes, the two must still match, or every read will
                // show the error flag.
                if (Informations == "Successfully read config from device!")
                {
                    WaitIsVisibleRead = false;
                    ErrorIsVisibleRead = false;
                    OkIsVisibleRead = true;
                }     
                else
                {
                    OkIsVisibleRead = false;
                    WaitIsVisibleRead = false;
                    ErrorIsVisibleRead = true;  
                }
                    
                   
            };

            worker.RunWorkerAsync();
        }
        #endregion DeviceMethods

        #region WriteBackToDevice
        public void WriteDateToDevice()
        {
            try
            {
                // A fresh configuration carrying only DeviceDate is passed to SetDeviceDate. Its
                // other fields keep their constructor defaults. The 100 ms pause after the
                // try/catch runs on both outcomes.
                GX103Configuration tempConf = new GX103Configuration();
                tempConf.DeviceDate = SelectedDate;
                Device.SetDeviceDate(DevPIN, tempConf);
                Informations = "Successfully set date on device!";
            }
            catch (Exception)
            {
                Informations = "Unable to set date on device!";
            }
            Thread.Sleep(100);

        }

        public void DeactivateZone()
        {
            try
            {
                // Unlike the other commands, an empty return is shown as "Error!", and a non-empty
                // return is shown, trimmed, as the zone content.
                Error = Device.DeactivateGPSProtection(DevPIN);
                if (Error == "")
                {
                    GPSZonesContent = "Error!";
                }
                else
                {
                    GPSZonesContent = Error.Trim();
                }
            }
            catch (Exception)
            {
                GPSZonesContent = "Error!";
            }
        }

        public void EnableGPS()
        {
            try
            {
                // A successful result goes to GPSZonesContent, while failures go to Informations.
                // The enabled and disabled flags change only on success, so a failure leaves both
                // at their previous values.
                Error = Device.EnableGPS(DevPIN);
                if (Error == "")
                {
                    this.GPSZonesContent = "Successfully enabled GPS on device!";
                    IsGPSDisabled = false;
                    IsGPSEnabled = true;
                }
                else
                {
                    Informations = "Unable to enable GPS on device!\n\n\n" + Error;
                }
            }
            catch (Exception)
            {
                Informations = "Unable to enable GPS on device!";
            }
        }

        public void DisableGPS()
        {
            try
            {
                // Mirrors EnableGPS. The flags flip only when the device returns an empty string.
                Error = Device.DisableGPS(DevPIN);
                if (Error == "")
                {
                    this.GPSZonesContent = "Successfully disabled GPS on device!";
                    IsGPSDisabled = true;
                    IsGPSEnabled = false;
                }
                else
                {
                    Informations = "Unable to disable GPS on device!\n\n\n" + Error;
                }
            }
            catch (Exception)
            {
                Informations = "Unable to disable GPS on device!";
            }
        }

        public void EnableAllAlarmsVM()
        {
            try
            {
                // The alarm flag pair changes only on success. On failure or an exception, both
                // flags keep their previous values.
                Error = Device.EnableAllAlarms(DevPIN);
                if (Error == "")
                {
                    Informations = "Successfully enabled alarms on device!";
                    IsAlarmDisabled = false;
                    IsAlarmEnabled = true;
                }
                else
                {
                    Informations = "Unable to enable alarms on device!\n\n\n" + Error;
                }
            }
            catch (Exception)
            {
                Informations = "Unable to enable alarms on device!";
            }
        }

        public void DisableAllAlarmsVM()
        {
            try
            {
                // Mirrors EnableAllAlarmsVM with the flags reversed.
                Error = Device.DisableAllAlarms(DevPIN);
                if (Error == "")
                {
                    Informations = "Successfully disabled alarms on device!";
                    IsAlarmEnabled = false;
                    IsAlarmDisabled = true;
                }
                else
                {
                    Informations = "Unable to disable alarms on device!\n\n\n" + Error;
                }
            }
            catch (Exception)
            {
                Informations = "Unable to disable alarms on device!";
            }
        }

        public void DeleteZone()
        {
            try
            {
                // Uses ZoneToBeRead as the zone number, the same value ReadZone uses, so the zone
                // that was just read is the one deleted.
                Error = Device.DeleteZone(DevPIN, ZoneToBeRead);
                if (Error == "")
                {
                    GPSZonesContent = "Successfully deleted GPSZONE number " + ZoneToBeRead + " from device!";
                }
                else
                {
                    GPSZonesContent = "Unable delete GPSZONE number " + ZoneToBeRead + " from device!\n\n\n" + Error;
                }
            }
            catch (Exception)
            {
                GPSZonesContent = "Unable delete GPSZONE number " + ZoneToBeRead + " from device!";
            }
        }

        public void WriteZoneToDevice()
        {
            try
            {
                // Sends the raw coordinate texts and the four selected indices.
                // AreCoordinatesCorrectMethod is not called here, so any format check has to run
                // before this method.
                Error = Device.WriteZoneToDevice(DevPIN, Latitude1Value, Longitude1Value, Latitude2Value, Longitude2Value, Latitude1SelectedIndex, Latitude2SelectedIndex, Longitude1SelectedIndex, Longitude2SelectedIndex);
                if (Error == "")
                {
                    this.GPSZonesContent = "Successfully set GPSZONE on device!";
                }
                else
                {
                    GPSZonesContent = "Unable to set GPSZONE on device!\n\n\n" + Error;
                }
            }
            catch (Exception)
            {
                GPSZonesContent = "Unable to set GPSZONE on device!";
            }
        }

        public void FactoryResetVM()
        {
            // Answering No returns without touching Error, Informations or the device.
            if (System.Windows.MessageBox.Show(Translations.FactoryResetConfirmation,
                Translations.FactoryReset, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {

                try
                {
                    Error = Device.FactoryReset(DevPIN);

                }
                catch (Exception e)
                {
                    Error = e.Message;
                }
                // An empty Error leads to a full re-read, so the controls show the configuration
                // after the reset. If FactoryReset throws, its message is shown as the error.
                if (Error == "")
                {
                    // ReadFromDevice starts its own worker and returns immediately, so this method
                    // finishes before the re-read completes.
                    ReadFromDevice();
                }
                else
                {
                    Informations = "Unable to set config on device!\n\n\n" + Error;
                }
            }
        }

        public void ClosePort()
        {

            try
            {
                // The six status flags and IsDeviceCorrect are cleared before Close. If Device is
                // already null, Close throws, the empty catch swallows it, the flags stay cleared
                // and Device stays null.
                WaitIsVisible = false;
                WaitIsVisibleRead = false;
                OkIsVisible = false;
                OkIsVisibleRead = false;
                ErrorIsVisible = false;
                ErrorIsVisibleRead = false;
                IsDeviceCorrect = false;

                Device.Close();
                // With Device set to null, the next ReadFromDevice creates a new device from the
                // current SelectedPort.
                Device = null;
            }
            catch (Exception)
            { }
        }
        #endregion WriteBackToDevice
    }
}
