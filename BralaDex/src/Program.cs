namespace BralaDex
{
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// The program's start: its main window.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new ForMain());
        }
    }
}
