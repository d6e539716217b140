/*
 * Holds the view model's bindable state as properties, each backed by a field of the same name
 * with a leading underscore. Every getter returns its field as is. Every setter first stores the
 * incoming value and then raises a change notification through Caliburn.Micro's
 * PropertyChangedBase, so a handler that reads the property while handling the event already sees
 * the new value. No setter validates, clamps or compares its input. The four coordinate string
 * setters are the only ones that do more: after notifying, each calls AreCoordinatesCorrectMethod,
 * so that method runs once for every coordinate assignment.
 */
using Caliburn.Micro;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Xml.Serialization;
using GX103.Resources;

namespace GX103.ViewModels
{
    public partial class MainViewModel : PropertyChangedBase
    {
        #region Properties

        /// <summary>
        /// Each day flag belongs to one numbered hold schedule, and the digit in the name must
        /// match the digit of the From and To values it pairs with.
        /// Every setter in this region raises a change notification even when the new value equals
        /// the old one, so bindings refresh on each assignment.
        /// </summary>
        public Boolean Holdalarm3Fr
        {
            // The getter has no side effects, so reading the property from a binding or from other
            // members of the class never raises a notification.
            get { return _Holdalarm3Fr; }
            set
            {
                _Holdalarm3Fr = value;
                // Because the name comes from the lambda expression rather than a string literal,
                // renaming the property with a refactoring tool keeps the notified name in step.
                // PropertyChangedBase raises nothing while its IsNotifying flag is false.
                NotifyOfPropertyChange(() => Holdalarm3Fr);
            }
        }

        /// <summary>
        /// Like every flag in this group, it is stored on its own: setting it changes no other flag
        /// and no From or To value, so any rule linking them has to be kept by whoever assigns
        /// them.
        /// </summary>
        public Boolean Holdalarm3Sa
        {
            get { return _Holdalarm3Sa; }
            set
            {
                // The field is written before the notification on purpose. A handler that reads
                // Holdalarm3Sa during the event would otherwise get the previous value.
                _Holdalarm3Sa = value;
                NotifyOfPropertyChange(() => Holdalarm3Sa);
            }
        }

        public Boolean Holdalarm3Su
        {
            get { return _Holdalarm3Su; }
            set
            {
                _Holdalarm3Su = value;
                NotifyOfPropertyChange(() => Holdalarm3Su);
            }
        }

        /// <summary>
        /// No collection or array lies behind these flags. Holdalarm4Mo through Holdalarm4Su are
        /// seven separate properties, so code that handles one index as a whole has to name each of
        /// them.
        /// </summary>
        public Boolean Holdalarm4Mo
        {
            get { return _Holdalarm4Mo; }
            set
            {
                // Assigning false when the flag is already false still raises the event. Bulk
                // resets such as clearing all seven flags of an index therefore raise seven
                // notifications.
                _Holdalarm4Mo = value;
                NotifyOfPropertyChange(() => Holdalarm4Mo);
            }
        }

        public Boolean Holdalarm4Tu
        {
            get { return _Holdalarm4Tu; }
            set
            {
                _Holdalarm4Tu = value;
                NotifyOfPropertyChange(() => Holdalarm4Tu);
            }
        }

        public Boolean Holdalarm4We
        {
            get { return _Holdalarm4We; }
            set
            {
                _Holdalarm4We = value;
                NotifyOfPropertyChange(() => Holdalarm4We);
            }
        }

        public Boolean Holdalarm4Th
        {
            get { return _Holdalarm4Th; }
            set
            {
                _Holdalarm4Th = value;
                NotifyOfPropertyChange(() => Holdalarm4Th);
            }
        }

        public Boolean Holdalarm4Fr
        {
            get { return _Holdalarm4Fr; }
            set
            {
                _Holdalarm4Fr = value;
                NotifyOfPropertyChange(() => Holdalarm4Fr);
            }
        }

        public Boolean Holdalarm4Sa
        {
            get { return _Holdalarm4Sa; }
            set
            {
                _Holdalarm4Sa = value;
                NotifyOfPropertyChange(() => Holdalarm4Sa);
            }
        }

