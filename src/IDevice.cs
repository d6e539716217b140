using System.IO.Ports;

namespace GX103
{
    /// <summary>
    /// The unit as the view model and the firmware updater talk to it. DeviceImpl speaks the
    /// unit's text protocol over a serial port.
    /// </summary>
    public interface IDevice
    {
        SerialPort PortHandler { get; }

        void Open();

        void Close();

        bool isOpened();

        SoftVersion GetVersion(string SIMPIN);

        ProductName GetProductName(string SIMPIN);

        string DeactivateGPSProtection(string SIMPIN);

        string DeleteZone(string SIMPIN, int Zone);

        string WriteZoneToDevice(string SIMPIN, string Lat1, string Long1, string Lat2, string Long2, int Lat1Type, int Lat2Type, int Long1Type, int Long2Type);

        string EnableGPS(string SIMPIN);

        string DisableGPS(string SIMPIN);

        string EnableAllAlarms(string SIMPIN);

        string DisableAllAlarms(string SIMPIN);

        string FactoryReset(string SIMPIN);

        string SetDeviceConf(string SIMPIN, GX103Configuration config);

        GX103Configuration GetDeviceConf(string SIMPIN);

        void SetDeviceDate(string SIMPIN, GX103Configuration config);

        string ReadZone(string SIMPIN, int Zone);

        string ReadStatus(string SIMPIN);

        string changePIN(string SIMPIN, string newPIN);

        void SendCommand(string command);
    }
}
