/*
 * Checks that MainView.xaml and MainViewModel agree: each binding path must be a view-model
 * property, and each button, named by its x:Name, must be a public parameterless method. Repo
 * finds the repository root by walking up from the test binaries.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using GX103.ViewModels;
using Xunit;

namespace GX103.Tests
{
    public class ViewTests
    {
        private static readonly string ViewPath = Path.Combine(Repo.Root, "src", "Views", "MainView.xaml");

        [Fact]
        public void EveryBindingAndButtonOfTheMainViewNamesAViewModelMember()
        {
            string xaml = File.ReadAllText(ViewPath);
            // Takes the first word after "{Binding ", so "{Binding DeviceName}" yields DeviceName.
            var paths = Regex.Matches(xaml, @"\{Binding (\w+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            var missing = paths.Where(p => typeof(MainViewModel).GetProperty(p) == null).ToList();
            // Guards against the regex matching nothing, which would leave missing empty and let
            // the test pass.
            Assert.True(paths.Count > 150, "bindings found: " + paths.Count);
            Assert.Empty(missing);

            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            var buttons = XDocument.Load(ViewPath).Descendants().Where(e => e.Name.LocalName == "Button")
                .Select(b => (string)b.Attribute(x + "Name")).ToList();
            var jobs = new[] { "RefreshCOM", "ReadFromDevice", "WriteToDevice", "UseSystemTime", "WriteDateToDevice", "DevicePinChange",
                "ReadStatus", "ReadZone", "WriteZoneToDevice", "DeleteZone", "DeactivateZone", "EnableGPS", "DisableGPS",
                "EnableAllAlarmsVM", "DisableAllAlarmsVM", "FactoryResetVM", "SaveConfiguration", "LoadConfiguration",
                "SelectPackage", "StartUpgrade", "ClosePort", "AreCoordinatesCorrectMethod" };
            // Each listed job must have a button, and extra buttons are allowed, though they are
            // still checked below.
            Assert.Empty(jobs.Except(buttons));
            Assert.All(buttons, b => Assert.NotNull(typeof(MainViewModel).GetMethod(b, BindingFlags.Public | BindingFlags.Instance, null, new System.Type[0], null)));
        }
    }

    internal static class Repo
    {
        public static readonly string Root = FindRoot();

        private static string FindRoot()
        {
            string dir = System.AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one directory at a time until it reaches one that holds src/GX103.csproj.
            while (!File.Exists(Path.Combine(dir, "src", "GX103.csproj")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }
    }
}