        public Boolean Holdalarm4Su
        {
            get { return _Holdalarm4Su; }
            set
            {
                _Holdalarm4Su = value;
                NotifyOfPropertyChange(() => Holdalarm4Su);
            }
        }

        /// <summary>
        /// The index 5 flags follow the same pattern as index 4. Each is its own field, and its own
        /// notification is raised on every assignment.
        /// </summary>
        public Boolean Holdalarm5Mo
        {
            get { return _Holdalarm5Mo; }
            set
            {
                _Holdalarm5Mo = value;
                NotifyOfPropertyChange(() => Holdalarm5Mo);
            }
        }

        public Boolean Holdalarm5Tu
        {
            get { return _Holdalarm5Tu; }
            set
            {
                _Holdalarm5Tu = value;
                NotifyOfPropertyChange(() => Holdalarm5Tu);
            }
        }

        public Boolean Holdalarm5We
        {
            get { return _Holdalarm5We; }
            set
            {
                _Holdalarm5We = value;
                NotifyOfPropertyChange(() => Holdalarm5We);
            }
        }

        public Boolean Holdalarm5Th
        {
            get { return _Holdalarm5Th; }
            set
            {
                _Holdalarm5Th = value;
                NotifyOfPropertyChange(() => Holdalarm5Th);
            }
        }

        public Boolean Holdalarm5Fr
        {
            get { return _Holdalarm5Fr; }
            set
            {
                _Holdalarm5Fr = value;
                NotifyOfPropertyChange(() => Holdalarm5Fr);
            }
        }

        public Boolean Holdalarm5Sa
        {
            get { return _Holdalarm5Sa; }
            set
            {
                _Holdalarm5Sa = value;
                NotifyOfPropertyChange(() => Holdalarm5Sa);
            }
        }

        public Boolean Holdalarm5Su
        {
            get { return _Holdalarm5Su; }
            set
            {
                _Holdalarm5Su = value;
                NotifyOfPropertyChange(() => Holdalarm5Su);
            }
        }

        /// <summary>
        /// The index 6 flags complete this group. Again, nothing ties them to Holdalarm6FromValue
        /// or Holdalarm6ToValue beyond the digit in the name.
        /// </summary>
        public Boolean Holdalarm6Mo
        {
            get { return _Holdalarm6Mo; }
            set
            {
                _Holdalarm6Mo = value;
                NotifyOfPropertyChange(() => Holdalarm6Mo);
            }
        }

        public Boolean Holdalarm6Tu
        {
            get { return _Holdalarm6Tu; }
            set
            {
                _Holdalarm6Tu = value;
                NotifyOfPropertyChange(() => Holdalarm6Tu);
            }
        }

        public Boolean Holdalarm6We
        {
            get { return _Holdalarm6We; }
            set
            {
                _Holdalarm6We = value;
                NotifyOfPropertyChange(() => Holdalarm6We);
            }
        }

        public Boolean Holdalarm6Th
        {
            get { return _Holdalarm6Th; }
            set
            {
                _Holdalarm6Th = value;
                NotifyOfPropertyChange(() => Holdalarm6Th);
            }
        }

        public Boolean Holdalarm6Fr
        {
            get { return _Holdalarm6Fr; }
            set
            {
                _Holdalarm6Fr = value;
                NotifyOfPropertyChange(() => Holdalarm6Fr);
            }
        }

        public Boolean Holdalarm6Sa
        {
            get { return _Holdalarm6Sa; }
            set
            {
                _Holdalarm6Sa = value;
                NotifyOfPropertyChange(() => Holdalarm6Sa);
            }
        }

        public Boolean Holdalarm6Su
        {
            get { return _Holdalarm6Su; }
            set
            {
                _Holdalarm6Su = value;
                NotifyOfPropertyChange(() => Holdalarm6Su);
            }
        }


        /// <summary>
        /// The full DateTime is kept, including the date part. Nothing here strips the date or
        /// checks that this value comes before Holdalarm1ToValue, so a From of 18:00 with a To of
        /// 06:00 is stored exactly as given.
        /// </summary>
        public DateTime Holdalarm1FromValue
        {
            get { return _Holdalarm1FromValue; }

            set
            {
                _Holdalarm1FromValue = value;
                NotifyOfPropertyChange(() => Holdalarm1FromValue);
            }
        }

