using System.IO.Ports;

namespace GX103
{
    /// <summary>
    /// Builds the device for a serial port. The port is configured for the unit (115200 baud,
    /// 8N1, 1000 ms timeouts) but not opened; ReadFromDevice opens it.
    /// </summary>
    public class DeviceManagerImpl
    {
        public IDevice GetDevice(string portName)
        {
            SerialPort port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One)
            {
                ReadTimeout = 1000,
                WriteTimeout = 1000
            };
            return new DeviceImpl(port);
        }
    }
}
