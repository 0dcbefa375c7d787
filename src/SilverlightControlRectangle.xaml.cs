/*
 * A board tile that shows its color as a gradient fading to near-black, and can pick a new color
 * at random from a weighted list.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System;


namespace ColorRectangles
{
    public partial class SilverlightControlRectangle : UserControl
    {
        /// <summary>
        /// A single Random is shared by all tiles instead of each tile creating its own.
        /// </summary>
        static Random rnd = new Random();

        private Color rectangleColor;
        public Color RectangleColor
        {
            get { return rectangleColor; }
            set
            {
                rectangleColor = value;
                // Each assignment replaces the fill with a new brush. RectangleBackground comes
                // from the XAML, so the setter needs InitializeComponent to have run.
                RectangleBackground.Fill = GraphicsHelper.CreateLinearGradientBrush(rectangleColor, Color.FromArgb(255, 20, 20, 20));
            }
        }

        private List<Color> rectangleColors;
        public void RandomColor()
        {
            // The index is uniform over the 11 entries, so duplicates act as weights: Blue 4/11,
            // Red 3/11, Gray 2/11, Green 1/11 and Orange 1/11.
            this.RectangleColor = rectangleColors[rnd.Next(rectangleColors.Count)];
        }

        public SilverlightControlRectangle()
        {
            rectangleColors = new List<Color>();
            rectangleColors.Add(Colors.Green);
            rectangleColors.Add(Colors.Blue);
            rectangleColors.Add(Colors.Blue);
            rectangleColors.Add(Colors.Blue);
            rectangleColors.Add(Colors.Blue);
            rectangleColors.Add(Colors.Red);
            rectangleColors.Add(Colors.Red);
            rectangleColors.Add(Colors.Red);
            rectangleColors.Add(Colors.Gray);
            rectangleColors.Add(Colors.Gray);
            rectangleColors.Add(Colors.Orange);

            InitializeComponent();
        }
    }
}
