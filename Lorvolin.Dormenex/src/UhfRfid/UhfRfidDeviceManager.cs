/*
 * Probes for a reader by opening the native reader through the shared wrapper and closing it at
 * once, then returns a list holding one new, unopened UhfRfidDevice. The static constructor loads
 * the native libraries before any probe, and callers must call Open on the returned device
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// It is UHF RFID reader device manager.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Please suppress a warning since UhfRfidDeviceManager class does not have IDispose interface.")]
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Please suppress a warning since UhfRfidDeviceManager class does not have IDispose interface.")]
    [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields", Justification = "'field' is a required member for DLL import functions.")]
    public class UhfRfidDeviceManager
    {
        /// <summary>
        /// A Static Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "For performance improvement, explicit static Constructor is used.")]
        static UhfRfidDeviceManager()
        {
            // Runs before GetDevices is first used, so the native libraries are loaded before the
            // wrapper calls into them.
            Internal.Natives.LoadNativeLibraries();
        }

        /// <summary>
        /// Gets a list of <see cref="UhfRfidDevice" />.
        /// </summary>
        /// <returns>
        /// An object of type <see cref="UhfRfidDevice" /> if the operation is successful.
        /// </returns>
        public static List<UhfRfidDevice> GetDevices()
        {
            IntPtr reader = IntPtr.Zero;

            // OpenReader throws a UhfRfidException itself when the native call fails; the zero
            // check below covers a success result that still yields no handle.
            reader = UhfRfidDllSingleton.GetInstance().OpenReader();

            if (IntPtr.Zero == reader)
            {
                throw new UhfRfidException((uint)UhfRfidResult.NO_DEVICE);
            }

            // The probe handle is released here, so the returned device opens its own handle
            // later.
            UhfRfidDllSingleton.GetInstance().CloseReader(reader);

            List<UhfRfidDevice> deviceList = new List<UhfRfidDevice>();
            // The list always holds exactly one device, whose handle is still zero, so IsOpen
            // stays false until Open is called.
            deviceList.Add(new UhfRfidDevice());
            return deviceList;
        }
    }
}