        /// <summary>
        /// Each From value is independent of its day flags. Changing Holdalarm2FromValue raises
        /// only its own notification, so views bound to the flags of the same index are not
        /// refreshed.
        /// </summary>
        public DateTime Holdalarm2FromValue
        {
            get { return _Holdalarm2FromValue; }

            set
            {
                _Holdalarm2FromValue = value;
                NotifyOfPropertyChange(() => Holdalarm2FromValue);
            }
        }

        public DateTime Holdalarm3FromValue
        {
            get { return _Holdalarm3FromValue; }

            set
            {
                _Holdalarm3FromValue = value;
                NotifyOfPropertyChange(() => Holdalarm3FromValue);
            }
        }

        public DateTime Holdalarm4FromValue
        {
            get { return _Holdalarm4FromValue; }

            set
            {
                // The same rule applies as for the other From values: the value is stored and
                // announced without any range or order check.
                _Holdalarm4FromValue= value;
                NotifyOfPropertyChange(() => Holdalarm4FromValue);
            }
        }

        public DateTime Holdalarm5FromValue
        {
            get { return _Holdalarm5FromValue; }

            set
            {
                _Holdalarm5FromValue = value;
                NotifyOfPropertyChange(() => Holdalarm5FromValue);
            }
        }

        public DateTime Holdalarm6FromValue
        {
            get { return _Holdalarm6FromValue; }

            set
            {
                _Holdalarm6FromValue = value;
                NotifyOfPropertyChange(() => Holdalarm6FromValue);
            }
        }

        /// <summary>
        /// The To values mirror the From values one for one. A To setter does not look at its From
        /// partner, so reading both gives whatever was last assigned to each.
        /// </summary>
        public DateTime Holdalarm1ToValue
        {
            get { return _Holdalarm1ToValue; }

            set
            {
                _Holdalarm1ToValue = value;
                NotifyOfPropertyChange(() => Holdalarm1ToValue);
            }
        }

        public DateTime Holdalarm2ToValue
        {
            get { return _Holdalarm2ToValue; }

            set
            {
                _Holdalarm2ToValue = value;
                NotifyOfPropertyChange(() => Holdalarm2ToValue);
            }
        }

        public DateTime Holdalarm3ToValue
        {
            get { return _Holdalarm3ToValue; }

            set
            {
                _Holdalarm3ToValue = value;
                NotifyOfPropertyChange(() => Holdalarm3ToValue);
            }
        }

        public DateTime Holdalarm4ToValue
        {
            get { return _Holdalarm4ToValue; }

            set
            {
                _Holdalarm4ToValue = value;
                NotifyOfPropertyChange(() => Holdalarm4ToValue);
            }
        }

        public DateTime Holdalarm5ToValue
        {
            get { return _Holdalarm5ToValue; }

            set
            {
                _Holdalarm5ToValue = value;
                NotifyOfPropertyChange(() => Holdalarm5ToValue);
            }
        }

        /// <summary>
        /// This is the last To value. Together with Holdalarm6FromValue it forms the sixth pair,
        /// and the pairing exists only through the digit in the names.
        /// </summary>
        public DateTime Holdalarm6ToValue
        {
            get { return _Holdalarm6ToValue; }

            set
            {
                _Holdalarm6ToValue = value;
                NotifyOfPropertyChange(() => Holdalarm6ToValue);
            }
        }

        /// <summary>
        /// This visibility flag is a plain stored boolean. It is not computed from
        /// BundleDescription, so setting the description leaves the flag as it was.
        /// </summary>
        public Boolean IsBundleDescriptionVisible
        {
            get { return _IsBundleDescriptionVisible; ; }

            set
            {
                _IsBundleDescriptionVisible = value;
                NotifyOfPropertyChange(() => IsBundleDescriptionVisible);
            }
        }

        /// <summary>
        /// BundleValid is stored, not derived from BundleDescription or BundleVersion. Code that
        /// changes those strings must also set this flag if the two are to agree.
        /// </summary>
        public Boolean BundleValid
        {
            get { return _BundleValid; }

            set
            {
                _BundleValid = value;
                NotifyOfPropertyChange(() => BundleValid);
            }
        }

