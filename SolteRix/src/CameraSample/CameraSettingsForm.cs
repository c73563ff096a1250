using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lorvolin.Dormenex.CameraNativeLoad;

namespace SolteRix.CameraSample
{
    public partial class CameraSettingsForm : Form
    {

        private Camera SettingsActiveCamera;
        private IntPtr SettingsPanelHandle;
        private TextOverlay ZoomOverlay;
        private TextOverlay ResolutionOverlay;
        private Graphics OverlayDisplay;
        private Dictionary<ImageProperty, TrackBar> ImagePropertySliders;



        /// <summary>
        /// Simple camera settings dialog that allows users to select a camera as well as set some 
        /// basic and image properties.
        /// </summary>
        /// <param name="ActiveCamera">Camera to use as default value when form is opened.</param>
        /// <param name="PanelHandle">Handle to window in which we are currently displaying the 
        /// camera preview</param>
        public CameraSettingsForm(Camera ActiveCamera, IntPtr PanelHandle)
        {
            // Standard call in Windows.Forms programs.
            InitializeComponent();  

            // exit gracefully if we do not have a camera. This should never happen if someone has
            // taken care to ensure camera exists before call to create settings form occurs. 
            if (ActiveCamera == null)
            {
                // When there is no camera, no field below is set and every combo box stays empty.
                return;
            }

            // Set up initialization variables.
            SettingsActiveCamera = ActiveCamera;
            SettingsPanelHandle = PanelHandle;
            Camera[] AllCameras = Camera.Cameras;

            ActiveCameraComboBox.Items.Clear();
            // These strings name the ComboBoxItem properties, and FindStringExact searches the
            // Text shown.
            ActiveCameraComboBox.DisplayMember = "Text";
            ActiveCameraComboBox.ValueMember = "Value";

            // Maps ImageProperties to their corresponding controls so that they can be easily 
            // updatd. 
            this.ImagePropertySliders = new Dictionary<ImageProperty, TrackBar>();
            // Every ImageProperty value needs an entry here. ResetImagePropertyScrollBars walks
            // the whole enum and indexes this dictionary, so a value with no slider throws
            // KeyNotFoundException.
            ImagePropertySliders.Add(ImageProperty.Brightness, BrightnessScrollBar);
            ImagePropertySliders.Add(ImageProperty.Hue, HueScrollBar);
            ImagePropertySliders.Add(ImageProperty.Contrast, ContrastScrollBar);
            ImagePropertySliders.Add(ImageProperty.Sharpness, SharpnessScrollBar);
            ImagePropertySliders.Add(ImageProperty.Saturation, SaturationScrollBar);
            ImagePropertySliders.Add(ImageProperty.Gain, GainScrollBar);
            ImagePropertySliders.Add(ImageProperty.Gamma, GammaScrollBar);


            // Create combobox values for all cameras on the computer.
            foreach (Camera SystemCamera in AllCameras)
            {
                ActiveCameraComboBox.Items.Add(new ComboBoxItem(SystemCamera.FriendlyName, 
                    SystemCamera));

                if (SystemCamera == SettingsActiveCamera)
                {
                    // Setting SelectedIndex here raises ActiveCameraComboBox_SelectedIndexChanged,
                    // because that handler is wired in InitializeComponent. The handler restarts
                    // the preview and calls ResetImagePropertyScrollBars, so the slider map and
                    // camera fields must already be filled before this loop runs. FindStringExact
                    // matches on FriendlyName, so if two cameras share a name, the first one
                    // listed is selected.
                    ActiveCameraComboBox.SelectedIndex = 
                        ActiveCameraComboBox.FindStringExact(SystemCamera.FriendlyName);    
                }
            }

            // Fill in frame rate/resolution combo box.
            MakeFormatComboBox();

            // Fill combo box with flip/rotation values. 
            MakeOrientationComboBox();

            // Create the overlays that we use to show zoom level and resolution on the screen.
            MakeTextOverlay();

            // Initialize our basic image property scrollbars.
            ResetImagePropertyScrollBars();
        }


