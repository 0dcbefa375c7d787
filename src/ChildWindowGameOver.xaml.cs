/*
 * Dialog that shows the final score given to its constructor; OK sets DialogResult to true, which
 * closes it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ColorRectangles
{
    public partial class ChildWindowGameOver : ChildWindow
    {
        public ChildWindowGameOver(int score)
        {
            InitializeComponent();
            TextBlockScore.Text = score.ToString();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
