/* Stand-in for the tablet's native library Dormenex.dll: the built-in UHF RFID reader.
 *
 * Device file keywords:
 *   uhf_reader <power> | <link frequency> | <miller> | <session> | <q begin> | <sensitivity>
 *       the reader and the settings it starts with; without this line there is no reader.
 *   uhf_tag <EPC> | <RSSI> | <kill password> | <access password> | <TID> | <user memory>
 *       a tag in the field. The EPC, passwords (8 digits each), TID and user memory are
 *       hexadecimal and fill the tag's memory banks: 0 reserved (kill then access password),
 *       1 EPC, 2 TID, 3 user. RSSI is the packed QchRssi_IchRssi value.
 * The file is read each time the reader is opened. */
#include <stdint.h>
#include <string.h>
#include "dormenex.h"

#define TBERR_UHFRFID_KILL 0x00010003
#define TBERR_UHFRFID_NOREPLY 0x00010004
#define TBERR_UHFRFID_LOCK 0x00010005
#define TBERR_UHFRFID_SELECT 0x00010009
#define TBERR_UHFRFID_INVALID_PARAMETER2 0x0001000F
#define TBERR_UHFRFID_MEMORY_OVERRUN 0x00010083
#define TBERR_UHFRFID_MEMORY_LOCKED 0x00010084
#define TBERR_UHFRFID_HW_FAILURE 0x000100FF
#define TBERR_UHFRFID_INVALID_HANDLE 0x00010102
#define TBERR_UHFRFID_NO_TAGS 0x00010104
#define TBERR_UHFRFID_BUFFERTOOSMALL 0x00010107

#define MAX_TAGS 64
#define MAX_WORDS 256
#define LOCK_PASSCODE_ACCESSIBLE 2
#define LOCK_ALWAYS_NOT_ACCESSIBLE 3

struct tag {
    uint16_t bank[4][MAX_WORDS];
    int words[4];
    int lock[4];
    int rssi;
    int killed;
};

static struct reader {
    int present;
    int power, link_frequency, miller, session, q_begin, sensitivity;
    struct tag tags[MAX_TAGS];
    int tag_count;
    int cursor;
    struct tag *selected;
} reader;

/* Fills a bank from hexadecimal text; returns 0 for text that is no whole number of words. */
static int load_bank(struct tag *tag, int bank, const char *hex, int words)
{
    uint8_t bytes[MAX_WORDS * 2];
    int count = dev_hex(hex, bytes, sizeof bytes), i;
    if (count < 0 || count % 2 || (words && count != words * 2))
        return 0;
    for (i = 0; i < count / 2; i++)
        tag->bank[bank][tag->words[bank] + i] = (uint16_t)(bytes[2 * i] << 8 | bytes[2 * i + 1]);
    tag->words[bank] += count / 2;
    return 1;
}

static void load_reader(void)
{
    char line[4096], *f[6];
    int i, n = dev_line("uhf_reader", 0, line, sizeof line, f, 6);
    memset(&reader, 0, sizeof reader);
    reader.present = n > 0;
    if (!reader.present)
        return;
    reader.power = (int)dev_number(f[0]);
    reader.link_frequency = (int)dev_number(f[1]);
    reader.miller = (int)dev_number(f[2]);
    reader.session = (int)dev_number(f[3]);
    reader.q_begin = (int)dev_number(f[4]);
    reader.sensitivity = (int)dev_number(f[5]);
    for (i = 0; reader.tag_count < MAX_TAGS; i++) {
        struct tag *tag = &reader.tags[reader.tag_count];
        n = dev_line("uhf_tag", i, line, sizeof line, f, 6);
        if (n < 0)
            break;
        if (n < 6 || !load_bank(tag, 1, f[0], 0) || !load_bank(tag, 0, f[2], 2)
            || !load_bank(tag, 0, f[3], 2) || !load_bank(tag, 2, f[4], 0) || !load_bank(tag, 3, f[5], 0)) {
            memset(tag, 0, sizeof *tag);
            continue;
        }
        tag->rssi = (int)dev_number(f[1]);
        reader.tag_count++;
    }
}

static uint32_t password(const struct tag *tag, int first)
{
    return (uint32_t)tag->bank[0][first] << 16 | tag->bank[0][first + 1];
}

