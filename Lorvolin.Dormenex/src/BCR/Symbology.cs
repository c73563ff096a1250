/*
 * Declares one enum of barcode symbologies whose members get implicit integer values in
 * declaration order.
 */
namespace Lorvolin.Dormenex.BCR
{
    public enum Symbology
    {
        /// <summary>
        /// No values are written, so TBBCR_CODABAR is 0 and each later member is one more, ending
        /// with TBBCR_SWEDEN_POST at 46; inserting, removing or reordering a member renumbers every
        /// member after it, which changes any value already stored or passed as an integer.
        /// </summary>
        TBBCR_CODABAR,
        TBBCR_CODE11,
        TBBCR_CODE128,
        TBBCR_CODE128_ISBT,
        TBBCR_CODE128_FRENCH_CIP,
        TBBCR_CODE39,
        TBBCR_TLC39,
        TBBCR_CODE93_93I,
        TBBCR_EAN_13,
        TBBCR_EAN_13_ISBN,
        TBBCR_EAN_13_ISMN,
        TBBCR_EAN_13_ISSN,
        TBBCR_EAN_8,
        TBBCR_GS1_128,
        TBBCR_EAN_128_IRREGULAR,
        TBBCR_GS1_DATABAR_OMNIDIRECTIONAL,
        TBBCR_GS1_DATABAR_LIMITED,
        TBBCR_GS1_DATABAR_EXPANDED,
        TBBCR_GS1_COMPOSITE_AB,
        TBBCR_GS1_COMPOSITE_C,
        TBBCR_GS1_COMPOSITE_LINEAR,
        TBBCR_INTERLEAVED_2OF5,
        TBBCR_MATRIX_2OF5,
        TBBCR_CODE_2OF5,
        TBBCR_MSI,
        TBBCR_PLESSEY,
        TBBCR_TELEPEN,
        TBBCR_UPC_A,
        TBBCR_UPC_E,
        TBBCR_UPC_E1,
        TBBCR_AZTEC,
        TBBCR_CODABLOCK_A,
        TBBCR_CODABLOCK_F,
        TBBCR_DATA_MATRIX,
        TBBCR_MAXICODE,
        TBBCR_PDF417,
        TBBCR_MICRO_PDF417,
        TBBCR_QR_CODE,
        TBBCR_AUSTRALIAN_POST,
        TBBCR_BRITISH_POST,
        TBBCR_CANADIAN_POST,
        TBBCR_INFOMAIL,
        TBBCR_JAPANESE_POST,
        TBBCR_NETHERLANDS_KIX_POST,
        TBBCR_PLANET_CODE,
        TBBCR_POSTNET,
        TBBCR_SWEDEN_POST
    }
}
