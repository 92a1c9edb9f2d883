/*
 * A 7x7 grid of one-letter text boxes serves as a word board, and double-clicking a box toggles a
 * bomb mark drawn in dark red. Solve reads the letters into a char grid, hands it with the bomb
 * grid to a Solver, and lists each returned word with its score. Selecting an entry repaints the
 * board and shades that word's cells from yellow to green. Play blanks those cells, lets the
 * letters above fall into the gaps, and then clears the bombs and results. Board works on the same
 * TextBox objects through a flat array and a 2D array, so a change made through either view shows
 * in both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Scrabble_Blast_Solver
{
    class main_form : Form
    {
        private const int ROWS = 7, COLS = 7;

        /// <summary>
        /// tb1d and tb2d hold the same boxes: flat index r * COLS + c matches [r, c], so row 2,
        /// column 3 is index 17.
        /// </summary>
        internal TextBox[] tb1d = new TextBox[ROWS * COLS];
        internal TextBox[,] tb2d = new TextBox[ROWS, COLS];
        /// <summary>
        /// Bomb marks live only here; reset swaps in a new all-false array rather than clearing
        /// this one.
        /// </summary>
        internal bool[,] bomb = new bool[ROWS, COLS];
        internal ListBox word_list = new ListBox();
        /// <summary>
        /// Entries line up with word_list items because solve adds one item per entry in the same
        /// order; show_word and play look up found by SelectedIndex.
        /// </summary>
        internal List<FoundWord> found = new List<FoundWord>();
        private Board board;
        private Solver solver;

        public main_form(Solver _solver)
        {
            solver = _solver;
            Text = "Word grid solver";
            ClientSize = new Size(420, 270);
            for (int r = 0; r < ROWS; r++)
            {
                for (int c = 0; c < COLS; c++)
                {
                    // A C# for loop shares one variable across its iterations, so each lambda
                    // needs its own copies; without them every handler would see row 7, col 7 once
                    // the loops end.
                    int row = r, col = c;
                    // Each cell takes 30 pixels per step, so column 3 starts at x = 100, and a
                    // width of 26 leaves a 4-pixel gap.
                    TextBox box = new TextBox { MaxLength = 1, Width = 26, Location = new Point(10 + 30 * c, 10 + 30 * r) };
                    box.DoubleClick += (s, e) => toggle_bomb(row, col);
                    tb1d[r * COLS + c] = tb2d[r, c] = box;
                    Controls.Add(box);
                }
            }
            // Must run before redraw below, which paints through board.
            board = new Board(tb1d, tb2d, ROWS, COLS);
            word_list.SetBounds(230, 10, 180, 210);
            word_list.SelectedIndexChanged += (s, e) => show_word();
            Controls.Add(word_list);
            add_button("Solve", 10, solve);
            add_button("Play", 90, play);
            add_button("Clear", 170, clear);
            redraw();
        }

        private void add_button(string text, int x, Action click)
        {
            Button button = new Button { Text = text, Location = new Point(x, 230) };
            button.Click += (s, e) => click();
            Controls.Add(button);
        }

        /// <summary>
        /// Default colours, then the bomb colours over them.
        /// </summary>
        private void redraw()
        {
            board.set_colors(Color.White, Color.Black);
            board.draw_bombs(ref bomb, Color.DarkRed, Color.White);
        }

        internal void toggle_bomb(int row, int col)
        {
            bomb[row, col] = !bomb[row, col];
            redraw();
        }

        internal void solve()
        {
            // Board.read takes character [0] of each box's text, which would throw on an empty
            // box, so this check has to come first.
            if (board.has_empty_boxes())
            {
                MessageBox.Show("Every box needs a letter.");
                return;
            }
            Char[,] letters = new Char[ROWS, COLS];
            board.read(ref letters);
            found = solver.solve(ref letters, ref bomb);
            word_list.Items.Clear();
            foreach (FoundWord word in found)
            {
                word_list.Items.Add(word.word + " " + word.score);
            }
        }

        /// <summary>
        /// Runs on every selection change, including the -1 index left after the items are cleared;
        /// redraw wipes any earlier highlight, so at most one path is shaded.
        /// </summary>
        private void show_word()
        {
            redraw();
            if (word_list.SelectedIndex >= 0)
            {
                Path path = found[word_list.SelectedIndex].path;
                board.highlight_path(ref path, Color.Yellow, Color.Green, Color.Black);
            }
        }

        /// <summary>
        /// Blanks every cell of the selected word, drops the letters above into the holes, then
        /// clears bombs, the list and found, since the old paths no longer match the board.
        /// </summary>
        internal void play()
        {
            if (word_list.SelectedIndex < 0)
            {
                return;
            }
            foreach (Coord coord in found[word_list.SelectedIndex].path)
            {
                board.clear(coord.row, coord.col);
            }
            board.shift_down();
            reset();
        }

        internal void clear()
        {
            board.clear_all();
            reset();
        }

        /// <summary>
        /// Removes every bomb mark and found word, and puts the default colours back.
        /// </summary>
        private void reset()
        {
            bomb = new bool[ROWS, COLS];
            word_list.Items.Clear();
            found.Clear();
            redraw();
        }
    }

    class FoundWord
    {
        public string word;
        public Path path;
        public int score;

        public FoundWord(string _word, Path _path, int _score)
        {
            word = _word;
            path = _path;
            score = _score;
        }
    }

    class Board
    {
        private int BOARD_ROWS, BOARD_COLS;

        private TextBox[] textBox1d;
        private TextBox[,] textBox2d;

        public Board(TextBox[] tb1d, TextBox[,] tb2d, int num_rows, int num_cols)
        {
            textBox1d = tb1d;
            textBox2d = tb2d;
            BOARD_ROWS = num_rows;
            BOARD_COLS = num_cols;
        }

        public void read(ref Char[,] board)
        {
            for (int r = 0; r < BOARD_ROWS; r++)
            {
                for (int c = 0; c < BOARD_COLS; c++)
                {
                    // Letters are stored in lower case, whatever case was typed.
                    board[r, c] = textBox2d[r, c].Text.ToLower()[0];
                }
            }
        }

        public bool has_empty_boxes()
        {
            foreach (TextBox tb in textBox1d)
            {
                if (tb.Text == "")
                {
                    return true;
                }
            }
            return false;
        }

        public void clear_all()
        {
            foreach (TextBox tb in textBox1d)
            {
                tb.Text = "";
            }
        }

        public void clear(int index)
        {
            textBox1d[index].Text = "";
        }

        public void clear(int row, int col)
        {
            textBox2d[row, col].Text = "";
        }

        public void draw_bombs(ref bool[,] bomb, Color back_color, Color fore_color)
        {
            for (int i = 0; i < BOARD_ROWS; i++)
            {
                for (int j = 0; j < BOARD_COLS; j++)
                {
                    if (bomb[i, j])
                    {
                        textBox2d[i, j].BackColor = back_color;
                        textBox2d[i, j].ForeColor = fore_color;
                    }
                }
            }
        }

        /// <summary>
        /// Example: yellow (255,255,0) to green (0,128,0) over three tiles gives steps = 2, and the
        /// middle tile gets red 255 + (-255 * 1 / 2) = 128 and green 255 + (-127 * 1 / 2) = 192,
        /// since integer division truncates toward zero.
        /// </summary>
        public void highlight_path(ref Path path, Color start_color, Color end_color, Color fore_color)
        {
            // Tile i of the path gets colour start + (end - start) * i / steps, so the first tile
            // gets start_color and the last end_color exactly; a one-tile path takes one step.
            int steps = Math.Max(path.Count - 1, 1);
            for (int i = 0; i < path.Count; i++)
            {
                int r = end_color.R - start_color.R;
                // Scaling runs before the division, so no step is truncated on its own.
                int red = start_color.R + r * i / steps;

                int g = end_color.G - start_color.G;
                int green = start_color.G + g * i / steps;

                int b = end_color.B - start_color.B;
                int blue = start_color.B + b * i / steps;

                textBox2d[path[i].row, path[i].col].BackColor = Color.FromArgb(red, green, blue);
                textBox2d[path[i].row, path[i].col].ForeColor = fore_color;
            }
        }

        public void set_colors(Color back_color, Color fore_color)
        {
            foreach (TextBox tb in textBox1d)
            {
                tb.BackColor = back_color;
                tb.ForeColor = fore_color;
            }
        }

        public void set_color(int index, Color back_color, Color fore_color)
        {
            textBox1d[index].BackColor = back_color;
            textBox1d[index].ForeColor = fore_color;
        }

        public void set_color(int row, int col, Color back_color, Color fore_color)
        {
            textBox2d[row, col].BackColor = back_color;
            textBox2d[row, col].ForeColor = fore_color;
        }

        public bool is_empty(int index)
        {
            return (textBox1d[index].Text == "");
        }

        public bool is_empty(int row, int col)
        {
            return (textBox2d[row, col].Text == "");
        }

        /// <summary>
        /// Scans each column from the bottom up; an empty cell pulls the nearest letter above it
        /// and leaves that cell empty for a later pass. Example: rows 0 to 6 holding a, b and five
        /// blanks become five blanks, a, b, because row 6 takes b from row 1 and row 5 takes a from
        /// row 0. Row 0 is never a target, since nothing can fall into it.
        /// </summary>
        public void shift_down()
        {
            for (int c = 0; c < BOARD_COLS; c++)
            {
                for (int r = BOARD_ROWS - 1; r >= 1; r--)
                {
                    if (is_empty(r, c))
                    {
                        int above = r - 1;
                        while (above >= 0 && is_empty(above, c))
                        {
                            above--;
                        }
                        // A value of -1 means the cells above are all empty, so nothing moves.
                        if (above != -1)
                        { // not empty
                            textBox2d[r, c].Text = textBox2d[above, c].Text;
                            textBox2d[above, c].Text = "";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// An ordered list of cells; highlight_path shades them from the first to the last.
    /// </summary>
    class Path : List<Coord>
    {
        public Path():base() {}
        public Path(List<Coord> l):base(l) {}

        /// <summary>
        /// Coord is a class without its own equality, so List.Contains would compare references;
        /// this method compares row and col instead.
        /// </summary>
        public bool contains(int row, int col)
        {
            foreach (Coord c in this)
            {
                if (c.row == row && c.col == col)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException on an empty path, as first does.
        /// </summary>
        public Coord last()
        {
            return this[this.Count - 1];
        }

        public Coord first()
        {
            return this[0];
        }

        /// <summary>
        /// True as soon as any cell of the path is marked in bomb; the indices must fall inside the
        /// bomb array's bounds.
        /// </summary>
        public bool contains_bomb(ref bool[,] bomb)
        {
            foreach (Coord coord in this)
            {
                if (bomb[coord.row, coord.col])
                {
                    return true;
                }
            }
            return false;
        }
    }

    class Coord
    {
        public int row, col;

        public Coord(int _row, int _col)
        {
            row = _row;
            col = _col;
        }
    }
}
