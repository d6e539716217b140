using System.Windows;
using GX103.ViewModels;

namespace GX103.Views
{
    /// <summary>
    /// The main window. Each button is named after the view model method it runs.
    /// </summary>
    public partial class MainView : Window
    {
        public MainView()
        {
            InitializeComponent();
            DataContext = new MainViewModel();
        }

        private void CallViewModel(object sender, RoutedEventArgs e)
        {
            typeof(MainViewModel).GetMethod(((FrameworkElement)sender).Name, new System.Type[0]).Invoke(DataContext, null);
        }
    }
}
