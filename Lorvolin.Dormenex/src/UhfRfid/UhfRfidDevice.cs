using System.Collections.Generic;
using System;
using System.Diagnostics.CodeAnalysis;

[assembly: SuppressMessage("Microsoft.Design", "CA1060:MoveP/InvokePInvokesToNativeMethodsClass", Justification = "User should not access dll import functions directly.")]
namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// It is UHF RFID reader device.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Please suppress a warning since UhfRfidDevice class does not have IDispose interface.")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Please suppress a warning since UhfRfidDevice class does not have IDispose interface.")]
    public class UhfRfidDevice
    {
        /// <summary>
        /// The RFID reader is open.
        /// </summary>
        private IntPtr reader = IntPtr.Zero;

        /// <summary>
        /// A Static Constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "For performance improvement, explicit static Constructor is used.")]
        static UhfRfidDevice()
        {
            // The native libraries are loaded before any native entry point is reached, because
            // the static constructor runs before the first instance or static member of this type
            // is used.
            Internal.Natives.LoadNativeLibraries();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UhfRfidDevice" /> class.
        /// </summary>
        public UhfRfidDevice()
        {
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="UhfRfidDevice" /> class. 
        /// </summary>
        ~UhfRfidDevice()
        {
            // The finalizer releases the native handle when a caller forgot to close the reader.
            // Close only calls into the native library while the handle is non-zero, so a device
            // that was never opened costs nothing here.
            this.Close();
        }

        /// <summary>
        /// Opens the RFID reader.
        /// </summary>
        public void Open()
        {
            // A second Open on the same instance is refused rather than opening a new handle over
            // the old one. Overwriting the field would lose the first handle, and nothing could
            // close it afterwards.
            if (IntPtr.Zero != this.reader)
            {
                // ALREADY_REGIST is the result code reported for an instance that already holds an
                // open handle.
                throw new UhfRfidException((uint)UhfRfidResult.ALREADY_REGIST);
            }

            // OpenReader throws on any native error code, so the field is assigned only after a
            // successful open.
            this.reader = UhfRfidDllSingleton.GetInstance().OpenReader();
        }

        /// <summary>
        /// Closes the opened RFID reader.
        /// </summary>
        public void Close()
        {
            // Close is a no-op when nothing is open. This lets both callers and the finalizer call
            // it repeatedly.
            if (IntPtr.Zero != this.reader)
            {
                // The field is cleared only after CloseReader returns. If the native close reports
                // an error and throws, the handle stays recorded and IsOpen keeps returning true.
                UhfRfidDllSingleton.GetInstance().CloseReader(this.reader);
                this.reader = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Gets the status whether the RFID reader is open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                // Open state is tracked only by whether the handle field is non-zero; the device
                // itself is not queried.
                return this.reader != IntPtr.Zero;
            }
        }

        /// <summary>
        /// Get or Set RFID transmission power.
        /// </summary>
        public int Power
        {
            get
            {
                // Every property here passes the stored handle straight through. While the reader
                // is closed that handle is IntPtr.Zero, and the native call reports its own error
                // code, which is thrown as UhfRfidException.
                return UhfRfidDllSingleton.GetInstance().GetPower(this.reader);
            }

            // Power is passed through without clamping, unlike the other settings. Out-of-range
            // values are left to the native call to reject.
            set
            {
                UhfRfidDllSingleton.GetInstance().SetPower(this.reader, value);
            }
        }

        /// <summary>
        /// Get or Set RFID Link frequency.
        /// If the setting value is wrong, it is set to a proper value. 
        /// </summary>
        public int LinkFrequency
        {
            get
            {
                return UhfRfidDllSingleton.GetInstance().GetLinkFrequency(this.reader);
            }

            set
            {
                // The value is rounded up to the next supported link frequency: 40, 160, 213, 256,
                // 320 or 640. For example, 100 becomes 160, 200 becomes 213 and 1000 becomes 640.
                // Zero and negative values become 40.
                if (value <= 40)
                {
                    value = 40;
                }
                else if (value <= 160)
                {
                    value = 160;
                }
                else if (value <= 213)
                {
                    value = 213;
                }
                else if (value <= 256)
                {
                    value = 256;
                }
                else if (value <= 320)
                {
                    value = 320;
                }
                else if (value <= 640)
                {
                    value = 640;
                }
                else
                {
                    // Anything above 640 is clamped to 640, the highest supported value, so the
                    // native setter never receives an unsupported frequency.
                    value = 640;
                }

                UhfRfidDllSingleton.GetInstance().SetLinkFrequency(this.reader, value);
            }
        }

        /// <summary>
        /// Get or Set RFID Miller.
        /// If the setting value is wrong, it is set to a proper value. 
        /// </summary>
        public int Miller
        {
            get
            {
                return UhfRfidDllSingleton.GetInstance().GetMiller(this.reader);
            }

            set
            {
                // Miller is clamped into 0 to 3, so -1 becomes 0 and 7 becomes 3. The native
                // setter therefore never sees an out-of-range value.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 3)
                {
                    value = 3;
                }

                UhfRfidDllSingleton.GetInstance().SetMiller(this.reader, value);
            }
        }

        /// <summary>
        /// Get or Set RFID Session.
        /// If the setting value is wrong, it is set to a proper value. 
        /// </summary>
        public int Session
        {
            get
            {
                return UhfRfidDllSingleton.GetInstance().GetSession(this.reader);
            }

            set
            {
                // Session is clamped into 0 to 3 in the same way as Miller before it is passed on.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 3)
                {
                    value = 3;
                }

                UhfRfidDllSingleton.GetInstance().SetSession(this.reader, value);
            }
        }

        /// <summary>
        /// Get or Set RFID QBegin.
        /// If the setting value is wrong, it is set to a proper value. 
        /// </summary>
        public int QBegin
        {
            get
            {
                return UhfRfidDllSingleton.GetInstance().GetQBegin(this.reader);
            }

            set
            {
                // QBegin is clamped into 0 to 15. For example, 20 becomes 15 and -2 becomes 0.
                if (value < 0)
                {
                    value = 0;
                }
                else if (value > 15)
                {
                    value = 15;
                }

                UhfRfidDllSingleton.GetInstance().SetQBegin(this.reader, value);
            }
        }

        /// <summary>
        /// Get or Set RFID Sensitivity.
        /// If the setting value is out of range, it is set in range. 
        /// </summary>
        public int Sensitivity
        {
            get
            {
                return UhfRfidDllSingleton.GetInstance().GetSensitivity(this.reader);
            }

            set
            {
                // Sensitivity is clamped into -87 to -51. A more negative value such as -100
                // becomes -87, and a value above the range such as -40 becomes -51.
                if (value < -87)
                {
                    value = -87;
                }
                else if (value > -51)
                {
                    value = -51;
                }

                UhfRfidDllSingleton.GetInstance().SetSensitivity(this.reader, value);
            }
        }

        /// <summary>
        /// Gets a <see cref="List{UhfRfidTag}" /> of RFID tags.
        /// </summary>
        /// <returns>
        /// An object of  <see cref="List{UhfRfidTag}" /> that holds RFID tags.
        /// </returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate", Justification = "'List<UhfRfidTag>' can be used generics. This class is instantiated by binding it to 'PassCertificateList'.")]
        public List<UhfRfidTag> GetTags()
        {
            // The first tag is fetched with GetFirstTag and every later one with NextTag. The list
            // keeps the order in which the reader returns tags.
            List<UhfRfidTag> dataList = new List<UhfRfidTag>();
            UhfRfidDllWrapper DLL = UhfRfidDllSingleton.GetInstance();
            try
            {
                TagInfo info = DLL.GetFirstTag(this.reader);
                dataList.Add(CheckTags(info.EPC, info.QchRssi_IchRssi));
                // Each EPC buffer is zeroed once the tag has taken its own copy, so the temporary
                // array returned by the wrapper does not keep the EPC bytes.
                System.Array.Clear(info.EPC, 0, info.EPC.Length);
                // The loop has no exit condition of its own. It ends only when NextTag throws, and
                // the NO_TAG result marks the end of the scan.
                while (true)
                {
                    info = DLL.NextTag(this.reader);
                    dataList.Add(CheckTags(info.EPC, info.QchRssi_IchRssi));
                    System.Array.Clear(info.EPC, 0, info.EPC.Length);
                }
            }
            catch (UhfRfidException ex)
            {
                // Any error other than NO_TAG is rethrown, even if some tags were already
                // collected. Those tags are discarded in that case.
                if ((uint)UhfRfidResult.NO_TAG != ex.Cause)
                {
                    throw;
                }

                // NO_TAG on the very first read means no tag was found at all, and that is
                // reported to the caller as an exception rather than as an empty list.
                if (0 == dataList.Count)
                {
                    throw;
                }
            }

            // Reached only after at least one tag was collected and the scan then ended with
            // NO_TAG, so the returned list always holds one or more tags.
            return dataList;
        }

        /// <summary>
        /// Check the Tag information.
        /// </summary>
        /// <param name="epc">The EPC code.</param>
        /// <param name="qchRssi_ichRssi">The RSSI.</param>
        /// <returns>Returns the check result of <see cref="UhfRfidTag" />. </returns>
        private UhfRfidTag CheckTags(byte[] epc, int qchRssi_ichRssi)
        {
            // Each tag receives delegates bound to this device instance. Tag operations therefore
            // use whatever handle this device holds at the moment of the call, not the handle that
            // existed during the scan.
            return new UhfRfidTag(new TagActionFunctions
            {
                Select = new SelectTag(this.SelectTag),
                Read = new ReadTag(this.ReadTag),
                Write = new WriteTag(this.WriteTag),
                Kill = new KillTag(this.KillTag),
                Lock = new LockTag(this.LockTag)
            }, epc, qchRssi_ichRssi);
        }

        /// <summary>
        /// Selects the specified tag.
        /// </summary>
        /// <param name="epc">The EPC code.</param>
        private void SelectTag(byte[] epc)
        {
            // The EPC is handed to the native call, which chooses the tag addressed by the later
            // Read, Write, Kill and Lock calls.
            UhfRfidDllSingleton.GetInstance().SelectTag(this.reader, epc);
        }

        /// <summary>
        /// Read data of Tag.
        /// </summary>
        /// <param name="epc">The EPC code.</param>
        /// <param name="data">Read data.</param>
        /// <param name="bank">Bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="address">Read start address.</param>
        /// <param name="count">Read size(1〜8)</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        private void ReadTag(byte[] epc, ushort[] data, int bank, int address, int count, byte[] passcode)
        {
            // The epc argument is not forwarded. Read acts on the tag chosen by the last SelectTag
            // call, so Select should precede it.
            UhfRfidDllSingleton.GetInstance().ReadTag(this.reader, bank, address, passcode, data, count);
        }

        /// <summary>
        /// Writes data to specified address of tag.
        /// </summary>
        /// <param name="epc">The EPC code.</param>
        /// <param name="data">Write data to the device.</param>
        /// <param name="bank">Bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="address">Write start address.</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        private void WriteTag(byte[] epc, ushort[] data, int bank, int address, byte[] passcode)
        {
            // The epc argument is not forwarded. Write acts on the tag chosen by the last
            // SelectTag call.
            UhfRfidDllSingleton.GetInstance().WriteTag(this.reader, data, bank, address, passcode);
        }

        /// <summary>
        /// To disable the Tag.
        /// </summary>
        /// <param name="epc">The EPC code.</param>
        /// <param name="passcode">Access Kill password (only 4byte).</param>
        private void KillTag(byte[] epc, byte[] passcode)
        {
            // The epc argument is not forwarded. Kill acts on the tag chosen by the last SelectTag
            // call.
            UhfRfidDllSingleton.GetInstance().KillTag(this.reader, passcode);
        }

        /// <summary>
        /// It locks, freezes the Tag memory.
        /// </summary>
        /// <param name="epc">The EPC code.</param>
        /// <param name="action">The lock condition.</param>
        /// <param name="bank">The bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        private void LockTag(byte[] epc, LockAction action, int bank, byte[] passcode)
        {
            // The epc argument is not forwarded. Lock acts on the tag chosen by the last SelectTag
            // call.
            UhfRfidDllSingleton.GetInstance().LockTag(this.reader, action, bank, passcode);
        }
    }
}
