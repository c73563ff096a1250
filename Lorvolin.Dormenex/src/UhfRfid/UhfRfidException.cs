using System;
using System.Runtime.Serialization;

using Lorvolin.Dormenex.Internal;

namespace Lorvolin.Dormenex.UhfRfid
{
    [Serializable]
    public class UhfRfidException : Exception
    {
        /// <summary>
        /// Runs once, before the first instance is created or a non-constant static member is used,
        /// so Natives.LoadNativeLibraries is called before any constructor body or getCauseMessage
        /// runs. Reading the public const codes alone does not trigger it, because C# constants are
        /// inlined at compile time.
        /// </summary>
        static UhfRfidException()
        {
            Natives.LoadNativeLibraries();
        }
        #region UhfRfidException Class
        /// <summary>
        /// The three constructors without a cause leave Cause at its default 0, which equals
        /// TBERR_OK, so callers cannot tell them apart from a success code by Cause alone.
        /// </summary>
        public UhfRfidException()
            : base()
        {
        }

        public UhfRfidException(String message)
            : base(message)
        {
        }

        public UhfRfidException(String message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// The message comes from the cause code through getCauseMessage. For example, 0x00010104
        /// (TBERR_UHFRFID_NO_TAGS) yields "No more tag information to return.", while a code with
        /// no matching case, such as TBERR_IO_ERROR (3), yields an empty message.
        /// </summary>
        public UhfRfidException(uint cause)
            : base(getCauseMessage(cause))
        {
            this.Cause = cause;
        }

        /// <summary>
        /// The caller's message replaces the built-in lookup. The cause is stored as given and is
        /// not checked against the constants below.
        /// </summary>
        public UhfRfidException(uint cause, String message)
            : base(message)
        {
            this.Cause = cause;
        }

        public UhfRfidException(uint cause, String message, Exception inner)
            : base(message, inner)
        {
            this.Cause = cause;
        }


        /// <summary>
        /// Only delegates to the base implementation and adds no fields of its own.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }
        #endregion

        #region Error Number Constants
        /// <summary>
        /// Codes 0 to 6 are general results. UHF RFID codes add a low-order value to the 0x00010000
        /// base; for example, TBERR_UHFRFID_CHANNEL_TIMEOUT is 0x00010000 + 0x0A = 0x0001000A.
        /// </summary>
        public const uint TBERR_OK = 0;
        public const uint TBERR_INVALID_ARGUMENT = 1;
        public const uint TBERR_INVALID_STATE = 2;
        public const uint TBERR_IO_ERROR = 3;
        public const uint TBERR_OP_UNSUPPORTED = 4;
        public const uint TBERR_INTERNAL_ERROR = 5;
        public const uint TBERR_BUFFER_OVERFLOW = 6;
        /// <summary>
        /// This base value has no case in getCauseMessage, so building from it directly gives an
        /// empty message.
        /// </summary>
        public const uint TBERR_UHFRFID = 0x00010000;
        public const uint TBERR_UHFRFID_REQ_NOT_ALLOWED = 0x00010001;
        public const uint TBERR_UHFRFID_ACCESS = 0x00010002;
        public const uint TBERR_UHFRFID_KILL = 0x00010003;
        public const uint TBERR_UHFRFID_NOREPLY = 0x00010004;
        public const uint TBERR_UHFRFID_LOCK = 0x00010005;
        public const uint TBERR_UHFRFID_WRITE = 0x00010006;
        public const uint TBERR_UHFRFID_ERASE = 0x00010007;
        public const uint TBERR_UHFRFID_READ = 0x00010008;
        public const uint TBERR_UHFRFID_SELECT = 0x00010009;
        public const uint TBERR_UHFRFID_CHANNEL_TIMEOUT = 0x0001000A;
        public const uint TBERR_UHFRFID_INVALID_PARAMETER2 = 0x0001000F;
        public const uint TBERR_UHFRFID_EASCODE = 0x00010020;
        public const uint TBERR_UHFRFID_OTHER = 0x00010080;
        public const uint TBERR_UHFRFID_MEMORY_OVERRUN = 0x00010083;
        public const uint TBERR_UHFRFID_MEMORY_LOCKED = 0x00010084;
        public const uint TBERR_UHFRFID_INSUFFICIENT_POWER = 0x0001008B;
        public const uint TBERR_UHFRFID_NONSPECIFIC = 0x0001008F;
        public const uint TBERR_UHFRFID_READONLY_ADDRESS = 0x000100A0;
        public const uint TBERR_UHFRFID_PCIE_RADIO_DISABLED = 0x000100B0;
        public const uint TBERR_UHFRFID_SECURITY_FAILURE = 0x000100FE;
        public const uint TBERR_UHFRFID_HW_FAILURE = 0x000100FF;
        public const uint TBERR_UHFRFID_INVALID_HANDLE = 0x00010102;
        public const uint TBERR_UHFRFID_NO_TAGS = 0x00010104;
        public const uint TBERR_UHFRFID_COMMAND_SEND = 0x00010105;
        public const uint TBERR_UHFRFID_COMMAND_RECEIVE = 0x00010106;
        public const uint TBERR_UHFRFID_BUFFERTOOSMALL = 0x00010107;
        public const uint TBERR_UHFRFID_BUFFERTOOBIG = 0x00010108;
        public const uint TBERR_UHFRFID_SYSTEM = 0x0001010A;
        /// <summary>
        /// TBERR_UHFRFID_UNCLASSIFIED also has no case in getCauseMessage and falls through to the
        /// empty-string default.
        /// </summary>
        public const uint TBERR_UHFRFID_UNCLASSIFIED = 0x000101FF;
        #endregion

        /// <summary>
        /// Set only by the constructors that take a uint cause; the private setter keeps it fixed
        /// after construction.
        /// </summary>
        public uint Cause { get; private set; }

        /// <summary>
        /// Maps a cause code to a fixed English sentence through a switch over the constants above.
        /// It is private and is reached only from the single-argument uint constructor, which
        /// passes the result to the base Exception constructor.
        /// </summary>
        private static String getCauseMessage(uint cause)
        {
            // The cases use constant patterns, so each code maps to exactly one message. Order
            // does not matter, and a duplicated code value would fail to compile.
            switch (cause)
            {
                // TBERR_OK has a message even though it represents success, so an exception built
                // from 0 reads "Success.".
                case UhfRfidException.TBERR_OK:
                    return "Success.";
                case UhfRfidException.TBERR_UHFRFID_INVALID_HANDLE:
                    return "Handle is not valid.";
                case UhfRfidException.TBERR_UHFRFID_NO_TAGS:
                    return "No more tag information to return.";
                case UhfRfidException.TBERR_UHFRFID_COMMAND_SEND:
                    return "Failed to send command.";
                case UhfRfidException.TBERR_UHFRFID_COMMAND_RECEIVE:
                    return "Failed to receive command response.";
                case UhfRfidException.TBERR_UHFRFID_BUFFERTOOSMALL:
                    return "The read buffer is too small.";
                case UhfRfidException.TBERR_UHFRFID_BUFFERTOOBIG:
                    return "The write buffer is too big.";
                case UhfRfidException.TBERR_UHFRFID_SYSTEM:
                    return "System error has occurred.";
                //uhfer-specified errors
                case UhfRfidException.TBERR_UHFRFID_REQ_NOT_ALLOWED:
                    return "Request not permitted or no tag response to reader.";
                case UhfRfidException.TBERR_UHFRFID_ACCESS:
                    return "Request for tag access is failed.";
                case UhfRfidException.TBERR_UHFRFID_KILL:
                    return "Tag killing is failed.";
                case UhfRfidException.TBERR_UHFRFID_NOREPLY:
                    return "Tag does not reply.";
                case UhfRfidException.TBERR_UHFRFID_LOCK:
                    return "Locking a certain tag memory bank is failed.";
                case UhfRfidException.TBERR_UHFRFID_WRITE:
                    return "Writing to tag memory bank is failed.";
                case UhfRfidException.TBERR_UHFRFID_ERASE:
                    return "Erasing of tag memory bank is failed.";
                case UhfRfidException.TBERR_UHFRFID_READ:
                    return "Reading tag memory is failed.";
                case UhfRfidException.TBERR_UHFRFID_SELECT:
                    return "Selecting a certain tag is failed.";
                case UhfRfidException.TBERR_UHFRFID_CHANNEL_TIMEOUT:
                    return "Occupation of channel overtimed.";
                case UhfRfidException.TBERR_UHFRFID_INVALID_PARAMETER2:
                    return "Function parameter is invalid.";
                case UhfRfidException.TBERR_UHFRFID_EASCODE:
                    return "EAS code is invalid.";
                case UhfRfidException.TBERR_UHFRFID_OTHER:
                    return "Unexpected error.";
                //CL1 error
                case UhfRfidException.TBERR_UHFRFID_MEMORY_OVERRUN:
                    return "Specified memory location does not exist.";
                case UhfRfidException.TBERR_UHFRFID_MEMORY_LOCKED:
                    return "Specified memory location is locked.";
                case UhfRfidException.TBERR_UHFRFID_INSUFFICIENT_POWER:
                    return "Power is not sufficient for memory-write operation.";
                case UhfRfidException.TBERR_UHFRFID_NONSPECIFIC:
                    return "Not supported by tag.";
                //CL2 error
                case UhfRfidException.TBERR_UHFRFID_READONLY_ADDRESS:
                    return "Log command tried to modify a read-only location.";
                //General UHFRFID Errors
                case TBERR_UHFRFID_PCIE_RADIO_DISABLED:
                    return "Radio operation has been disabled.";
                case TBERR_UHFRFID_SECURITY_FAILURE:
                    return "Checking security protection failed.";
                case TBERR_UHFRFID_HW_FAILURE:
                    return "Module or tag is not responding.";
                // Reached for the generic codes 1 to 6, for TBERR_UHFRFID, for
                // TBERR_UHFRFID_UNCLASSIFIED and for any value not declared here, such as
                // 0x00010050. In each case the result is an empty string, not null.
                default:
                    return "";
            }
        }
    }
}
