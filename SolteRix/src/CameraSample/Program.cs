using System;
using System.Linq;
using System.Windows.Forms;
using Lorvolin.Dormenex.CameraNativeLoad;

namespace SolteRix.CameraSample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            // The settings dialog needs a camera, so without one the sample says so and ends.
            Camera camera = Camera.Cameras.FirstOrDefault();
            if (camera == null)
            {
                MessageBox.Show("No camera was found.", "Camera Sample");
                return;
            }

            // The preview is drawn into a window of its own, beside the settings dialog.
            Form preview = new Form { Text = "Camera Preview" };
            preview.Show();
            camera.StartPreview(camera.CameraFormats[0], preview.Handle);
            Application.Run(new CameraSettingsForm(camera, preview.Handle));
        }
    }
}
