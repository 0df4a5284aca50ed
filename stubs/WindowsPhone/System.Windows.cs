// Stand-in for Silverlight's System.Windows: the application, its elements and the markup loader
// (Application.LoadComponent), with only the members that BombAirplanes calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal bool OnUnhandledException()
        {
            // These args carry no ExceptionObject, unlike Silverlight's, so a handler cannot tell
            // which exception occurred.
            var e = new ApplicationUnhandledExceptionEventArgs();
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }

        // Builds the XAML embedded at "/Assembly;component/Path" onto the component.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using (var stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
            {
                Build(component, XElement.Load(stream), component);
            }
        }

        static void Build(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes())
            {
                var property = type.GetProperty(attribute.Name.LocalName);
                // Only string and object properties are set, and only from the raw attribute text;
                // other properties are skipped without error, unlike Silverlight's parser, which
                // converts their values.
                if (property != null && (property.PropertyType == typeof(string) || property.PropertyType == typeof(object)))
                    property.SetValue(target, attribute.Value);
                var handler = type.GetEvent(attribute.Name.LocalName);
                handler?.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, attribute.Value));
            }
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                if (name.Contains('.'))
                {
                    if (type.GetProperty(name.Substring(name.IndexOf('.') + 1))?.GetValue(target) is IList list)
                        foreach (var item in child.Elements())
                            list.Add(Create(item, component));
                }
                else if (target is Panel panel)
                    panel.Children.Add((UIElement)Create(child, component));
                else if (target is ContentControl control)
                    control.Content = Create(child, component);
                else
                    ((Application)target).ApplicationLifetimeObjects.Add(Create(child, component));
            }
        }

        static object Create(XElement element, object component)
        {
            var ns = element.Name.NamespaceName;
            // An element outside a clr-namespace is looked up only in System.Windows.Controls, so
            // one from another Silverlight namespace, such as System.Windows.Shapes, is not found
            // and First throws.
            var name = (ns.StartsWith("clr-namespace:") ? ns.Split(';')[0].Substring(14) : "System.Windows.Controls") + "." + element.Name.LocalName;
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).First(t => t != null);
            var item = Activator.CreateInstance(type);
            Build(item, element, component);
            return item;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        public double ActualWidth { get; private set; }

        public double ActualHeight { get; private set; }

        public event EventHandler LayoutUpdated;

        internal virtual IEnumerable<object> Items => Enumerable.Empty<object>();

        // This element and the ones below it, in tree order.
        internal IEnumerable<FrameworkElement> Tree() => Items.OfType<FrameworkElement>().SelectMany(e => e.Tree()).Prepend(this);

        public object FindName(string name) => Tree().FirstOrDefault(e => e.Name == name);

        internal void Layout(double width, double height)
        {
            ActualWidth = width;
            ActualHeight = height;
            LayoutUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Ink
{
    internal class Placeholder
    {
    }
}

namespace System.Windows.Media
{
    internal class Placeholder
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Placeholder
    {
    }
}
