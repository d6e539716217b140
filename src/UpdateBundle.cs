/*
 * Reads a whole firmware bundle in the constructor: it opens the ZIP, checks that both entries
 * exist, takes Version and Description from the manifest with Json.NET, then copies firmware.bin
 * into memory. Each read happens inside the archive's using block, because entry streams are only
 * usable while the archive is open.
 */
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json.Linq;

namespace GX103
{
    /// <summary>
    /// A firmware bundle (.c5): a ZIP archive holding manifest.json, {"Version": ..., "Description": ...},
    /// and the image firmware.bin. A file that is not such an archive throws.
    /// </summary>
    public class UpdateBundle
    {
        public string BundleVersion { get; private set; }

        public string Description { get; private set; }

        public byte[] FirmwareBinary { get; private set; }

        public UpdateBundle(string path)
        {
            using (ZipArchive archive = ZipFile.OpenRead(path))
            {
                ZipArchiveEntry manifestEntry = archive.GetEntry("manifest.json");
                ZipArchiveEntry firmwareEntry = archive.GetEntry("firmware.bin");
                if (manifestEntry == null || firmwareEntry == null)
                {
                    throw new InvalidDataException("The bundle needs manifest.json and firmware.bin.");
                }

                using (StreamReader reader = new StreamReader(manifestEntry.Open()))
                {
                    JObject manifest = JObject.Parse(reader.ReadToEnd());
                    // A key that is missing, or set to JSON null, casts to null here.
                    BundleVersion = (string)manifest["Version"];
                    Description = (string)manifest["Description"];
                }
                // Only Version is required; a null Description is accepted as it is.
                if (BundleVersion == null)
                {
                    throw new InvalidDataException("manifest.json names no Version.");
                }

                using (Stream firmware = firmwareEntry.Open())
                using (MemoryStream image = new MemoryStream())
                {
                    // The whole image is held in memory, so FirmwareBinary has the entry's full
                    // length.
                    firmware.CopyTo(image);
                    FirmwareBinary = image.ToArray();
                }
            }
        }
    }
}
