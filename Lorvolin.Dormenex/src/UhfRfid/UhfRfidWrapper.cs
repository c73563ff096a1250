using System;
using System.Threading;

namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// The lock "action" enum used in the LockTag method. Corresponds to the native enum. 
    /// </summary>
    public enum LockAction
    {
        Accessible = 0,
        AlwaysAccessible = 1,
        PasscodeAccessible = 2,
        AlwaysNotAccessible = 3
    };
    /// <summary>
    /// TagInfo structure mapping from the native API
    /// </summary>
    internal struct TagInfo
    {
        /// <summary>
        /// EPC bytes identify the tag for every action in TagActionFunctions.
        /// </summary>
        public byte[] EPC; // The EPC of this tag 
        public int QchRssi_IchRssi; // The RSSI of this RFID Tag
    };


    /// <summary>
    /// Delegate for "Select" of a found RFID tag
    /// </summary>
    /// <param name="epc">Tag EPC to select</param>
    internal delegate void SelectTag(byte[] epc);

    /// <summary>
    /// Delegate for "Read" of a found RFID tag
    /// </summary>
    /// <param name="epc">Tag EPC to select</param>
    /// <param name="data">data read from the tag</param>
    /// <param name="bank">Bank to read from</param>
    /// <param name="address">Address to read from</param>
    /// <param name="count">Number of bytes to read</param>
    /// <param name="passcode">Passcode to read with (can be null)</param>
    internal delegate void ReadTag(byte[] epc, ushort[] data, int bank, int address, int count, byte[] passcode);

    /// <summary>
    /// Delegate for "Write" of a found RFID tag
    /// </summary>
    /// <param name="epc">Tag EPC to select</param>
    /// <param name="data">data write to the tag</param>
    /// <param name="bank">Bank to write to</param>
    /// <param name="address">Address to write to</param>
    /// <param name="passcode">Passcode to write with (can be null)</param>
    internal delegate void WriteTag(byte[] epc,ushort[] data, int bank, int address, byte[] passcode);

    /// <summary>
    /// Delegate for "Kill" on a tag.
    /// </summary>
    /// <param name="epc">Tag EPC to select</param>
    /// <param name="passcode">Passcode to kill</param>
    internal delegate void KillTag(byte[] epc, byte[] passcode);

    /// <summary>
    /// Delegate for "Lock" on a tag
    /// </summary>
    /// <param name="epc">Tag EPC to select</param>
    /// <param name="action">Locking Action</param>
    /// <param name="bank">Bank to apply lock to</param>
    /// <param name="passcode">Passcode to lock from (since this is preview API the user is resonsible for passing in a valid length passcode.</param>
    internal delegate void LockTag(byte[] epc, LockAction action, int bank, byte[] passcode);

    /// <summary>
    /// The Tag Actions for a selected tag
    /// </summary>
    internal struct TagActionFunctions
    {
       public  SelectTag Select;
       public  ReadTag Read;
       public  WriteTag Write;
       public  KillTag Kill;
       public  LockTag Lock;
    }
}
