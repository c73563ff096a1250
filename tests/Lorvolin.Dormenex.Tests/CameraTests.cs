/*
 * Checks that the camera layer reads its cameras from the device file and that the settings form
 * drives them. Cameras writes the device file and reads Camera.Cameras, and every test starts from
 * it, so the order of the lines fixes the indexes used below. The tests cover names and formats,
 * preview and stored settings, overlay text measurement, and the form's combo boxes and track
 * bars. Overlays reads the camera's private overlay dictionary to see which preview overlay texts
 * are present.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Lorvolin.Dormenex.CameraNativeLoad;
using SolteRix.CameraSample;
using Xunit;

namespace Lorvolin.Dormenex.Tests
{
    public class CameraTests
    {
        /// <summary>
        /// Format lines carry camera index, width, height and frame rate. Property lines carry
        /// camera index, name, minimum, maximum and step, then one more value. Camera indexes
        /// follow the order of the camera lines, so the rear camera is 0.
        /// </summary>
        private static Camera[] Cameras()
        {
            DeviceFile.Use(
                "camera Rear Camera",
                "camera Front Camera",
                "camera_format 0 | 1920 | 1080 | 30",
                "camera_format 0 | 1280 | 720 | 30",
                "camera_format 0 | 640 | 480 | 30",
                "camera_format 0 | 1280 | 720 | 15",
                "camera_format 1 | 1280 | 720 | 30",
                "camera_format 1 | 640 | 480 | 15",
                "camera_property 0 | Brightness | 0 | 255 | 1 | 128",
                "camera_property 0 | Gamma | 100 | 300 | 10 | 220",
                "camera_property 1 | Hue | -180 | 180 | 1 | 0");
            return Camera.Cameras;
        }

        private static string Format(Camera.CameraFormat format)
        {
            return format.Resolution.Width + "x" + format.Resolution.Height + "@" + format.FrameRate;
        }

        /// <summary>The texts of the overlays that the camera has on its preview, in order.</summary>
        private static string[] Overlays(Camera camera)
        {
            // Reads the private overlayIds dictionary by reflection, whose keys are TextOverlay
            // objects. It keeps only their texts, sorted by text so the result doesn't depend on
            // dictionary order.
            IDictionary overlays = (IDictionary)typeof(Camera).GetField("overlayIds", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(camera);
            return overlays.Keys.Cast<TextOverlay>().Select(overlay => overlay.Text).OrderBy(text => text).ToArray();
        }

        [Fact]
        public void CamerasAndFormatsComeFromTheDevice()
        {
            Camera[] cameras = Cameras();
            Assert.Equal(new[] { "Rear Camera", "Front Camera" }, cameras.Select(c => c.FriendlyName));
            Assert.Same(cameras[1], Camera.Cameras[1]);
            // Each camera's formats keep file order and hold only the lines with its index: four
            // for camera 0 and two for camera 1.
            Assert.Equal(new[] { "1920x1080@30", "1280x720@30", "640x480@30", "1280x720@15" }, cameras[0].CameraFormats.Select(Format));
            Assert.Equal(new[] { "1280x720@30", "640x480@15" }, cameras[1].CameraFormats.Select(Format));
        }

        [Fact]
        public void PreviewAndSettingsReachTheCamera()
        {
            Camera camera = Cameras()[0];
            using (Form window = new Form())
            {
                // Index 2 is 640x480@30. Setting index 3, 1280x720@15, during the preview must
                // read back as the same object.
                camera.StartPreview(camera.CameraFormats[2], window.Handle);
                Assert.Same(camera.CameraFormats[2], camera.ActiveCameraFormat);
                camera.ActiveCameraFormat = camera.CameraFormats[3];
                Assert.Same(camera.CameraFormats[3], camera.ActiveCameraFormat);
                camera.EndPreview();
            }

            camera.CameraViewOrientation = RotateFlipType.Rotate270FlipX;
            camera.ZoomPercentage = 3.5;
            camera.SetImageProperty(ImageProperty.Brightness, 77);
            Assert.Equal(RotateFlipType.Rotate270FlipX, camera.CameraViewOrientation);
            Assert.Equal(3.5, camera.ZoomPercentage);
            Assert.Equal(new double[] { 0, 255, 1, 77 }, new[] { camera.GetImagePropertyMin(ImageProperty.Brightness), camera.GetImagePropertyMax(ImageProperty.Brightness), camera.GetImagePropertyDelta(ImageProperty.Brightness), camera.GetImageProperty(ImageProperty.Brightness) });
            // Hue has a line only for camera 1, so on camera 0 its minimum, maximum and step all
            // read 0, and setting it throws NotSupportedException.
            Assert.Equal(new double[] { 0, 0, 0 }, new[] { camera.GetImagePropertyMin(ImageProperty.Hue), camera.GetImagePropertyMax(ImageProperty.Hue), camera.GetImagePropertyDelta(ImageProperty.Hue) });
            Assert.Throws<NotSupportedException>(() => camera.SetImageProperty(ImageProperty.Hue, 1));
        }

        [Fact]
        public void TextOverlayMeasuresItsText()
        {
            using (Bitmap bitmap = new Bitmap(10, 10))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Only relative sizes are asserted: a longer text or a larger size must measure
                // wider than x1 at 25, and the height is only bounded.
                int narrow = TextOverlay.DetermineTextWidth("x1", 25.0F, graphics);
                Assert.True(TextOverlay.DetermineTextWidth("Zoom x8.0", 25.0F, graphics) > narrow);
                Assert.True(TextOverlay.DetermineTextWidth("x1", 50.0F, graphics) > narrow);
                Assert.InRange(TextOverlay.DetermineTextHeight("x1", 25.0F, graphics), 25, 60);
            }
        }

        [Fact]
        public void SettingsFormDrivesTheCamera()
        {
            Camera[] cameras = Cameras();
            cameras[0].ZoomPercentage = 1.0;
            using (Form window = new Form())
            using (CameraSettingsForm form = new CameraSettingsForm(cameras[0], window.Handle))
            {
                form.Show();
                ComboBox rates = FormHelper.Control<ComboBox>(form, "FrameRateComboBox");
                ComboBox resolutions = FormHelper.Control<ComboBox>(form, "ResolutionComboBox");
                Assert.Equal("Rear Camera", FormHelper.Control<ComboBox>(form, "ActiveCameraComboBox").Text);
                // Each distinct rate and resolution of the rear formats is listed once, so
                // 1280x720, offered at both 30 and 15, appears once.
                Assert.Equal(new[] { "30", "15" }, rates.Items.Cast<object>().Select(rates.GetItemText));
                Assert.Equal(new[] { "1920x1080", "1280x720", "640x480" }, resolutions.Items.Cast<object>().Select(resolutions.GetItemText));
                Assert.False(FormHelper.Control<TrackBar>(form, "HueScrollBar").Enabled);
                Assert.Equal(new[] { "1920x1080", "Zoom x1.0" }, Overlays(cameras[0]));

                // The index runs 1, 2, 0, 1 and so on, and change 11 gives 11 % 3 = 2, so 640x480
                // is picked last. Only two texts must remain, so each change replaces the
                // resolution overlay rather than adding one.
                for (int change = 1; change <= 11; change++)
                {
                    resolutions.SelectedIndex = change % 3;
                }
                Assert.Equal(new[] { "640x480", "Zoom x1.0" }, Overlays(cameras[0]));
                Assert.Same(cameras[0].CameraFormats[2], cameras[0].ActiveCameraFormat);
                // 640x480 exists only at 30, so format 2 is active. Choosing rate 15 moves to
                // format 3, 1280x720@15, and narrows the resolution list to that one.
                rates.SelectedIndex = 1;
                Assert.Same(cameras[0].CameraFormats[3], cameras[0].ActiveCameraFormat);
                Assert.Equal(new[] { "1280x720" }, resolutions.Items.Cast<object>().Select(resolutions.GetItemText));

                FormHelper.Control<ComboBox>(form, "FlipComboBox").SelectedIndex = 2;
                FormHelper.Control<ComboBox>(form, "RotateComboBox").SelectedIndex = 1;
                Assert.Equal(RotateFlipType.Rotate270FlipX, cameras[0].CameraViewOrientation);

                // Setting Value doesn't raise Scroll, so the handler is run by reflection. 25
                // becomes a zoom of 2.5, a tenth of the track bar value, and the zoom overlay
                // follows.
                FormHelper.Control<TrackBar>(form, "ZoomTrackBar").Value = 25;
                FormHelper.Raise(form, "ZoomTrackBar_Scroll");
                Assert.Equal(2.5, cameras[0].ZoomPercentage);
                Assert.Equal(new[] { "1280x720", "Zoom x2.5" }, Overlays(cameras[0]));

                FormHelper.Control<TrackBar>(form, "GammaScrollBar").Value = 150;
                FormHelper.Raise(form, "GammaScrollBar_Scroll");
                Assert.Equal(150, cameras[0].GetImageProperty(ImageProperty.Gamma));

                // Camera 1 is put on its second format first, so that switching the form to it
                // shows a reset to its first format, 1280x720@30.
                cameras[1].ActiveCameraFormat = cameras[1].CameraFormats[1];
                FormHelper.Control<ComboBox>(form, "ActiveCameraComboBox").SelectedIndex = 1;
                Assert.Same(cameras[1].CameraFormats[0], cameras[1].ActiveCameraFormat);
                // The rear camera loses its overlays and the front camera gets its own at zoom
                // x1.0. Its Hue line enables the Hue track bar.
                Assert.Empty(Overlays(cameras[0]));
                Assert.Equal(new[] { "1280x720", "Zoom x1.0" }, Overlays(cameras[1]));
                Assert.True(FormHelper.Control<TrackBar>(form, "HueScrollBar").Enabled);
                Assert.Equal(new[] { "1280x720" }, resolutions.Items.Cast<object>().Select(resolutions.GetItemText));
            }
        }
    }
}
