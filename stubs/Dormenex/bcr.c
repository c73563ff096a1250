/* Stand-in for the tablet's native library Dormenex.dll: the barcode scanners.
 *
 * Device file keywords:
 *   bcr_scanner <index> | <type: 0 1D, 1 2D, 2 camera> | <name> | <firmware version>
 *       a scanner; without such lines there is none.
 *   bcr_scan <scanner index> | <data> | <AIM identifier> | <symbology>
 *       a barcode that the scanner reads, in the order given; the symbology is a member name
 *       of the library's Symbology enum, such as TBBCR_EAN_13.
 * The file is read by TBBCR_Initialize while no scanner is enabled. StartScanning reads the
 * scanner's next barcode whose symbology is enabled and hands it to the callback that was set
 * while that scanner was selected, from a thread of the stand-in's own. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include "dormenex.h"

#define MAX_SCANNERS 8
#define MAX_SCANS 64
#define TEXT 256

static const char *const symbologies[] = {
    "TBBCR_CODABAR", "TBBCR_CODE11", "TBBCR_CODE128", "TBBCR_CODE128_ISBT", "TBBCR_CODE128_FRENCH_CIP",
    "TBBCR_CODE39", "TBBCR_TLC39", "TBBCR_CODE93_93I", "TBBCR_EAN_13", "TBBCR_EAN_13_ISBN",
    "TBBCR_EAN_13_ISMN", "TBBCR_EAN_13_ISSN", "TBBCR_EAN_8", "TBBCR_GS1_128", "TBBCR_EAN_128_IRREGULAR",
    "TBBCR_GS1_DATABAR_OMNIDIRECTIONAL", "TBBCR_GS1_DATABAR_LIMITED", "TBBCR_GS1_DATABAR_EXPANDED",
    "TBBCR_GS1_COMPOSITE_AB", "TBBCR_GS1_COMPOSITE_C", "TBBCR_GS1_COMPOSITE_LINEAR", "TBBCR_INTERLEAVED_2OF5",
    "TBBCR_MATRIX_2OF5", "TBBCR_CODE_2OF5", "TBBCR_MSI", "TBBCR_PLESSEY", "TBBCR_TELEPEN", "TBBCR_UPC_A",
    "TBBCR_UPC_E", "TBBCR_UPC_E1", "TBBCR_AZTEC", "TBBCR_CODABLOCK_A", "TBBCR_CODABLOCK_F",
    "TBBCR_DATA_MATRIX", "TBBCR_MAXICODE", "TBBCR_PDF417", "TBBCR_MICRO_PDF417", "TBBCR_QR_CODE",
    "TBBCR_AUSTRALIAN_POST", "TBBCR_BRITISH_POST", "TBBCR_CANADIAN_POST", "TBBCR_INFOMAIL",
    "TBBCR_JAPANESE_POST", "TBBCR_NETHERLANDS_KIX_POST", "TBBCR_PLANET_CODE", "TBBCR_POSTNET",
    "TBBCR_SWEDEN_POST"
};
#define SYMBOLOGIES (int)(sizeof symbologies / sizeof symbologies[0])

/* The record that TBBCR_dotNet_GetBarcodeDevices returns, laid out as BarcodeDevice. */
struct barcode_device {
    int index;
    int barcodeType;
    const char *deviceName;
};

/* What the callback receives, laid out as BarcodeInfo. */
struct barcode_info {
    int deviceIndex;
    const char *aimData;
    int aimlength;
    const char *barcodeData;
    int datalength;
};

struct scan {
    char data[TEXT], aim[TEXT];
    int symbology;
};

static struct scanner {
    int index, type;
    char name[TEXT], firmware[TEXT];
    int enabled, hardware_trigger, sound, trigger_mode;
    char sound_file[TEXT];
    int prefix_as_top, suffix_as_top;
    char prefix[TEXT], suffix[TEXT];
    int edit_mode, edit_start, edit_end;
    char edit_target[TEXT], edit_content[TEXT];
    int symbology_enabled[SYMBOLOGIES];
    struct scan scans[MAX_SCANS];
    int scan_count, next_scan, scanning;
    void (*callback)(struct barcode_info *);
} scanners[MAX_SCANNERS];

static struct barcode_device devices[MAX_SCANNERS];
static int scanner_count, selected = -1, allow_external;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static void copy(char *target, const char *text, size_t size)
{
    strncpy(target, text ? text : "", size - 1);
    target[size - 1] = 0;
}

static int symbology_of(const char *name)
{
    int i;
    for (i = 0; i < SYMBOLOGIES; i++)
        if (name && strcmp(symbologies[i], name) == 0)
            return i;
    return -1;
}

