using System.Windows;

namespace GX103
{
    public partial class App : Application
    {
    }
}
