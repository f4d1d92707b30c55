/*
 * A two-pane file manager over the Pictures, Music and Videos libraries. Each pane's combo box
 * picks a library, and OdświeżPanel lists that library's items with folder names in brackets.
 * Creating, copying, moving and deleting all look the library up again through GetFolders, using
 * the combo box index. Copy, move and delete then map the left pane's selected row back to a file.
 * Keys F4 to F8 call the same handlers as the buttons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using Windows.Storage;
using Windows.UI.Popups;
using Windows.System;

namespace MenedżerDokumentów {
    /// <summary>
    /// Pusta strona, która może być używana samodzielnie lub do której można nawigować wewnątrz ramki.
    /// </summary>
    public sealed partial class MainPage : Page {
        /// <summary>
        /// Both combo boxes get names in GetFolders order, so a combo index also indexes
        /// GetFolders. Selecting 0 and 1 opens Pictures on the left and Music on the right. The
        /// selection change fires the SelectionChanged handlers, which fill both panes.
        /// </summary>
        public MainPage() {
            this.InitializeComponent();
            LewyComboBox.ItemsSource = GetFoldersNames();
            PrawyComboBox.ItemsSource = GetFoldersNames();
            LewyComboBox.SelectedIndex = 0;
            PrawyComboBox.SelectedIndex = 1;
        }

        /// <summary>
        /// A new list is built on each call, always in the order Pictures, Music, Videos. Every
        /// lookup by combo box index relies on this order.
        /// </summary>
        private static List<StorageFolder> GetFolders() {
            List<StorageFolder> folders = new List<StorageFolder>();
            folders.Add(KnownFolders.PicturesLibrary);
            folders.Add(KnownFolders.MusicLibrary);
            folders.Add(KnownFolders.VideosLibrary);
            return folders;
        }

        /// <summary>
        /// Names come out in the same order as the folders, so entry i in a combo box names
        /// folders[i].
        /// </summary>
        private static List<string> GetFoldersNames() {
            List<StorageFolder> folders = GetFolders();
            List<string> foldersNames = new List<string>(folders.Count);
            foreach(StorageFolder folder in folders) {
                foldersNames.Add(folder.Name);
            }
            return foldersNames;
        }

        /// <summary>
        /// Wywoływane, gdy ta strona jest wyświetlana we ramce.
        /// </summary>
        /// <param name="e">Dane zdarzenia opisujące sposób dotarcia do tej strony.
        /// Ta właściwość jest zazwyczaj używana do konfigurowania strony.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e) {
        }

        /// <summary>
        /// The panel is cleared only after the items have arrived. Each row's position matches its
        /// position in items, and KopiujPlik and Usuń_Click depend on that when they turn a
        /// selected row back into a file.
        /// </summary>
        private async void OdświeżPanel(ListView panel, ComboBox cb) {
            var folders = GetFolders();
            var activeFolder = folders[cb.SelectedIndex];
            var items = await activeFolder.GetItemsAsync();
            panel.Items.Clear();
            foreach (var item in items) {
                if(item is StorageFolder) {
                    panel.Items.Add("[ "+item.Name+" ]");
                } else {
                    panel.Items.Add(item.Name);
                }
            }
        }
        private void OdświeżLewyPanel() {
            OdświeżPanel(LewyPanel, LewyComboBox);
        }
        private void OdświeżPrawyPanel() {
            OdświeżPanel(PrawyPanel, PrawyComboBox);
        }

        /// <summary>
        /// The left name box creates its entry in the left library and the right box in the right
        /// library. Each side clears its box and refreshes its pane only after it succeeds.
        /// </summary>
        private async void UtworzPlikLubKatalog(bool utworzKatalog = false) {
            var folders = GetFolders();
            var sourceFolder = folders[LewyComboBox.SelectedIndex];
            var destFolder = folders[PrawyComboBox.SelectedIndex];

            var lewaNazwa    = LewyNazwa.Text;
            var prawaNazwa   = PrawyNazwa.Text;

            try {
                // A blank box skips its side, so either side can be used alone.
                if (lewaNazwa != "") {
                    if(utworzKatalog) {
                        await sourceFolder.CreateFolderAsync(lewaNazwa);
                    } else {
                        await sourceFolder.CreateFileAsync(lewaNazwa);
                    }
                    LewyNazwa.Text="";
                    OdświeżLewyPanel();
                }
                if (prawaNazwa != "") {
                    if( utworzKatalog) {
                        await destFolder.CreateFolderAsync(prawaNazwa);
                    } else {
                        await destFolder.CreateFileAsync(prawaNazwa);
                    }
                    PrawyNazwa.Text="";
                    OdświeżPrawyPanel();
                }
            } catch (Exception ex) {
                await new MessageDialog(ex.Message).ShowAsync();
            }
        }

        private void Utwórz_Click(object sender, RoutedEventArgs e) {
            UtworzPlikLubKatalog();
        }

        /// <summary>
        /// With usunKopiowanyPlik false the file selected on the left is copied to the right
        /// library; with true it is moved.
        /// </summary>
        private async void KopiujPlik(bool usunKopiowanyPlik = false) {
            var folders = GetFolders();
            var sourceFolder = folders[LewyComboBox.SelectedIndex];
            var destFolder = folders[PrawyComboBox.SelectedIndex];
            // Copy and move always go from the left library to the right one, so the two panes
            // must show different libraries. A library's Path is empty, so they differ by name.
            if (sourceFolder.Name == destFolder.Name) {
                await new MessageDialog("Foldery w obu panelach muszą się różnić").ShowAsync();
                return;
            }
            var folderList = await sourceFolder.GetFoldersAsync();
            var fileList = await sourceFolder.GetFilesAsync();
            // Rows list folders first, then files. With 2 folders and 3 files, row 3 maps to
            // fileList[1], while row 5 gives 5 − 2 = 3 ≥ 3 and returns. A folder row, or no
            // selection (−1), also returns without a message.
            if (LewyPanel.SelectedIndex < folderList.Count || LewyPanel.SelectedIndex - folderList.Count >= fileList.Count) {
                return;
            }
            var fileToCopy = fileList[LewyPanel.SelectedIndex - folderList.Count];
            try {
                if (usunKopiowanyPlik) {
                    // A move removes the file from the left library, so the left pane is refreshed
                    // too. Copying refreshes only the right pane.
                    await fileToCopy.MoveAsync(destFolder);
                    OdświeżLewyPanel();
                } else {
                    // By default a file that already exists in the target makes the copy throw,
                    // and the error is shown below.
                    await fileToCopy.CopyAsync(destFolder);
                }
                OdświeżPrawyPanel();
            } catch (Exception ex) {
                await new MessageDialog(ex.Message).ShowAsync();
            }
        }
        /// <summary>
        /// Button and F5 handler; copies without removing the source.
        /// </summary>
        private void Kopiuj_Click(object sender, RoutedEventArgs e) {
           KopiujPlik();
        }

        private void Przenieś_Click(object sender, RoutedEventArgs e) {
            KopiujPlik(true);
        }
        private void NowyFolder_Click(object sender, RoutedEventArgs e) {
            UtworzPlikLubKatalog(true);
        }

        /// <summary>
        /// Deletes only the file selected in the left pane, using the same row-to-file mapping as
        /// KopiujPlik. Folder rows are ignored.
        /// </summary>
        private async void Usuń_Click(object sender, RoutedEventArgs e) {
            var folders = GetFolders();
            var sourceFolder = folders[LewyComboBox.SelectedIndex];
            var folderList = await sourceFolder.GetFoldersAsync();
            var fileList = await sourceFolder.GetFilesAsync();
            if (LewyPanel.SelectedIndex < folderList.Count || LewyPanel.SelectedIndex - folderList.Count >= fileList.Count) {
                return;
            }
            var fileToDelete = fileList[LewyPanel.SelectedIndex - folderList.Count];
            await fileToDelete.DeleteAsync();
            OdświeżLewyPanel();
        }

        /// <summary>
        /// Each library change reloads only its own pane.
        /// </summary>
        private void LewyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            OdświeżLewyPanel();
        }
        private void PrawyComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            OdświeżPrawyPanel();
        }

        /// <summary>
        /// Passing null is possible because none of these handlers reads sender or e. Keys other
        /// than F4 to F8 do nothing.
        /// </summary>
        private void Grid_KeyDown_1(object sender, KeyRoutedEventArgs e) {
            switch (e.Key) {
                case VirtualKey.F4:
                    Utwórz_Click(null, null);
                    break;
                case VirtualKey.F5:
                    Kopiuj_Click(null, null);
                    break;
                case VirtualKey.F6:
                    Przenieś_Click(null, null);
                    break;
                case VirtualKey.F7:
                    NowyFolder_Click(null, null);
                    break;
                case VirtualKey.F8:
                    Usuń_Click(null, null);
                    break;
                default:
                    break;
            }
        }
    }
}
