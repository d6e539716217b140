using System;
using System.Linq;
using System.IO.Ports;
using GX103.Resources;
using System.Runtime.Serialization;
using System.IO.Compression;
using System.Windows;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using Caliburn.Micro;

namespace GX103.ViewModels
{
    /// <summary>
    /// This is the main viewmodel class for this application.
    /// </summary>
    public partial class MainViewModel : PropertyChangedBase
    {
        #region Members

        /// <summary>
        /// This is the device the GX-Manager works with.
        /// </summary>
        private IDevice Device;

        /// <summary>
        /// This is the configuration for the gx103
        /// </summary>
        private GX103Configuration config;

        /// <summary>
        /// This is the serializer for the gx device data.
        /// </summary>
        private readonly DataContractSerializer serializer = new DataContractSerializer(typeof(GX103Configuration),new DataContractSerializerSettings() { PreserveObjectReferences = true });

        /// <summary>
        /// This is the current version of the gx103 configuration software.
        /// </summary>
        private SoftVersion currentSoftware;

        /// <summary>
        /// This is the currently selected port.
        /// </summary>
        private string selectedPort;

        /// <summary>
        /// This is the current device name.
        /// </summary>
        private string deviceName;

        /// <summary>
        /// This is the imei of the connected device.
        /// </summary>
        private string _deviceIMEI;

        /// <summary>
        /// This string contains informations about the device.
        /// </summary>
        private string _Informations;

        /// <summary>
        /// This is the selected index of the combo box.
        /// </summary>
        private int _cmbSelectedIndex;

        /// <summary>
        /// This is the pin of the device.
        /// </summary>
        private string _devPIN;

        /// <summary>
        /// This is the new pin of the device.
        /// </summary>
        private string _NewDevPIN;

        /// <summary>
        /// This flag signals, that the device is correct.
        /// </summary>
        private bool isDeviceCorrect;

        /// <summary>
        /// This is a flag, that shows the "Ok" "Icon".
        /// </summary>
        private bool _OkIsVisible;

        /// <summary>
        /// This is a flag, that shows the "Error" "Icon".
        /// </summary>
        private bool _ErrorIsVisible;

        /// <summary>
        /// This is a flag, that shows the "Wait" "Icon".
        /// </summary>
        private bool _WaitIsVisible;

        /// <summary>
        /// This is a flag, that shows the "Ok" "Icon" after reading.
        /// </summary>
        private bool _OkIsVisibleRead;

        /// <summary>
        /// This is a flag, that shows the "Error" "Icon" after reading.
        /// </summary>
        private bool _ErrorIsVisibleRead;

        /// <summary>
        /// This is a flag, that shows the "Wait" "Icon" while reading.
        /// </summary>
        private bool _WaitIsVisibleRead;

        /// <summary>
        /// This is a flag, that stores if the speaker checkbox is checked.
        /// </summary>
        private bool _BeepIsOn;

        /// <summary>
        /// This is a flag, that stores if the speaker checkbox is not checked.
        /// </summary>
        private bool _BeepIsOff;

        /// <summary>
        /// This member is used to store the current speaker value.
        /// </summary>
        private int _SpeakerValue;

        /// <summary>
        /// This flag signals, that the speaker is enabled.
        /// </summary>
        private bool _SpeakerEnabled;

        /// <summary>
        /// This flag signals, that the microphone is enabled.
        /// </summary>
        private bool _MicrophoneEnabled;

        /// <summary>
        /// This flag signals, that the melody is enabled.
        /// </summary>
        private bool _MelodyEnabled;

        /// <summary>
        /// This flag signals, that the volume is enabled.
        /// </summary>
        private bool _VolumeEnabled;

        /// <summary>
        /// This member is used to store the current microphone value.
        /// </summary>
        private int _MicrophoneValue;

        /// <summary>
        /// This member is used to store the current melody value.
        /// </summary>
        private int _MelodyValue;

        /// <summary>
        /// This member is used to store the current volume value.
        /// </summary>
        private int _VolumeValue;

        /// <summary>
        /// This string contains the error message.
        /// </summary>
        private string _Error;

        /// <summary>
        /// This is the phone number of contact 1.
        /// </summary>
        private string _TEL1;

        /// <summary>
        /// This is the phone number of contact 2.
        /// </summary>
        private string _TEL2;

        /// <summary>
        /// This is the phone number of contact 3.
        /// </summary>
        private string _TEL3;

        /// <summary>
        /// This is the phone number of contact 4.
        /// </summary>
        private string _TEL4;

        /// <summary>
        /// This is the phone number of contact 5.
        /// </summary>
        private string _TEL5;

        /// <summary>
        /// This is the phone number of contact 6.
        /// </summary>
        private string _TEL6;

        /// <summary>
        /// This flag signals, that the gx device should call contact 1.
        /// </summary>
        private bool _Call1;

        /// <summary>
        /// This flag signals, that the gx device should call contact 2.
        /// </summary>
        private bool _Call2;

        /// <summary>
        /// This flag signals, that the gx device should call contact 3.
        /// </summary>
        private bool _Call3;

        /// <summary>
        /// This flag signals, that the gx device should call contact 4.
        /// </summary>
        private bool _Call4;

        /// <summary>
        /// This flag signals, that the gx device should call contact 5.
        /// </summary>
        private bool _Call5;

        /// <summary>
        /// This flag signals, that the gx device should call contact 6.
        /// </summary>
        private bool _Call6;

        /// <summary>
        /// This flag signals, that the gx device should only send a sms to contact 1.
        /// </summary>
        private bool _SMS1;

        /// <summary>
        /// This flag signals, that the gx device should only send a sms to contact 2.
        /// </summary>
        private bool _SMS2;

        /// <summary>
        /// This flag signals, that the gx device should only send a sms to contact 3.
        /// </summary>
        private bool _SMS3;

        /// <summary>
        /// This flag signals, that the gx device should only send a sms to contact 4.
        /// </summary>
        private bool _SMS4;