        /// <summary>
        /// Utility method to clear out and refill format combo box for current acive camera. 
        /// </summary>
        private void MakeFormatComboBox()
        {

            Dictionary<double, List<Size>> AvailableResolutions = 
                new Dictionary<double, List<Size>>();
            String CameraResolutionText = "";

            // Clear out the old values from when camera changed.
            FrameRateComboBox.Items.Clear();
            ResolutionComboBox.Items.Clear();

            // Set up combo box to display correctly. (must do here because the Resolution combo box
            // needs to be emptied and we don't want to empty the Frame Rate combo box since some 
            // parts of the new camera may have the same frame rate as the old camera. Also the call
            // do SelectedIndex could cause this to loop. 
            FrameRateComboBox.DisplayMember = "Text";
            FrameRateComboBox.ValueMember = "Value";
            ResolutionComboBox.DisplayMember = "Text";
            ResolutionComboBox.ValueMember = "Value";

            // Remove values from event handler as we do not want to trigger them when we change the
            // camera type. 
            FrameRateComboBox.SelectedIndexChanged -= FrameRateComboBox_SelectedIndexChanged;
            ResolutionComboBox.SelectedIndexChanged -= ResolutionComboBox_SelectedIndexChanged;

            foreach (Camera.CameraFormat CameraFormat in SettingsActiveCamera.CameraFormats)
            {
                // For a 640 by 480 format this gives "640x480". MakeTextOverlay builds its
                // resolution text in the same way.
                CameraResolutionText = CameraFormat.Resolution.Width.ToString() + "x"
                    + CameraFormat.Resolution.Height.ToString();

                // If this is the first time we have seen this frame rate add it. 
                if (AvailableResolutions.ContainsKey(CameraFormat.FrameRate)) 
                {
                    //get the list and add the value - need the get/set incase its a value type 
                    List<Size> CameraResolutions = AvailableResolutions[CameraFormat.FrameRate];
                    CameraResolutions.Add(CameraFormat.Resolution);
                    AvailableResolutions[CameraFormat.FrameRate] = CameraResolutions;

                    // Only show resolutions that match value in FrameRate combobox.
                    if (SettingsActiveCamera.ActiveCameraFormat.FrameRate == CameraFormat.FrameRate)
                    {
                        // Only formats at the active frame rate go into the resolution box, so
                        // every entry there shares the selected rate.
                        ResolutionComboBox.Items.Add(new ComboBoxItem(CameraResolutionText, 
                            CameraFormat));
                    }
                }
                else
                {
                    //first time we have seen this frame rate
                    List<Size> CameraResolutions = new List<Size>();
                    CameraResolutions.Add(CameraFormat.Resolution);
                    // The frame rate box gets one entry per distinct rate. Its Value is the first
                    // format seen at that rate, so picking a rate switches to that format's
                    // resolution.
                    AvailableResolutions.Add(CameraFormat.FrameRate, CameraResolutions);

                    // Add a new entry in the frame rate con
                    FrameRateComboBox.Items.Add(new ComboBoxItem(CameraFormat.FrameRate.ToString(), 
                        CameraFormat));

                    // Only show resolutions that match value in FrameRate combobox.
                    if (SettingsActiveCamera.ActiveCameraFormat.FrameRate == CameraFormat.FrameRate)
                    {
                        ResolutionComboBox.Items.Add(new ComboBoxItem(CameraResolutionText, 
                            CameraFormat));
                    }
                }


                // Check to see if this is the active format, so that we can mark the appropriate
                // entries in the combo boxes. 
                if (SettingsActiveCamera.ActiveCameraFormat == CameraFormat)
                {
                    // The text searched for is built the same way as the entry text, with
                    // double.ToString() for the rate and the "WxH" string for the resolution. This
                    // keeps the lookup matching, for example "30" and "640x480".
                    FrameRateComboBox.SelectedIndex = 
                        FrameRateComboBox.FindStringExact(CameraFormat.FrameRate.ToString());
                    ResolutionComboBox.SelectedIndex = 
                        ResolutionComboBox.FindStringExact(CameraResolutionText);
                }


            }
            // Re-add event handlers.
            FrameRateComboBox.SelectedIndexChanged += FrameRateComboBox_SelectedIndexChanged;
            ResolutionComboBox.SelectedIndexChanged += ResolutionComboBox_SelectedIndexChanged;

        } 


