// Stand-in for the UWP platform, which does not run here: the members that the app calls, and a
// host (Application.Start) that takes the user's input as lines of standard input.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel.Activation;
using Windows.System;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Navigation;

namespace System.Runtime.InteropServices.WindowsRuntime { }
namespace Windows.Foundation { }
namespace Windows.Foundation.Collections { }
namespace Windows.UI.Xaml.Data { }
namespace Windows.UI.Xaml.Media { }

namespace Windows.System {
    public enum VirtualKey { F4 = 115, F5, F6, F7, F8 }
}

namespace Windows.UI.Popups {
    public sealed class MessageDialog {
        private readonly string content;
        public MessageDialog(string content) {
            this.content = content;
        }
        /// <summary>
        /// Only writes the content as a line of standard output and ends at once, unlike UWP, whose
        /// task ends when the user dismisses the dialog it shows.
        /// </summary>
        public Task ShowAsync() {
            Console.WriteLine(content);
            return Task.CompletedTask;
        }
    }
}

namespace Windows.ApplicationModel.Activation {
    public sealed class LaunchActivatedEventArgs {
        /// <summary>
        /// Always null in this stub, unlike UWP, which passes the arguments given at launch.
        /// </summary>
        public string Arguments { get; }
    }
}

namespace Windows.UI.Xaml.Navigation {
    public sealed class NavigationEventArgs { }
}

namespace Windows.UI.Xaml.Input {
    public sealed class KeyRoutedEventArgs : RoutedEventArgs {
        public VirtualKey Key { get; internal set; }
    }
}

namespace Windows.UI.Xaml {
    public class RoutedEventArgs { }

    public class UIElement {
        public event EventHandler<KeyRoutedEventArgs> KeyDown;
        internal void OnKeyDown(KeyRoutedEventArgs e) {
            KeyDown?.Invoke(this, e);
        }
        // This element and all below it, in the order of the XAML.
        internal virtual IEnumerable<UIElement> Elements() {
            yield return this;
        }
    }

    public class FrameworkElement : UIElement {
        public string Name { get; set; }
        public object FindName(string name) {
            return Elements().OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }
    }

    public sealed class Window {
        public static Window Current { get; internal set; }
        public UIElement Content { get; set; }
        /// <summary>
        /// Empty here, unlike UWP, where Activate shows the window and brings it to the front.
        /// </summary>
        public void Activate() { }
    }

    public class Application {
        private static Application current;

        public Application() {
            current = this;
        }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args) { }

        // The host: launches the app, takes each line of standard input as the user's input and
        // prints the window after the launch and after each line.
        public static void Start(Action<object> callback) {
            Window.Current = new Window();
            callback(null);
            current.OnLaunched(new LaunchActivatedEventArgs());
            Page page = (Page)((Frame)Window.Current.Content).Content;
            Print(page);
            string line;
            while ((line = Console.ReadLine()) != null) {
                string[] words = line.Split(' ', 2);
                object element = page.FindName(words[0]);
                if (element is TextBox box) {
                    box.Text = words.Length > 1 ? words[1] : "";
                } else if (element is Selector list && int.TryParse(words.Last(), out int n) && n >= -1 && n < list.Items.Count) {
                    list.SelectedIndex = n;
                } else if (element is Button button) {
                    button.OnClick();
                } else if (Enum.TryParse(words[0], out VirtualKey key)) {
                    page.Content.OnKeyDown(new KeyRoutedEventArgs { Key = key });
                }
                Print(page);
            }
        }

        private static void Print(Page page) {
            foreach (UIElement element in page.Elements()) {
                if (element is Selector list) {
                    Console.WriteLine(list.Name + " [" + list.SelectedIndex + "]: " + string.Join(" | ", list.Items));
                } else if (element is TextBox box) {
                    Console.WriteLine(box.Name + ": " + box.Text);
                }
            }
        }

        // Builds the page from its XAML file in the output folder.
        public static void LoadComponent(object component, Uri resourceLocator) {
            XElement root = XDocument.Load(Path.Combine(AppContext.BaseDirectory, Path.GetFileName(resourceLocator.AbsolutePath))).Root;
            ((Page)component).Content = Build(component, root.Elements().Single());
        }

        /// <summary>
        /// Only Name and event attributes are applied, and property elements are skipped, unlike
        /// UWP's XAML loader, which sets every attribute as a property of the control.
        /// </summary>
        private static UIElement Build(object component, XElement xml) {
            UIElement element = (UIElement)Activator.CreateInstance(Type.GetType("Windows.UI.Xaml.Controls." + xml.Name.LocalName));
            foreach (XAttribute attribute in xml.Attributes()) {
                EventInfo handler = element.GetType().GetEvent(attribute.Name.LocalName);
                if (attribute.Name.LocalName == "Name") {
                    ((FrameworkElement)element).Name = attribute.Value;
                    component.GetType().GetField(attribute.Value, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, element);
                } else if (handler != null) {
                    handler.AddEventHandler(element, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
                }
            }
            // Property elements such as Grid.RowDefinitions only lay the page out.
            foreach (XElement child in xml.Elements().Where(c => !c.Name.LocalName.Contains('.'))) {
                ((Panel)element).Children.Add(Build(component, child));
            }
            return element;
        }
    }
}

namespace Windows.UI.Xaml.Controls.Primitives {
    public class Selector : FrameworkElement {
        private int selectedIndex = -1;

        public Selector() {
            Items.CollectionChanged += (sender, e) => SelectedIndex = Items.Count == 0 ? -1 : SelectedIndex;
        }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        public object ItemsSource {
            // There is no getter, and the items are copied into Items, unlike UWP, where
            // ItemsSource can be read back and Items then reflects the source.
            set {
                Items.Clear();
                foreach (object item in (IEnumerable<object>)value) {
                    Items.Add(item);
                }
            }
        }

        public int SelectedIndex {
            get { return selectedIndex; }
            set {
                if (value != selectedIndex) {
                    selectedIndex = value;
                    SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                }
            }
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }
}

namespace Windows.UI.Xaml.Controls {
    public sealed class SelectionChangedEventArgs : RoutedEventArgs { }

    public sealed class ComboBox : Selector { }
    public sealed class ListView : Selector { }

    public sealed class TextBox : FrameworkElement {
        public string Text { get; set; } = "";
    }

    public sealed class Button : FrameworkElement {
        public event EventHandler<RoutedEventArgs> Click;
        internal void OnClick() {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class Panel : FrameworkElement {
        public List<UIElement> Children { get; } = new List<UIElement>();
        internal override IEnumerable<UIElement> Elements() {
            return base.Elements().Concat(Children.SelectMany(c => c.Elements()));
        }
    }
    public sealed class Grid : Panel { }
    public sealed class StackPanel : Panel { }

    public class Page : FrameworkElement {
        public UIElement Content { get; set; }
        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        internal void Navigated(NavigationEventArgs e) {
            OnNavigatedTo(e);
        }
        internal override IEnumerable<UIElement> Elements() {
            return base.Elements().Concat(Content.Elements());
        }
    }

    public sealed class Frame : FrameworkElement {
        public object Content { get; private set; }
        public void Navigate(Type sourcePageType, object parameter) {
            Page page = (Page)Activator.CreateInstance(sourcePageType);
            Content = page;
            page.Navigated(new NavigationEventArgs());
        }
    }
}
