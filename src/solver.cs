using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Scrabble_Blast_Solver
{
    class Solver
    {
        private static readonly int[] LETTER_VALUES = { 1, 3, 3, 2, 1, 4, 2, 4, 1, 8, 5, 1, 3, 1, 1, 3, 10, 1, 1, 1, 1, 4, 4, 8, 4, 10 };

        private HashSet<string> words = new HashSet<string>();

        /// <summary>
        /// Every start of a listed word shorter than the word, so a search stops as soon as no
        /// word begins with its letters.
        /// </summary>
        private HashSet<string> prefixes = new HashSet<string>();

        /// <summary>
        /// Keeps only lines of 3 or more letters a-z: the board is read lowercased, so names and
        /// words with apostrophes could never match.
        /// </summary>
        public Solver(IEnumerable<string> lines)
        {
            foreach (string line in lines)
            {
                string word = line.Trim();
                if (Regex.IsMatch(word, "^[a-z]{3,}$"))
                {
                    words.Add(word);
                    for (int n = 1; n < word.Length; n++)
                    {
                        prefixes.Add(word.Substring(0, n));
                    }
                }
            }
        }

        public static int score(string word)
        {
            int total = 0;
            foreach (Char letter in word)
            {
                total += LETTER_VALUES[letter - 'a'];
            }
            if (word.Length >= 7)
            {
                return total + 50 + 10 * (word.Length - 7);
            }
            return total + (word.Length >= 4 ? 10 * (word.Length - 3) : 0);
        }

        /// <summary>
        /// One entry a word, kept through a bomb where any of its paths goes through one; words
        /// through a bomb come first, then the highest scores.
        /// </summary>
        public List<FoundWord> solve(ref Char[,] board, ref bool[,] bomb)
        {
            Dictionary<string, FoundWord> found = new Dictionary<string, FoundWord>();
            for (int r = 0; r < board.GetLength(0); r++)
            {
                for (int c = 0; c < board.GetLength(1); c++)
                {
                    search(ref board, ref bomb, new Path { new Coord(r, c) }, board[r, c].ToString(), found);
                }
            }
            bool[,] bombs = bomb;
            return found.Values.OrderByDescending(w => w.path.contains_bomb(ref bombs)).ThenByDescending(w => w.score).ToList();
        }

        private void search(ref Char[,] board, ref bool[,] bomb, Path path, string letters, Dictionary<string, FoundWord> found)
        {
            FoundWord old;
            if (words.Contains(letters) && (!found.TryGetValue(letters, out old)
                || (!old.path.contains_bomb(ref bomb) && path.contains_bomb(ref bomb))))
            {
                found[letters] = new FoundWord(letters, new Path(path), score(letters));
            }
            if (!prefixes.Contains(letters))
            {
                return;
            }
            Coord last = path.last();
            for (int r = Math.Max(last.row - 1, 0); r <= Math.Min(last.row + 1, board.GetLength(0) - 1); r++)
            {
                for (int c = Math.Max(last.col - 1, 0); c <= Math.Min(last.col + 1, board.GetLength(1) - 1); c++)
                {
                    if (!path.contains(r, c))
                    {
                        path.Add(new Coord(r, c));
                        search(ref board, ref bomb, path, letters + board[r, c], found);
                        path.RemoveAt(path.Count - 1);
                    }
                }
            }
        }
    }
}
