/*
 * Lists the magstripe readers the reader library reports, lets the user pick one and toggles it
 * between enabled and disabled, and logs each swipe it delivers. The reader array and
 * selectedIndex are the shared state: loading fills the array and sets the index, the combo box
 * changes the index, and the toggle handler acts on the reader at that index. Enabling only
 * becomes possible after a load finds at least one reader. A disabled combo box marks an enabled
 * reader, and closing the form uses that to disable it.
 */
using System;
using System.Windows.Forms;

namespace SolteRix.MagStripeSample
{
    /// <summary>
    /// MagStripeSample Form Class
    /// </summary>
    public partial class MagStripeSampleForm : Form
    {
        /// <summary>
        /// Filled once by a successful load and indexed by selectedIndex.
        /// </summary>
        private Lorvolin.Dormenex.MagStripe.MagStripeReader[] magStripeReader;
        private int selectedIndex;

        public MagStripeSampleForm()
        {
            InitializeComponent();
            // Stays off until a load finds readers, because the toggle handler indexes the reader
            // array.
            EnableReaderButton.Enabled = false;
        }

        private void LoadDeviceButton_Click(object sender, EventArgs e)
        {
            try
            {
                WriteLog("Loading magstripe readers ...");
                magStripeReader = Lorvolin.Dormenex.MagStripe.MagStripeReader.GetMagStripeReaders();
                // On an empty result the load button stays enabled, so the user can attach a
                // reader and retry.
                if (magStripeReader.Length == 0)
                {
                    WriteLog("The magstripe device was not found.");
                }
                else
                {
                    WriteLog(" found " + magStripeReader.Length + " devices");

                    foreach (Lorvolin.Dormenex.MagStripe.MagStripeReader reader in magStripeReader)
                    {
                        DeviceComboBox.Items.Add(reader.DeviceName);
                    }

                    if (magStripeReader.Length != 0)
                    {
                        // Setting SelectedIndex also raises SelectedIndexChanged, which writes the
                        // same index back.
                        selectedIndex = 0;
                        DeviceComboBox.SelectedIndex = selectedIndex;
                    }

                    // Locking the load button prevents a second load from adding the same device
                    // names to the combo box again.
                    this.LoadDeviceButton.Enabled = false;
                    this.EnableReaderButton.Enabled = true;
                }
            }
            catch (Exception exception)
            {
                WriteLog("Error: " + exception.Message);
            }
        }

        private void DeviceComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The choice holds while a reader is enabled, because the box is locked then.
            selectedIndex = DeviceComboBox.SelectedIndex;
        }

        private void WriteLog(string message)
        {
            // On a thread other than the text box's own, the call re-posts itself through Invoke
            // and returns; the re-entered call then does the append.
            if (LogTextBox.InvokeRequired)
            {
                LogTextBox.Invoke(new MethodInvoker(() => WriteLog(message)));
                return;
            }

            LogTextBox.AppendText(message + "\n");
        }

        private void EnableReaderButton_Click(object sender, EventArgs e)
        {
            // The selected reader's current IsEnabled state decides the direction of the toggle.
            if (magStripeReader[selectedIndex].IsEnabled)
            {
                try
                {
                    magStripeReader[selectedIndex].Disable();
                    magStripeReader[selectedIndex].SwipeEvent -= OnMagStripeSwiped;

                    WriteLog(magStripeReader[selectedIndex].DeviceName + " magstripe reader is disabled");
                    EnableReaderButton.Text = "Enable";
                }
                catch (Exception exception)
                {
                    WriteLog("Error: " + exception.Message);
                }
                finally
                {
                    // Runs even if Disable throws, so the user can still pick another reader.
                    DeviceComboBox.Enabled = true;
                }
            }
            else
            {
                try
                {
                    magStripeReader[selectedIndex].Enable();
                    // Enable can return without throwing yet leave the reader disabled, so the
                    // state is checked again. On failure the early return leaves the button text
                    // and combo box unchanged.
                    if (magStripeReader[selectedIndex].IsEnabled)
                    {
                        WriteLog(magStripeReader[selectedIndex].DeviceName + " magstripe reader is enabled");
                    }
                    else
                    {
                        WriteLog("Unable to enable barcode");
                        return;
                    }
                    EnableReaderButton.Text = "Disable";
                    // Locking the combo box keeps selectedIndex on this reader until it is
                    // disabled again.
                    DeviceComboBox.Enabled = false;

                    magStripeReader[selectedIndex].SwipeEvent += OnMagStripeSwiped;
                }
                catch (Exception exception)
                {
                    WriteLog("Error: " + exception.Message);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // A reader left enabled is disabled, so that its swipes no longer reach this form.
            if (!DeviceComboBox.Enabled)
            {
                // Reuses the toggle; the reader is enabled here, so this takes its disable branch
                // and also unsubscribes from swipes.
                EnableReaderButton_Click(this, EventArgs.Empty);
            }
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Magstripe Swipe Event Handler
        /// </summary>
        /// <param name="sender">Sender.</param> 
        /// <param name="data">MagStripe Data.</param> 
        public void OnMagStripeSwiped(object sender, Lorvolin.Dormenex.MagStripe.MagStripeReader.MagStripeData data)
        {
            // The blank line and banner separate one swipe from the next in the log. Masked and
            // raw tracks are listed separately, each numbered from 0.
            WriteLog("");
            WriteLog("-------------------- Swipe --------------------");
            WriteLog("Is Good Swipe: " + data.IsGoodSwipe);
            WriteLog("Is Encrypted: " + data.IsEncrypted);
            WriteLog("Number of Masked Tracks: " + data.MaskedTrackData.Length);
            for (int i = 0; i < data.MaskedTrackData.Length; i++)
            {
                WriteLog("   Masked Track " + i + ": " + data.MaskedTrackData[i]);
            }
            WriteLog("Number of Tracks: " + data.TrackData.Length);
            for (int i = 0; i < data.TrackData.Length; i++)
            {
                WriteLog("   Track " + i + ": " + data.TrackData[i]);
            }
        }

    }
}
