/*
 * Exercises the view model's file work: saving the form to a .gxconf file and choosing an update
 * package from a zip bundle. Each dialog test first queues an answer with FileDialog.WillAnswer,
 * then calls the view-model method that opens the dialog, so the background typist fills in a
 * temporary path. Saved files are read back with DataContractSerializer, and Bundle builds bundles
 * on the fly, leaving out either entry on demand.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using GX103.ViewModels;
using Xunit;

namespace GX103.Tests
{
    public class FileTests
    {
        private static string TempFile(string extension)
        {
            // A fresh GUID per call keeps repeated or parallel runs from sharing a file.
            return Path.Combine(Path.GetTempPath(), "gx103-" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void SaveConfigurationWritesTheFormToAGxconfFile()
        {
            var vm = new MainViewModel { DeviceName = "Garage", TEL1 = "+49171", Call1 = true, AllDays = true,
                AllDaysFromValue = DateTime.Today.AddHours(7), AllDaysToValue = DateTime.Today.AddHours(22).AddMinutes(15) };
            string path = TempFile(".gxconf");
            // Queued before the call, because SaveConfiguration sits in the dialog until the
            // typist answers it.
            FileDialog.WillAnswer(path);
            vm.SaveConfiguration();

            var serializer = new DataContractSerializer(typeof(GX103Configuration), new DataContractSerializerSettings { PreserveObjectReferences = true });
            GX103Configuration saved;
            using (var file = File.OpenRead(path))
            {
                saved = (GX103Configuration)serializer.ReadObject(file);
            }
            Assert.Equal("Garage", saved.DeviceName);
            // Language and StatusInterval were never set, so these assertions check the values
            // saved by default.
            Assert.Equal("DE", saved.Language);
            Assert.Equal("+49171", saved.Tels[0]);
            Assert.Equal("C", saved.TelTypes[0]);
            // AllDaysFromValue 7:00 and AllDaysToValue 22:15 are expected as the text "7:0:22:15"
            // in slot 7, with minutes left unpadded.
            Assert.Equal("7:0:22:15", saved.Holdalarms2[7]);
            Assert.Equal(24, saved.StatusInterval);
        }
    
        /// <summary>
        /// A null manifest or firmware leaves that entry out, so tests can build incomplete
        /// bundles.
        /// </summary>
        private static string Bundle(string manifest, byte[] firmware)
        {
            string path = TempFile(".c5");
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                if (manifest != null)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry("manifest.json").Open()))
                        writer.Write(manifest);
                }
                if (firmware != null)
                {
                    using (var stream = archive.CreateEntry("firmware.bin").Open())
                        stream.Write(firmware, 0, firmware.Length);
                }
            }
            return path;
        }

        [Fact]
        public void SelectPackageShowsAGoodBundleAndRefusesABrokenOne()
        {
            var vm = new MainViewModel();
            FileDialog.WillAnswer(Bundle("{\"Version\": \"4.13\", \"Description\": \"Faster GPS fix\"}", new byte[] { 1, 2, 3 }));
            vm.SelectPackage();
            Assert.Equal("4.13", vm.BundleVersion);
            Assert.Equal("Faster GPS fix", vm.BundleDescription);
            Assert.True(vm.IsBundleDescriptionVisible);
            Assert.True(vm.BundleValid);

            // Plain text, not a zip, so SelectPackage has to report the error in UpdateResult
            // rather than throw.
            string broken = TempFile(".c5");
            File.WriteAllText(broken, "not a bundle");
            var other = new MainViewModel();
            FileDialog.WillAnswer(broken);
            other.SelectPackage();
            Assert.False(other.BundleValid);
            Assert.Equal("This file is not a valid update package.", other.UpdateResult);
        }

        [Fact]
        public void ABundleWithoutItsImageIsRefused()
        {
            // A manifest without firmware.bin must be refused by the constructor itself.
            Assert.Throws<InvalidDataException>(() => new UpdateBundle(Bundle("{\"Version\": \"4.13\"}", null)));
        }
    }
}