        /// <summary>
        /// A null or empty string is stored and announced like any other value. Nothing here
        /// substitutes a default text.
        /// </summary>
        public String BundleDescription
        {
            get { return _BundleDescription; }

            set
            {
                _BundleDescription = value;
                NotifyOfPropertyChange(() => BundleDescription);
            }
        }

        public String BundleVersion
        {
            get { return _BundleVersion; }

            set
            {
                _BundleVersion = value;
                NotifyOfPropertyChange(() => BundleVersion);
            }
        }

        /// <summary>
        /// UpdateResult is a free-form string. Any string, including null, is kept without
        /// formatting.
        /// </summary>
        public String UpdateResult
        {
            get { return _UpdateResult; }

            set
            {
                _UpdateResult = value;
                NotifyOfPropertyChange(() => UpdateResult);
            }
        }
        /// <summary>
        /// No clamping is done here. A value of 150 or -1 is stored and passed to the view as
        /// given, and whatever range the bound control expects must be enforced by the code that
        /// sets it.
        /// </summary>
        public Double UpdateProgress
        {
            get { return _UpdateProgress; }

            set
            {
                _UpdateProgress = value;
                NotifyOfPropertyChange(() => UpdateProgress);
            }
        }
        /// <summary>
        /// The selected package is kept only as a string. Setting it does not load, check or reset
        /// BundleValid, BundleDescription or BundleVersion.
        /// </summary>
        public String SelectedPackage
        {
            get { return _SelectedPackage; }

            set
            {
                _SelectedPackage = value;
                NotifyOfPropertyChange(() => SelectedPackage);
            }
        }

        public String SoftwareVersion
        {
            get { return _SoftwareVersion; }

            set
            {
                _SoftwareVersion = value;
                NotifyOfPropertyChange(() => SoftwareVersion);
            }
        }

        /// <summary>
        /// IsGPSEnabled and IsGPSDisabled are two separate fields. Setting IsGPSEnabled to true
        /// leaves IsGPSDisabled unchanged, so keeping them opposite is up to the caller, which must
        /// set both.
        /// </summary>
        public Boolean IsGPSEnabled
        {
            get { return _IsGPSEnabled; }

            set
            {
                _IsGPSEnabled = value;
                NotifyOfPropertyChange(() => IsGPSEnabled);
            }
        }

        public Boolean LedsEnabled
        {
            get { return _LedsEnabled; }

            set
            {
                _LedsEnabled = value;
                NotifyOfPropertyChange(() => LedsEnabled);
            }
        }

        public Boolean IsGPSDisabled
        {
            get { return _IsGPSDisabled; }

            set
            {
                _IsGPSDisabled = value;
                NotifyOfPropertyChange(() => IsGPSDisabled);
            }
        }

        /// <summary>
        /// This flag can be set from anywhere. Its own setter does not call
        /// AreCoordinatesCorrectMethod, so assigning it directly overrides the last check result
        /// until the next coordinate assignment.
        /// </summary>
        public Boolean AreCoordinatesCorrect 
        {
            get { return _AreCoordinatesCorrect; }

            set
            {
                _AreCoordinatesCorrect = value;
                NotifyOfPropertyChange(() => AreCoordinatesCorrect);
            }
        }

        /// <summary>
        /// The zones content string is stored as given. It is not rebuilt here when any of the four
        /// coordinate values changes.
        /// </summary>
        public String GPSZonesContent
        {
            get { return _GPSZonesContent; }

            set
            {
                _GPSZonesContent = value;
                NotifyOfPropertyChange(() => GPSZonesContent);
            }
        }

        /// <summary>
        /// Coordinates are held as the raw strings the view supplies. No parsing, trimming or range
        /// check happens in the setter, so "48,1" and "48.1" are both stored unchanged.
        /// </summary>
        public String Latitude1Value
        {
            get { return _Latitude1Value; }

            set
            {
                _Latitude1Value = value;
                NotifyOfPropertyChange(() => Latitude1Value);
                // This runs after the field is written and the event raised, so
                // AreCoordinatesCorrectMethod reads the new Latitude1Value. If the view pushes
                // text on every keystroke, the method runs once per keystroke.
                AreCoordinatesCorrectMethod();
            }
        }

