/*
 * Checks device flags, battery data and the device management sample form against a device file of
 * three device lines and two battery lines. Each test writes the file before touching the device
 * layer. The sample test later rewrites the file with one battery and clicks Refresh, expecting
 * the grids to reload from it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Lorvolin.Dormenex.DeviceManagement;
using SolteRix.DeviceManagementSample;
using Xunit;

namespace Lorvolin.Dormenex.Tests
{
    public class DeviceManagementTests
    {
        /// <summary>
        /// A device flag of 2 or 1 reads as true, while 0 and -1 read as false; a type with no
        /// line, such as UHF_RFID, is not available. Battery fields run: index, name, chemistry,
        /// power state, remaining, full-charged and designed capacity, voltage, rate, total charge
        /// index, temperature, health, ID, recalibration date and environment status. A -1 shows as
        /// a dash in the sample's grid.
        /// </summary>
        private static readonly string[] Devices =
        {
            "device 3 | 1 | 2 | 1",
            "device 7 | 1 | 0 | 0",
            "device 2 | 1 | -1 | -1",
            "battery 1 | MAIN | 1 | 5 | 2810 | 3350 | 3400 | 7420 | -1 | 12 | 31 | 98 | BT1 | 20260815 | 1",
            "battery 2 | SUB | 0 | 2 | 1650 | 1700 | 1750 | 7380 | 5 | 3 | 29 | 97 | BT2 | -1 | -1",
        };

        /// <summary>
        /// Collects one row's cell values, field name first, so a whole row compares at once.
        /// Values keep their types, hence ints such as 5 next to strings.
        /// </summary>
        private static object[] Row(DataGridView grid, int index)
        {
            return grid.Rows[index].Cells.Cast<DataGridViewCell>().Select(cell => cell.Value).ToArray();
        }

        [Fact]
        public void AnswersFollowTheDeviceFile()
        {
            DeviceFile.Use(Devices);
            DeviceManager.Initialize();
            Assert.Equal(new[] { true, true, true }, new[] { DeviceManager.IsDeviceAvailable(DeviceType.GPS), DeviceManager.IsDeviceEnabledInBIOS(DeviceType.GPS), DeviceManager.IsDevicePoweredOn(DeviceType.GPS) });
            Assert.Equal(new[] { true, false, false }, new[] { DeviceManager.IsDeviceAvailable(DeviceType.WWAN), DeviceManager.IsDeviceEnabledInBIOS(DeviceType.WWAN), DeviceManager.IsDevicePoweredOn(DeviceType.WWAN) });
            Assert.Equal(new[] { true, false, false }, new[] { DeviceManager.IsDeviceAvailable(DeviceType.RearCamera), DeviceManager.IsDeviceEnabledInBIOS(DeviceType.RearCamera), DeviceManager.IsDevicePoweredOn(DeviceType.RearCamera) });
            Assert.False(DeviceManager.IsDeviceAvailable(DeviceType.UHF_RFID));

            BatteryInfoStruct battery = new BatteryInfoStruct();
            // GetBatteryInfo fills the struct passed by ref from the line whose index matches
            // BATTERY1.
            DeviceManager.GetBatteryInfo(DeviceManager.BatteryIndex.BATTERY1, ref battery);
            Assert.Equal("MAIN", battery.BatteryName);
            Assert.Equal(BatteryChemistryType.LION, (BatteryChemistryType)battery.Chemistry);
            Assert.Equal(BatteryPowerState.ONLINE_CHARGING, (BatteryPowerState)battery.PowerState);
            Assert.Equal(new[] { 2810, 3350, 3400, 7420, -1, 12, 31, 98 }, new[] { battery.RemainingCapacity, battery.FullChargedCapacity, battery.DesignedCapacity, battery.Voltage, battery.Rate, battery.TotalChargeIndex, battery.Temperature, battery.BatteryHealth });
            Assert.Equal("BT1", battery.BatteryID);
            Assert.Equal(new[] { 20260815, 1 }, new[] { battery.LastRecalibrationDate, battery.EnvironmentStatus });
        }

        [Fact]
        public void SampleShowsDevicesAndBatteriesAndRefreshes()
        {
            DeviceFile.Use(Devices);
            using (DeviceManagementSampleForm form = new DeviceManagementSampleForm())
            {
                form.Show();
                DataGridView devices = FormHelper.Control<DataGridView>(form, "dataGridView");
                DataGridView batteries = FormHelper.Control<DataGridView>(form, "dataGridViewBattery");

                // The device grid must have one row per DeviceType value minus one, not counting
                // the new-row placeholder, so adding an enum member changes this expectation.
                Assert.Equal(Enum.GetValues(typeof(DeviceType)).Length - 1, devices.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow));
                Assert.Equal(new object[] { "GPS", true, true, true }, Row(devices, 2));
                Assert.Equal(new object[] { "WWAN", true, false, false }, Row(devices, 6));
                // Battery rows hold the field name, then battery 1, then battery 2. Chemistry 0
                // shows as Unknown, and power states 5 and 2 show as Online Charging and
                // Discharging.
                Assert.Equal(new object[] { "Chemistry", "LION", "Unknown" }, Row(batteries, 1));
                Assert.Equal(new object[] { "PowerState", "Online Charging", "Discharging" }, Row(batteries, 2));
                Assert.Equal(new object[] { "Rate", "-", 5 }, Row(batteries, 7));
                Assert.Equal(new object[] { "EnvironmentStatus", "High", "-" }, Row(batteries, 13));

                // The rewritten file keeps the three device lines and a changed first battery,
                // with no second battery. After Refresh, power state 8 shows as Critical, and
                // battery 2's column falls to dashes in all 14 rows.
                DeviceFile.Use(Devices.Take(3).Concat(new[] { "battery 1 | MAIN | 1 | 8 | 100 | 3350 | 3400 | 6900 | 900 | 13 | 45 | 97 | BT1 | 20260815 | 0" }).ToArray());
                FormHelper.Control<Button>(form, "buttonRefresh").PerformClick();
                Assert.Equal(14, batteries.Rows.Cast<DataGridViewRow>().Count(row => !row.IsNewRow));
                Assert.Equal(new object[] { "PowerState", "Critical", "-" }, Row(batteries, 2));
                Assert.Equal(new object[] { "RemainingCapacity", 100, "-" }, Row(batteries, 3));
                Assert.Equal(new object[] { "EnvironmentStatus", "Normal", "-" }, Row(batteries, 13));
            }
        }
    }
}
