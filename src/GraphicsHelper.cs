/*
 * Builds the two-stop vertical gradient brushes used for the page, board and tile backgrounds.
 */
using System.Windows.Media;

namespace ColorRectangles
{
    public static class GraphicsHelper
    {
        public static LinearGradientBrush CreateLinearGradientBrush(Color startColor, Color endColor)
        {
            LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
            // Relative coordinates from (0,0) to (0,1) run the gradient from top to bottom, with
            // startColor at the top edge and endColor at the bottom.
            linearGradientBrush.StartPoint = new System.Windows.Point(0, 0);
            linearGradientBrush.EndPoint = new System.Windows.Point(0.0, 1);
            GradientStop gradientStop1 = new GradientStop();
            gradientStop1.Color = startColor;
            gradientStop1.Offset = 0.0;
            linearGradientBrush.GradientStops.Add(gradientStop1);
            GradientStop gradientStop2 = new GradientStop();
            gradientStop2.Color = endColor;
            gradientStop2.Offset = 1.0;
            linearGradientBrush.GradientStops.Add(gradientStop2);
            // Each call returns a new brush, so no two callers share an instance.
            return linearGradientBrush;
        }
    }
}