static struct scanner *scanner_at(int index)
{
    int i;
    for (i = 0; i < scanner_count; i++)
        if (scanners[i].index == index)
            return &scanners[i];
    return NULL;
}

static void load_scanners(void)
{
    char line[1024], *f[4];
    int i, s, n;
    memset(scanners, 0, sizeof scanners);
    scanner_count = 0;
    selected = -1;
    while (scanner_count < MAX_SCANNERS && dev_line("bcr_scanner", scanner_count, line, sizeof line, f, 4) >= 0) {
        struct scanner *scanner = &scanners[scanner_count];
        scanner->index = (int)dev_number(f[0]);
        scanner->type = (int)dev_number(f[1]);
        copy(scanner->name, f[2], TEXT);
        copy(scanner->firmware, f[3], TEXT);
        for (s = 0; s < SYMBOLOGIES; s++)
            scanner->symbology_enabled[s] = 1;
        devices[scanner_count].index = scanner->index;
        devices[scanner_count].barcodeType = scanner->type;
        devices[scanner_count].deviceName = scanner->name;
        scanner_count++;
    }
    for (i = 0; (n = dev_line("bcr_scan", i, line, sizeof line, f, 4)) >= 0; i++) {
        struct scanner *scanner = scanner_at((int)dev_number(f[0]));
        if (!scanner || n < 4 || symbology_of(f[3]) < 0 || scanner->scan_count == MAX_SCANS)
            continue;
        copy(scanner->scans[scanner->scan_count].data, f[1], TEXT);
        copy(scanner->scans[scanner->scan_count].aim, f[2], TEXT);
        scanner->scans[scanner->scan_count++].symbology = symbology_of(f[3]);
    }
}

static struct scanner *current(void)
{
    return selected < 0 ? NULL : scanner_at(selected);
}

int TBBCR_Initialize(void)
{
    int i, enabled = 0;
    pthread_mutex_lock(&lock);
    for (i = 0; i < scanner_count; i++)
        enabled |= scanners[i].enabled;
    if (!enabled) {
        int keep = selected;
        load_scanners();
        selected = scanner_at(keep) ? keep : -1;
    }
    pthread_mutex_unlock(&lock);
    return TBERR_OK;
}

int TBBCR_Uninitialize(void)
{
    struct scanner *scanner = current();
    return !scanner || scanner->enabled ? TBERR_INVALID_STATE : TBERR_OK;
}

int TBBCR_SelectDevice(int deviceIndex)
{
    if (!scanner_at(deviceIndex))
        return TBERR_INVALID_ARGUMENT;
    selected = deviceIndex;
    return TBERR_OK;
}

int TBBCR_dotNet_GetNoOfDevices(int *devicesLength)
{
    *devicesLength = scanner_count;
    return TBERR_OK;
}

struct barcode_device *TBBCR_dotNet_GetBarcodeDevices(int *ErrorCode, int *devicesLength)
{
    *ErrorCode = TBERR_OK;
    *devicesLength = scanner_count;
    return devices;
}

/* Runs a per-device call on the selected scanner; enabled_only refuses a disabled one. */
#define WITH_SCANNER(enabled_only, body)                                     \
    struct scanner *scanner = current();                                     \
    if (!scanner || ((enabled_only) && !scanner->enabled))                   \
        return TBERR_INVALID_STATE;                                          \
    body;                                                                    \
    return TBERR_OK

int TBBCR_Enable(void) { WITH_SCANNER(0, scanner->enabled = 1); }
int TBBCR_IsEnabled(int *enable) { WITH_SCANNER(0, *enable = scanner->enabled); }
int TBBCR_IsHardwareTriggerEnabled(int *enable) { WITH_SCANNER(0, *enable = scanner->hardware_trigger); }
int TBBCR_IsSoundEnabled(int *enable) { WITH_SCANNER(0, *enable = scanner->sound); }
int TBBCR_SetHardwareTriggerEnabled(int enable) { WITH_SCANNER(1, scanner->hardware_trigger = enable != 0); }
int TBBCR_SetSoundEnabled(int enable) { WITH_SCANNER(1, scanner->sound = enable != 0); }
int TBBCR_SetTriggerMode(int mode) { WITH_SCANNER(1, scanner->trigger_mode = mode); }
int TBBCR_SetReadSuccessSoundFile(const char *file) { WITH_SCANNER(1, copy(scanner->sound_file, file, TEXT)); }
int TBBCR_GetDeviceType(int *type) { WITH_SCANNER(0, *type = scanner->type); }

/* Disabling stops scanning and turns the hardware trigger off. */
int TBBCR_Disable(void)
{
    pthread_mutex_lock(&lock);
    struct scanner *scanner = current();
    if (scanner)
        scanner->enabled = scanner->scanning = scanner->hardware_trigger = 0;
    pthread_mutex_unlock(&lock);
    return scanner ? TBERR_OK : TBERR_INVALID_STATE;
}

