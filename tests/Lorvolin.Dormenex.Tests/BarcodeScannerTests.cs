/*
 * Tests the barcode scanner API against a device file that DeviceFile.Use fills with two scanners
 * and three queued scans. Each test calls Scanners to set up that file and enumerate the scanners.
 * ScanOnce then reads one scan by subscribing, starting, waiting and stopping. The tests cover
 * enumeration, the order in which state calls are allowed, delivery to one scanner only, symbology
 * filtering, and which settings survive Disable and Enable.
 */
using System;
using System.Threading;
using Lorvolin.Dormenex.BCR;
using Xunit;

namespace Lorvolin.Dormenex.Tests
{
    public class BarcodeScannerTests
    {
        private static BarcodeScanner[] Scanners()
        {
            // Each bcr_scan line gives a scanner number, the data, its AIM identifier and its
            // symbology, as the assertions below read them back.
            DeviceFile.Use(
                "bcr_scanner 0 | 1 | Imager 2D | 3.10",
                "bcr_scanner 1 | 0 | Laser 1D | 1.02",
                "bcr_scan 0 | 4901234567894 | ]E0 | TBBCR_EAN_13",
                "bcr_scan 0 | https://example.org | ]Q1 | TBBCR_QR_CODE",
                "bcr_scan 1 | 12345670 | ]E4 | TBBCR_EAN_8");
            return BarcodeScanner.GetBarcodeDevices();
        }

        private static ScanDataEventArgs ScanOnce(BarcodeScanner scanner)
        {
            ScanDataEventArgs received = null;
            ManualResetEvent arrived = new ManualResetEvent(false);
            // Checks the sender, so a scan raised for another scanner is not taken as this one's.
            scanner.ScannerReadEvent += (sender, scan) => { if (sender == scanner) { received = scan; arrived.Set(); } };
            scanner.StartScanning();
            // WaitOne returns false after five seconds without a scan, so the test fails instead
            // of hanging.
            Assert.True(arrived.WaitOne(5000));
            scanner.StopScanning();
            return received;
        }

        [Fact]
        public void EnumerationGivesEachScannersNameTypeAndFirmware()
        {
            BarcodeScanner[] scanners = Scanners();
            // The two bcr_scanner lines give two scanners, and scanners[1] is the one whose line
            // starts with 1.
            Assert.Equal(2, scanners.Length);
            Assert.Equal("Laser 1D", scanners[1].DeviceName);
            Assert.Equal(DeviceType.DeviceType_1D, scanners[1].DeviceType);
            Assert.Equal(DeviceType.DeviceType_2D, scanners[0].DeviceType);
            scanners[1].Enable();
            Assert.True(scanners[1].IsEnabled);
            // The firmware version is read while the scanner is enabled and matches the last field
            // of its bcr_scanner line.
            Assert.Equal("1.02", scanners[1].DeviceFirmwareVersion);
            scanners[1].Disable();
            Assert.False(scanners[1].IsEnabled);
        }

        [Fact]
        public void StateRulesRefuseCallsOutOfOrder()
        {
            BarcodeScanner scanner = Scanners()[0];
            // SetPrefixData and Disable are refused before Enable, a second Enable is refused, and
            // Uninitialize is refused while the scanner is enabled.
            Assert.Throws<InvalidOperationException>(() => scanner.SetPrefixData(true, "X"));
            Assert.Throws<InvalidOperationException>(() => scanner.Disable());
            scanner.Enable();
            Assert.Throws<InvalidOperationException>(() => scanner.Enable());
            Assert.Throws<InvalidOperationException>(() => scanner.Uninitialize());
            // StartScanning is refused because no handler is subscribed yet.
            Assert.Throws<InvalidOperationException>(() => scanner.StartScanning());
            scanner.Disable();
            scanner.Uninitialize();
            // After Uninitialize the scanner cannot be enabled again.
            Assert.Throws<InvalidOperationException>(() => scanner.Enable());
        }

        [Fact]
        public void ScanReachesScannerReadEvent()
        {
            BarcodeScanner[] scanners = Scanners();
            int heardBySecond = 0;
            scanners[0].Enable();
            scanners[1].Enable();
            scanners[1].ScannerReadEvent += (sender, read) => heardBySecond++;
            ScanDataEventArgs scan = ScanOnce(scanners[0]);
            Assert.Equal("4901234567894", scan.TextData);
            Assert.Equal("]E0", scan.AimTextData);
            // BinaryData holds the ASCII bytes of the 13 digits of the EAN-13, so DataLength is
            // 13.
            Assert.Equal(System.Text.Encoding.ASCII.GetBytes("4901234567894"), scan.BinaryData);
            Assert.Equal(13, scan.DataLength);
            // The second scanner was enabled and had a handler, yet it heard nothing of the first
            // scanner's scan.
            Assert.Equal(0, heardBySecond);
            Assert.Equal("12345670", ScanOnce(scanners[1]).TextData);
            scanners[0].Disable();
            scanners[1].Disable();
        }