        public String Longitude1Value
        {
            get { return _Longitude1Value; }

            set
            {
                _Longitude1Value = value;
                NotifyOfPropertyChange(() => Longitude1Value);
                // Entering a full pair means two calls. After Latitude1Value changes, the first
                // call still sees the old Longitude1Value; only the call made here sees both new
                // values.
                AreCoordinatesCorrectMethod();
            }
        }

        public String Latitude2Value
        {
            get { return _Latitude2Value; }

            set
            {
                _Latitude2Value = value;
                NotifyOfPropertyChange(() => Latitude2Value);
                // The second point behaves the same way. Each of its two setters triggers its own
                // call, so the first of the pair to be set is checked against the other's old
                // value.
                AreCoordinatesCorrectMethod();
            }
        }

        public String Longitude2Value
        {
            get { return _Longitude2Value; }

            set
            {
                _Longitude2Value = value;
                NotifyOfPropertyChange(() => Longitude2Value);
                // This is the fourth and last coordinate setter that starts the check. Any new
                // coordinate property needs the same call after its notification to take part.
                AreCoordinatesCorrectMethod();
            }
        }

        /// <summary>
        /// Integer settings in this region accept any Int32, negatives and zero included. A bound
        /// numeric control has to apply its own limits.
        /// </summary>
        public Int32 GPSALARMValue
        {
            get { return _GPSALARMValue; }

            set
            {
                _GPSALARMValue = value;
                NotifyOfPropertyChange(() => GPSALARMValue);
            }
        }

        public Int32 GSMALARMValue
        {
            get { return _GSMALARMValue; }

            set
            {
                _GSMALARMValue = value;
                NotifyOfPropertyChange(() => GSMALARMValue);
            }
        }

        public Int32 SelectedMapZoom
        {
            get { return _SelectedMapZoom; }

            set
            {
                _SelectedMapZoom = value;
                NotifyOfPropertyChange(() => SelectedMapZoom);
            }
        }

        /// <summary>
        /// The selected-index properties do not trigger the coordinate check. Changing
        /// Latitude1SelectedIndex alone leaves AreCoordinatesCorrect as it was, and -1 is stored
        /// like any other index.
        /// </summary>
        public Int32 Latitude1SelectedIndex
        {
            get { return _Latitude1SelectedIndex; }

            set
            {
                _Latitude1SelectedIndex = value;
                NotifyOfPropertyChange(() => Latitude1SelectedIndex);
            }
        }

        public Int32 Longitude1SelectedIndex
        {
            get { return _Longitude1SelectedIndex; }

            set
            {
                _Longitude1SelectedIndex = value;
                NotifyOfPropertyChange(() => Longitude1SelectedIndex);
            }
        }
        public Int32 Latitude2SelectedIndex
        {
            get { return _Latitude2SelectedIndex; }

            set
            {
                _Latitude2SelectedIndex = value;
                NotifyOfPropertyChange(() => Latitude2SelectedIndex);
            }
        }
        public Int32 Longitude2SelectedIndex
        {
            get { return _Longitude2SelectedIndex; }

            set
            {
                _Longitude2SelectedIndex = value;
                NotifyOfPropertyChange(() => Longitude2SelectedIndex);
            }
        }

        /// <summary>
        /// ZoneToBeRead is a bare Int32. Setting it starts no read and is not checked against the
        /// number of zones.
        /// </summary>
        public Int32 ZoneToBeRead
        {
            get { return _ZoneToBeRead; }

            set
            {
                _ZoneToBeRead = value;
                NotifyOfPropertyChange(() => ZoneToBeRead);
            }
        }

        /// <summary>
        /// Nothing here makes GoogleChecked and OSMChecked exclusive. Both can be true or both
        /// false unless the view or the caller clears one of them.
        /// </summary>
        public Boolean GoogleChecked
        {
            get { return _GoogleChecked; }

            set
            {
                _GoogleChecked = value;
                NotifyOfPropertyChange(() => GoogleChecked);
            }
        }

