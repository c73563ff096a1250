/* Stand-in for the tablet's native library Dormenex.dll: the magnetic stripe readers.
 *
 * Device file keywords:
 *   msr_reader <index> | <name> | <serial number> | <firmware version> | <encrypted 0/1> | <vendor: 0 MagTek>
 *       a reader; without such lines there is none.
 *   msr_swipe <reader index> | <good 0/1> | <raw data, hexadecimal> | <track 1> | <track 2> | <track 3>
 *             | <masked track 1> | <masked track 2> | <masked track 3>
 *       a card swiped through the reader, in the order given.
 * The file is read by TBMSR_Initialize while no reader is enabled. Once a reader is enabled with
 * a callback, its swipes reach the callbacks one by one, a little apart, from a thread of the
 * stand-in's own, until the reader is disabled. */
#include <pthread.h>
#include <string.h>
#include <unistd.h>
#include "dormenex.h"

#define MAX_READERS 8
#define MAX_SWIPES 32
#define MAX_CALLBACKS 8
#define TRACKS 3
#define TEXT 256
#define NAME 150
#define SWIPE_INTERVAL_US 300000

/* The records the library marshals: MagStripeReaderStruct, MagStripeTrackDataStruct,
 * MagStripeMultiTracksDataStruct, MagStripeDataStruct and MagTekExtrasStruct. */
struct reader_record {
    int deviceIndex;
    wchar16 name[NAME], serialNumber[NAME], firmwareVersion[NAME];
    int isEncrypted, vendor;
};
struct track_record {
    int dataSize, storedSize;
    char *trackData;
};
struct tracks_record {
    int trackNum;
    struct track_record *track;
};
struct data_record {
    struct tracks_record trackData, maskedTrackData;
    int rawDataSize;
    uint8_t *rawData;
    int isEncrypted, isGoodSwipe;
};
struct magtek_extras {
    char Track1DecodeStatus[1], Track2DecodeStatus[1], Track3DecodeStatus[1];
    char Track1EncryptedDataLength[1], Track2EncryptedDataLength[1], Track3EncryptedDataLength[1];
    char CardEncodeType[1];
    char Track1EncryptedData[112], Track2EncryptedData[112], Track3EncryptedData[112];
    char CardStatus[1], MagnePrintStatus[4], MagnePrintDataLength[1], EncryptedMagnePrintData[128];
    char DeviceSerialNumber[16], ReaderEncryptionStatus[2], DUKPT_SerialNumberCounter[10];
    char Track1MaskedDataLength[1], Track2MaskedDataLength[1], Track3MaskedDataLength[1];
    char MaskedData[TRACKS][112];
    char EncryptedSessionID[8];
    char Track1DataAbsoluteLength[1], Track2DataAbsoluteLength[1], Track3DataAbsoluteLength[1];
    char MagnePrintDataAbsoluteLength[1], EncryptionCounter[3], MagneSafeVersionNumber[8], HashedTrack2[20];
};

struct swipe {
    char text[2 * TRACKS][TEXT];
    struct track_record tracks[2 * TRACKS];
    uint8_t raw[TEXT];
    struct data_record data;
};

static struct reader {
    struct reader_record record;
    char serial[TEXT];
    int enabled, delivering;
    struct swipe swipes[MAX_SWIPES];
    int swipe_count, next_swipe;
} readers[MAX_READERS];

static struct reader_record records[MAX_READERS];
static int reader_count, selected = -1;
static void (*callbacks[MAX_CALLBACKS])(struct data_record *);
static int callback_count;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static struct reader *reader_at(int index)
{
    int i;
    for (i = 0; i < reader_count; i++)
        if (readers[i].record.deviceIndex == index)
            return &readers[i];
    return NULL;
}

static void load_swipe(struct reader *reader, char **f)
{
    struct swipe *swipe = &reader->swipes[reader->swipe_count];
    int t, raw = dev_hex(f[2], swipe->raw, TEXT);
    if (raw < 0)
        return;
    for (t = 0; t < 2 * TRACKS; t++) {
        strncpy(swipe->text[t], f[3 + t], TEXT - 1);
        swipe->tracks[t].dataSize = swipe->tracks[t].storedSize = (int)strlen(swipe->text[t]);
        swipe->tracks[t].trackData = swipe->text[t];
    }
    swipe->data.trackData.trackNum = swipe->data.maskedTrackData.trackNum = TRACKS;
    swipe->data.trackData.track = &swipe->tracks[0];
    swipe->data.maskedTrackData.track = &swipe->tracks[TRACKS];
    swipe->data.rawDataSize = raw;
    swipe->data.rawData = swipe->raw;
    swipe->data.isEncrypted = reader->record.isEncrypted;
    swipe->data.isGoodSwipe = dev_number(f[1]) != 0;
    reader->swipe_count++;
}