        [Fact]
        public void ScanningStopsAfterTheLastHandlerIsRemoved()
        {
            BarcodeScanner scanner = Scanners()[0];
            BarcodeScanner.ScannerReadEventHandler handler = (sender, scan) => { };
            scanner.Enable();
            scanner.ScannerReadEvent += handler;
            scanner.StartScanning();
            scanner.ScannerReadEvent -= handler;
            Thread.Sleep(500);
            scanner.StopScanning();
            // The assertion expects the QR scan, the second line queued for scanner 0, and not the
            // EAN-13 one.
            Assert.Equal("https://example.org", ScanOnce(scanner).TextData);
            scanner.Disable();
        }

        [Fact]
        public void ScanOfDisabledSymbologyIsNotDelivered()
        {
            BarcodeScanner[] scanners = Scanners();
            scanners[0].Enable();
            scanners[1].Enable();
            // With EAN-13 off, the first scan delivered for scanner 0 is the QR code.
            scanners[0].EnableSymbologies(false, Symbology.TBBCR_EAN_13);
            Assert.Equal("https://example.org", ScanOnce(scanners[0]).TextData);
            scanners[0].Disable();
            scanners[1].Disable();

            // Scanners sets up the device file again, and the assertion expects the QR scan once
            // more when the string overload is used.
            scanners = Scanners();
            scanners[0].Enable();
            scanners[1].Enable();
            scanners[0].EnableSymbology(false, "TBBCR_EAN_13");
            Assert.Equal("]Q1", ScanOnce(scanners[0]).AimTextData);
            // A symbology name that is not known is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => scanners[0].EnableSymbology(true, "TBBCR_NO_SUCH_CODE"));
            scanners[0].Disable();
            scanners[1].Disable();
        }

        [Fact]
        public void SettingsAreGivenBack()
        {
            BarcodeScanner[] scanners = Scanners();
            BarcodeScanner scanner = scanners[0], other = scanners[1];
            scanner.Enable();
            other.Enable();
            scanner.SetPrefixData(true, "<<");
            scanner.SetSuffixData(false, ">>");
            scanner.SetDataEditingMode((int)BarcodeDataEditMode.DATA_EDIT_MODE_CONVERT, "49", "JP", 0, 2);
            scanner.SetHardwareTriggerEnabled(true);
            scanner.SetSoundEnabled(true);
            scanner.SetReadSuccessSoundFile("beep.wav");
            scanner.SetTriggerMode(1);
            // The second scanner gets different settings and is then disabled, so the values read
            // back below belong to the first scanner alone.
            other.SetPrefixData(false, "[");
            other.SetSuffixData(true, "]");
            other.SetDataEditingMode(0, "", "", 0, 0);
            other.SetSoundEnabled(false);
            other.Disable();

            // Each variable starts opposite to or unlike the value expected, so the assertions
            // show that the getters wrote it.
            bool prefixAsTop = false, suffixAsTop = true;
            string prefix = null, suffix = null, target = null, content = null;
            int mode = 0, start = -1, end = -1;
            scanner.GetPrefixData(ref prefixAsTop, ref prefix);
            scanner.GetSuffixData(ref suffixAsTop, ref suffix);
            scanner.GetDataEditingMode(ref mode, ref target, ref content, ref start, ref end);
            Assert.Equal(new object[] { true, "<<", false, ">>" }, new object[] { prefixAsTop, prefix, suffixAsTop, suffix });
            // The cast DATA_EDIT_MODE_CONVERT reads back as 1, together with target 49, content JP
            // and positions 0 to 2.
            Assert.Equal(new object[] { 1, "49", "JP", 0, 2 }, new object[] { mode, target, content, start, end });
            Assert.True(scanner.IsHardwareTriggerEnabled);
            Assert.True(scanner.IsSoundEnabled);
            Assert.True(scanner.IsEnabled);

            scanner.Disable();
            scanner.Enable();
            // After Disable and Enable the hardware trigger reads as off again.
            Assert.False(scanner.IsHardwareTriggerEnabled);
            scanner.Disable();
        }
    }
}
