/*
 * Runs a timed tile-clicking game on a 10 by 10 grid. Clicking a tile removes it, drops the tiles
 * above it and applies that color's effect. A one-second timer counts down to a game-over dialog.
 * CreateGrid must build the rows and columns before ResetGame places tiles. The gameOver flag
 * stops scoring until the next reset.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace ColorRectangles
{
    public partial class MainPage : UserControl
    {
        const int BOARD_WIDTH = 10;
        const int BOARD_HEIGHT = 10;
        int time;
        int score;
        bool gameOver;
        /// <summary>
        /// Indexed [column, row]; null means an empty cell. Each stored tile's Grid.Column and
        /// Grid.Row must equal its indices, because the click handler finds its cell by reading
        /// them back.
        /// </summary>
        SilverlightControlRectangle[,] board = new SilverlightControlRectangle[BOARD_WIDTH, BOARD_HEIGHT];
        Random rnd = new Random();
        DispatcherTimer timer = new DispatcherTimer();

        public MainPage()
        {
            InitializeComponent();

            GridData.Background = GraphicsHelper.CreateLinearGradientBrush(Color.FromArgb(255, 50, 50, 50), Color.FromArgb(255, 180, 180, 180));

            CreateGrid();
            timer.Interval = TimeSpan.FromSeconds(1);
            timer.Tick += timer_Tick;
            ResetGame();
        }

        /// <summary>
        /// Rows and columns use default star sizing, so the 100 cells share the grid space equally.
        /// </summary>
        private void CreateGrid()
        {
            GridGame.Background = GraphicsHelper.CreateLinearGradientBrush(Color.FromArgb(255, 180, 180, 180), Color.FromArgb(255, 20, 20, 20));
            for (int i = 0; i < BOARD_WIDTH; i++)
            {
                ColumnDefinition column = new ColumnDefinition();
                GridGame.ColumnDefinitions.Add(column);
            }
            for (int i = 0; i < BOARD_HEIGHT; i++)
            {
                RowDefinition row = new RowDefinition();
                GridGame.RowDefinitions.Add(row);
            }
        }

        private SilverlightControlRectangle NewRectangle(int column, int row)
        {
            SilverlightControlRectangle rectangle = new SilverlightControlRectangle();
            rectangle.SetValue(Grid.ColumnProperty, column);
            rectangle.SetValue(Grid.RowProperty, row);
            rectangle.RandomColor();
            rectangle.MouseLeftButtonDown += new MouseButtonEventHandler(r_MouseLeftButtonDown);
            return rectangle;
        }

        private void CreateRectangles()
        {
            // Clearing Children also drops collapsed tiles from the previous game, and every board
            // cell is then overwritten.
            GridGame.Children.Clear();
            for (int i = 0; i < BOARD_WIDTH; i++)
            {
                for (int j = 0; j < BOARD_HEIGHT; j++)
                {
                    SilverlightControlRectangle rectangle = NewRectangle(i, j);
                    board[i, j] = rectangle;
                    GridGame.Children.Add(rectangle);
                }
            }
        }

        // Fill empty places
        private void FillRectangles()
        {
            for (int i = 0; i < BOARD_WIDTH; i++)
            {
                for (int j = 0; j < BOARD_HEIGHT; j++)
                {
                    // Only null cells get a new tile; existing tiles keep their color, and
                    // collapsed tiles stay in Children but are no longer in board.
                    if (board[i, j] == null)
                    {
                        SilverlightControlRectangle rectangle = NewRectangle(i, j);
                        board[i, j] = rectangle;
                        GridGame.Children.Add(rectangle);
                    }
                }
            }
        }

        // Change color randomly
        private void RandomColors()
        {
            for (int i = 0; i < BOARD_WIDTH; i++)
            {
                for (int j = 0; j < BOARD_HEIGHT; j++)
                {
                    if (board[i, j] != null && board[i, j].Visibility == Visibility.Visible)
                    {
                        // Next(100) returns 0 to 99, so each visible tile has a 40 percent chance
                        // of a new random color, which may be the same color.
                        if (rnd.Next(100) < 40)
                        {
                            board[i, j].RandomColor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves each tile above the emptied cell down one row, working upward. Example: clearing
        /// row 3 moves rows 2, 1 and 0 into rows 3, 2 and 1 and leaves board[column, 0] null.
        /// Grid.Row changes together with the array slot.
        /// </summary>
        private void ScrollColumn(int column, int row)
        {
            for (int i = row - 1; i >= 0; i--)
            {
                if (board[column, i] != null)
                {
                    if (board[column, i + 1] == null || board[column, i + 1].Visibility == Visibility.Collapsed)
                    {
                        board[column, i].SetValue(Grid.RowProperty, i + 1);
                        board[column, i + 1] = board[column, i];
                        board[column, i] = null;
                    }
                }
            }
        }

        private void ShowData()
        {
            TextBlockScore.Text = score.ToString();
            TextBlockTime.Text = time.ToString();
        }

        private void ResetGame()
        {
            timer.Stop();
            score = 0;
            CreateRectangles();
            // The countdown starts at 10, which is also the cap that green tiles can raise it back
            // to.
            time = 10;
            ShowData();
            gameOver = false;
            timer.Start();
        }

        private void r_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SilverlightControlRectangle rectangle = sender as SilverlightControlRectangle;
            // Gray tiles, and any tile once the game is over, only play a sound; nothing is
            // removed and the score is unchanged.
            if (rectangle.RectangleColor == Colors.Gray || gameOver)
            {
                SoundGray.Position = TimeSpan.Zero;
                SoundGray.Play();
            }
            else
            {
                rectangle.Visibility = Visibility.Collapsed;
                int column = (int)rectangle.GetValue(Grid.ColumnProperty);
                int row = (int)rectangle.GetValue(Grid.RowProperty);
                board[column, row] = null;
                ScrollColumn(column, row);
                // Every removed tile scores 100; blue adds another 100 below, for 200 in total.
                score += 100;
                if (rectangle.RectangleColor == Colors.Red)
                {
                    // Red recolors visible tiles across the board, which can turn some of them
                    // gray.
                    RandomColors();
                    SoundRed.Position = TimeSpan.Zero;
                    SoundRed.Play();
                }
                else if (rectangle.RectangleColor == Colors.Green)
                {
                    // Green adds one second but never goes above 10; at 10 it only scores.
                    if (time < 10)
                    {
                        time++;
                    }
                    SoundGreen.Position = TimeSpan.Zero;
                    SoundGreen.Play();
                }
                else if (rectangle.RectangleColor == Colors.Blue)
                {
                    score += 100;
                    SoundBlue.Position = TimeSpan.Zero;
                    SoundBlue.Play();
                }
                else if (rectangle.RectangleColor == Colors.Orange)
                {
                    // Orange refills every empty cell, including the one just vacated at the top
                    // of this column.
                    FillRectangles();
                    SoundOrange.Position = TimeSpan.Zero;
                    SoundOrange.Play();
                }
                ShowData();
            }
        }

        private void StackPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ResetGame();
            SoundNewGame.Position = TimeSpan.Zero;
            SoundNewGame.Play();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Time is shown down to 1, and the next tick ends the game instead of showing 0.
            // Starting from 10 with no green bonus, the tenth tick ends it.
            if (time > 1)
            {
                time--;
                ShowData();
            }
            else
            {
                timer.Stop();
                // Only ResetGame clears this flag again.
                gameOver = true;
                ChildWindowGameOver childWindow = new ChildWindowGameOver(score);
                childWindow.Show();
            }
        }
    }
}