/* A passcode opens a tag whose password is zero, or that equals its 4 bytes, high byte first. */
static int opens(uint32_t tag_password, const uint8_t *passcode, int length)
{
    uint32_t given;
    if (tag_password == 0)
        return 1;
    if (!passcode || length != 4)
        return 0;
    given = (uint32_t)passcode[0] << 24 | (uint32_t)passcode[1] << 16 | (uint32_t)passcode[2] << 8 | passcode[3];
    return given == tag_password;
}

static int valid(void *hReader)
{
    return reader.present && hReader == &reader;
}

uint32_t TBUHFRFID_OpenReader(void **hReader)
{
    load_reader();
    if (!reader.present)
        return TBERR_UHFRFID_HW_FAILURE;
    *hReader = &reader;
    return TBERR_OK;
}

uint32_t TBUHFRFID_CloseReader(void *hReader)
{
    return valid(hReader) ? TBERR_OK : TBERR_UHFRFID_INVALID_HANDLE;
}

static uint32_t get(void *hReader, int *value, int setting)
{
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    *value = setting;
    return TBERR_OK;
}

/* Keeps value when it lies in min..max, else refuses it with the reader's parameter error. */
static uint32_t set(void *hReader, int *setting, int value, int min, int max)
{
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    if (value < min || value > max)
        return TBERR_UHFRFID_INVALID_PARAMETER2;
    *setting = value;
    return TBERR_OK;
}

uint32_t TBUHFRFID_GetPower(void *h, int *v) { return get(h, v, reader.power); }
uint32_t TBUHFRFID_SetPower(void *h, int v) { return set(h, &reader.power, v, -127, 63); }
uint32_t TBUHFRFID_GetLinkFreqForQuery(void *h, int *v) { return get(h, v, reader.link_frequency); }
uint32_t TBUHFRFID_GetMillerForQuery(void *h, int *v) { return get(h, v, reader.miller); }
uint32_t TBUHFRFID_SetMillerForQuery(void *h, int v) { return set(h, &reader.miller, v, 0, 3); }
uint32_t TBUHFRFID_GetSessionForQuery(void *h, int *v) { return get(h, v, reader.session); }
uint32_t TBUHFRFID_SetSessionForQuery(void *h, int v) { return set(h, &reader.session, v, 0, 3); }
uint32_t TBUHFRFID_GetQBeginForQuery(void *h, int *v) { return get(h, v, reader.q_begin); }
uint32_t TBUHFRFID_SetQBeginForQuery(void *h, int v) { return set(h, &reader.q_begin, v, 0, 15); }
uint32_t TBUHFRFID_GetSensitivityForQuery(void *h, int *v) { return get(h, v, reader.sensitivity); }
uint32_t TBUHFRFID_SetSensitivityForQuery(void *h, int v) { return set(h, &reader.sensitivity, v, -87, -51); }

/* A link frequency other than 40, 160, 213, 256, 320 or 640 is set as 640. */
uint32_t TBUHFRFID_SetLinkFreqForQuery(void *hReader, int value)
{
    static const int supported[] = { 40, 160, 213, 256, 320, 640 };
    int i, known = 0;
    for (i = 0; i < (int)(sizeof supported / sizeof *supported); i++)
        known |= supported[i] == value;
    return set(hReader, &reader.link_frequency, known ? value : 640, 40, 640);
}

/* Hands out the tags in the field one by one, from the cursor on; killed tags have left it. */
static uint32_t next_tag(void *hReader, uint8_t *pEPC, int *pEPCLen, int *pRssi)
{
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    while (reader.cursor < reader.tag_count && reader.tags[reader.cursor].killed)
        reader.cursor++;
    if (reader.cursor >= reader.tag_count)
        return TBERR_UHFRFID_NO_TAGS;
    struct tag *tag = &reader.tags[reader.cursor];
    int length = tag->words[1] * 2, i;
    if (*pEPCLen < length)
        return TBERR_UHFRFID_BUFFERTOOSMALL;
    for (i = 0; i < tag->words[1]; i++) {
        pEPC[2 * i] = (uint8_t)(tag->bank[1][i] >> 8);
        pEPC[2 * i + 1] = (uint8_t)tag->bank[1][i];
    }
    *pEPCLen = length;
    *pRssi = tag->rssi;
    reader.cursor++;
    return TBERR_OK;
}

