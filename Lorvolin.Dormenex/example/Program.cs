/*
 * Opens the first UHF RFID reader, prints each tag in its field, and closes it. It then enables
 * the first barcode scanner and waits up to ten seconds for one scan, which the ScannerReadEvent
 * handler signals through a ManualResetEvent.
 */
using System;
using System.Threading;
using Lorvolin.Dormenex.BCR;
using Lorvolin.Dormenex.UhfRfid;

namespace Lorvolin.Dormenex.Example
{
    /// <summary>
    /// Lists the tags in the UHF RFID reader's field, then reads one barcode.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            UhfRfidDevice reader = UhfRfidDeviceManager.GetDevices()[0];
            reader.Open();
            foreach (UhfRfidTag tag in reader.GetTags())
            {
                // BitConverter.ToString writes the EPC as hex pairs joined by hyphens, such as
                // E2-00-68, and the RSSI value is padded to eight hex digits.
                Console.WriteLine("Tag EPC {0} RSSI 0x{1:X8}", BitConverter.ToString(tag.EPC), tag.QchRssi_IchRssi);
            }
            reader.Close();

            BarcodeScanner scanner = BarcodeScanner.GetBarcodeDevices()[0];
            ManualResetEvent scanned = new ManualResetEvent(false);
            // Subscribed before StartScanning; the tests expect StartScanning to throw on an
            // enabled scanner with no handler.
            scanner.ScannerReadEvent += (sender, scan) =>
            {
                Console.WriteLine("Scan from {0}: {1} (AIM {2})", scanner.DeviceName, scan.TextData, scan.AimTextData);
                scanned.Set();
            };
            scanner.Enable();
            scanner.StartScanning();
            if (!scanned.WaitOne(TimeSpan.FromSeconds(10)))
            {
                Console.WriteLine("No barcode was read.");
            }
            scanner.StopScanning();
            scanner.Disable();
        }
    }
}