        public Boolean OSMChecked
        {
            get { return _OSMChecked; }

            set
            {
                _OSMChecked = value;
                NotifyOfPropertyChange(() => OSMChecked);
            }
        }




        /// <summary>
        /// These enabled flags are stored apart from GPSALARMValue and GSMALARMValue. Turning a
        /// flag off keeps the matching value, so it comes back unchanged when the flag is turned on
        /// again.
        /// </summary>
        public Boolean GPSMAPALARMEnabled 
        {
            get { return _GPSMAPALARMEnabled; }

            set
            {
                _GPSMAPALARMEnabled = value;
                NotifyOfPropertyChange(() => GPSMAPALARMEnabled);
            }
        }

        public Boolean GSMALARMEnabled 
        {
            get { return _GSMALARMEnabled; }

            set
            {
                _GSMALARMEnabled = value;
                NotifyOfPropertyChange(() => GSMALARMEnabled);
            }
        }

        public Boolean GPSALARMEnabled 
        {
            get { return _GPSALARMEnabled; }

            set
            {
                _GPSALARMEnabled = value;
                NotifyOfPropertyChange(() => GPSALARMEnabled);
            }
        }
        public Boolean RelayAlarm 
        {
            get { return _RelayAlarm; }

            set
            {
                _RelayAlarm = value;
                NotifyOfPropertyChange(() => RelayAlarm);
            }
        }
        
        /// <summary>
        /// RelayAlarmValue is kept even while RelayAlarm is false. The setter of either one never
        /// touches the other.
        /// </summary>
        public Int32 RelayAlarmValue
        {
            get { return _RelayAlarmValue; }

            set
            {
                _RelayAlarmValue = value;
                NotifyOfPropertyChange(() => RelayAlarmValue);
            }
        }

        /// <summary>
        /// The interval is stored as a DateTime and is independent of StatusIntervalEnabled, so
        /// disabling the interval does not reset it.
        /// </summary>
        public DateTime StatusIntervalValue
        {
            get { return _StatusIntervalValue; }

            set
            {
                _StatusIntervalValue = value;
                NotifyOfPropertyChange(() => StatusIntervalValue);
            }
        }

        public Boolean StatusIntervalEnabled 
        {
            get { return _StatusIntervalEnabled; }

            set
            {
                _StatusIntervalEnabled = value;
                NotifyOfPropertyChange(() => StatusIntervalEnabled);
            }
        }

        public Boolean IsAlarmEnabled
        {
            get { return _IsAlarmEnabled; }

            set
            {
                _IsAlarmEnabled = value;
                NotifyOfPropertyChange(() => IsAlarmEnabled);
            }
        }

        /// <summary>
        /// IsAlarmDisabled is its own field, not the negation of IsAlarmEnabled. Both must be
        /// assigned whenever the state changes, or they can both read true.
        /// </summary>
        public Boolean IsAlarmDisabled 
        {
            get { return _IsAlarmDisabled; }

            set
            {
                _IsAlarmDisabled = value;
                NotifyOfPropertyChange(() => IsAlarmDisabled);
            }
        }



        public Boolean LockEnabled
        {
            get { return _LockEnabled; }

            set
            {
                _LockEnabled = value;
                NotifyOfPropertyChange(() => LockEnabled);
            }
        }

        public Boolean USBEnabled
        {
            get { return _USBEnabled; }

            set
            {
                _USBEnabled = value;
                NotifyOfPropertyChange(() => USBEnabled);
            }
        }

        public Boolean DiagnoseEnabled
        {
            get { return _DiagnoseEnabled; }

            set
            {
                _DiagnoseEnabled = value;
                NotifyOfPropertyChange(() => DiagnoseEnabled);
            }
        }

        public Boolean LonghearEnabled
        {
            get { return _LonghearEnabled; }

            set
            {
                _LonghearEnabled = value;
                NotifyOfPropertyChange(() => LonghearEnabled);
            }
        }

