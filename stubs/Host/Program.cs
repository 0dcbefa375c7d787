// Stands in for the Silverlight browser plug-in and its hosting page: it creates the App, raises Startup,
// shows the RootVisual and any open ChildWindow as text, reads clicks from standard input and runs the
// dispatcher on the wall clock.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Host
{
    /// <summary>
    /// Runs the game as a console program in place of the browser plug-in. A background task queues
    /// standard-input lines. The main loop moves the dispatcher's clock by the real time elapsed
    /// and prints the root visual and open child windows as text whenever that text changes. It
    /// turns each line into a click, found either by shown text or by grid name, column and row,
    /// and returns once input has ended and every line has been taken.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            BlockingCollection<string> lines = new BlockingCollection<string>();
            Task.Run(delegate
            {
                for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            });
            ColorRectangles.App app = new ColorRectangles.App();
            app.RaiseStartup();
            Stopwatch clock = Stopwatch.StartNew();
            string shown = null;
            while (true)
            {
                Deployment.Current.Dispatcher.Advance(clock.Elapsed);
                clock.Restart();
                string screen = string.Join("\n\n", app.Windows.Prepend(app.RootVisual).Select(Show));
                if (screen != shown)
                {
                    Console.WriteLine(screen + "\n");
                    shown = screen;
                }
                if (lines.IsCompleted)
                {
                    return;
                }
                if (lines.TryTake(out string line, 100))
                {
                    Click(app, line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                }
            }
        }

        private static void Click(Application app, string[] words)
        {
            IEnumerable<UIElement> targets = app.Windows.Prepend(app.RootVisual).SelectMany(All).Where(e => e.IsShown);
            if (words.Length == 4 && ((FrameworkElement)app.RootVisual).FindName(words[1]) is Grid grid)
            {
                targets = targets.Where(e => grid.Children.Contains(e) && e.GetValue(Grid.ColumnProperty).ToString() == words[2] && e.GetValue(Grid.RowProperty).ToString() == words[3]);
            }
            else
            {
                targets = targets.Where(e => Text(e) == string.Join(" ", words.Skip(1)));
            }
            UIElement target = words.Length > 1 && words[0] == "click" ? targets.FirstOrDefault() : null;
            if (target == null)
            {
                Console.WriteLine("? nothing to click: use click TEXT or click GRIDNAME COLUMN ROW");
            }
            target?.LeftClick();
        }

        private static IEnumerable<UIElement> Children(UIElement element)
        {
            return element is Panel panel ? panel.Children : element is ContentControl control && control.Content is UIElement content ? new[] { content } : new UIElement[0];
        }

        private static IEnumerable<UIElement> All(UIElement element)
        {
            return Children(element).SelectMany(All).Prepend(element);
        }

        private static string Text(UIElement element)
        {
            Color? color = (element as Rectangle)?.Fill?.GradientStops[0].Color;
            return element.Visibility == Visibility.Collapsed ? ""
                : element is TextBlock textBlock ? textBlock.Text
                : element is ContentControl control && !(control.Content is UIElement) ? control.Content?.ToString()
                : color != null ? typeof(Colors).GetProperties().First(p => (Color)p.GetValue(null) == color).Name
                : null;
        }

        private static string Show(UIElement element)
        {
            string text = Text(element);
            if (text != null || !(element is Grid grid))
            {
                return text ?? string.Join("\n", Children(element).Select(Show).Where(s => s != ""));
            }
            int columns = Math.Max(1, grid.ColumnDefinitions.Count);
            string[,] cells = new string[Math.Max(1, grid.RowDefinitions.Count), columns];
            foreach (UIElement child in grid.Children)
            {
                int row = (int)child.GetValue(Grid.RowProperty);
                int column = (int)child.GetValue(Grid.ColumnProperty);
                cells[row, column] = string.Join("\n", new[] { cells[row, column], Show(child) }.Where(s => !string.IsNullOrEmpty(s)));
            }
            int width = columns == 1 ? 0 : cells.Cast<string>().Max(s => s?.Length ?? 0);
            return string.Join("\n", Enumerable.Range(0, cells.GetLength(0)).Select(r => string.Join(" ", Enumerable.Range(0, columns).Select(c => (cells[r, c] ?? "").PadRight(width))).TrimEnd()));
        }
    }
}
