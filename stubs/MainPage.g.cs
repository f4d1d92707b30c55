// Stand-in for what UWP's XAML compiler generates from MainPage.xaml: a field for each x:Name, and
// InitializeComponent, which has the page built from MainPage.xaml at run time.
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace MenedżerDokumentów {
    partial class MainPage {
        // Set by Application.LoadComponent.
#pragma warning disable CS0169, CS0649
        private ComboBox LewyComboBox;
        private ComboBox PrawyComboBox;
        private ListView LewyPanel;
        private ListView PrawyPanel;
        private TextBox LewyNazwa;
        private TextBox PrawyNazwa;
        private Button Utwórz;
        private Button Kopiuj;
        private Button Przenieś;
        private Button NowyFolder;
        private Button Usuń;

        private void InitializeComponent() {
            Application.LoadComponent(this, new Uri("ms-appx:///MainPage.xaml"));
        }
    }
}
