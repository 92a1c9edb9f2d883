/*
 * Exercises the form end to end on a 7 by 7 board, where only "cat", "dog", "dogs" and "tat" pass
 * the solver's filter, as "ax" is too short and "Tax" is not lowercase.
 */
using System.Drawing;
using System.Linq;
using Scrabble_Blast_Solver;
using Xunit;

public class tests
{
    private static main_form make_form()
    {
        main_form form = new main_form(new Solver(new[] { "cat", "dog", "dogs", "tat", "ax", "Tax" }));
        string[] rows = { "catxxxx", "cxxxxxx", "xxdxxxx", "xxxoxxx", "xxxxgsx", "xxxxxxx", "xxxxxxx" };
        // Box i is filled from row i / 7, column i % 7, so the flat list is read row by row.
        for (int i = 0; i < 49; i++)
        {
            form.tb1d[i].Text = rows[i / 7][i % 7].ToString();
        }
        return form;
    }

    private static string[] items(main_form form)
    {
        return form.word_list.Items.Cast<string>().ToArray();
    }

    [Fact]
    public void solve_finds_diagonal_words_without_reusing_tiles_best_first()
    {
        main_form form = make_form();
        form.solve();
        // "tat" is absent because the board's single t cannot be used twice; dogs scores 6 + 10
        // for its fourth letter.
        Assert.Equal(new[] { "dogs 16", "cat 5", "dog 5" }, items(form));
    }

    [Fact]
    public void bomb_marks_and_words_through_it_come_first_on_their_bomb_path()
    {
        main_form form = make_form();
        // The c at (1,0) touches the a at (0,1), so cat has a second path, and it runs through the
        // bomb.
        form.toggle_bomb(1, 0);
        Assert.Equal(Color.DarkRed, form.tb2d[1, 0].BackColor);
        form.solve();
        // A bomb word outranks the higher-scoring dogs.
        Assert.Equal("cat 5", items(form)[0]);
        Assert.Equal(1, form.found[0].path.first().row);
        form.toggle_bomb(1, 0);
        Assert.Equal(Color.White, form.tb2d[1, 0].BackColor);
    }

    [Fact]
    public void showing_a_word_colours_its_path_from_start_to_end_colour()
    {
        main_form form = make_form();
        form.solve();
        form.word_list.SelectedIndex = 0;
        Assert.Equal(Color.Yellow.ToArgb(), form.tb2d[2, 2].BackColor.ToArgb());
        Assert.Equal(Color.Green.ToArgb(), form.tb2d[4, 5].BackColor.ToArgb());
        Path one = new Path { new Coord(6, 6) };
        // A one-tile path gets the start colour.
        new Board(form.tb1d, form.tb2d, 7, 7).highlight_path(ref one, Color.Yellow, Color.Green, Color.Black);
        Assert.Equal(Color.Yellow.ToArgb(), form.tb2d[6, 6].BackColor.ToArgb());
    }

    [Fact]
    public void playing_a_word_empties_its_tiles_and_the_letters_above_fall()
    {
        main_form form = make_form();
        form.solve();
        // Index 2 is dog: d (2,2), o (3,3), g (4,4).
        form.word_list.SelectedIndex = 2;
        form.play();
        // Removing d lets t and x above drop one row, leaving the top empty.
        Assert.Equal(new[] { "", "t", "x" }, new[] { form.tb2d[0, 2].Text, form.tb2d[1, 2].Text, form.tb2d[2, 2].Text });
        Assert.Equal("", form.tb2d[0, 4].Text);
        Assert.Equal("x", form.tb2d[4, 4].Text);
        Assert.Empty(items(form));
    }

    [Fact]
    public void clear_empties_boxes_bombs_and_words()
    {
        main_form form = make_form();
        form.toggle_bomb(0, 0);
        form.solve();
        form.clear();
        Assert.All(form.tb1d, box => Assert.Equal("", box.Text));
        Assert.Equal(Color.White, form.tb2d[0, 0].BackColor);
        Assert.DoesNotContain(true, form.bomb.Cast<bool>());
        Assert.Empty(items(form));
    }
}
