/*
 * Defines the types that carry device and scan data across the native boundary. BarcodeDevice
 * records are read during enumeration. On each scan the callback receives a BarcodeInfo by
 * reference, and ScanDataEventArgs copies its unmanaged buffers into managed arrays and UTF-8
 * strings before handlers run. A non-positive length yields a fixed ASCII placeholder, so a scan
 * event always carries some bytes.
 */
using System;
using System.Runtime.InteropServices;

namespace Lorvolin.Dormenex.BCR
{
    /// <summary>
    /// These values are written by TBBCR_GetDeviceType and are the targets of the cast applied to
    /// BarcodeDevice.barcodeType.
    /// </summary>
    public enum DeviceType
    {
        DeviceType_1D = 0,
        DeviceType_2D = 1,
        DeviceType_Camera = 2
    }
    /// <summary>
    /// The numbers match the int iEditMode that SetDataEditingMode passes, so a cast converts
    /// between them.
    /// </summary>
    public enum BarcodeDataEditMode
    {
        DATA_EDIT_MODE_NOTHING = 0,
        DATA_EDIT_MODE_CONVERT = 1,
        DATA_EDIT_MODE_ADD = 2,
        DATA_EDIT_MODE_REMOVE = 3
    }

   
    //The following struct is used internally to mirror the structure defined in the C code.
    internal struct BarcodeInfo
    {
        /// <summary>
        /// The field order must match the native record passed to the callback by reference; C#
        /// structs lay out sequentially by default.
        /// </summary>
        private int deviceIndex;
        private IntPtr aimData;
        private int aimlength;
        private IntPtr barcodeData;
        private int datalength;

        /// <summary>
        /// Substituted when the native length is not positive. Its Length of 15, or 11 for
        /// InvalidAIM, equals its ASCII byte count.
        /// </summary>
        private const string InvalidReading = "Inavlid Reading";
        private const string InvalidAIM = "Invalid AIM";

        /// <summary>
        /// Copies datalength bytes out of unmanaged memory. ScanDataEventArgs calls this while the
        /// callback is still running.
        /// </summary>
        public byte[] GetBarcodeBinaryData()
        {
            if (datalength <= 0)
            {
                return System.Text.Encoding.ASCII.GetBytes(BarcodeInfo.InvalidReading);
            }
            byte[] _barData = new byte[datalength];
            Marshal.Copy(barcodeData, _barData, 0, datalength);
            return _barData;
        }

        public byte[] GetAimBinaryData()
        {
            if (aimlength <= 0)
            {
                return System.Text.Encoding.ASCII.GetBytes(BarcodeInfo.InvalidAIM);
            }
            byte[] _aimData = new byte[aimlength];
            Marshal.Copy(aimData,_aimData,0,aimlength);
            return _aimData;
        }

        /// <summary>
        /// Returns 15 when datalength is 0 or negative, matching the placeholder's byte count. For
        /// example, datalength -1 yields 15 bytes and length 15.
        /// </summary>
        public int GetDatalength()
        {
            if (datalength <= 0)
            {
                return BarcodeInfo.InvalidReading.Length;
            }
            return datalength;

        }
        public int GetAimlength()
        {
            if (aimlength <= 0)
            {
                return BarcodeInfo.InvalidAIM.Length;
            }
            return aimlength;
        }

        public int GetDeviceIndex()
        {
            return deviceIndex;
        }

    }

    //structure containing the Barcode Device Information
    [StructLayout(LayoutKind.Sequential)]
    internal struct BarcodeDevice
    {
        public int index;
        public int barcodeType;
        /// <summary>
        /// PtrToStructure copies the native ANSI char* into a managed string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPStr)]
        public string deviceName;
    }

    //At present, this class is just a wrapper for BarcodeInfo
    //BarcodeInfo is used internally in native 
    //This class can be extended further when there are more details to be added 
    public class ScanDataEventArgs
    {
        private int m_deviceIndex;
        private String m_TextData;
        private String m_AimTextData;
        private Byte[] m_BinaryData;
        private byte[] m_AimBinaryData;
        private int m_DataLength;
        private int m_AimLength;

        /// <summary>
        /// Everything is copied here, so the event args no longer depend on the native buffers.
        /// </summary>
        internal ScanDataEventArgs(BarcodeInfo bInfo)
        {
            m_deviceIndex = bInfo.GetDeviceIndex();
            m_DataLength = bInfo.GetDatalength();
            m_AimLength = bInfo.GetAimlength();
            m_BinaryData = bInfo.GetBarcodeBinaryData();
            m_AimBinaryData = bInfo.GetAimBinaryData();
            // Invalid UTF-8 sequences decode as replacement characters; the ASCII placeholder
            // decodes unchanged.
            m_TextData = System.Text.Encoding.UTF8.GetString(m_BinaryData);
            m_AimTextData = System.Text.Encoding.UTF8.GetString(m_AimBinaryData);
        }

        public String TextData
        {
            get
            {
                return m_TextData;
            }
        }
        public String AimTextData
        {
            get 
            {
                return m_AimTextData;
            }
        }

        /// <summary>
        /// Returns the stored array itself, and every handler receives the same event args object.
        /// </summary>
        public Byte[] BinaryData
        {
            get
            {
                return m_BinaryData;
            }
        }
        public Byte[] AimBinaryData
        {
            get
            {
                return m_AimBinaryData;
            }
        }
        public int DataLength
        {
            get
            {
                return m_DataLength;
            }
        }
        public int AimLength
        {
            get
            {
                return m_AimLength;
            }
        }

        /// <summary>
        /// Copies raw UTF-16 code units, two bytes per char, in machine byte order; on
        /// little-endian, "AB" gives 41 00 42 00.
        /// </summary>
        private byte[] GetBytes(String str)
        {
            byte[] bytes = new byte[str.Length * sizeof(char)];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
