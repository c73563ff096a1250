/*
 * Runs the device management sample form on an STA thread until it closes.
 */
using System;
using System.Windows.Forms;

namespace SolteRix.DeviceManagementSample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new DeviceManagementSampleForm());
        }
    }
}