        /// <summary>
        /// This flag signals, that the gx device should only send a sms to contact 5.
        /// </summary>
        private bool _SMS5;

        /// <summary>
        /// This flag signals, that the gx device should only send a sms to contact 6.
        /// </summary>
        private bool _SMS6;

        /// <summary>
        /// This flag signals, that the gx device should not contact contact 1.
        /// </summary>
        private bool _None1;

        /// <summary>
        /// This flag signals, that the gx device should not contact contact 2.
        /// </summary>
        private bool _None2;

        /// <summary>
        /// This flag signals, that the gx device should not contact contact 3.
        /// </summary>
        private bool _None3;

        /// <summary>
        /// This flag signals, that the gx device should not contact contact 4.
        /// </summary>
        private bool _None4;

        /// <summary>
        /// This flag signals, that the gx device should not contact contact 5.
        /// </summary>
        private bool _None5;

        /// <summary>
        /// This flag signals, that the gx device should not contact contact 6.
        /// </summary>
        private bool _None6;

        /// <summary>
        /// This flag signals, that incall mode ist off.
        /// </summary>
        private bool _IncallOff;

        /// <summary>
        /// This flag signals, that incall mode mode is all.
        /// </summary>
        private bool _IncallAll;

        /// <summary>
        /// This flag signals, that incall mode mode is gps.
        /// </summary>
        private bool _IncallGPS;

        /// <summary>
        /// This flag signals, that incall mode mode is gps + map.
        /// </summary>
        private bool _IncallGPSMAP;

        /// <summary>
        /// This flag signals, that incall mode mode is silent.
        /// </summary>
        private bool _IncallSilent;

        /// <summary>
        /// This flag signals, that incall mode mode is alarm.
        /// </summary>
        private bool _IncallAlarm;

        /// <summary>
        /// This is the selected date.
        /// </summary>
        private DateTime _selectedDate;

        /// <summary>
        /// This flag signals, that the language is set to english.
        /// </summary>
        private bool isEnglish;

        /// <summary>
        /// This flag signals, that the language is set to german.
        /// </summary>
        private bool isGerman;

        /// <summary>
        /// This flag signals when the monday check box is checked.
        /// </summary>
        private bool _Monday;

        /// <summary>
        /// This flag signals when the tuesday check box is checked.
        /// </summary>
        private bool _Tuesday;

        /// <summary>
        /// This flag signals when the wednesday check box is checked.
        /// </summary>
        private bool _Wednesday;

        /// <summary>
        /// This flag signals when the thursday check box is checked.
        /// </summary>
        private bool _Thursday;

        /// <summary>
        /// This flag signals when the friday check box is checked.
        /// </summary>
        private bool _Friday;

        /// <summary>
        /// This flag signals when the saturday check box is checked.
        /// </summary>
        private bool _Saturday;

        /// <summary>
        /// This flag signals when the sunday check box is checked.
        /// </summary>
        private bool _Sunday;

        /// <summary>
        /// This flag signals when the all days check box is checked.
        /// </summary>
        private bool _AllDays;

        /// <summary>
        /// This is the start time of hold alarm 1.
        /// </summary>
        private DateTime _Holdalarm1FromValue;

        /// <summary>
        /// This is the start time of hold alarm 2.
        /// </summary>
        private DateTime _Holdalarm2FromValue;

        /// <summary>
        /// This is the start time of hold alarm 3.
        /// </summary>
        private DateTime _Holdalarm3FromValue;

        /// <summary>
        /// This is the start time of hold alarm 4.
        /// </summary>
        private DateTime _Holdalarm4FromValue;

        /// <summary>
        /// This is the start time of hold alarm 5.
        /// </summary>
        private DateTime _Holdalarm5FromValue;

        /// <summary>
        /// This is the start time of hold alarm 6.
        /// </summary>
        private DateTime _Holdalarm6FromValue;

        /// <summary>
        /// This is the end time of hold alarm 1.
        /// </summary>
        private DateTime _Holdalarm1ToValue;

        /// <summary>
        /// This is the end time of hold alarm 2.
        /// </summary>
        private DateTime _Holdalarm2ToValue;

        /// <summary>
        /// This is the end time of hold alarm 3.
        /// </summary>
        private DateTime _Holdalarm3ToValue;

        /// <summary>
        /// This is the end time of hold alarm 4.
        /// </summary>
        private DateTime _Holdalarm4ToValue;

        /// <summary>
        /// This is the end time of hold alarm 5.
        /// </summary>
        private DateTime _Holdalarm5ToValue;

        /// <summary>
        /// This is the end time of hold alarm 6.
        /// </summary>
        private DateTime _Holdalarm6ToValue;

        /// <summary>
        /// These flags signal the week days of hold alarm 1.
        /// </summary>
        private bool _Holdalarm1Mo;
        private bool _Holdalarm1Tu;
        private bool _Holdalarm1We;
        private bool _Holdalarm1Th;
        private bool _Holdalarm1Fr;
        private bool _Holdalarm1Sa;
        private bool _Holdalarm1Su;

        /// <summary>
        /// These flags signal the week days of hold alarm 2.
        /// </summary>
        private bool _Holdalarm2Mo;
        private bool _Holdalarm2Tu;
        private bool _Holdalarm2We;
        private bool _Holdalarm2Th;
        private bool _Holdalarm2Fr;
        private bool _Holdalarm2Sa;
        private bool _Holdalarm2Su;

        /// <summary>
        /// These flags signal the week days of hold alarm 3.
        /// </summary>
        private bool _Holdalarm3Mo;
        private bool _Holdalarm3Tu;
        private bool _Holdalarm3We;
        private bool _Holdalarm3Th;
        private bool _Holdalarm3Fr;
        private bool _Holdalarm3Sa;
        private bool _Holdalarm3Su;

        /// <summary>
        /// These flags signal the week days of hold alarm 4.
        /// </summary>
        private bool _Holdalarm4Mo;
        private bool _Holdalarm4Tu;
        private bool _Holdalarm4We;
        private bool _Holdalarm4Th;
        private bool _Holdalarm4Fr;
        private bool _Holdalarm4Sa;
        private bool _Holdalarm4Su;

