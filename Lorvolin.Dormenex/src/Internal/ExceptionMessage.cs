using System;
using System.IO;
using Lorvolin.Dormenex.UhfRfid;

namespace Lorvolin.Dormenex.Internal
{
    /// <summary>
    /// Turns the error codes of the native barcode and magnetic stripe calls into exceptions.
    /// </summary>
    internal static class ExceptionMessage
    {
        /// <summary>
        /// Returns for TBERR_OK; throws for any other code, with a message that says what it means.
        /// </summary>
        /// <param name="errorCode">The code a native call returned.</param>
        internal static void generateTbNativeException(int errorCode)
        {
            string code = String.Format(" (error code 0x{0:X8})", errorCode);
            switch ((uint)errorCode)
            {
                case UhfRfidException.TBERR_OK:
                    return;
                case UhfRfidException.TBERR_INVALID_ARGUMENT:
                    throw new ArgumentException("The device refused an argument as invalid." + code);
                case UhfRfidException.TBERR_INVALID_STATE:
                    throw new InvalidOperationException("The device is not in a state that allows this operation." + code);
                case UhfRfidException.TBERR_IO_ERROR:
                    throw new IOException("The device reported an I/O error." + code);
                case UhfRfidException.TBERR_OP_UNSUPPORTED:
                    throw new NotSupportedException("The device does not support this operation." + code);
                case UhfRfidException.TBERR_BUFFER_OVERFLOW:
                    throw new InternalBufferOverflowException("The data does not fit the device's buffer." + code);
                case UhfRfidException.TBERR_INTERNAL_ERROR:
                    throw new InvalidOperationException("The device reported an internal error." + code);
                default:
                    throw new InvalidOperationException("The device reported an unknown error." + code);
            }
        }
    }
}
