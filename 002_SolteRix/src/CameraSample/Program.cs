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
            // The preview is drawn into a window of its own, beside the settings dialog.
            Camera camera = Camera.Cameras.FirstOrDefault();
            Form preview = new Form { Text = "Camera Preview" };
            preview.Show();
            if (camera != null)
            {
                camera.StartPreview(camera.CameraFormats[0], preview.Handle);
            }
            Application.Run(new CameraSettingsForm(camera, preview.Handle));
        }
    }
}