        /// <summary>
        /// These flags signal the week days of hold alarm 5.
        /// </summary>
        private bool _Holdalarm5Mo;
        private bool _Holdalarm5Tu;
        private bool _Holdalarm5We;
        private bool _Holdalarm5Th;
        private bool _Holdalarm5Fr;
        private bool _Holdalarm5Sa;
        private bool _Holdalarm5Su;

        /// <summary>
        /// These flags signal the week days of hold alarm 6.
        /// </summary>
        private bool _Holdalarm6Mo;
        private bool _Holdalarm6Tu;
        private bool _Holdalarm6We;
        private bool _Holdalarm6Th;
        private bool _Holdalarm6Fr;
        private bool _Holdalarm6Sa;
        private bool _Holdalarm6Su;

        /// <summary>
        /// These flags signal which week day start and end times are used.
        /// </summary>
        private bool _MondayFrom;
        private bool _MondayTo;
        private bool _TuesdayFrom;
        private bool _TuesdayTo;
        private bool _WednesdayFrom;
        private bool _WednesdayTo;
        private bool _ThursdayFrom;
        private bool _ThursdayTo;
        private bool _FridayFrom;
        private bool _FridayTo;
        private bool _SaturdayFrom;
        private bool _SaturdayTo;
        private bool _SundayFrom;
        private bool _SundayTo;

        /// <summary>
        /// These are the week day start and end times.
        /// </summary>
        private DateTime _MondayFromValue;
        private DateTime _MondayToValue;
        private DateTime _TuesdayFromValue;
        private DateTime _TuesdayToValue;
        private DateTime _WednesdayFromValue;
        private DateTime _WednesdayToValue;
        private DateTime _ThursdayFromValue;
        private DateTime _ThursdayToValue;
        private DateTime _FridayFromValue;
        private DateTime _FridayToValue;
        private DateTime _SaturdayFromValue;
        private DateTime _SaturdayToValue;
        private DateTime _SundayFromValue;
        private DateTime _SundayToValue;
        private DateTime _AllDaysFromValue;
        private DateTime _AllDaysToValue;
        
        /// <summary>
        /// This is the idle alarm value.
        /// </summary>
        private int _IdlealarmValue;

        /// <summary>
        /// This is the gps value.
        /// </summary>
        private int _GPSValue;

        /// <summary>
        /// This flag signals, that the device receive an extern pir signal.
        /// </summary>
        private bool _ExternPIR;

        /// <summary>
        /// This flag signals, that the extern command from the commander should be sent to the device.
        /// </summary>
        private bool _ExternCommander;

        /// <summary>
        /// This flag signals, that the sensor is normal open.
        /// </summary>
        private bool _ExternNO;

        /// <summary>
        /// This flag signals, that the sensor is normal close.
        /// </summary>
        private bool _ExternNC;

        /// <summary>
        /// This flag signals, that the relay is turned on.
        /// </summary>
        private bool _RelayIsOn;

        /// <summary>
        /// This flag signals, that the relay is turned off.
        /// </summary>
        private bool _RelayIsOff;

        /// <summary>
        /// This flag contains the NO value.
        /// </summary>
        private int _ExternNOValue;

        /// <summary>
        /// This flag contains the NC value.
        /// </summary>
        private int _ExternNCValue;

        /// <summary>
        /// This flag contains the type of the extern signal.
        /// </summary>
        private int _ExternType;

        /// <summary>
        /// This member is used to store a voice text.
        /// </summary>
        private int _VoiceValue;

        /// <summary>
        /// This member is used to store a move text.
        /// </summary>
        private int _MoveValue;

        /// <summary>
        /// This member is used to store a shock text.
        /// </summary>
        private int _ShockValue;

        /// <summary>
        /// This member is used to store a voice text switch.
        /// </summary>
        private bool _VoiceEnabled;

        /// <summary>
        /// This member is used to store a move text switch.
        /// </summary>
        private bool _MoveEnabled;

        /// <summary>
        /// This member is used to store a shock text switch.
        /// </summary>
        private bool _ShockEnabled;

        /// <summary>
        /// This flag signals, that the extern input is turned off.
        /// </summary>
        private bool _ExternOff;

        /// <summary>
        /// This flag signals that lockin button is set.
        /// </summary>
        private bool _LockEnabled;

        /// <summary>
        /// This flag signals that USB button is set.
        /// </summary>
        private bool _USBEnabled;

        /// <summary>
        /// This flag signals that Longhear button is set.
        /// </summary>
        private bool _LonghearEnabled;

        /// <summary>
        /// This flag signals that Diagnose button is set.
        /// </summary>
        private bool _DiagnoseEnabled;

        /// <summary>
        /// This flag signals that Leds button is set.
        /// </summary>
        private bool _LedsEnabled;

        /// <summary>
        /// This flag signals that Alarm is enabled.
        /// </summary>
        private bool _IsAlarmEnabled;

        /// <summary>
        /// This flag signals that Alarm is disabled.
        /// </summary>
        private bool _IsAlarmDisabled;

        /// <summary>
        /// This is the selected date for the status interval.
        /// </summary>
        private DateTime _StatusIntervalValue;

        /// <summary>
        /// This flag signals that StatusInterval is used.
        /// </summary>
        private bool _StatusIntervalEnabled;

        /// <summary>
        /// This flag signals that Relay in alarm mode is 
        /// turned on.
        /// </summary>
        private bool _RelayAlarm;

        /// <summary>
        /// This flag contains the Relay in alarm 
        /// mode is selected.
        /// </summary>
        private int _RelayAlarmValue;

        /// <summary>
        /// This flag signals that Alarm button is set.
        /// </summary>
        private bool _GSMALARMEnabled;

        /// <summary>
        /// This flag signals that Alarm button is set.
        /// </summary>
        private bool _GPSALARMEnabled;

        /// <summary>
        /// This flag signals that MAP-Alarm button is set.
        /// </summary>
        private bool _GPSMAPALARMEnabled;