uint32_t TBUHFRFID_GetFirstTag(void *hReader, uint8_t *pEPC, int *pEPCLen, int *pRssi)
{
    if (valid(hReader))
        reader.cursor = 0;
    return next_tag(hReader, pEPC, pEPCLen, pRssi);
}

uint32_t TBUHFRFID_GetNextTag(void *hReader, uint8_t *pEPC, int *pEPCLen, int *pRssi)
{
    return next_tag(hReader, pEPC, pEPCLen, pRssi);
}

uint32_t TBUHFRFID_SelectTag(void *hReader, const uint8_t *pEPC, int EPCLen)
{
    int i, w;
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    for (i = 0; i < reader.tag_count; i++) {
        struct tag *tag = &reader.tags[i];
        if (tag->killed || EPCLen != tag->words[1] * 2)
            continue;
        for (w = 0; w < tag->words[1] && tag->bank[1][w] == (pEPC[2 * w] << 8 | pEPC[2 * w + 1]); w++)
            ;
        if (w == tag->words[1]) {
            reader.selected = tag;
            return TBERR_OK;
        }
    }
    return TBERR_UHFRFID_SELECT;
}

/* Checks the handle, the selected tag and that Bank, Address and Count lie in its memory. */
static uint32_t access_check(void *hReader, int Bank, int Address, int Count)
{
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    if (!reader.selected)
        return TBERR_UHFRFID_NOREPLY;
    if (Bank < 0 || Bank > 3 || Address < 0 || Count < 1 || Count > 8)
        return TBERR_UHFRFID_INVALID_PARAMETER2;
    if (Address + Count > reader.selected->words[Bank])
        return TBERR_UHFRFID_MEMORY_OVERRUN;
    return TBERR_OK;
}

uint32_t TBUHFRFID_ReadTag(void *hReader, int Bank, int Address, const uint8_t *pPasscode,
                           int PasscodeLen, uint16_t *pData, int DataLen)
{
    uint32_t result = access_check(hReader, Bank, Address, DataLen);
    if (result == TBERR_OK)
        memcpy(pData, &reader.selected->bank[Bank][Address], DataLen * sizeof *pData);
    return result;
}

/* A bank locked always refuses writes; one locked by passcode takes the access password. */
uint32_t TBUHFRFID_WriteTag(void *hReader, int Bank, int Address, const uint8_t *pPasscode,
                            int PasscodeLen, const uint16_t *pData, int DataLen)
{
    uint32_t result = access_check(hReader, Bank, Address, DataLen);
    struct tag *tag = reader.selected;
    if (result != TBERR_OK)
        return result;
    if (tag->lock[Bank] == LOCK_ALWAYS_NOT_ACCESSIBLE
        || (tag->lock[Bank] == LOCK_PASSCODE_ACCESSIBLE && !opens(password(tag, 2), pPasscode, PasscodeLen)))
        return TBERR_UHFRFID_MEMORY_LOCKED;
    memcpy(&tag->bank[Bank][Address], pData, DataLen * sizeof *pData);
    return TBERR_OK;
}

/* Only the tag's own non-zero kill password kills it, which takes it out of the field. */
uint32_t TBUHFRFID_KillTag(void *hReader, const uint8_t *pPasscode, int PasscodeLen)
{
    struct tag *tag = reader.selected;
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    if (!tag)
        return TBERR_UHFRFID_NOREPLY;
    if (password(tag, 0) == 0 || !opens(password(tag, 0), pPasscode, PasscodeLen))
        return TBERR_UHFRFID_KILL;
    tag->killed = 1;
    reader.selected = NULL;
    return TBERR_OK;
}

/* Locking takes the access password; the permanent actions 1 and 3 cannot be changed later. */
uint32_t TBUHFRFID_LockTag(void *hReader, int Action, int Bank, const uint8_t *pPasscode, int PasscodeLen)
{
    struct tag *tag = reader.selected;
    if (!valid(hReader))
        return TBERR_UHFRFID_INVALID_HANDLE;
    if (!tag)
        return TBERR_UHFRFID_NOREPLY;
    if (Action < 0 || Action > 3 || Bank < 0 || Bank > 3)
        return TBERR_UHFRFID_INVALID_PARAMETER2;
    if (!opens(password(tag, 2), pPasscode, PasscodeLen) || tag->lock[Bank] % 2 == 1)
        return TBERR_UHFRFID_LOCK;
    tag->lock[Bank] = Action;
    return TBERR_OK;
}