        /// <summary>
        /// Utility method to fill combo boxes with their correct values, and display the active
        /// Rotation/Flip.
        /// </summary>
        private void MakeOrientationComboBox()
        {
            // The item lists are filled only once. Later calls, after a format or camera change,
            // only reselect the entries.
            if (FlipComboBox.Items.Count == 0) //first make sure that we havent already setup
            {
                // standard strings for our combo boxes.
                FlipComboBox.Items.Add("Flip None");
                FlipComboBox.Items.Add("Flip X");
                FlipComboBox.Items.Add("Flip Y");
                FlipComboBox.Items.Add("Flip XY");

                RotateComboBox.Items.Add("Rotate None");
                RotateComboBox.Items.Add("Rotate 90");
                RotateComboBox.Items.Add("Rotate 180");
                RotateComboBox.Items.Add("Rotate 270");
            }

            // Use the value of our standard flip/rotate combination dependent on what type of 
            // camera we are using to mark those values correctly in each combo box.
            switch (SettingsActiveCamera.CameraViewOrientation)
            {
                // These eight cases cover all eight distinct RotateFlipType values, since the XY
                // and 180-degree names are aliases of them. Each index pair chosen here maps back
                // to the same value through GetOrientation; for example, flip 2 with rotate 3
                // gives Rotate90FlipX.
                case RotateFlipType.RotateNoneFlipNone:
                    // Each SelectedIndex change raises the Flip or Rotate handler. Between the two
                    // assignments an intermediate orientation may be written to the camera. After
                    // the second one, the camera holds GetOrientation of the final pair.
                    FlipComboBox.SelectedIndex = 0;
                    RotateComboBox.SelectedIndex = 0;
                    break;
                case RotateFlipType.Rotate90FlipNone:
                    FlipComboBox.SelectedIndex = 3;
                    RotateComboBox.SelectedIndex = 3;
                    break;
                case RotateFlipType.Rotate180FlipNone:
                    FlipComboBox.SelectedIndex = 0;
                    RotateComboBox.SelectedIndex = 2;
                    break;
                case RotateFlipType.Rotate270FlipNone:
                    FlipComboBox.SelectedIndex = 0;
                    RotateComboBox.SelectedIndex = 3;
                    break;
                case RotateFlipType.RotateNoneFlipX:
                    FlipComboBox.SelectedIndex = 2;
                    RotateComboBox.SelectedIndex = 2;
                    break;
                case RotateFlipType.Rotate90FlipX:
                    FlipComboBox.SelectedIndex = 2;
                    RotateComboBox.SelectedIndex = 3;
                    break;
                case RotateFlipType.Rotate180FlipX:
                    FlipComboBox.SelectedIndex = 1;
                    RotateComboBox.SelectedIndex = 2;
                    break;
                case RotateFlipType.Rotate270FlipX:
                    FlipComboBox.SelectedIndex = 1;
                    RotateComboBox.SelectedIndex = 3;
                    break;
                default:
                    FlipComboBox.SelectedIndex = 0;
                    RotateComboBox.SelectedIndex = 0;
                    break;
            }
        }