        /// <summary>
        /// This flag contains the value of the GPS alarm.
        /// </summary>
        private int _GPSALARMValue;

        /// <summary>
        /// This flag contains the value of the GSM alarm.
        /// </summary>
        private int _GSMALARMValue;

        /// <summary>
        /// This flag signals that the google map radio button is checked.
        /// </summary>
        private bool _GoogleChecked;

        /// <summary>
        /// This flag signals that the osm radio button is checked.
        /// </summary>
        private bool _OSMChecked;
        
        /// <summary>
        /// This flag contains the selected maps zoom.
        /// </summary>
        private int _SelectedMapZoom;

        /// <summary>
        /// This string contains the gps zones content.
        /// </summary>
        private string _GPSZonesContent;

        /// <summary>
        /// This string contains the Latitude1Value value.
        /// </summary>
        private string _Latitude1Value;

        /// <summary>
        /// This string contains the Longitude1Value value.
        /// </summary>
        private string _Longitude1Value;

        /// <summary>
        /// This string contains the Latitude2Value value.
        /// </summary>
        private string _Latitude2Value;

        /// <summary>
        /// This string contains the Longitude2Value value.
        /// </summary>
        private string _Longitude2Value;

        /// <summary>
        /// This int signals that Latitude1Value are to be shown.
        /// </summary>
        private int _Latitude1SelectedIndex;

        /// <summary>
        /// This int signals that Longitude1Value are to be shown.
        /// </summary>
        private int _Longitude1SelectedIndex;

        /// <summary>
        /// This int signals that Latitude2Value are to be shown.
        /// </summary>
        private int _Latitude2SelectedIndex;

        /// <summary>
        /// This int signals that Longitude2 are to be shown.
        /// </summary>
        private int _Longitude2SelectedIndex;

        /// <summary>
        /// This is the gps zone that is to be read,a 1-2.
        /// </summary>
        private int _ZoneToBeRead;

        /// <summary>
        /// This flag is used to check, if the GPS-Coordinates are specified correctly.
        /// </summary>
        private bool _AreCoordinatesCorrect;

        /// <summary>
        /// This flag contains the value that the gps is enabled.
        /// </summary>
        private bool _IsGPSEnabled;

        /// <summary>
        /// This flag contains the value that the gps is disabled.
        /// </summary>
        private bool _IsGPSDisabled;

        /// <summary>
        /// This is the bundle that is obtained after downloading the meta information.
        /// </summary>
        private UpdateBundle updateBundle;

        /// <summary>
        /// This property contains the available software version. It is used for updating.
        /// </summary>
        private string _SoftwareVersion;

        /// <summary>
        /// This field contains the selected version which is presented for updating.
        /// </summary>
        private string _SelectedPackage;

        /// <summary>
        /// The progress in percent of the update.
        /// </summary>
        private double _UpdateProgress;

        /// <summary>
        /// Contains the description is visible flag.
        /// </summary>
        private bool _IsBundleDescriptionVisible;

        /// <summary>
        /// Contains the description status for the selected version.
        /// </summary>
        private string _BundleDescription;

        /// <summary>
        /// Contains the version of the currently selected bundle.
        /// </summary>
        private string _BundleVersion;

        /// <summary>
        /// This field holds the result of the update process.
        /// </summary>
        private string _UpdateResult;

        /// <summary>
        /// This flag holds the validity state of the selected upate bundle.
        /// </summary>
        private bool _BundleValid;

        /// <summary>
        /// This is the visible Alarm information field.
        /// </summary>
        private string _AlarmInfoTxt;

        /// <summary>
        /// This flag defines when the button notrufttaste is enabled.
        /// </summary>
        private bool _Notruftaste;

        /// <summary>
        /// This flag defines when the custom voice text is enabled.
        /// </summary>
        private bool _CustomVoiceTextEnabled;

        /// <summary>
        /// This flag defines when the custom move text is enabled.
        /// </summary>
        private bool _CustomMoveTextEnabled;

        /// <summary>
        /// This flag defines when the custom shock text is enabled.
        /// </summary>
        private bool _CustomShockTextEnabled;

        /// <summary>
        /// This flag defines when the custom extern text is enabled.
        /// </summary>
        private bool _CustomExternTextEnabled;

        /// <summary>
        /// This is the custom voice text.
        /// </summary>
        private string _CustomVoiceText;

        /// <summary>
        /// This is the custom move text.
        /// </summary>
        private string _CustomMoveText;

        /// <summary>
        /// This is the custom shock text.
        /// </summary>
        private string _CustomShockText;

        /// <summary>
        /// This is the custom extern text.
        /// </summary>
        private string _CustomExternText;
        #endregion

        #region Methods

