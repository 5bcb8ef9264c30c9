// Stand-in for the Silverlight 2 plug-in and runtime: what the player uses; loads XAML, draws and plays nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class StartupEventArgs : EventArgs
    {
        public readonly IDictionary<string, string> InitParams = new Dictionary<string, string>();
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; internal set; }

        public bool Handled { get; set; }
    }

    public class Application
    {
        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Stream xaml = component.GetType().Assembly.GetManifestResourceStream(Path.GetFileName(resourceLocator.OriginalString));
            Build(XElement.Load(xaml), component, component);
        }

        internal static object Convert(object value, Type type)
        {
            return type.IsEnum ? Enum.Parse(type, value.ToString()) : System.Convert.ChangeType(value, type);
        }

        private static void Build(XElement node, object element, object component)
        {
            foreach (XAttribute attribute in node.Attributes())
            {
                string name = attribute.Name.LocalName.Split('.').Last();
                EventInfo info = element.GetType().GetEvent(name);
                PropertyInfo property = element.GetType().GetProperty(name);
                if (name == "Name")
                    ((FrameworkElement)component).Names[attribute.Value] = element;
                else if (info != null)
                    info.AddEventHandler(element, Delegate.CreateDelegate(info.EventHandlerType, component, attribute.Value));
                else if (property != null)
                    property.SetValue(element, Convert(attribute.Value, property.PropertyType), null);
            }
            foreach (XElement child in node.Elements())
            {
                string space = child.Name.NamespaceName;
                if (child.Name.LocalName.Contains("."))
                {
                    Build(child, element, component);
                    continue;
                }
                object created = Activator.CreateInstance(space.StartsWith("clr-namespace:")
                    ? component.GetType().Assembly.GetType(space.Substring(14) + "." + child.Name.LocalName)
                    : typeof(Application).Assembly.GetTypes().First(type => type.IsPublic && type.Name == child.Name.LocalName));
                if (created is Storyboard)
                    ((Storyboard)created).Scope = (FrameworkElement)component;
                Build(child, created, component);
                if (element is DependencyObject)
                    ((DependencyObject)element).Children.Add(created);
            }
        }
    }

    public class DependencyObject
    {
        internal List<object> Children = new List<object>();
    }

    public class UIElement : DependencyObject
    {
        public UIElement()
        {
            this.Opacity = 1.0;
        }

        public event MouseEventHandler MouseEnter;
        public event MouseEventHandler MouseLeave;
        public event MouseButtonEventHandler MouseLeftButtonDown;

        public double Opacity { get; set; }

        public Visibility Visibility { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> Names = new Dictionary<string, object>();

        public object FindName(string name)
        {
            return this.Names.ContainsKey(name) ? this.Names[name] : null;
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
    }

    public class Grid : FrameworkElement
    {
    }

    public class RowDefinition
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        /// <summary>
        /// Source is typed BitmapImage in this stub, while Silverlight's Image.Source is an
        /// ImageSource, and no image is loaded or drawn here.
        /// </summary>
        public BitmapImage Source { get; set; }
    }

    public class MediaElement : FrameworkElement
    {
        public MediaElement()
        {
            this.AutoPlay = true;
        }

        public event RoutedEventHandler MediaEnded;

        public Uri Source { get; set; }

        public bool AutoPlay { get; set; }

        public TimeSpan Position { get; set; }

        public MediaElementState CurrentState { get; private set; }

        /// <summary>
        /// Play and Pause only set CurrentState in this stub, at once and whatever the Source;
        /// Silverlight opens and plays the media and moves through further states such as Opening
        /// and Buffering.
        /// </summary>
        public void Play()
        {
            this.CurrentState = MediaElementState.Playing;
        }

        public void Pause()
        {
            this.CurrentState = MediaElementState.Paused;
        }
    }
}

namespace System.Windows.Shapes
{
    public class Path : FrameworkElement
    {
    }

    public class Ellipse : FrameworkElement
    {
    }
}

namespace System.Windows.Media
{
    /// <summary>
    /// This stub has only three states; Silverlight's MediaElementState also has Opening,
    /// Buffering, Stopped and others.
    /// </summary>
    public enum MediaElementState
    {
        Closed,
        Playing,
        Paused
    }
}

namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        public string TargetName { get; set; }

        public string TargetProperty { get; set; }
    }

    public class Storyboard : DependencyObject
    {
        internal FrameworkElement Scope;

        /// <summary>
        /// Begin sets each animated property to its final value at once in this stub, while
        /// Silverlight animates it over the timeline's duration and raises Completed at the end.
        /// </summary>
        public void Begin()
        {
            foreach (Timeline animation in this.Children)
            {
                object target = this.Scope.FindName(animation.TargetName);
                PropertyInfo property = target.GetType().GetProperty(animation.TargetProperty);
                object to = animation is DoubleAnimation ? ((DoubleAnimation)animation).To : ((DiscreteObjectKeyFrame)animation.Children.Last()).Value;
                property.SetValue(target, Application.Convert(to, property.PropertyType), null);
            }
        }
    }

    public class DoubleAnimation : Timeline
    {
        /// <summary>
        /// To is a plain double here; in Silverlight it is a nullable double, so an unset To is
        /// null there rather than zero.
        /// </summary>
        public double To { get; set; }
    }

    public class ObjectAnimationUsingKeyFrames : Timeline
    {
    }

    public class DiscreteObjectKeyFrame
    {
        public object Value { get; set; }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    public class MouseEventArgs : RoutedEventArgs
    {
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static readonly HtmlWindow Window = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// Eval prints the script to the console in this stub instead of running it as JavaScript
        /// in the host page, as Silverlight does.
        /// </summary>
        public void Eval(string code)
        {
            Console.WriteLine(code);
        }
    }
}

namespace System.Windows.Ink
{
    public class Stroke
    {
    }
}

namespace Silverlight
{
    public class Plugin
    {
        public Application App;
        public FrameworkElement Page;

        public static void Main(string[] args)
        {
            Plugin plugin = Start(args[0], args[1]);
            for (string line = string.Empty; line != null; line = Console.ReadLine())
            {
                plugin.Pass(line);
                plugin.Show();
            }
            plugin.Raise(plugin.App, "Exit", EventArgs.Empty);
        }

        public static Plugin Start(string assemblyFile, string initParams)
        {
            Plugin plugin = new Plugin();
            plugin.App = (Application)Activator.CreateInstance(Assembly.LoadFrom(assemblyFile).GetTypes().First(type => type.IsSubclassOf(typeof(Application))));
            StartupEventArgs e = new StartupEventArgs();
            foreach (string[] pair in initParams.Split(',').Select(pair => pair.Split(new char[] { '=' }, 2)).Where(pair => pair.Length == 2))
                e.InitParams[pair[0]] = pair[1];
            plugin.Raise(plugin.App, "Startup", e);
            plugin.Page = plugin.App.RootVisual as FrameworkElement ?? new FrameworkElement();
            foreach (MediaElement media in plugin.Page.Names.Values.OfType<MediaElement>().Where(media => media.AutoPlay))
                media.Play();
            return plugin;
        }

        public void Pass(string line)
        {
            string[] words = line.Split(' ');
            UIElement element = this.Page.FindName(words.Last()) as UIElement;
            MediaElement media = element as MediaElement;
            bool ended = words[0] == "MediaEnded";
            if (words.Length != 2 || element == null || element.GetType().GetEvent(words[0]) == null
                || (ended ? media.CurrentState != MediaElementState.Playing : element.Visibility != Visibility.Visible))
                return;
            if (ended)
                media.Pause();
            this.Raise(element, words[0], ended ? new RoutedEventArgs() : new MouseButtonEventArgs());
        }

        private void Raise(object sender, string name, object e)
        {
            Delegate handler = (Delegate)sender.GetType().GetEvent(name).DeclaringType.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sender);
            try
            {
                if (handler != null)
                    handler.DynamicInvoke(sender, e);
            }
            catch (TargetInvocationException ex)
            {
                ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = ex.InnerException };
                this.Raise(this.App, "UnhandledException", args);
                if (!args.Handled)
                    Console.WriteLine(ex.InnerException);
            }
        }

        private void Show()
        {
            foreach (KeyValuePair<string, object> named in this.Page.Names)
            {
                UIElement element = named.Value as UIElement;
                TextBlock text = named.Value as TextBlock;
                Image image = named.Value as Image;
                MediaElement media = named.Value as MediaElement;
                if (element != null && element.Visibility == Visibility.Visible)
                    Console.WriteLine(named.Key + " opacity " + element.Opacity
                        + (text == null ? null : " " + text.Text)
                        + (image == null || image.Source == null ? null : " " + image.Source.UriSource)
                        + (media == null ? null : " " + media.CurrentState + " " + media.Position + " " + media.Source));
            }
            Console.WriteLine();
        }
    }
}
