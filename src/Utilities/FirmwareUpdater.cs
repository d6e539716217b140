using System;

namespace GX103.Utilities
{
    /// <summary>
    /// Sends a firmware image to the unit over its open serial port, block by block, and reports
    /// the share sent so far in percent.
    /// </summary>
    public class FirmwareUpdater
    {
        private const int BlockSize = 1024;

        private readonly IDevice device;

        public event Action<double> UpdateProgress;

        public FirmwareUpdater(IDevice device)
        {
            this.device = device;
        }

        public void Upload(byte[] image)
        {
            int sent = 0;
            while (sent < image.Length)
            {
                int count = Math.Min(BlockSize, image.Length - sent);
                device.PortHandler.Write(image, sent, count);
                sent += count;
                UpdateProgress?.Invoke(100.0 * sent / image.Length);
            }
        }
    }
}
