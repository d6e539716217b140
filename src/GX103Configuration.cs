/*
 * A plain data contract with no logic: each property is a public get/set auto-property marked
 * [DataMember], so DataContractSerializer and DataContractJsonSerializer carry all of them under
 * their property names when a configuration is saved or loaded. Nothing here checks values or
 * array lengths; they are whatever the caller or the serialized data gives. A member absent from
 * loaded data keeps its type default: null for strings and arrays, 0 for ints and false for bools.
 */
using System;
using System.Runtime.Serialization;

namespace GX103
{
    /// <summary>
    /// Every setting of the unit, as read from it, written to it and kept in .gxconf files.
    /// </summary>
    [DataContract]
    public class GX103Configuration
    {
        [DataMember] public string DeviceName { get; set; }
        [DataMember] public string DeviceIMEI { get; set; }
        [DataMember] public string Language { get; set; }
        /// <summary>
        /// With no initializer, this is DateTime.MinValue until something sets it.
        /// </summary>
        [DataMember] public DateTime DeviceDate { get; set; }
        [DataMember] public int StatusInterval { get; set; }

        /// <summary>Six phone numbers; "" is an empty slot.</summary>
        [DataMember] public string[] Tels { get; set; }

        /// <summary>"C", "S" or "0" when written; "CALn", "SMSn" or "TELn" when read.</summary>
        [DataMember] public string[] TelTypes { get; set; }

        /// <summary>The six hold-alarm plans.</summary>
        [DataMember] public string[] Holdalarms { get; set; }

        /// <summary>The day windows, Sunday to Saturday, and the all-days window at index 7.</summary>
        [DataMember] public string[] Holdalarms2 { get; set; }

        /// <summary>
        /// A flag of its own; nothing in this class ties it to Holdalarms or Holdalarms2.
        /// </summary>
        [DataMember] public bool HoldAlarmNew { get; set; }
        [DataMember] public int Speaker { get; set; }
        [DataMember] public int Microphone { get; set; }
        [DataMember] public int Melody { get; set; }
        [DataMember] public int Volume { get; set; }
        [DataMember] public bool Beep { get; set; }
        [DataMember] public string Incall { get; set; }
        [DataMember] public bool IncallAll { get; set; }
        [DataMember] public bool Longhear { get; set; }
        [DataMember] public int Idlealarm { get; set; }
        [DataMember] public int GPSSave { get; set; }
        [DataMember] public bool LEDs { get; set; }
        [DataMember] public string Relay { get; set; }
        [DataMember] public int RelayTime { get; set; }
        [DataMember] public string Extern { get; set; }
        [DataMember] public int ExternTime { get; set; }
        [DataMember] public string PIR { get; set; }
        [DataMember] public int Voice { get; set; }
        [DataMember] public int Move { get; set; }
        [DataMember] public int Shock { get; set; }
        [DataMember] public bool Lock { get; set; }
        [DataMember] public bool USB { get; set; }
        [DataMember] public bool Diagnose { get; set; }
        [DataMember] public bool Alarm { get; set; }
        [DataMember] public bool GPS { get; set; }
        /// <summary>
        /// These on/off flags sit beside their own values (GSMAlarmValue, GPSAlarmValue); both are
        /// kept whatever the flag says, so a value can be present while its flag is false.
        /// </summary>
        [DataMember] public bool GSMAlarm { get; set; }
        [DataMember] public int GSMAlarmValue { get; set; }
        [DataMember] public bool GPSAlarm { get; set; }
        [DataMember] public int GPSAlarmValue { get; set; }
        [DataMember] public bool GPSMAPAlarm { get; set; }
        [DataMember] public string MapType { get; set; }
        [DataMember] public int MapZoom { get; set; }
        /// <summary>
        /// The four custom texts come in Enabled/Text pairs; a text is kept even when its flag is
        /// false, and null is allowed.
        /// </summary>
        [DataMember] public bool VoiceCustomTextEnabled { get; set; }
        [DataMember] public string VoiceCustomText { get; set; }
        [DataMember] public bool MoveCustomTextEnabled { get; set; }
        [DataMember] public string MoveCustomText { get; set; }
        [DataMember] public bool ShockCustomTextEnabled { get; set; }
        [DataMember] public string ShockCustomText { get; set; }
        [DataMember] public bool ExternCustomTextEnabled { get; set; }
        [DataMember] public string ExternCustomText { get; set; }
        [DataMember] public bool Notruf { get; set; }
    }
}
