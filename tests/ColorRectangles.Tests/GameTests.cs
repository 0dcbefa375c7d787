/*
 * Plays the game through the stubbed runtime. xUnit builds a new instance per test, and the App
 * constructor replaces Application.Current and Deployment.Current, so each test has its own page,
 * dispatcher clock and window list. Moves force a tile's colour, then click it, and time passes
 * only through Wait. Tiles are found among GridGame's visible children by Grid column and row.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace ColorRectangles.Tests
{
    public class GameTests
    {
        private readonly MainPage page;

        public GameTests()
        {
            App app = new App();
            app.RaiseStartup();
            this.page = (MainPage)app.RootVisual;
        }

        /// <summary>
        /// Fires timers due within the span on the simulated clock, without real waiting.
        /// </summary>
        private static void Wait(int seconds)
        {
            Deployment.Current.Dispatcher.Advance(TimeSpan.FromSeconds(seconds));
        }

        private static string Text(FrameworkElement element, string name)
        {
            return ((TextBlock)element.FindName(name)).Text;
        }

        private SilverlightControlRectangle[] Tiles()
        {
            return ((Grid)this.page.FindName("GridGame")).Children.Cast<SilverlightControlRectangle>().Where(t => t.Visibility == Visibility.Visible).ToArray();
        }

        /// <summary>
        /// Gives null for an empty cell and throws if two visible tiles share one.
        /// </summary>
        private SilverlightControlRectangle Tile(int column, int row)
        {
            return this.Tiles().SingleOrDefault(t => (int)t.GetValue(Grid.ColumnProperty) == column && (int)t.GetValue(Grid.RowProperty) == row);
        }

        /// <summary>
        /// Forcing the colour makes the click's effect independent of how the board was dealt.
        /// </summary>
        private void Take(int column, int row, Color color)
        {
            SilverlightControlRectangle tile = this.Tile(column, row);
            tile.RectangleColor = color;
            tile.LeftClick();
        }

        [Fact]
        public void StartShowsScoreTimeAndAFullBoard()
        {
            Assert.Equal("0", Text(this.page, "TextBlockScore"));
            Assert.Equal("10", Text(this.page, "TextBlockTime"));
            Assert.Equal(100, this.Tiles().Length);
            Assert.All(this.Tiles(), t => Assert.Contains(t.RectangleColor, new[] { Colors.Green, Colors.Blue, Colors.Red, Colors.Gray, Colors.Orange }));
        }

        [Fact]
        public void BlueTileScores200AndTheColumnDrops()
        {
            SilverlightControlRectangle clicked = this.Tile(3, 5);
            SilverlightControlRectangle[] above = Enumerable.Range(0, 5).Select(row => this.Tile(3, row)).ToArray();

            this.Take(3, 5, Colors.Blue);
            Assert.Equal("200", Text(this.page, "TextBlockScore"));
            Assert.Equal(Visibility.Collapsed, clicked.Visibility);
            // Rows 0 to 4 became rows 1 to 5, which empties the top cell.
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, above.Select(t => (int)t.GetValue(Grid.RowProperty)));
            Assert.Null(this.Tile(3, 0));

            // This takes the tile that moved from row 4 to row 5; the other four shift from rows
            // 1–4 to rows 2–5.
            this.Take(3, 5, Colors.Blue);
            Assert.Equal(new[] { 2, 3, 4, 5 }, above.Take(4).Select(t => (int)t.GetValue(Grid.RowProperty)));
            Assert.Null(this.Tile(3, 1));
        }

        [Fact]
        public void RedTileScores100AndRecoloursOthers()
        {
            Color[] before = this.Tiles().Select(t => t.RectangleColor).ToArray();

            this.Take(0, 0, Colors.Red);

            Assert.Equal("100", Text(this.page, "TextBlockScore"));
            // Holds if the rest, after skipping the first tile in Children order, differs in any
            // colour or in count.
            Assert.NotEqual(before.Skip(1), this.Tiles().Select(t => t.RectangleColor));
        }

        [Fact]
        public void GreenTileGivesASecondBackUpToTen()
        {
            // Starting at 10, one second shows 9; a green tile restores 10, and a second green
            // tile stays at 10.
            Wait(1);
            Assert.Equal("9", Text(this.page, "TextBlockTime"));
            this.Take(2, 9, Colors.Green);
            Assert.Equal("10", Text(this.page, "TextBlockTime"));
            this.Take(2, 9, Colors.Green);
            Assert.Equal("10", Text(this.page, "TextBlockTime"));
        }

        [Fact]
        public void OrangeTileFillsEveryEmptyCell()
        {
            this.Take(1, 4, Colors.Blue);
            this.Take(6, 6, Colors.Orange);

            // 200 for blue plus 100 for orange, and all 100 cells, (1,0) included, hold a visible
            // tile.
            Assert.Equal("300", Text(this.page, "TextBlockScore"));
            Assert.Equal(100, this.Tiles().Length);
            Assert.NotNull(this.Tile(1, 0));
        }

        [Fact]
        public void GrayTileChangesNothing()
        {
            SilverlightControlRectangle tile = this.Tile(5, 5);

            this.Take(5, 5, Colors.Gray);

            Assert.Equal("0", Text(this.page, "TextBlockScore"));
            Assert.Same(tile, this.Tile(5, 5));
        }

        [Fact]
        public void TenthTickEndsTheGame()
        {
            this.Take(0, 0, Colors.Blue);
            Wait(9);
            // After 200 points and nine seconds, the time shows 1 and no dialog is open yet.
            Assert.Equal("1", Text(this.page, "TextBlockTime"));
            Assert.Empty(Application.Current.Windows);

            Wait(1);
            ChildWindowGameOver dialog = Assert.IsType<ChildWindowGameOver>(Assert.Single(Application.Current.Windows));
            Assert.Equal("200", Text(dialog, "TextBlockScore"));
            dialog.DialogResult = true;
            // After closing, a blue click changes neither the score nor the tile, so the board
            // ignores moves after game over.
            this.Take(0, 5, Colors.Blue);
            Assert.Equal("200", Text(this.page, "TextBlockScore"));
            Assert.NotNull(this.Tile(0, 5));
        }

        [Fact]
        public void OKClosesTheGameOverDialog()
        {
            Wait(10);

            ((Button)((ChildWindowGameOver)Application.Current.Windows.Single()).FindName("OKButton")).LeftClick();

            Assert.Empty(Application.Current.Windows);
        }

        [Fact]
        public void NewGameResetsScoreTimeBoardAndClock()
        {
            this.Take(4, 4, Colors.Blue);
            Wait(3);
            SilverlightControlRectangle[] old = this.Tiles();

            ((StackPanel)((Grid)this.page.FindName("GridData")).Children[1]).Children[0].LeftClick();

            // The click above hits the first child of GridData's second child, a StackPanel. Score
            // and time reset, all 100 visible tiles are new objects, and one second later the time
            // is 9, so the clock restarted.
            Assert.Equal("0", Text(this.page, "TextBlockScore"));
            Assert.Equal("10", Text(this.page, "TextBlockTime"));
            Assert.Equal(100, this.Tiles().Except(old).Count());
            Wait(1);
            Assert.Equal("9", Text(this.page, "TextBlockTime"));
        }

        [Fact]
        public void ErrorInAHandlerIsHandledAndReportedToThePage()
        {
            ((Grid)this.page.FindName("GridGame")).MouseLeftButtonDown += delegate { throw new InvalidOperationException("Broken \"handler\""); };
            // Captures standard error, where the stub's HtmlWindow.Eval writes.
            StringWriter hostingPage = new StringWriter();
            TextWriter error = Console.Error;
            Console.SetError(hostingPage);
            this.Take(0, 0, Colors.Blue);
            // Runs queued dispatcher work, without moving time, before the capture ends.
            Wait(0);
            Console.SetError(error);

            // The double quotes in the message arrive as single quotes, and the score still
            // reached 200 despite the throwing handler.
            Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application Broken 'handler'", hostingPage.ToString());
            Assert.Equal("200", Text(this.page, "TextBlockScore"));
        }
    }
}
