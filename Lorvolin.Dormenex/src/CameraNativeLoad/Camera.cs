using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Lorvolin.Dormenex.Internal;

namespace Lorvolin.Dormenex.CameraNativeLoad
{
    /// <summary>
    /// A camera of the tablet: its formats, its preview in a window and the settings of that preview.
    /// </summary>
    public class Camera
    {
        private const int NameSize = 256;
        private static Camera[] cameras;

        private readonly int index;
        private readonly ReadOnlyCollection<CameraFormat> formats;
        private readonly Dictionary<TextOverlay, int> overlayIds = new Dictionary<TextOverlay, int>();

        static Camera()
        {
            // Loads the native libraries before the cameras are enumerated.
            Natives.LoadNativeLibraries();
        }

        private Camera(int index)
        {
            this.index = index;
            StringBuilder name = new StringBuilder(NameSize);
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetCameraName(index, name, NameSize));
            FriendlyName = name.ToString();

            int count = 0;
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetFormatCount(index, ref count));
            CameraFormat[] list = new CameraFormat[count];
            for (int i = 0; i < count; i++)
            {
                int width = 0, height = 0;
                double frameRate = 0;
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetFormat(index, i, ref width, ref height, ref frameRate));
                list[i] = new CameraFormat(i, new Size(width, height), frameRate);
            }
            formats = new ReadOnlyCollection<CameraFormat>(list);
        }

        /// <summary>
        /// Gets the cameras of the tablet. They are enumerated once, so each call gives the same objects.
        /// </summary>
        public static Camera[] Cameras
        {
            get
            {
                if (cameras == null)
                {
                    int count = 0;
                    ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetCameraCount(ref count));
                    Camera[] found = new Camera[count];
                    for (int i = 0; i < count; i++)
                    {
                        found[i] = new Camera(i);
                    }
                    cameras = found;
                }
                return (Camera[])cameras.Clone();
            }
        }

        /// <summary>
        /// Gets the name of the camera.
        /// </summary>
        public string FriendlyName { get; private set; }

        /// <summary>
        /// Gets the formats the camera supports.
        /// </summary>
        public ReadOnlyCollection<CameraFormat> CameraFormats
        {
            get { return formats; }
        }

        /// <summary>
        /// Gets or sets the format the camera delivers. A change takes the preview's overlays away.
        /// </summary>
        public CameraFormat ActiveCameraFormat
        {
            get
            {
                int format = 0;
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetActiveFormat(index, ref format));
                return formats[format];
            }
            set
            {
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_SetActiveFormat(index, value.Index));
                overlayIds.Clear();
            }
        }

        /// <summary>
        /// Gets or sets how the preview is rotated and flipped.
        /// </summary>
        public RotateFlipType CameraViewOrientation
        {
            get
            {
                int orientation = 0;
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetOrientation(index, ref orientation));
                return (RotateFlipType)orientation;
            }
            set
            {
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_SetOrientation(index, (int)value));
            }
        }

        /// <summary>
        /// Gets or sets the zoom factor, 1.0 for none.
        /// </summary>
        public double ZoomPercentage
        {
            get
            {
                double zoom = 0;
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetZoom(index, ref zoom));
                return zoom;
            }
            set
            {
                ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_SetZoom(index, value));
            }
        }

        /// <summary>
        /// Starts the preview in the given format, drawn into the window.
        /// </summary>
        public void StartPreview(CameraFormat format, IntPtr windowHandle)
        {
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_StartPreview(index, format.Index, windowHandle));
        }

        /// <summary>
        /// Ends the preview; its overlays go with it.
        /// </summary>
        public void EndPreview()
        {
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_EndPreview(index));
            overlayIds.Clear();
        }

        /// <summary>
        /// Draws the overlay with its present text, in place of the overlay drawn at the same offset;
        /// with none there, it is added.
        /// </summary>
        public void UpdateTextOverlay(TextOverlay overlay)
        {
            TextOverlay drawn = overlayIds.Keys.FirstOrDefault(o => o != overlay && o.Offset == overlay.Offset);
            if (drawn != null)
            {
                overlayIds[overlay] = overlayIds[drawn];
                overlayIds.Remove(drawn);
            }
            AddTextOverlay(overlay);
        }

        /// <summary>
        /// Adds the overlay to the preview; one that is already there is drawn again with its present text.
        /// </summary>
        public void AddTextOverlay(TextOverlay overlay)
        {
            int id;
            overlayIds.TryGetValue(overlay, out id);
            Size box = overlay.Measure();
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_SetTextOverlay(index, ref id, overlay.Text,
                overlay.Color.ToArgb(), overlay.Size, overlay.Offset.X, overlay.Offset.Y, box.Width, box.Height));
            overlayIds[overlay] = id;
        }

        /// <summary>
        /// Gets the highest value of the property; 0 with the lowest and step 0 where it is unsupported.
        /// </summary>
        public double GetImagePropertyMax(ImageProperty property)
        {
            return GetImagePropertyRange(property)[1];
        }

        /// <summary>
        /// Gets the lowest value of the property.
        /// </summary>
        public double GetImagePropertyMin(ImageProperty property)
        {
            return GetImagePropertyRange(property)[0];
        }

        /// <summary>
        /// Gets the step between two values of the property.
        /// </summary>
        public double GetImagePropertyDelta(ImageProperty property)
        {
            return GetImagePropertyRange(property)[2];
        }

        /// <summary>
        /// Gets the present value of the property.
        /// </summary>
        public double GetImageProperty(ImageProperty property)
        {
            int value = 0;
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetImageProperty(index, (int)property, ref value));
            return value;
        }

        /// <summary>
        /// Sets the value of the property.
        /// </summary>
        public void SetImageProperty(ImageProperty property, int value)
        {
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_SetImageProperty(index, (int)property, value));
        }

        private int[] GetImagePropertyRange(ImageProperty property)
        {
            int min = 0, max = 0, step = 0;
            ExceptionMessage.generateTbNativeException(NativeMethods.TBCAM_GetImagePropertyRange(index, (int)property, ref min, ref max, ref step));
            return new[] { min, max, step };
        }

        /// <summary>
        /// A format a camera can deliver: its resolution at a frame rate.
        /// </summary>
        public class CameraFormat
        {
            internal CameraFormat(int index, Size resolution, double frameRate)
            {
                Index = index;
                Resolution = resolution;
                FrameRate = frameRate;
            }

            /// <summary>
            /// Gets the width and height of a frame in pixels.
            /// </summary>
            public Size Resolution { get; private set; }

            /// <summary>
            /// Gets the frames a second.
            /// </summary>
            public double FrameRate { get; private set; }

            internal int Index { get; private set; }
        }

        private static class NativeMethods
        {
            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetCameraCount(ref int count);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetCameraName(int camera, StringBuilder name, int size);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetFormatCount(int camera, ref int count);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetFormat(int camera, int format, ref int width, ref int height, ref double frameRate);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetActiveFormat(int camera, ref int format);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_SetActiveFormat(int camera, int format);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_StartPreview(int camera, int format, IntPtr window);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_EndPreview(int camera);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetOrientation(int camera, ref int orientation);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_SetOrientation(int camera, int orientation);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetZoom(int camera, ref double zoom);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_SetZoom(int camera, double zoom);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
            public static extern int TBCAM_SetTextOverlay(int camera, ref int id, string text, int argb, float size, int x, int y, int width, int height);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetImagePropertyRange(int camera, int property, ref int min, ref int max, ref int step);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_GetImageProperty(int camera, int property, ref int value);

            [DllImport("Dormenex.dll", CallingConvention = CallingConvention.Cdecl)]
            public static extern int TBCAM_SetImageProperty(int camera, int property, int value);
        }
    }
}
