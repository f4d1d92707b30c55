/*
 * Starts the app through Application.Start; on launch it puts a new Frame in the current window,
 * navigates that frame to MainPage with the launch arguments, and then activates the window.
 */
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace MenedżerDokumentów {
    /// <summary>
    /// Aplikacja: przy uruchomieniu otwiera MainPage w ramce okna.
    /// </summary>
    sealed class App : Application {
        static void Main() {
            Application.Start(p => new App());
        }

        protected override void OnLaunched(LaunchActivatedEventArgs e) {
            Frame rootFrame = new Frame();
            Window.Current.Content = rootFrame;
            rootFrame.Navigate(typeof(MainPage), e.Arguments);
            Window.Current.Activate();
        }
    }
}
