/* Stand-in for the tablet's native library Dormenex.dll: device management.
 *
 * Device file keywords:
 *   device <device type> | <exists 0/1> | <BIOS: -1 unknown, 0 disabled, 1 enabled, 2 auto>
 *          | <power: -1 unknown, 0 off, 1 on>
 *       a device, by the number of its DeviceType; a type without a line does not exist and its
 *       BIOS and power states are unknown.
 *   battery <1 or 2> | <name> | <chemistry: 0 unknown, 1 LION> | <power state bits> | <remaining capacity>
 *           | <full charged capacity> | <designed capacity> | <voltage> | <rate> | <total charge index>
 *           | <temperature> | <health> | <ID> | <last recalibration date> | <environment status>
 *       a battery; a battery without a line reads -1 for each number.
 * The file is read at each query, so a changed file shows on the next one. */
#include <string.h>
#include "dormenex.h"

#define NAME 12

/* BatteryInfoStruct as the library marshals it. */
struct battery_info {
    wchar16 BatteryName[NAME];
    int Chemistry, PowerState, RemainingCapacity, FullChargedCapacity, DesignedCapacity, Voltage, Rate,
        TotalChargeIndex, Temperature, BatteryHealth;
    wchar16 BatteryID[NAME];
    int LastRecalibrationDate, EnvironmentStatus;
};

static int initialized;

int TBDM_Initialize(void)
{
    initialized = 1;
    return TBERR_OK;
}

/* Reads field (1 exists, 2 BIOS, 3 power) of the device's line, or missing when it has none. */
static int device_field(int deviceType, int field, int *value, int missing)
{
    char line[512], *f[4];
    int i;
    if (!initialized)
        return TBERR_INVALID_STATE;
    *value = missing;
    for (i = 0; dev_line("device", i, line, sizeof line, f, 4) >= 0; i++)
        if (dev_number(f[0]) == deviceType) {
            *value = (int)dev_number(f[field]);
            break;
        }
    return TBERR_OK;
}

int TBDM_IsDeviceAvailable(int deviceType, int *exist) { return device_field(deviceType, 1, exist, 0); }
int TBDM_GetBIOSState(int deviceType, int *state) { return device_field(deviceType, 2, state, -1); }
int TBDM_GetPowerState(int deviceType, int *state) { return device_field(deviceType, 3, state, -1); }

int TBDM_GetBatteryInfo(int index, struct battery_info *info)
{
    char line[1024], *f[15];
    int i, k, *numbers[] = { &info->Chemistry, &info->PowerState, &info->RemainingCapacity,
        &info->FullChargedCapacity, &info->DesignedCapacity, &info->Voltage, &info->Rate,
        &info->TotalChargeIndex, &info->Temperature, &info->BatteryHealth };
    if (!initialized)
        return TBERR_INVALID_STATE;
    if (index != 1 && index != 2)
        return TBERR_INVALID_ARGUMENT;
    memset(info, 0, sizeof *info);
    for (k = 0; k < (int)(sizeof numbers / sizeof *numbers); k++)
        *numbers[k] = -1;
    info->LastRecalibrationDate = info->EnvironmentStatus = -1;
    for (i = 0; dev_line("battery", i, line, sizeof line, f, 15) >= 0; i++) {
        if (dev_number(f[0]) != index)
            continue;
        dev_wide(info->BatteryName, f[1], NAME);
        for (k = 0; k < (int)(sizeof numbers / sizeof *numbers); k++)
            *numbers[k] = (int)dev_number(f[2 + k]);
        dev_wide(info->BatteryID, f[12], NAME);
        info->LastRecalibrationDate = (int)dev_number(f[13]);
        info->EnvironmentStatus = (int)dev_number(f[14]);
        break;
    }
    return TBERR_OK;
}