        /// <summary>
        /// Each numeric value here stays set while its enabled flag is false. For example,
        /// VoiceValue keeps 5 after VoiceEnabled goes from true to false.
        /// </summary>
        public Int32 VoiceValue
        {
            get { return _VoiceValue; }

            set
            {
                _VoiceValue = value;
                NotifyOfPropertyChange(() => VoiceValue);
            }
        }

        public Int32 MoveValue
        {
            get { return _MoveValue; }

            set
            {
                _MoveValue = value;
                NotifyOfPropertyChange(() => MoveValue);
            }
        }

        public Int32 ShockValue
        {
            get { return _ShockValue; }

            set
            {
                _ShockValue = value;
                NotifyOfPropertyChange(() => ShockValue);
            }
        }

        public Boolean ExternOff
        {
            get { return _ExternOff; }

            set
            {
                _ExternOff = value;
                NotifyOfPropertyChange(() => ExternOff);
            }
        }

        public Boolean ExternCommander
        {
            get { return _ExternCommander; }

            set
            {
                _ExternCommander = value;
                NotifyOfPropertyChange(() => ExternCommander);
            }
        }

        public Boolean VoiceEnabled
        {
            get { return _VoiceEnabled; }

            set
            {
                _VoiceEnabled = value;
                NotifyOfPropertyChange(() => VoiceEnabled);
            }
        }

        public Boolean MoveEnabled
        {
            get { return _MoveEnabled; }

            set
            {
                _MoveEnabled = value;
                NotifyOfPropertyChange(() => MoveEnabled);
            }
        }

        public Boolean ShockEnabled
        {
            get { return _ShockEnabled; }

            set
            {
                _ShockEnabled = value;
                NotifyOfPropertyChange(() => ShockEnabled);
            }
        }

        /// <summary>
        /// ExternType is an Int32 stored next to the ExternNO, ExternNC and ExternPIR booleans.
        /// None of these setters updates the others, so the number and the flags can disagree.
        /// </summary>
        public Int32 ExternType
        {
            get { return _ExternType; }

            set
            {
                _ExternType = value;
                NotifyOfPropertyChange(() => ExternType);
            }
        }

        public Int32 ExternNOValue
        {
            get { return _ExternNOValue; }

            set
            {
                _ExternNOValue = value;
                NotifyOfPropertyChange(() => ExternNOValue);
            }
        }

        public Int32 ExternNCValue
        {
            get { return _ExternNCValue; }

            set
            {
                _ExternNCValue = value;
                NotifyOfPropertyChange(() => ExternNCValue);
            }
        }

        /// <summary>
        /// RelayIsOn and RelayIsOff are independent fields. Setting one does not clear the other.
        /// </summary>
        public Boolean RelayIsOn
        {
            get { return _RelayIsOn; }

            set
            {
                _RelayIsOn = value;
                NotifyOfPropertyChange(() => RelayIsOn);
            }
        }

        public Boolean RelayIsOff
        {
            get { return _RelayIsOff; }

            set
            {
                _RelayIsOff = value;
                NotifyOfPropertyChange(() => RelayIsOff);
            }
        }

        /// <summary>
        /// ExternNO, ExternNC and ExternPIR are separate booleans with no exclusion between them.
        /// Any grouping comes from the view's radio buttons or from the caller.
        /// </summary>
        public Boolean ExternNO
        {
            get { return _ExternNO; }

            set
            {
                _ExternNO = value;
                NotifyOfPropertyChange(() => ExternNO);
            }
        }

        public Boolean ExternNC
        {
            get { return _ExternNC; }

            set
            {
                _ExternNC = value;
                NotifyOfPropertyChange(() => ExternNC);
            }
        }

        public Boolean ExternPIR
        {
            get { return _ExternPIR; }

            set
            {
                _ExternPIR = value;
                NotifyOfPropertyChange(() => ExternPIR);
            }
        }

        public Int32 IdlealarmValue
        {
            get { return _IdlealarmValue; }

            set
            {
                _IdlealarmValue = value;
                NotifyOfPropertyChange(() => IdlealarmValue);
            }
        }

        public Int32 GPSValue
        {
            get { return _GPSValue; }

            set
            {
                _GPSValue = value;
                NotifyOfPropertyChange(() => GPSValue);
            }
        }

