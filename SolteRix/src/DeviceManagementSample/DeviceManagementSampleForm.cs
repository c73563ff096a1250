/*
 * Shows a device status grid and a two-battery comparison grid, both filled from the DeviceManager
 * library. The constructor builds the controls and then calls DeviceManager.Initialize, so every
 * later query runs after that call. On Load, refresh fills the device grid with one row per
 * DeviceType and appends battery rows, while the Refresh button rebuilds only the battery grid.
 * Both battery paths read two BatteryInfoStruct values and pass each field, with a label, to
 * AddBatteryInfoRow, which picks the display format from that label.
 */
using Lorvolin.Dormenex.DeviceManagement;

namespace SolteRix.DeviceManagementSample
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;


    /// <summary>
    /// Lists every DeviceType except Unknown with its availability, BIOS and power flags, and shows
    /// two batteries side by side. Only the battery grid can be refreshed after Load.
    /// </summary>
    public class DeviceManagementSampleForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Device grid with four read-only columns, filled only by refresh; each row's values must
        /// follow the column order set in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceTypeCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsAvailableCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsEnabledInBIOSCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsPoweredOnCol;
        /// <summary>
        /// Battery grid with columns Item, Battery1 and Battery2, written only through
        /// AddBatteryInfoRow in that order.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewBattery;
        private System.Windows.Forms.DataGridViewTextBoxColumn Item;
        private System.Windows.Forms.DataGridViewTextBoxColumn Battery1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Battery2;
        private System.Windows.Forms.Button buttonRefresh;
        private System.Windows.Forms.GroupBox groupBox1;


        public DeviceManagementSampleForm()
        {
            // Controls must exist before anything touches the grids, and the Load handler is wired
            // here, so this call comes first.
            this.InitializeComponent();

            // Call initialize() when starting DeviceManager.
            Lorvolin.Dormenex.DeviceManagement.DeviceManager.Initialize();
        }


        /// <summary>
        /// Hooked to Load in InitializeComponent, so it runs after the constructor and its
        /// Initialize call.
        /// </summary>
        private void DeviceManagementSampleForm_Load(object sender, EventArgs e)
        {
            this.refresh();
        }


        /// <summary>
        /// Queries every device type and both batteries; shared by Load only, while
        /// buttonRefresh_Click repeats the battery part on its own.
        /// </summary>
        private void refresh()
        {
            // Clearing first keeps a second call from duplicating device rows.
            dataGridView.Rows.Clear();

            // Enum.GetValues yields each DeviceType value in order of its underlying number, so
            // rows appear in that order.
            foreach (DeviceType deviceType in Enum.GetValues(typeof(DeviceType)))
            {
                // Unknown is skipped, so it never reaches GetDeviceName or the three DeviceManager
                // queries.
                if (deviceType != DeviceType.Unknown)
                {
                    bool isAvailableDevice = DeviceManager.IsDeviceAvailable(deviceType);
                    bool isEnabledDeviceInBIOS = DeviceManager.IsDeviceEnabledInBIOS(deviceType);
                    bool isPoweredOn = DeviceManager.IsDevicePoweredOn(deviceType);

                    // Array order is name, available, BIOS, powered, matching DeviceTypeCol
                    // through IsPoweredOnCol; reordering either side shifts values under the wrong
                    // headers.
                    dataGridView.Rows.Add(new object[]{this.GetDeviceName(deviceType), isAvailableDevice, isEnabledDeviceInBIOS, isPoweredOn});
                }
            }

            // Fresh structs are handed by ref so GetBatteryInfo can fill them; its return value is
            // not checked here.
            BatteryInfoStruct battery1Info = new BatteryInfoStruct();
            BatteryInfoStruct battery2Info = new BatteryInfoStruct();

            DeviceManager.GetBatteryInfo(DeviceManager.BatteryIndex.BATTERY1, ref battery1Info);
            DeviceManager.GetBatteryInfo(DeviceManager.BatteryIndex.BATTERY2, ref battery2Info);

            // Each label must match a literal tested in AddBatteryInfoRow, since that string alone
            // selects formatting; a label that matches no branch, like BatteryName or BatteryID,
            // shows its raw value.
            AddBatteryInfoRow("BatteryName", battery1Info.BatteryName, battery2Info.BatteryName);
            AddBatteryInfoRow("Chemistry", battery1Info.Chemistry, battery2Info.Chemistry);
            AddBatteryInfoRow("PowerState", battery1Info.PowerState, battery2Info.PowerState);
            AddBatteryInfoRow("RemainingCapacity", battery1Info.RemainingCapacity, battery2Info.RemainingCapacity);
            AddBatteryInfoRow("FullChargedCapacity", battery1Info.FullChargedCapacity, battery2Info.FullChargedCapacity);
            AddBatteryInfoRow("DesignedCapacity", battery1Info.DesignedCapacity, battery2Info.DesignedCapacity);
            AddBatteryInfoRow("Voltage", battery1Info.Voltage, battery2Info.Voltage);
            AddBatteryInfoRow("Rate", battery1Info.Rate, battery2Info.Rate);
            AddBatteryInfoRow("TotalChargeIndex", battery1Info.TotalChargeIndex, battery2Info.TotalChargeIndex);
            AddBatteryInfoRow("Temperature", battery1Info.Temperature, battery2Info.Temperature);
            AddBatteryInfoRow("BatteryHealth", battery1Info.BatteryHealth, battery2Info.BatteryHealth);
            AddBatteryInfoRow("BatteryID", battery1Info.BatteryID, battery2Info.BatteryID);
            AddBatteryInfoRow("LastRecalibrationDate", battery1Info.LastRecalibrationDate, battery2Info.LastRecalibrationDate);
            AddBatteryInfoRow("EnvironmentStatus", battery1Info.EnvironmentStatus, battery2Info.EnvironmentStatus);
        }


        /// <summary>
        /// Maps each listed DeviceType to display text; any type without a case, including Unknown
        /// if it were passed, gets the default string.
        /// </summary>
        private string GetDeviceName(DeviceType type)
        {
            switch (type)
            {
                case DeviceType.Barcode:
                    return "Barcode reader (Serial port)";
                case DeviceType.RearCamera:
                    return "Rear Camera";
                case DeviceType.GPS:
                    return "GPS";
                case DeviceType.BlueTooth:
                    return "Bluetooth";
                case DeviceType.FingerPrintReader:
                    return "Finger Print Reader";
                case DeviceType.WLAN:
                    return "WLAN";
                case DeviceType.WWAN:
                    return "WWAN";
                case DeviceType.FrontCamera:
                    return "Front Camera";
                case DeviceType.RFID:
                    return "RFID";
                case DeviceType.SmartCard:
                    return "Smart Card Reader";
                case DeviceType.UHF_RFID:
                    return "UHF RFID";
                case DeviceType.USB_3:
                    return "USB 3.0";
                case DeviceType.TouchScreen:
                    return "Touch Screen";
                case DeviceType.Barcode_USB:
                    return "Barcode reader (USB)";
                case DeviceType.Barcode_USB_Honeywell:
                    return "Honeywell barcode reader (USB)";
                default:
                    return "Uknown Device";
            }
        }


        /// <summary>
        /// CHEMISTRY_UNKNOWN shows as "Unknown"; any chemistry without a case shows as "-".
        /// </summary>
        private string GetBatteryType(BatteryChemistryType type)
        {
            // Only two chemistries have text; a value such as one not listed here falls to the
            // default dash.
            switch (type)
            {
                case BatteryChemistryType.CHEMISTRY_UNKNOWN:
                    return "Unknown";
                case BatteryChemistryType.LION:
                    return "LION";
                default:
                    return "-";
            }
        }


        /// <summary>
        /// POWERSTATE_UNKNOWN shows as "Unknown"; any state without a case shows as "-".
        /// </summary>
        private string GetPowerState(BatteryPowerState state)
        {
            // Each named power state has its own text, and any value outside the six cases shows
            // as a dash.
            switch (state)
            {
                case BatteryPowerState.CHARGING:
                    return "Charging";
                case BatteryPowerState.CRITICAL:
                    return "Critical";
                case BatteryPowerState.DISCHARGING:
                    return "Discharging";
                case BatteryPowerState.ONLINE:
                    return "Online";
                case BatteryPowerState.ONLINE_CHARGING:
                    return "Online Charging";
                case BatteryPowerState.POWERSTATE_UNKNOWN:
                    return "Unknown";
                default:
                    return "-";
            }
        }


        /// <summary>
        /// Hooked to the button's Click in InitializeComponent; rebuilds the battery grid with the
        /// same fourteen labels, in the same order, as refresh.
        /// </summary>
        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // Get information about the battery power must be called.
            BatteryInfoStruct battery1Info = new BatteryInfoStruct();
            BatteryInfoStruct battery2Info = new BatteryInfoStruct();

            // Both batteries are read before the grid is cleared, so the grid is emptied and
            // refilled in one pass.
            DeviceManager.GetBatteryInfo(DeviceManager.BatteryIndex.BATTERY1, ref battery1Info);
            DeviceManager.GetBatteryInfo(DeviceManager.BatteryIndex.BATTERY2, ref battery2Info);

            // Clearing here keeps repeated clicks from stacking rows.
            dataGridViewBattery.Rows.Clear();

            AddBatteryInfoRow("BatteryName", battery1Info.BatteryName, battery2Info.BatteryName);
            AddBatteryInfoRow("Chemistry", battery1Info.Chemistry, battery2Info.Chemistry);
            AddBatteryInfoRow("PowerState", battery1Info.PowerState, battery2Info.PowerState);
            AddBatteryInfoRow("RemainingCapacity", battery1Info.RemainingCapacity, battery2Info.RemainingCapacity);
            AddBatteryInfoRow("FullChargedCapacity", battery1Info.FullChargedCapacity, battery2Info.FullChargedCapacity);
            AddBatteryInfoRow("DesignedCapacity", battery1Info.DesignedCapacity, battery2Info.DesignedCapacity);
            AddBatteryInfoRow("Voltage", battery1Info.Voltage, battery2Info.Voltage);
            AddBatteryInfoRow("Rate", battery1Info.Rate, battery2Info.Rate);
            AddBatteryInfoRow("TotalChargeIndex", battery1Info.TotalChargeIndex, battery2Info.TotalChargeIndex);
            AddBatteryInfoRow("Temperature", battery1Info.Temperature, battery2Info.Temperature);
            AddBatteryInfoRow("BatteryHealth", battery1Info.BatteryHealth, battery2Info.BatteryHealth);
            AddBatteryInfoRow("BatteryID", battery1Info.BatteryID, battery2Info.BatteryID);
            AddBatteryInfoRow("LastRecalibrationDate", battery1Info.LastRecalibrationDate, battery2Info.LastRecalibrationDate);
            AddBatteryInfoRow("EnvironmentStatus", battery1Info.EnvironmentStatus, battery2Info.EnvironmentStatus); 
        }


        /// <summary>
        /// Turns one field from each battery into display values and appends one row; b1 and b2 are
        /// boxed, so the casts below require the boxed type to match the cast exactly or an
        /// InvalidCastException is thrown.
        /// </summary>
        private void AddBatteryInfoRow(String ItemName, Object b1, Object b2)
        {
            // create display data
            Object displayData1 = b1;
            Object displayData2 = b2;

            // Branches are chosen by exact, case-sensitive label text; Chemistry and PowerState go
            // through the lookup methods, EnvironmentStatus gets words, numeric fields only get -1
            // replaced.
            if (ItemName == "Chemistry")
            {
                displayData1 = GetBatteryType((BatteryChemistryType)b1);
                displayData2 = GetBatteryType((BatteryChemistryType)b2);
            }
            else if (ItemName == "PowerState")
            {
                displayData1 = GetPowerState((BatteryPowerState)b1);
                displayData2 = GetPowerState((BatteryPowerState)b2);
            }
            else if (ItemName == "EnvironmentStatus")
            {
                // Each battery is mapped on its own; for example b1 = 0 and b2 = -1 give "Normal"
                // and "-", while a value such as 2 matches no test and stays as the raw number.
                if ((int)b1 == -1)
                {
                    displayData1 = "-";
                }
                else if ((int)b1 == 0)
                {
                    displayData1 = "Normal";
                }
                else if ((int)b1 == 1)
                {
                    displayData1 = "High";
                }

                if ((int)b2 == -1)
                {
                    displayData2 = "-";
                }
                else if ((int)b2 == 0)
                {
                    displayData2 = "Normal";
                }
                else if ((int)b2 == 1)
                {
                    displayData2 = "High";
                }

            }
            else if ((ItemName == "RemainingCapacity") ||
                     (ItemName == "FullChargedCapacity") ||
                     (ItemName == "DesignedCapacity") ||
                     (ItemName == "Voltage") ||
                     (ItemName == "Rate") ||
                     (ItemName == "TotalChargeIndex") ||
                     (ItemName == "Temperature") ||
                     (ItemName == "BatteryHealth") ||
                     (ItemName == "LastRecalibrationDate"))
            {
                // check -1
                if ((int)b1 == -1)
                {
                    // For example RemainingCapacity of -1 shows as "-", while 0 or any other value
                    // passes through unchanged.
                    displayData1 = "-";
                }

                if ((int)b2 == -1)
                {
                    displayData2 = "-";
                }
            }

            // add value
            dataGridViewBattery.Rows.Add(new object[] { ItemName, displayData1, displayData2 });
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the disposing path and only if the container
            // was created.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            // Runs on both paths so the Form base class always releases its own resources.
            base.Dispose(disposing);
        }


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.DeviceTypeCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsAvailableCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsEnabledInBIOSCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsPoweredOnCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewBattery = new System.Windows.Forms.DataGridView();
            this.Item = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Battery1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Battery2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBattery)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DeviceTypeCol,
            this.IsAvailableCol,
            this.IsEnabledInBIOSCol,
            this.IsPoweredOnCol});
            this.dataGridView.Location = new System.Drawing.Point(12, 22);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowTemplate.Height = 21;
            this.dataGridView.Size = new System.Drawing.Size(377, 353);
            this.dataGridView.TabIndex = 0;
            // 
            // DeviceTypeCol
            // 
            this.DeviceTypeCol.HeaderText = "Device Type";
            this.DeviceTypeCol.Name = "DeviceTypeCol";
            this.DeviceTypeCol.ReadOnly = true;
            // 
            // IsAvailableCol
            // 
            this.IsAvailableCol.HeaderText = "Is Available";
            this.IsAvailableCol.Name = "IsAvailableCol";
            this.IsAvailableCol.ReadOnly = true;
            // 
            // IsEnabledInBIOSCol
            // 
            this.IsEnabledInBIOSCol.HeaderText = "Is Enabled In BIOS";
            this.IsEnabledInBIOSCol.Name = "IsEnabledInBIOSCol";
            this.IsEnabledInBIOSCol.ReadOnly = true;
            // 
            // IsPoweredOnCol
            // 
            this.IsPoweredOnCol.HeaderText = "Is Powered On";
            this.IsPoweredOnCol.Name = "IsPoweredOnCol";
            this.IsPoweredOnCol.ReadOnly = true;
            // 
            // dataGridViewBattery
            // 
            this.dataGridViewBattery.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewBattery.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Item,
            this.Battery1,
            this.Battery2});
            this.dataGridViewBattery.Location = new System.Drawing.Point(14, 18);
            this.dataGridViewBattery.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridViewBattery.Name = "dataGridViewBattery";
            this.dataGridViewBattery.RowTemplate.Height = 27;
            this.dataGridViewBattery.Size = new System.Drawing.Size(441, 335);
            this.dataGridViewBattery.TabIndex = 1;
            // 
            // Item
            // 
            this.Item.HeaderText = "Item";
            this.Item.Name = "Item";
            // 
            // Battery1
            // 
            this.Battery1.HeaderText = "Battery1";
            this.Battery1.Name = "Battery1";
            // 
            // Battery2
            // 
            this.Battery2.HeaderText = "Battery2";
            this.Battery2.Name = "Battery2";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(374, 357);
            this.buttonRefresh.Margin = new System.Windows.Forms.Padding(2);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(81, 23);
            this.buttonRefresh.TabIndex = 2;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonRefresh);
            this.groupBox1.Controls.Add(this.dataGridViewBattery);
            this.groupBox1.Location = new System.Drawing.Point(404, 13);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(459, 384);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Battery";
            // 
            // DeviceManagementSampleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(874, 408);
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "DeviceManagementSampleForm";
            this.Text = "DeviceManagementSampleForm";
            this.Load += new System.EventHandler(this.DeviceManagementSampleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewBattery)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
