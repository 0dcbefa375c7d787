// Stands in for the code that Silverlight's build generates from each XAML file (X.g.cs): a field for each x:Name and InitializeComponent.
using System;
using System.Windows;
using System.Windows.Controls;

namespace ColorRectangles
{
    public partial class App
    {
        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ColorRectangles;component/App.xaml", UriKind.Relative));
        }
    }

    public partial class MainPage
    {
        internal Grid LayoutRoot;
        internal Grid GridData;
        internal TextBlock TextBlockScore;
        internal TextBlock TextBlockTime;
        internal Grid GridGame;
        internal MediaElement SoundNewGame;
        internal MediaElement SoundBlue;
        internal MediaElement SoundGreen;
        internal MediaElement SoundRed;
        internal MediaElement SoundOrange;
        internal MediaElement SoundGray;

        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ColorRectangles;component/MainPage.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.GridData = (Grid)this.FindName("GridData");
            this.TextBlockScore = (TextBlock)this.FindName("TextBlockScore");
            this.TextBlockTime = (TextBlock)this.FindName("TextBlockTime");
            this.GridGame = (Grid)this.FindName("GridGame");
            this.SoundNewGame = (MediaElement)this.FindName("SoundNewGame");
            this.SoundBlue = (MediaElement)this.FindName("SoundBlue");
            this.SoundGreen = (MediaElement)this.FindName("SoundGreen");
            this.SoundRed = (MediaElement)this.FindName("SoundRed");
            this.SoundOrange = (MediaElement)this.FindName("SoundOrange");
            this.SoundGray = (MediaElement)this.FindName("SoundGray");
        }
    }

    public partial class SilverlightControlRectangle
    {
        internal Grid LayoutRoot;
        internal System.Windows.Shapes.Rectangle RectangleBackground;

        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ColorRectangles;component/SilverlightControlRectangle.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.RectangleBackground = (System.Windows.Shapes.Rectangle)this.FindName("RectangleBackground");
        }
    }

    public partial class ChildWindowGameOver
    {
        internal Grid LayoutRoot;
        internal TextBlock TextBlockScore;
        internal Button OKButton;

        private void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/ColorRectangles;component/ChildWindowGameOver.xaml", UriKind.Relative));
            this.LayoutRoot = (Grid)this.FindName("LayoutRoot");
            this.TextBlockScore = (TextBlock)this.FindName("TextBlockScore");
            this.OKButton = (Button)this.FindName("OKButton");
        }
    }
}