        /// <summary>
        /// Utility method to create text overlays for the camera. 
        /// </summary>
        void MakeTextOverlay()
        {
            String ZoomText;
            String ResolutionText;
            Point ZoomTextOffset;

            // This Graphics is used to measure the text at 25 points and is handed to both
            // overlays, which keep it; the one that the replaced overlays kept is released.
            if (OverlayDisplay != null)
            {
                OverlayDisplay.Dispose();
            }
            Graphics Display = OverlayDisplay = this.CreateGraphics();

            // Generate text for current zoom and resolution.
            ZoomText = String.Format("Zoom x{0:0.0}", 
                SettingsActiveCamera.ZoomPercentage);
            ResolutionText = SettingsActiveCamera.ActiveCameraFormat.Resolution.Width.ToString() + "x" 
                + SettingsActiveCamera.ActiveCameraFormat.Resolution.Height.ToString();

            // Use the size of the text string to determine where to put it. 
            int ZoomTextWidth = TextOverlay.DetermineTextWidth(ZoomText, 25.0F, Display);
            int ResolutionTextHeight = TextOverlay.DetermineTextHeight(ResolutionText, 25.0F, Display);

            // This places the zoom text at the bottom-right corner of the frame, in frame pixels.
            // For example, a 640x480 frame with text 150 wide and 30 high gives (490, 450).
            ZoomTextOffset = new Point(SettingsActiveCamera.ActiveCameraFormat.Resolution.Width 
                - ZoomTextWidth, SettingsActiveCamera.ActiveCameraFormat.Resolution.Height 
                - ResolutionTextHeight);

            // Create the text overlays. 
            ZoomOverlay = new TextOverlay(ZoomText, Color.White, 25.0F, ZoomTextOffset, Display);
            // The resolution text sits at the bottom-left, using the same height offset as the
            // zoom text, so both share one baseline.
            ResolutionOverlay = new TextOverlay(ResolutionText, Color.White, 25.0F, 
                new Point(0, SettingsActiveCamera.ActiveCameraFormat.Resolution.Height 
                    - ResolutionTextHeight), Display);

            // Show the new overlays on the camera preview.
            SettingsActiveCamera.UpdateTextOverlay(ResolutionOverlay);
            SettingsActiveCamera.UpdateTextOverlay(ZoomOverlay);
        }


        private void FrameRateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Look at the user's selection and treat it accordingly
            ComboBoxItem SelectedItem = (ComboBoxItem)FrameRateComboBox.SelectedItem;
            if (SelectedItem.Value is Camera.CameraFormat)
            {
                Camera.CameraFormat NewFormat = (Camera.CameraFormat)SelectedItem.Value;
                // if this is a different item then fix everything.
                if (NewFormat != SettingsActiveCamera.ActiveCameraFormat)
                {
                    // The new format is stored first because MakeFormatComboBox and
                    // MakeTextOverlay both read ActiveCameraFormat. Picking the format that is
                    // already active changes nothing.
                    SettingsActiveCamera.ActiveCameraFormat = NewFormat;
                    MakeFormatComboBox();
                    MakeOrientationComboBox();
                    MakeTextOverlay();
                    ResetImagePropertyScrollBars();
                }
            }  
        }


