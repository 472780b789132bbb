using System;
using System.Windows.Forms;

namespace SendTCP
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            // Blocks in the message loop until Form1 closes, then the process exits.
            Application.Run(new Form1());
        }
    }
}