        /// <summary>
        /// The six Incall flags are stored on their own. Setting IncallAll to true does not change
        /// IncallOff, IncallSilent or the rest.
        /// </summary>
        public Boolean IncallOff
        {
            get { return _IncallOff; }

            set
            {
                _IncallOff = value;
                NotifyOfPropertyChange(() => IncallOff);
            }
        }

        public Boolean IncallAll
        {
            get { return _IncallAll; }

            set
            {
                _IncallAll = value;
                NotifyOfPropertyChange(() => IncallAll);
            }
        }

        public Boolean IncallSilent
        {
            get { return _IncallSilent; }

            set
            {
                _IncallSilent = value;
                NotifyOfPropertyChange(() => IncallSilent);
            }
        }

        public Boolean IncallGPS
        {
            get { return _IncallGPS; }

            set
            {
                _IncallGPS = value;
                NotifyOfPropertyChange(() => IncallGPS);
            }
        }

        public Boolean IncallGPSMAP
        {
            get { return _IncallGPSMAP; }

            set
            {
                _IncallGPSMAP = value;
                NotifyOfPropertyChange(() => IncallGPSMAP);
            }
        }

        public Boolean IncallAlarm
        {
            get { return _IncallAlarm; }

            set
            {
                _IncallAlarm = value;
                NotifyOfPropertyChange(() => IncallAlarm);
            }
        }

        /// <summary>
        /// The PIN is kept as a string exactly as entered, so "0012" keeps its leading zeros. It is
        /// not trimmed, and its length is not checked here.
        /// </summary>
        public String NewDevPIN
        {
            get { return _NewDevPIN; }

            set
            {
                _NewDevPIN = value;
                NotifyOfPropertyChange(() => NewDevPIN);
            }
        }

        /// <summary>
        /// Call1 to Call6 are separate boolean fields. Each setter affects only its own flag and
        /// its own notification.
        /// </summary>
        public Boolean Call1
        {
            get { return _Call1; }

            set
            {
                _Call1 = value;
                NotifyOfPropertyChange(() => Call1);
            }
        }

        public Boolean Call2
        {
            get { return _Call2; }

            set
            {
                _Call2 = value;
                NotifyOfPropertyChange(() => Call2);
            }
        }

        public Boolean Call3
        {
            get { return _Call3; }

            set
            {
                _Call3 = value;
                NotifyOfPropertyChange(() => Call3);
            }
        }

        public Boolean Call4
        {
            get { return _Call4; }

            set
            {
                _Call4 = value;
                NotifyOfPropertyChange(() => Call4);
            }
        }

        public Boolean Call5
        {
            get { return _Call5; }

            set
            {
                _Call5 = value;
                NotifyOfPropertyChange(() => Call5);
            }
        }

        public Boolean Call6
        {
            get { return _Call6; }

            set
            {
                _Call6 = value;
                NotifyOfPropertyChange(() => Call6);
            }
        }

        /// <summary>
        /// The SMS flags follow the Call flags' pattern. SMS1 is stored independently of Call1, so
        /// the same index can be on for one channel and off for the other.
        /// </summary>
        public Boolean SMS1
        {
            get { return _SMS1; }

            set
            {
                _SMS1 = value;
                NotifyOfPropertyChange(() => SMS1);
            }
        }

        public Boolean SMS2
        {
            get { return _SMS2; }

            set
            {
                _SMS2 = value;
                NotifyOfPropertyChange(() => SMS2);
            }
        }

        public Boolean SMS3
        {
            get { return _SMS3; }

            set
            {
                _SMS3 = value;
                NotifyOfPropertyChange(() => SMS3);
            }
        }

        public Boolean SMS4
        {
            get { return _SMS4; }

            set
            {
                _SMS4 = value;
                NotifyOfPropertyChange(() => SMS4);
            }
        }

        public Boolean SMS5
        {
            get { return _SMS5; }

            set
            {
                // This is the last notification in the region. Like every setter here, it fires
                // even when SMS5 already held the assigned value.
                _SMS5 = value;
                NotifyOfPropertyChange(() => SMS5);
            }
        }
        #endregion
    }
}
