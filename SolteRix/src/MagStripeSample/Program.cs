/*
 * Runs the magnetic stripe sample form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace SolteRix.MagStripeSample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new MagStripeSampleForm());
        }
    }
}
