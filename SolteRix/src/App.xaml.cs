/*
 * Starts the app by putting a Frame into the window that shows MainPage with the launch arguments,
 * and then activates the window.
 */
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace SolteRix
{
    /// <summary>
    /// The app's start: opens MainPage in the app's window.
    /// </summary>
    public sealed partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }

        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
            // Skipped when the window already has content, so a repeated launch keeps the page
            // already shown.
            if (Window.Current.Content == null)
            {
                Frame frame = new Frame();
                frame.Navigate(typeof(MainPage), e.Arguments);
                Window.Current.Content = frame;
            }
            Window.Current.Activate();
        }
    }
}
