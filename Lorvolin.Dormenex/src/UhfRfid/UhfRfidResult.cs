namespace Lorvolin.Dormenex.UhfRfid
{
    /// <summary>
    /// Result codes of the native UHF RFID calls. Each one is the TBERR code of
    /// <see cref="UhfRfidException" /> that means the same, so a thrown exception carries its message.
    /// </summary>
    public enum UhfRfidResult : uint
    {
        SUCCESS = UhfRfidException.TBERR_OK,
        NO_DEVICE = UhfRfidException.TBERR_UHFRFID_HW_FAILURE,
        INSUFFICIENT_BUFFER = UhfRfidException.TBERR_UHFRFID_BUFFERTOOSMALL,
        NO_TAG = UhfRfidException.TBERR_UHFRFID_NO_TAGS,
        ALREADY_REGIST = UhfRfidException.TBERR_INVALID_STATE,
        PARAM_ERROR = UhfRfidException.TBERR_UHFRFID_INVALID_PARAMETER2
    }
}
