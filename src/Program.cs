using System;
using System.IO;
using System.Windows.Forms;

namespace Scrabble_Blast_Solver
{
    static class Program
    {
        /// <summary>
        /// The word list is the file named by the first argument, else words.txt in the working
        /// folder.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Solver solver = new Solver(File.ReadLines(args.Length > 0 ? args[0] : "words.txt"));
            Application.EnableVisualStyles();
            Application.Run(new main_form(solver));
        }
    }
}
