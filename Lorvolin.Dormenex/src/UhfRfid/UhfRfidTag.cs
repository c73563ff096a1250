using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// Information about the RFID tag.
    /// </summary>
    public class UhfRfidTag
    {
        /// <summary>
        /// A collection of value of the tag.
        /// </summary>
        private TagActionFunctions tagFuncs;

        /// <summary>
        /// An object of the EPC data.
        /// </summary>
        private byte[] _EPC;

        /// <summary>
        /// Initializes a new instance of the <see cref="UhfRfidTag" /> class.
        /// </summary>
        /// <param name="func">The function to get the value of the tag.</param>
        /// <param name="epc">The EPC code.</param>
        /// <param name="qchRssi_ichRssi">The IQ value.bit0〜7: I-ch bit8〜15: Q-ch bit16〜23 is I-ch multiplied by 8 bit24〜31: Q-ch multiplied by 8.</param>
        internal UhfRfidTag(TagActionFunctions func, byte[] epc, int qchRssi_ichRssi)
        {
            // Loads the native libraries before the tag's delegates are invoked. Tags are only
            // created during a device scan, after the libraries have already been loaded.
            Internal.Natives.LoadNativeLibraries();
            tagFuncs = func;

            // The tag keeps its own copy of the EPC. GetTags zeroes the caller's array straight
            // after construction, and without this copy the stored EPC would be cleared too.
            _EPC = new byte[epc.Length];
            epc.CopyTo(_EPC, 0);
            QchRssi_IchRssi = qchRssi_ichRssi;
        }

        /// <summary>
        /// Gets a copy of the EPC code.
        /// </summary>
        public byte[] EPC
        {
            get
            {
                // A fresh copy is returned on every access, so callers cannot change the EPC the
                // tag later uses for Select.
                byte[] ret = new byte[_EPC.Length];
                _EPC.CopyTo(ret, 0);
                return ret;
            }
        }

        /// <summary>
        /// Gets infomation related to the position of the Tag.
        /// </summary>
        public int QchRssi_IchRssi
        {
            // Holds the packed value described in the constructor documentation. It is stored as
            // read and is not decoded here.
            get;
            internal set;
        }

        /// <summary>
        /// Selects the tag that is collected.
        /// </summary>
        public void Select()
        {
            // Select must run before Read, Write, Kill or Lock, because those act on whichever tag
            // the reader selected last, not necessarily this one.
            tagFuncs.Select(EPC);
        }

        /// <summary>
        /// Read data of Tag.
        /// </summary>
        /// <param name="data">Read data.</param>
        /// <param name="bank">Bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="address">Read start address.</param>
        /// <param name="count">Read size(1〜8)</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        public void Read(ushort[] data, int bank, int address, int count, byte[] passcode)
        {
            // The EPC is passed along, but the device does not use it. Read acts on the reader's
            // currently selected tag, so call Select first.
            tagFuncs.Read(EPC, data, bank, address, count, passcode);
        }

        /// <summary>
        /// Writes data to specified address of tag.
        /// </summary>
        /// <param name="data">Write data to the device.</param>
        /// <param name="bank">Bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="address">Write start address.</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        public void Write(ushort[] data, int bank, int address, byte[] passcode)
        {
            // Writes the whole data array to the currently selected tag. The number of words
            // written equals data.Length.
            tagFuncs.Write(EPC, data, bank, address, passcode);
        }

        /// <summary>
        /// To disable the Tag.
        /// </summary>
        /// <param name="passcode">Access Kill password (only 4byte).</param>
        public void Kill(byte[] passcode)
        {
            // The kill goes to whichever tag the reader currently has selected, so call Select on
            // this tag first.
            tagFuncs.Kill(EPC, passcode);
        }

        /// <summary>
        /// It locks, freezes the Tag memory.
        /// </summary>
        /// <param name="action">The lock condition.</param>
        /// <param name="bank">The bank which is read.(0:RESERVED, 1:EPC, 2:TID, 3:USER)</param>
        /// <param name="passcode">Access password(only 4byte).</param>
        public void Lock(LockAction action, int bank, byte[] passcode)
        {
            // Lock also targets the reader's currently selected tag. An undefined action value is
            // rejected with PARAM_ERROR.
            tagFuncs.Lock(EPC, action, bank, passcode);
        }
    }
}
