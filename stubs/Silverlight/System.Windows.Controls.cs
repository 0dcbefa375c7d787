// Stand-in for the Silverlight runtime's and SDK's System.Windows.Controls and System.Windows.Shapes: they keep the state that the game sets and draw nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls
{
    /// <summary>
    /// Keeps the control tree the game builds: adding to Children or setting Content records the
    /// parent that click routing and visibility checks walk.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            item.Parent = this.owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            this.Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
        public LinearGradientBrush Background { get; set; }
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty ColumnProperty = new DependencyProperty(0);
        public static readonly DependencyProperty RowProperty = new DependencyProperty(0);
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
    }

    public class ColumnDefinition
    {
    }

    public class RowDefinition
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
                if (value is UIElement element)
                {
                    element.Parent = this;
                }
            }
        }
    }

    public class UserControl : ContentControl
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        internal override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            this.Click?.Invoke(this, e);
        }
    }

    public class MediaElement : FrameworkElement
    {
        public Uri Source { get; set; }
        public bool AutoPlay { get; set; }
        public TimeSpan Position { get; set; }

        public void Play()
        {
            Console.WriteLine("play " + this.Source);
        }
    }

    public class ChildWindow : ContentControl
    {
        /// <summary>
        /// Setting this only drops the window from the open list; unlike Silverlight, the value is
        /// not kept and no Closing or Closed event is raised.
        /// </summary>
        public bool? DialogResult
        {
            set
            {
                Application.Current.Windows.Remove(this);
            }
        }

        public void Show()
        {
            Application.Current.Windows.Add(this);
        }
    }
}

namespace System.Windows.Shapes
{
    public class Rectangle : FrameworkElement
    {
        public LinearGradientBrush Fill { get; set; }
    }
}
