/*
 * Checks reader discovery, swipe delivery, enabling and disabling on a device file of two readers
 * and two swipe lines. It also checks the sample form that lists readers and logs their swipes.
 * Swipes arrive asynchronously through SwipeEvent, so tests lock the shared list and wait on an
 * AutoResetEvent, or pump messages with WaitFor, before asserting.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Lorvolin.Dormenex.MagStripe;
using SolteRix.MagStripeSample;
using Xunit;

namespace Lorvolin.Dormenex.Tests
{
    public class MagStripeTests
    {
        /// <summary>
        /// Reader lines give index, name and serial before further fields. Both swipe lines start
        /// with 1, and only Side Reader, index 1, receives swipes here. A swipe line's raw tracks
        /// come before its masked tracks, with an empty third track in each.
        /// </summary>
        private static readonly string[] Readers =
        {
            "msr_reader 0 | Front Reader | SN0001 | 1.00 | 0 | 0",
            "msr_reader 1 | Side Reader | SN0002 | 2.00 | 1 | 0",
            "msr_swipe 1 | 1 | 02A103 | %B4111111111111111^DOE/JOHN^2512? | ;4111111111111111=2512? | | %B4111********1111^DOE/JOHN^2512? | ;4111********1111=2512? |",
            "msr_swipe 1 | 0 | 02E003 | %E? | ;E? | | %E? | ;E? |",
        };

        [Fact]
        public void SwipesReachSwipeEventUntilDisabled()
        {
            DeviceFile.Use(Readers);
            MagStripeReader[] readers = MagStripeReader.GetMagStripeReaders();
            Assert.Equal(new[] { "Front Reader", "Side Reader" }, new[] { readers[0].DeviceName, readers[1].DeviceName });

            List<MagStripeReader.MagStripeData> swipes = new List<MagStripeReader.MagStripeData>();
            AutoResetEvent swiped = new AutoResetEvent(false);
            // The handler is attached after Enable, yet the first swipe must still arrive within
            // five seconds.
            readers[1].Enable();
            readers[1].SwipeEvent += (sender, data) => { lock (swipes) { swipes.Add(data); } swiped.Set(); };
            Assert.True(readers[1].IsEnabled);
            Assert.True(swiped.WaitOne(5000));

            MagStripeReader.MagStripeData swipe = swipes[0];
            // An empty track field becomes an empty string, not null.
            Assert.Equal(new[] { "%B4111111111111111^DOE/JOHN^2512?", ";4111111111111111=2512?", "" }, swipe.TrackData);
            Assert.Equal(new[] { "%B4111********1111^DOE/JOHN^2512?", ";4111********1111=2512?", "" }, swipe.MaskedTrackData);
            Assert.True(swipe.IsGoodSwipe);
            Assert.True(swipe.IsEncrypted);

            // The extras take the serial from the reader line and track 2 from the swipe's masked
            // data.
            MagTekExtrasStruct extras = readers[1].GetMagTekExtras(swipe);
            Assert.Equal("SN0002", extras.DeviceSerialNumber);
            Assert.Equal(";4111********1111=2512?", extras.Track2MaskedData);

            // After Disable, the count taken under the lock must not grow within a second,
            // although the file holds a second swipe.
            readers[1].Disable();
            Assert.False(readers[1].IsEnabled);
            int delivered;
            lock (swipes) { delivered = swipes.Count; }
            Thread.Sleep(1000);
            Assert.Equal(delivered, swipes.Count);

            // The file is rewritten without swipe lines and readers are reloaded. Re-enabling the
            // old reader object must still give the same extras from the earlier swipe.
            DeviceFile.Use(Readers[0], Readers[1]);
            MagStripeReader.GetMagStripeReaders();
            readers[1].Enable();
            Assert.Equal(";4111********1111=2512?", readers[1].GetMagTekExtras(swipe).Track2MaskedData);
            readers[1].Disable();
        }

        [Fact]
        public void EnablingAReaderTakesOverFromTheOneEnabledBefore()
        {
            DeviceFile.Use(Readers);
            MagStripeReader[] readers = MagStripeReader.GetMagStripeReaders();
            AutoResetEvent swiped = new AutoResetEvent(false);
            readers[1].SwipeEvent += (sender, data) => swiped.Set();
            // Enabling reader 1, then 0, then 1 again must leave reader 1 delivering swipes, so
            // each Enable takes over from the one before.
            readers[1].Enable();
            readers[0].Enable();
            readers[1].Enable();
            Assert.True(swiped.WaitOne(5000));
            readers[1].Disable();
        }

        [Fact]
        public void SampleEnablesTheChosenReaderAndLogsItsSwipes()
        {
            DeviceFile.Use(Readers);
            using (MagStripeSampleForm form = new MagStripeSampleForm())
            {
                form.Show();
                TextBox log = FormHelper.Control<TextBox>(form, "LogTextBox");
                ComboBox choice = FormHelper.Control<ComboBox>(form, "DeviceComboBox");
                Button enable = FormHelper.Control<Button>(form, "EnableReaderButton");
                FormHelper.Control<Button>(form, "LoadDeviceButton").PerformClick();
                Assert.Equal(new object[] { "Front Reader", "Side Reader" }, choice.Items.Cast<object>());

                choice.SelectedIndex = 1;
                enable.PerformClick();
                Assert.Contains("Side Reader magstripe reader is enabled", log.Text);
                Assert.False(choice.Enabled);
                // WaitFor pumps the message loop, so work posted to the form can run during the
                // wait of up to five seconds.
                Assert.True(FormHelper.WaitFor(() => log.Text.Contains("Track 0: %B4111111111111111^DOE/JOHN^2512?")));
                Assert.Contains("Is Good Swipe: True", log.Text);

                enable.PerformClick();
                Assert.Contains("Side Reader magstripe reader is disabled", log.Text);
                Assert.True(choice.Enabled);
            }
        }

        [Fact]
        public void SampleSaysWhenNoReaderIsFound()
        {
            // A file with only a comment line holds no reader, so loading must log the not-found
            // message.
            DeviceFile.Use("# no readers");
            using (MagStripeSampleForm form = new MagStripeSampleForm())
            {
                form.Show();
                FormHelper.Control<Button>(form, "LoadDeviceButton").PerformClick();
                Assert.Contains("The magstripe device was not found.", FormHelper.Control<TextBox>(form, "LogTextBox").Text);
            }
        }
    }
}