        /// <summary>
        /// This is the constructor for the <see cref="MainViewModel"/> class.
        /// </summary>
        public MainViewModel()
        {
            #region Initialize Members

            // The update bundle panel starts hidden and unconfirmed. Both flags stay false until a
            // bundle has been loaded and checked, so no description or install action is offered
            // before that.
            IsBundleDescriptionVisible = false;
            BundleValid = false;

            // The four lists are created before anything is added to them. The views bind to these
            // same instances for the lifetime of the view model.
            ComPorts = new ObservableCollection<string>();
            Latitudes = new ObservableCollection<string>();
            Longitudes = new ObservableCollection<string>();
            MapZooms = new ObservableCollection<string>();

            // The order of these entries is part of the contract. Latitude index 0 is North and
            // index 1 is South. Longitude index 0 is West and index 1 is East. The selected-index
            // fields below depend on this order.
            Latitudes.Add(Translations.North);
            Latitudes.Add(Translations.South);
            Longitudes.Add(Translations.West);
            Longitudes.Add(Translations.East);

            // Zoom entries are addressed by position. Index 0 is the default, 1 is the city level,
            // 2 to 5 are the plain numeric levels, and 6 is the world level. Inserting or
            // reordering entries shifts the meaning of every stored zoom index.
            MapZooms.Add(Translations.Default);
            MapZooms.Add(Translations.City);
            // The middle zoom levels are literal digits rather than translated texts, so they look
            // the same in every language.
            MapZooms.Add("2");
            MapZooms.Add("3");
            MapZooms.Add("4");
            MapZooms.Add("5");
            MapZooms.Add(Translations.World);

            // With the order above, both zones start as North (index 0) and East (index 1).
            // Changing the list order without changing these indices silently changes the default
            // hemisphere.
            Latitude1SelectedIndex = 0;
            Longitude1SelectedIndex = 1;
            Latitude2SelectedIndex = 0;
            Longitude2SelectedIndex = 1;

            // Google is preselected. The OSM flag is never set here, so it stays false, and
            // exactly one map provider is checked at start.
            GoogleChecked = true;
            // Zone 1 is read first; the field comment allows only zones 1 and 2.
            ZoneToBeRead = 1;

            // The PIN field is prefilled with this preset value until the user enters another one
            // or a configuration replaces it.
            DevPIN = "1513";
            // The device is treated as not verified until a connection step sets this flag.
            IsDeviceCorrect = false;
            // German is the start language. These two flags are set as a pair so that exactly one
            // language is active.
            IsEnglish = false;
            IsGerman = true;
            // The selected date is taken from the local clock when the view model is built.
            SelectedDate = DateTime.Now;
            // Every week day starts with both its start and end time in use. A day must be
            // switched off explicitly to exclude one of its limits.
            MondayFrom = true;
            MondayTo = true;
            TuesdayFrom = true;
            TuesdayTo = true;
            WednesdayFrom = true;
            WednesdayTo = true;
            ThursdayFrom = true;
            ThursdayTo = true;
            FridayFrom = true;
            FridayTo = true;
            SaturdayFrom = true;
            SaturdayTo = true;
            SundayFrom = true;
            SundayTo = true;
            // All status icons for writing start hidden, so nothing is shown as succeeded, failed
            // or pending before the first operation.
            OkIsVisible = false;
            ErrorIsVisible = false;
            WaitIsVisible = false;
            // These are the starting values for the idle alarm and GPS settings until a read from
            // the device or a loaded file overwrites them.
            IdlealarmValue = 7;
            GPSValue = 60;
            // The emergency button option starts disabled.
            Notruftaste = false;
            // Only the time of day is meaningful here. The date comes from today and the time is
            // set to 00:00:00.
            StatusIntervalValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // Coordinates count as incorrect until they have been validated. This keeps unchecked
            // zone input from being treated as valid.
            AreCoordinatesCorrect = false;
            // The chained assignment gives every start time, including the all-days value, the
            // same midnight value. Each property setter runs and raises its own change
            // notification.
            SundayFromValue = SaturdayFromValue = FridayFromValue = ThursdayFromValue = WednesdayFromValue = TuesdayFromValue = MondayFromValue = AllDaysFromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // End times also start at midnight, so every range initially begins and ends at 00:00.
            SundayToValue = SaturdayToValue = FridayToValue = ThursdayToValue = WednesdayToValue = TuesdayToValue = MondayToValue = AllDaysToValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            // All six hold alarms start with a 00:00 to 00:00 window and, because no day flag is
            // set, with no week day selected.
            Holdalarm6FromValue = Holdalarm5FromValue = Holdalarm4FromValue = Holdalarm3FromValue = Holdalarm2FromValue = Holdalarm1FromValue = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            Holdalarm6ToValue = Holdalarm5ToValue = Holdalarm4ToValue = Holdalarm3ToValue = Holdalarm2ToValue = Holdalarm1ToValue =  new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            // The alarm info text comes from the translation resources, so it follows the language
            // active when the view model is created.
            AlarmInfoTxt = Translations.AlarmInfo;
            #endregion
        }

        /// <summary>
        /// This is a list that Contains a set of all com ports.
        /// </summary>
        public ObservableCollection<string> ComPorts
        {
            // This is an auto-property without change notification. Replacing the collection does
            // not update bound views, so fill or clear the existing instance instead.
            get;
            set;
        }

        /// <summary>
        /// Latitudes
        /// </summary>
        public ObservableCollection<string> Latitudes
        {
            get;
            set;
        }

        /// <summary>
        /// Longitudes
        /// </summary>
        public ObservableCollection<string> Longitudes
        {
            get;
            set;
        }

        /// <summary>
        /// Map zooms
        /// </summary>
        public ObservableCollection<string> MapZooms
        {
            get;
            set;
        }

        /// <summary>
        /// This flag defines when the button notrufttaste is enabled.
        /// </summary>
        public bool Notruftaste
        {
            get
            {
                return _Notruftaste;
            }
            set
            {
                // The field is stored and the notification raised even when the value is
                // unchanged. The other setters in this class follow the same pattern.
                _Notruftaste = value;
                NotifyOfPropertyChange(() => Notruftaste);
            }
        }

        /// <summary>
        /// This flag defines when the voice text  is enabled.
        /// </summary>
        public bool CustomVoiceTextEnabled
        {
            get
            {
                return _CustomVoiceTextEnabled;
            }
            set
            {
                // This switch only marks the custom voice text as active. The text itself is kept
                // separately in CustomVoiceText and is not cleared when the switch is turned off.
                _CustomVoiceTextEnabled = value;
                NotifyOfPropertyChange(() => CustomVoiceTextEnabled);
            }
        }

        /// <summary>
        /// This flag defines when the move text  is enabled.
        /// </summary>
        public bool CustomMoveTextEnabled
        {
            get
            {
                return _CustomMoveTextEnabled;
            }
            set
            {
                _CustomMoveTextEnabled = value;
                NotifyOfPropertyChange(() => CustomMoveTextEnabled);
            }
        }

        /// <summary>
        /// This flag defines when the shock text  is enabled.
        /// </summary>
        public bool CustomShockTextEnabled
        {
            get
            {
                return _CustomShockTextEnabled;
            }
            set
            {
                _CustomShockTextEnabled = value;
                NotifyOfPropertyChange(() => CustomShockTextEnabled);
            }
        }