        private void ResolutionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Look at the user's selection and treat it accordingly
            ComboBoxItem SelectedItem = (ComboBoxItem)ResolutionComboBox.SelectedItem;
            if (SelectedItem.Value is Camera.CameraFormat)
            {
                Camera.CameraFormat NewFormat = (Camera.CameraFormat)SelectedItem.Value;
                // if this is a different item then fix everything.
                if (NewFormat != SettingsActiveCamera.ActiveCameraFormat)
                {
                    // The new format is stored first because the rebuild steps read
                    // ActiveCameraFormat. Picking the format that is already active changes
                    // nothing.
                    SettingsActiveCamera.ActiveCameraFormat = NewFormat;
                    MakeFormatComboBox();
                    MakeOrientationComboBox();
                    MakeTextOverlay();
                    ResetImagePropertyScrollBars();
                }
            }   
            
        }


        private void ActiveCameraComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Look at the user's selection and treat it accordingly
            ComboBoxItem SelectedItem = ActiveCameraComboBox.SelectedItem as ComboBoxItem;
            if ((SelectedItem != null) && (SelectedItem.Value is Camera))
            {
                Camera NewCamera = (Camera)SelectedItem.Value;

                // Restart the preview on the selected camera.
                SettingsActiveCamera.EndPreview();
                SettingsActiveCamera = NewCamera;
                // The new camera always starts on its first listed format, whatever format it used
                // before. Choosing the camera that is already active also ends and restarts its
                // preview.
                SettingsActiveCamera.StartPreview(NewCamera.CameraFormats[0], SettingsPanelHandle);
                MakeFormatComboBox();
                MakeOrientationComboBox();
                MakeTextOverlay();
                ResetImagePropertyScrollBars();
            }
        }


        /// <summary>
        /// Reloads each slider's range and position from the active camera. A property whose max,
        /// min and delta are all zero is shown as a disabled slider; any other slider is enabled.
        /// </summary>
        private void ResetImagePropertyScrollBars()
        {
            foreach (ImageProperty CameraImageProperty in 
                Enum.GetValues(typeof(ImageProperty)))
            {
                // The camera values are cast to int, so any fractional part is truncated before it
                // reaches the slider.
                int CameraImagePropertyMax = 
                    (int)SettingsActiveCamera.GetImagePropertyMax(CameraImageProperty);
                int CameraImagePropertyMin = 
                    (int)SettingsActiveCamera.GetImagePropertyMin(CameraImageProperty);
                int CameraImagePropertyDelta = 
                    (int)SettingsActiveCamera.GetImagePropertyDelta(CameraImageProperty);
                int CameraImagePropertyValue = 
                    (int)SettingsActiveCamera.GetImageProperty(CameraImageProperty);

                TrackBar Slider = ImagePropertySliders[CameraImageProperty];

                if (CameraImagePropertyMax == 0 && CameraImagePropertyMin == 0
                    && CameraImagePropertyDelta == 0)
                {
                    Slider.Enabled = false;
                }
                else
                {
                    Slider.Enabled = true;
                    // The range is set before Value because TrackBar.Value throws
                    // ArgumentOutOfRangeException outside Minimum..Maximum. The camera's current
                    // value must therefore lie within its own min..max.
                    Slider.SetRange(CameraImagePropertyMin, CameraImagePropertyMax);
                    // This gives ten ticks across the range; for example, 0..255 gives a tick
                    // every 25. A range narrower than 10 gives a frequency of 0.
                    Slider.TickFrequency = (CameraImagePropertyMax - CameraImagePropertyMin) / 10;
                    Slider.Value = CameraImagePropertyValue;
                }

            }
        }

        // Utility function to convert rotate / flip from index to value. 
        private RotateFlipType GetOrientation(int rotateIndex, int flipIndex)
        {
            // Several index pairs give the same orientation, because flipping on both axes equals
            // a half turn. For example, rotate 0 with flip 3 and rotate 2 with flip 0 both return
            // Rotate180FlipNone.
            switch (rotateIndex)
            {
                case 1:
                    switch (flipIndex)
                    {
                        case 0:
                            return RotateFlipType.Rotate90FlipNone;
                        case 1:
                            return RotateFlipType.Rotate90FlipX;
                        case 2:
                            return RotateFlipType.Rotate270FlipX;
                        case 3:
                            return RotateFlipType.Rotate270FlipNone;
                        default:
                            return RotateFlipType.Rotate90FlipNone;
                    }
                case 2:
                    switch (flipIndex)
                    {
                        case 0:
                            return RotateFlipType.Rotate180FlipNone;
                        case 1:
                            return RotateFlipType.Rotate180FlipX;
                        case 2:
                            return RotateFlipType.RotateNoneFlipX;
                        case 3:
                            return RotateFlipType.RotateNoneFlipNone;
                        default:
                            return RotateFlipType.Rotate180FlipNone;
                    }
                case 3:
                    switch (flipIndex)
                    {
                        case 0:
                            return RotateFlipType.Rotate270FlipNone;
                        case 1:
                            return RotateFlipType.Rotate270FlipX;
                        case 2:
                            return RotateFlipType.Rotate90FlipX;
                        case 3:
                            return RotateFlipType.Rotate90FlipNone;
                        default:
                            return RotateFlipType.Rotate270FlipNone;
                    }
                case 0:
                default:
                    switch (flipIndex)
                    {
                        case 0:
                            return RotateFlipType.RotateNoneFlipNone;
                        case 1:
                            return RotateFlipType.RotateNoneFlipX;
                        case 2:
                            return RotateFlipType.Rotate180FlipX;
                        case 3:
                            return RotateFlipType.Rotate180FlipNone;
                        default:
                            return RotateFlipType.RotateNoneFlipNone;
                    }
            }
        }

        
        /// <summary>
        /// Combo box for Flip state has changed.
        /// </summary>
        private void FlipComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both indices are read together, so a change to either box recomputes the full rotate
            // and flip value.
            SettingsActiveCamera.CameraViewOrientation = 
                GetOrientation(RotateComboBox.SelectedIndex, FlipComboBox.SelectedIndex);
        }


        /// <summary>
        /// Combo box for Rotate state has changed.
        /// </summary>
        private void RotateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SettingsActiveCamera.CameraViewOrientation = 
                GetOrientation(RotateComboBox.SelectedIndex, FlipComboBox.SelectedIndex);
        }


        private void ZoomTrackBar_Scroll(object sender, EventArgs e)
        {
            // The track bar runs from 10 to 80, which gives 1.0x to 8.0x to match the
            // 1.0x/4.0x/8.0x labels. For example, a value of 25 gives 2.5, shown as "Zoom x2.5".
            double ZoomPercentage = ZoomTrackBar.Value / 10.0;
            SettingsActiveCamera.ZoomPercentage = ZoomPercentage;

            String ZoomText = String.Format("Zoom x{0:0.0}", ZoomPercentage);
            
            ZoomOverlay.Text = ZoomText;
            SettingsActiveCamera.AddTextOverlay(ZoomOverlay);

        }


        /// <summary>
        /// Sets the brightness in the active camera.
        /// </summary>
        private void BrightnessScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Brightness, 
                BrightnessScrollBar.Value);
        }


        /// <summary>
        /// Sets the contrast in the active camera.
        /// </summary>
        private void ContrastScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Contrast, 
                ContrastScrollBar.Value);
        }


        /// <summary>
        /// Sets the sharpness in the active camera.
        /// </summary>
        private void SharpnessScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Sharpness, 
                SharpnessScrollBar.Value);
        }


        /// <summary>
        /// Sets the gain in the active camera.
        /// </summary>
        private void GainScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Gain, GainScrollBar.Value);
        }


        /// <summary>
        /// Sets the Gamma value in the active camera.
        /// </summary>
        private void GammaScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Gamma, GammaScrollBar.Value);
        }


        /// <summary>
        /// Sets the Hue value in the active camera.
        /// </summary>
        private void HueScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Hue, HueScrollBar.Value); 
        }


        /// <summary>
        /// Sets the Saturation value in the active camera.
        /// </summary>
        private void SaturationScrollBar_Scroll(object sender, EventArgs e)
        {
            SettingsActiveCamera.SetImageProperty(ImageProperty.Saturation, 
                SaturationScrollBar.Value);
        }


        /// <summary>
        /// Utility class to simplify the combo box filling and setting processes. 
        /// </summary>
        class ComboBoxItem
        {
            /// <summary>
            /// DisplayMember and ValueMember refer to these properties by the names "Text" and
            /// "Value", so renaming either property breaks the combo box display.
            /// </summary>
            public String Text { get; set; }
            public object Value { get; set; }

            public ComboBoxItem(String text, object value)
            {
                Text = text;
                Value = value;
            }
        }

        
    }



}