static int get_text(const char *text, char *out, int *size)
{
    int length = (int)strlen(text);
    if (length >= *size)
        return TBERR_BUFFER_OVERFLOW;
    strcpy(out, text);
    *size = length;
    return TBERR_OK;
}

int TBBCR_GetDeviceFirmwareVersion(char *out, int *size)
{
    struct scanner *scanner = current();
    return scanner ? get_text(scanner->firmware, out, size) : TBERR_INVALID_STATE;
}

int TBBCR_GetDeviceName(char *out, int *size)
{
    struct scanner *scanner = current();
    return scanner ? get_text(scanner->name, out, size) : TBERR_INVALID_STATE;
}

int TBBCR_SetCallback(void (*function)(struct barcode_info *)) { WITH_SCANNER(0, scanner->callback = function); }

int TBBCR_SetPrefixData(int asTop, const char *text) { WITH_SCANNER(1, scanner->prefix_as_top = asTop; copy(scanner->prefix, text, TEXT)); }
int TBBCR_GetPrefixData(int *asTop, char *text) { WITH_SCANNER(1, *asTop = scanner->prefix_as_top; strcpy(text, scanner->prefix)); }
int TBBCR_SetSuffixData(int asTop, const char *text) { WITH_SCANNER(1, scanner->suffix_as_top = asTop; copy(scanner->suffix, text, TEXT)); }
int TBBCR_GetSuffixData(int *asTop, char *text) { WITH_SCANNER(1, *asTop = scanner->suffix_as_top; strcpy(text, scanner->suffix)); }

int TBBCR_SetDataEditingMode(int mode, const char *target, const char *content, int start, int end)
{
    WITH_SCANNER(1, scanner->edit_mode = mode; copy(scanner->edit_target, target, TEXT);
                 copy(scanner->edit_content, content, TEXT); scanner->edit_start = start; scanner->edit_end = end);
}

int TBBCR_GetDataEditingMode(int *mode, char *target, char *content, int *start, int *end)
{
    WITH_SCANNER(1, *mode = scanner->edit_mode; strcpy(target, scanner->edit_target);
                 strcpy(content, scanner->edit_content); *start = scanner->edit_start; *end = scanner->edit_end);
}

int TBBCR_EnableSymbologies(int enable, int symbology)
{
    if (symbology < 0 || symbology >= SYMBOLOGIES)
        return TBERR_INVALID_ARGUMENT;
    WITH_SCANNER(1, scanner->symbology_enabled[symbology] = enable != 0);
}

int TBBCR_EnableSymbology(int enable, const char *symbology)
{
    return TBBCR_EnableSymbologies(enable, symbology_of(symbology));
}

int TBBCR_SetAllowExternalBarcodeDevice(int allow)
{
    allow_external = allow;
    return TBERR_OK;
}

/* Reads the scanner's next barcode of an enabled symbology, a moment after the trigger. */
static void *read_barcode(void *argument)
{
    struct scanner *scanner = argument;
    usleep(100000);
    pthread_mutex_lock(&lock);
    while (scanner->next_scan < scanner->scan_count
           && !scanner->symbology_enabled[scanner->scans[scanner->next_scan].symbology])
        scanner->next_scan++;
    if (scanner->scanning && scanner->next_scan < scanner->scan_count && scanner->callback) {
        struct scan *scan = &scanner->scans[scanner->next_scan++];
        struct barcode_info info = { scanner->index, scan->aim, (int)strlen(scan->aim), scan->data, (int)strlen(scan->data) };
        void (*function)(struct barcode_info *) = scanner->callback;
        scanner->scanning = 0;
        pthread_mutex_unlock(&lock);
        function(&info);
        return NULL;
    }
    scanner->scanning = 0;
    pthread_mutex_unlock(&lock);
    return NULL;
}

int TBBCR_StartScanning(void)
{
    pthread_t thread;
    pthread_mutex_lock(&lock);
    struct scanner *scanner = current();
    int result = !scanner || !scanner->enabled ? TBERR_INVALID_STATE : TBERR_OK;
    if (result == TBERR_OK && !scanner->scanning) {
        scanner->scanning = 1;
        if (pthread_create(&thread, NULL, read_barcode, scanner) == 0)
            pthread_detach(thread);
    }
    pthread_mutex_unlock(&lock);
    return result;
}

int TBBCR_StopScanning(void)
{
    pthread_mutex_lock(&lock);
    struct scanner *scanner = current();
    if (scanner)
        scanner->scanning = 0;
    pthread_mutex_unlock(&lock);
    return scanner ? TBERR_OK : TBERR_INVALID_STATE;
}