        /// <summary>
        /// This flag defines when the extern text  is enabled.
        /// </summary>
        public bool CustomExternTextEnabled
        {
            get
            {
                return _CustomExternTextEnabled;
            }
            set
            {
                _CustomExternTextEnabled = value;
                NotifyOfPropertyChange(() => CustomExternTextEnabled);
            }
        }

        /// <summary>
        /// This is the custom voice text.
        /// </summary>
        public string CustomVoiceText
        {
            get
            {
                return _CustomVoiceText;
            }
            set
            {
                _CustomVoiceText = value;
                NotifyOfPropertyChange(() => CustomVoiceText);
            }
        }

        /// <summary>
        /// This is the custom move text.
        /// </summary>
        public string CustomMoveText
        {
            get
            {
                return _CustomMoveText;
            }
            set
            {
                _CustomMoveText = value;
                NotifyOfPropertyChange(() => CustomMoveText);
            }
        }

        /// <summary>
        /// This is the custom shock text.
        /// </summary>
        public string CustomShockText
        {
            get
            {
                return _CustomShockText;
            }
            set
            {
                _CustomShockText = value;
                NotifyOfPropertyChange(() => CustomShockText);
            }
        }

        /// <summary>
        /// This is the custom extern text.
        /// </summary>
        public string CustomExternText
        {
            get
            {
                return _CustomExternText;
            }
            set
            {
                _CustomExternText = value;
                NotifyOfPropertyChange(() => CustomExternText);
            }
        }

        /// <summary>
        /// This flag contains the imei of the device.
        /// </summary>
        public string DevIMEI
        {
            get
            {
                return _deviceIMEI;
            }
            set
            {
                // The IMEI is set from outside this block. A null value is stored and announced
                // like any other value.
                _deviceIMEI = value;
                NotifyOfPropertyChange(() => DevIMEI);
            }
        }

        /// <summary>
        /// This flag signals when the all days check box is checked.
        /// </summary>
        public bool AllDays
        {
            get
            {
                return _AllDays;
            }
            set
            {
                // The field is stored before the single days are touched, so AllDays already reads
                // as true while the day setters raise their notifications.
                _AllDays = value;

                // Checking AllDays clears every single day. Unchecking it does not restore the
                // previous day selection, so all days stay false.
                if (_AllDays)
                {
                    // Each day goes through its property setter rather than its field, so the day
                    // check boxes in the view update too.
                    Monday = false;
                    Tuesday = false;
                    Wednesday = false;
                    Thursday = false;
                    Friday = false;
                    Saturday = false;
                    Sunday = false;
                }


                // This notification is raised after the day changes. Bound views therefore see the
                // cleared days before the new AllDays state.
                NotifyOfPropertyChange(() => AllDays);
            }
        }

        /// <summary>
        /// This flag signals when the monday check box is checked.
        /// </summary>
        public bool Monday
        {
            get
            {
                return _Monday;
            }
            set
            {
                // Checking a single day does not clear AllDays. AllDays and a single day can both
                // be true if a day is checked after AllDays.
                _Monday = value;
                NotifyOfPropertyChange(() => Monday);
            }
        }

        /// <summary>
        /// This flag signals when the tuesday check box is checked.
        /// </summary>
        public bool Tuesday
        {
            get
            {
                return _Tuesday;
            }
            set
            {
                _Tuesday = value;
                NotifyOfPropertyChange(() => Tuesday);
            }
        }

        /// <summary>
        /// This flag signals when the wednesday check box is checked.
        /// </summary>
        public bool Wednesday
        {
            get
            {
                return _Wednesday;
            }
            set
            {
                _Wednesday = value;
                NotifyOfPropertyChange(() => Wednesday);
            }
        }

        /// <summary>
        /// This flag signals when the thursday day check box is checked.
        /// </summary>
        public bool Thursday
        {
            get
            {
                return _Thursday;
            }
            set
            {
                _Thursday = value;
                NotifyOfPropertyChange(() => Thursday);
            }
        }

        /// <summary>
        /// This flag signals when the friday check box is checked.
        /// </summary>
        public bool Friday
        {
            get
            {
                return _Friday;
            }
            set
            {
                _Friday = value;
                NotifyOfPropertyChange(() => Friday);
            }
        }

        /// <summary>
        /// This flag signals when the saturday check box is checked.
        /// </summary>
        public bool Saturday
        {
            get
            {
                return _Saturday;
            }
            set
            {
                _Saturday = value;
                NotifyOfPropertyChange(() => Saturday);
            }
        }

        /// <summary>
        /// This flag signals when the sunday check box is checked.
        /// </summary>
        public bool Sunday
        {
            get
            {
                return _Sunday;
            }
            set
            {
                _Sunday = value;
                NotifyOfPropertyChange(() => Sunday);
            }
        }