static void load_readers(void)
{
    char line[2048], *f[9];
    int i, n;
    memset(readers, 0, sizeof readers);
    reader_count = 0;
    selected = -1;
    while (reader_count < MAX_READERS && dev_line("msr_reader", reader_count, line, sizeof line, f, 6) >= 0) {
        struct reader *reader = &readers[reader_count];
        reader->record.deviceIndex = (int)dev_number(f[0]);
        dev_wide(reader->record.name, f[1], NAME);
        dev_wide(reader->record.serialNumber, f[2], NAME);
        strncpy(reader->serial, f[2], TEXT - 1);
        dev_wide(reader->record.firmwareVersion, f[3], NAME);
        reader->record.isEncrypted = dev_number(f[4]) != 0;
        reader->record.vendor = (int)dev_number(f[5]);
        records[reader_count++] = reader->record;
    }
    for (i = 0; (n = dev_line("msr_swipe", i, line, sizeof line, f, 9)) >= 0; i++) {
        struct reader *reader = reader_at((int)dev_number(f[0]));
        if (reader && n >= 3 && reader->swipe_count < MAX_SWIPES)
            load_swipe(reader, f);
    }
}

int TBMSR_Initialize(void)
{
    int i, enabled = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < reader_count; i++)
        enabled |= readers[i].enabled;
    if (!enabled)
        load_readers();
    pthread_mutex_unlock(&lock);
    return TBERR_OK;
}

int TBMSR_Uninitialize(void)
{
    int i;
    pthread_mutex_lock(&lock);
    for (i = 0; i < reader_count; i++)
        readers[i].enabled = 0;
    callback_count = 0;
    pthread_mutex_unlock(&lock);
    return TBERR_OK;
}

struct reader_record *TBMSR_GetMagStripeDevices_DotNET(int *error, int *numReaders)
{
    *error = TBERR_OK;
    *numReaders = reader_count;
    return records;
}

/* Selecting disables the reader that was selected before. */
int TBMSR_SelectDevice(int devicesIndex)
{
    int result = TBERR_INVALID_ARGUMENT;
    pthread_mutex_lock(&lock);
    if (reader_at(devicesIndex)) {
        if (reader_at(selected))
            reader_at(selected)->enabled = 0;
        selected = devicesIndex;
        result = TBERR_OK;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

/* Delivers the reader's swipes one by one while it stays enabled. */
static void *deliver_swipes(void *argument)
{
    struct reader *reader = argument;
    for (;;) {
        usleep(SWIPE_INTERVAL_US);
        pthread_mutex_lock(&lock);
        if (!reader->enabled || reader->next_swipe >= reader->swipe_count) {
            reader->delivering = 0;
            pthread_mutex_unlock(&lock);
            return NULL;
        }
        if (callback_count > 0) {
            void (*targets[MAX_CALLBACKS])(struct data_record *);
            int i, count = callback_count;
            struct data_record *data = &reader->swipes[reader->next_swipe++].data;
            memcpy(targets, callbacks, sizeof targets);
            pthread_mutex_unlock(&lock);
            for (i = 0; i < count; i++)
                targets[i](data);
            continue;
        }
        pthread_mutex_unlock(&lock);
    }
}

int TBMSR_Enable(void)
{
    pthread_t thread;
    int result = TBERR_INVALID_STATE;
    pthread_mutex_lock(&lock);
    struct reader *reader = reader_at(selected);
    if (reader) {
        reader->enabled = 1;
        if (!reader->delivering && pthread_create(&thread, NULL, deliver_swipes, reader) == 0) {
            reader->delivering = 1;
            pthread_detach(thread);
        }
        result = TBERR_OK;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int TBMSR_Disable(void)
{
    pthread_mutex_lock(&lock);
    struct reader *reader = reader_at(selected);
    if (reader)
        reader->enabled = 0;
    pthread_mutex_unlock(&lock);
    return reader ? TBERR_OK : TBERR_INVALID_STATE;
}

int TBMSR_IsEnabled(int *enabled)
{
    struct reader *reader = reader_at(selected);
    *enabled = reader && reader->enabled;
    return TBERR_OK;
}

int TBMSR_AddCallback(void (*callback)(struct data_record *), int *id)
{
    int result = TBERR_INVALID_STATE;
    pthread_mutex_lock(&lock);
    if (callback_count < MAX_CALLBACKS) {
        callbacks[callback_count++] = callback;
        *id = callback_count;
        result = TBERR_OK;
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int TBMSR_ClearCallbacks(void)
{
    pthread_mutex_lock(&lock);
    callback_count = 0;
    pthread_mutex_unlock(&lock);
    return TBERR_OK;
}

/* Fills the extras from the selected reader and the masked tracks of the swipe handed in. */
int TBMSR_GetMagTekExtras(struct data_record *data, struct magtek_extras *extras)
{
    struct reader *reader = reader_at(selected);
    int t;
    if (!reader)
        return TBERR_INVALID_STATE;
    memset(extras, 0, sizeof *extras);
    strncpy(extras->DeviceSerialNumber, reader->serial, sizeof extras->DeviceSerialNumber - 1);
    for (t = 0; t < TRACKS && t < data->maskedTrackData.trackNum; t++)
        strncpy(extras->MaskedData[t], data->maskedTrackData.track[t].trackData, sizeof extras->MaskedData[t] - 1);
    return TBERR_OK;
}
