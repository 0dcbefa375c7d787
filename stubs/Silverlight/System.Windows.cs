// Stand-in for the Silverlight runtime's System.Windows: it keeps the state that the game sets and draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Builds each component from the XAML resource embedded in its assembly. Attributes are
    /// matched by reflection to x:Name entries, attached properties, handler methods on the root
    /// and plain properties. Child elements become collection items, panel children or content.
    /// Application.Run wraps startup, clicks and dispatcher work, passing an exception to
    /// UnhandledException and rethrowing it unless it is marked handled. The UIElement parent chain
    /// decides whether an element is shown and which handlers a click reaches.
    /// </summary>
    public class Application
    {
        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();
        public List<ChildWindow> Windows { get; } = new List<ChildWindow>();
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application()
        {
            Current = this;
            Deployment.Current = new Deployment();
        }

        public void RaiseStartup()
        {
            Run(delegate { this.Startup?.Invoke(this, new StartupEventArgs()); });
        }

        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception)
            {
                ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
                Current.UnhandledException?.Invoke(Current, e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            Build(XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])), component, component as FrameworkElement);
        }

        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly string[] Unshown = { "HorizontalAlignment", "VerticalAlignment", "Height" };

        private static object Build(XElement element, object item, FrameworkElement scope)
        {
            item = item ?? Activator.CreateInstance(TypeOf(element.Name));
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class" && !Unshown.Contains(a.Name.LocalName)))
            {
                string[] name = attribute.Name.LocalName.Split('.');
                EventInfo handled = item.GetType().GetEvent(name[0]);
                if (attribute.Name == X + "Name")
                {
                    scope.Names[attribute.Value] = item;
                }
                else if (name.Length == 2)
                {
                    FieldInfo field = TypeOf(element.GetDefaultNamespace() + name[0]).GetField(name[1] + "Property") ?? throw new InvalidOperationException(name[1]);
                    DependencyProperty property = (DependencyProperty)field.GetValue(null);
                    ((DependencyObject)item).SetValue(property, Convert(attribute.Value, property.DefaultValue.GetType()));
                }
                else if (handled != null)
                {
                    MethodInfo method = scope.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) ?? throw new InvalidOperationException(attribute.Value);
                    handled.AddEventHandler(item, method.CreateDelegate(handled.EventHandlerType, scope));
                }
                else
                {
                    PropertyInfo property = item.GetType().GetProperty(name[0]) ?? throw new InvalidOperationException(name[0]);
                    property.SetValue(item, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                string[] name = child.Name.LocalName.Split('.');
                if (name.Length == 2)
                {
                    foreach (XElement entry in child.Elements())
                    {
                        ((IList)item.GetType().GetProperty(name[1]).GetValue(item)).Add(Build(entry, null, scope));
                    }
                }
                else if (item is Panel panel)
                {
                    panel.Children.Add((UIElement)Build(child, null, scope));
                }
                else
                {
                    ((ContentControl)item).Content = Build(child, null, scope);
                }
            }
            return item;
        }

        private static Type TypeOf(XName name)
        {
            string[] namespaces = name.NamespaceName.StartsWith("clr-namespace:") ? new[] { name.NamespaceName.Split(':', ';')[1] } : new[] { "System.Windows.Controls", "System.Windows.Shapes" };
            return namespaces.Select(n => typeof(Application).Assembly.GetType(n + "." + name.LocalName)).FirstOrDefault(t => t != null) ?? throw new InvalidOperationException(name.LocalName);
        }

        private static object Convert(string text, Type type)
        {
            return type == typeof(Uri) ? new Uri(text, UriKind.Relative) : type == typeof(object) ? text : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Deployment
    {
        public static Deployment Current { get; internal set; }
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class DependencyProperty
    {
        internal DependencyProperty(object defaultValue)
        {
            this.DefaultValue = defaultValue;
        }

        internal object DefaultValue { get; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty property, object value)
        {
            this.values[property] = value;
        }

        public object GetValue(DependencyProperty property)
        {
            return this.values.TryGetValue(property, out object value) ? value : property.DefaultValue;
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        internal UIElement Parent { get; set; }
        public event MouseButtonEventHandler MouseLeftButtonDown;

        public bool IsShown
        {
            get
            {
                return this.Visibility == Visibility.Visible && (this.Parent == null || this.Parent.IsShown);
            }
        }

        /// <summary>
        /// Every element on the route from this one up to the root gets the event; there is no
        /// Handled flag to stop it as there is in Silverlight.
        /// </summary>
        public void LeftClick()
        {
            List<UIElement> route = new List<UIElement>();
            for (UIElement element = this; element != null; element = element.Parent)
            {
                route.Add(element);
            }
            ChildWindow window = Application.Current.Windows.LastOrDefault();
            if (this.IsShown && (window == null || route.Contains(window)))
            {
                MouseButtonEventArgs e = new MouseButtonEventArgs();
                Application.Run(delegate { route.ForEach(element => element.OnMouseLeftButtonDown(e)); });
            }
        }

        internal virtual void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.MouseLeftButtonDown?.Invoke(this, e);
        }
    }

    public class FrameworkElement : UIElement
    {
        internal Dictionary<string, object> Names { get; } = new Dictionary<string, object>();

        public object FindName(string name)
        {
            return this.Names.GetValueOrDefault(name);
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public struct Point
    {
        /// <summary>
        /// The coordinates are dropped here, unlike Silverlight's Point, which keeps them as X and
        /// Y.
        /// </summary>
        public Point(double x, double y)
        {
        }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        /// <summary>
        /// Writes the script to standard error instead of running it in the hosting page as
        /// Silverlight does.
        /// </summary>
        public void Eval(string code)
        {
            Console.Error.WriteLine(code);
        }
    }
}

namespace System.Windows.Ink
{
    internal class Unused
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Unused
    {
    }
}