        /// <summary>
        /// This member is used to store the current monday from.
        /// </summary>
        public DateTime MondayFromValue
        {
            get
            {
                return _MondayFromValue;
            }
            set
            {
                // This start time is kept even when MondayFrom is false. The flag decides whether
                // the value is used, not whether it is stored.
                _MondayFromValue = value;
                NotifyOfPropertyChange(() => MondayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current monday to.
        /// </summary>
        public DateTime MondayToValue
        {
            get
            {
                return _MondayToValue;
            }
            set
            {
                _MondayToValue = value;
                NotifyOfPropertyChange(() => MondayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current tuesday from.
        /// </summary>
        public DateTime TuesdayFromValue
        {
            get
            {
                return _TuesdayFromValue;
            }
            set
            {
                _TuesdayFromValue = value;
                NotifyOfPropertyChange(() => TuesdayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current tuesday to.
        /// </summary>
        public DateTime TuesdayToValue
        {
            get
            {
                return _TuesdayToValue;
            }
            set
            {
                _TuesdayToValue = value;
                NotifyOfPropertyChange(() => TuesdayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current wednesday from.
        /// </summary>
        public DateTime WednesdayFromValue
        {
            get
            {
                return _WednesdayFromValue;
            }
            set
            {
                _WednesdayFromValue = value;
                NotifyOfPropertyChange(() => WednesdayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current wednesday to.
        /// </summary>
        public DateTime WednesdayToValue
        {
            get
            {
                return _WednesdayToValue;
            }
            set
            {
                _WednesdayToValue = value;
                NotifyOfPropertyChange(() => WednesdayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current thursday from.
        /// </summary>
        public DateTime ThursdayFromValue
        {
            get
            {
                return _ThursdayFromValue;
            }
            set
            {
                _ThursdayFromValue = value;
                NotifyOfPropertyChange(() => ThursdayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current thursday to.
        /// </summary>
        public DateTime ThursdayToValue
        {
            get
            {
                return _ThursdayToValue;
            }
            set
            {
                _ThursdayToValue = value;
                NotifyOfPropertyChange(() => ThursdayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current friday from.
        /// </summary>
        public DateTime FridayFromValue
        {
            get
            {
                return _FridayFromValue;
            }
            set
            {
                _FridayFromValue = value;
                NotifyOfPropertyChange(() => FridayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current friday to.
        /// </summary>
        public DateTime FridayToValue
        {
            get
            {
                return _FridayToValue;
            }
            set
            {
                _FridayToValue = value;
                NotifyOfPropertyChange(() => FridayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current saturday from.
        /// </summary>
        public DateTime SaturdayFromValue
        {
            get
            {
                return _SaturdayFromValue;
            }
            set
            {
                _SaturdayFromValue = value;
                NotifyOfPropertyChange(() => SaturdayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current saturday to.
        /// </summary>
        public DateTime SaturdayToValue
        {
            get
            {
                return _SaturdayToValue;
            }
            set
            {
                _SaturdayToValue = value;
                NotifyOfPropertyChange(() => SaturdayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current sunday from.
        /// </summary>
        public DateTime SundayFromValue
        {
            get
            {
                return _SundayFromValue;
            }
            set
            {
                _SundayFromValue = value;
                NotifyOfPropertyChange(() => SundayFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current sunday to.
        /// </summary>
        public DateTime SundayToValue
        {
            get
            {
                return _SundayToValue;
            }
            set
            {
                _SundayToValue = value;
                NotifyOfPropertyChange(() => SundayToValue);
            }
        }

        /// <summary>
        /// This member is used to store the current all days from.
        /// </summary>
        public DateTime AllDaysFromValue
        {
            get
            {
                return _AllDaysFromValue;
            }
            set
            {
                // The all-days window is stored apart from the per-day values, and setting it does
                // not copy it into any single day.
                _AllDaysFromValue = value;
                NotifyOfPropertyChange(() => AllDaysFromValue);
            }
        }

        /// <summary>
        /// This member is used to store the current all days to.
        /// </summary>
        public DateTime AllDaysToValue
        {
            get
            {
                return _AllDaysToValue;
            }
            set
            {
                _AllDaysToValue = value;
                NotifyOfPropertyChange(() => AllDaysToValue);
            }
        }

        /// <summary>
        /// This flag signals when the monday should be used from.
        /// </summary>
        public bool MondayFrom
        {
            get
            {
                return _MondayFrom;
            }
            set
            {
                // This flag only marks whether the Monday start time applies. It does not change
                // MondayFromValue.
                _MondayFrom = value;
                NotifyOfPropertyChange(() => MondayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the monday should be used to.
        /// </summary>
        public bool MondayTo
        {
            get
            {
                return _MondayTo;
            }
            set
            {
                _MondayTo = value;
                NotifyOfPropertyChange(() => MondayTo);
            }
        }

        /// <summary>
        /// This flag signals when the tuesday should be used from.
        /// </summary>
        public bool TuesdayFrom
        {
            get
            {
                return _TuesdayFrom;
            }
            set
            {
                _TuesdayFrom = value;
                NotifyOfPropertyChange(() => TuesdayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the tuesday should be used to.
        /// </summary>
        public bool TuesdayTo
        {
            get
            {
                return _TuesdayTo;
            }
            set
            {
                _TuesdayTo = value;
                NotifyOfPropertyChange(() => TuesdayTo);
            }
        }

        /// <summary>
        /// This flag signals when the wednesday should be used from.
        /// </summary>
        public bool WednesdayFrom
        {
            get
            {
                return _WednesdayFrom;
            }
            set
            {
                _WednesdayFrom = value;
                NotifyOfPropertyChange(() => WednesdayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the wednesday should be used to.
        /// </summary>
        public bool WednesdayTo
        {
            get
            {
                return _WednesdayTo;
            }
            set
            {
                _WednesdayTo = value;
                NotifyOfPropertyChange(() => WednesdayTo);
            }
        }

        /// <summary>
        /// This flag signals when the thursday should be used from.
        /// </summary>
        public bool ThursdayFrom
        {
            get
            {
                return _ThursdayFrom;
            }
            set
            {
                _ThursdayFrom = value;
                NotifyOfPropertyChange(() => ThursdayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the thursday should be used to.
        /// </summary>
        public bool ThursdayTo
        {
            get
            {
                return _ThursdayTo;
            }
            set
            {
                _ThursdayTo = value;
                NotifyOfPropertyChange(() => ThursdayTo);
            }
        }

        /// <summary>
        /// This flag signals when the friday should be used from.
        /// </summary>
        public bool FridayFrom
        {
            get
            {
                return _FridayFrom;
            }
            set
            {
                _FridayFrom = value;
                NotifyOfPropertyChange(() => FridayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the friday should be used to.
        /// </summary>
        public bool FridayTo
        {
            get
            {
                return _FridayTo;
            }
            set
            {
                _FridayTo = value;
                NotifyOfPropertyChange(() => FridayTo);
            }
        }

        /// <summary>
        /// This flag signals when the saturday should be used from.
        /// </summary>
        public bool SaturdayFrom
        {
            get
            {
                return _SaturdayFrom;
            }
            set
            {
                _SaturdayFrom = value;
                NotifyOfPropertyChange(() => SaturdayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the saturday should be used to.
        /// </summary>
        public bool SaturdayTo
        {
            get
            {
                return _SaturdayTo;
            }
            set
            {
                _SaturdayTo = value;
                NotifyOfPropertyChange(() => SaturdayTo);
            }
        }

        /// <summary>
        /// This flag signals when the sunday should be used from.
        /// </summary>
        public bool SundayFrom
        {
            get
            {
                return _SundayFrom;
            }
            set
            {
                _SundayFrom = value;
                NotifyOfPropertyChange(() => SundayFrom);
            }
        }

        /// <summary>
        /// This flag signals when the sunday should be used to.
        /// </summary>
        public bool SundayTo
        {
            get
            {
                return _SundayTo;
            }
            set
            {
                _SundayTo = value;
                NotifyOfPropertyChange(() => SundayTo);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm monday day check box is checked.
        /// </summary>
        public bool Holdalarm1Mo
        {
            get
            {
                return _Holdalarm1Mo;
            }
            set
            {
                // The hold alarm day flags are independent of each other and of the general week
                // day flags. Setting one never changes another.
                _Holdalarm1Mo = value;
                NotifyOfPropertyChange(() => Holdalarm1Mo);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm tuesday check box is checked.
        /// </summary>
        public bool Holdalarm1Tu
        {
            get
            {
                return _Holdalarm1Tu;
            }
            set
            {
                _Holdalarm1Tu = value;
                NotifyOfPropertyChange(() => Holdalarm1Tu);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm wednesday check box is checked.
        /// </summary>
        public bool Holdalarm1We
        {
            get
            {
                return _Holdalarm1We;
            }
            set
            {
                _Holdalarm1We = value;
                NotifyOfPropertyChange(() => Holdalarm1We);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm thursday day check box is checked.
        /// </summary>
        public bool Holdalarm1Th
        {
            get
            {
                return _Holdalarm1Th;
            }
            set
            {
                _Holdalarm1Th = value;
                NotifyOfPropertyChange(() => Holdalarm1Th);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm friday check box is checked.
        /// </summary>
        public bool Holdalarm1Fr
        {
            get
            {
                return _Holdalarm1Fr;
            }
            set
            {
                _Holdalarm1Fr = value;
                NotifyOfPropertyChange(() => Holdalarm1Fr);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm saturday check box is checked.
        /// </summary>
        public bool Holdalarm1Sa
        {
            get
            {
                return _Holdalarm1Sa;
            }
            set
            {
                _Holdalarm1Sa = value;
                NotifyOfPropertyChange(() => Holdalarm1Sa);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm sunday check box is checked.
        /// </summary>
        public bool Holdalarm1Su
        {
            get
            {
                return _Holdalarm1Su;
            }
            set
            {
                _Holdalarm1Su = value;
                NotifyOfPropertyChange(() => Holdalarm1Su);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm monday day check box is checked.
        /// </summary>
        public bool Holdalarm2Mo
        {
            get
            {
                return _Holdalarm2Mo;
            }
            set
            {
                _Holdalarm2Mo = value;
                NotifyOfPropertyChange(() => Holdalarm2Mo);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm tuesday check box is checked.
        /// </summary>
        public bool Holdalarm2Tu
        {
            get
            {
                return _Holdalarm2Tu;
            }
            set
            {
                _Holdalarm2Tu = value;
                NotifyOfPropertyChange(() => Holdalarm2Tu);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm wednesday check box is checked.
        /// </summary>
        public bool Holdalarm2We
        {
            get
            {
                return _Holdalarm2We;
            }
            set
            {
                _Holdalarm2We = value;
                NotifyOfPropertyChange(() => Holdalarm2We);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm thursday day check box is checked.
        /// </summary>
        public bool Holdalarm2Th
        {
            get
            {
                return _Holdalarm2Th;
            }
            set
            {
                _Holdalarm2Th = value;
                NotifyOfPropertyChange(() => Holdalarm2Th);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm friday check box is checked.
        /// </summary>
        public bool Holdalarm2Fr
        {
            get
            {
                return _Holdalarm2Fr;
            }
            set
            {
                _Holdalarm2Fr = value;
                NotifyOfPropertyChange(() => Holdalarm2Fr);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm saturday check box is checked.
        /// </summary>
        public bool Holdalarm2Sa
        {
            get
            {
                return _Holdalarm2Sa;
            }
            set
            {
                _Holdalarm2Sa = value;
                NotifyOfPropertyChange(() => Holdalarm2Sa);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm sunday check box is checked.
        /// </summary>
        public bool Holdalarm2Su
        {
            get
            {
                return _Holdalarm2Su;
            }
            set
            {
                _Holdalarm2Su = value;
                NotifyOfPropertyChange(() => Holdalarm2Su);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm monday day check box is checked.
        /// </summary>
        public bool Holdalarm3Mo
        {
            get
            {
                return _Holdalarm3Mo;
            }
            set
            {
                _Holdalarm3Mo = value;
                NotifyOfPropertyChange(() => Holdalarm3Mo);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm tuesday check box is checked.
        /// </summary>
        public bool Holdalarm3Tu
        {
            get
            {
                return _Holdalarm3Tu;
            }
            set
            {
                _Holdalarm3Tu = value;
                NotifyOfPropertyChange(() => Holdalarm3Tu);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm wednesday check box is checked.
        /// </summary>
        public bool Holdalarm3We
        {
            get
            {
                return _Holdalarm3We;
            }
            set
            {
                _Holdalarm3We = value;
                NotifyOfPropertyChange(() => Holdalarm3We);
            }
        }

        /// <summary>
        /// This flag signals when the holdalarm thursday day check box is checked.
        /// </summary>
        public bool Holdalarm3Th
        {
            get
            {
                return _Holdalarm3Th;
            }
            set
            {
                _Holdalarm3Th = value;
                NotifyOfPropertyChange(() => Holdalarm3Th);
            }
        }
        #endregion

    }
}
