namespace SolteRix.MagStripeSample {
    partial class MagStripeSampleForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button LoadDeviceButton;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox DeviceComboBox;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox LogTextBox;
        private System.Windows.Forms.Button EnableReaderButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            LoadDeviceButton = new System.Windows.Forms.Button();
            label2 = new System.Windows.Forms.Label();
            DeviceComboBox = new System.Windows.Forms.ComboBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            LogTextBox = new System.Windows.Forms.TextBox();
            EnableReaderButton = new System.Windows.Forms.Button();
            groupBox1.SuspendLayout();
            this.SuspendLayout();
            //
            // LoadDeviceButton
            //
            LoadDeviceButton.Location = new System.Drawing.Point(12, 12);
            LoadDeviceButton.Name = "LoadDeviceButton";
            LoadDeviceButton.Size = new System.Drawing.Size(171, 23);
            LoadDeviceButton.TabIndex = 1;
            LoadDeviceButton.Text = "Load MagStripe Readers";
            LoadDeviceButton.UseVisualStyleBackColor = true;
            LoadDeviceButton.Click += new System.EventHandler(LoadDeviceButton_Click);
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(232, 17);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(91, 12);
            label2.TabIndex = 2;
            label2.Text = "Choose Readers:";
            //
            // DeviceComboBox
            //
            DeviceComboBox.FormattingEnabled = true;
            DeviceComboBox.Location = new System.Drawing.Point(329, 14);
            DeviceComboBox.Name = "DeviceComboBox";
            DeviceComboBox.Size = new System.Drawing.Size(170, 20);
            DeviceComboBox.TabIndex = 3;
            DeviceComboBox.SelectedIndexChanged += new System.EventHandler(DeviceComboBox_SelectedIndexChanged);
            //
            // groupBox1
            //
            groupBox1.Controls.Add(LogTextBox);
            groupBox1.Controls.Add(EnableReaderButton);
            groupBox1.Location = new System.Drawing.Point(12, 52);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(487, 205);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "MagStripe Reader";
            //
            // LogTextBox
            //
            LogTextBox.Location = new System.Drawing.Point(6, 57);
            LogTextBox.Multiline = true;
            LogTextBox.Name = "LogTextBox";
            LogTextBox.ReadOnly = true;
            LogTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            LogTextBox.Size = new System.Drawing.Size(463, 129);
            LogTextBox.TabIndex = 5;
            //
            // EnableReaderButton
            //
            EnableReaderButton.Location = new System.Drawing.Point(6, 18);
            EnableReaderButton.Name = "EnableReaderButton";
            EnableReaderButton.Size = new System.Drawing.Size(139, 23);
            EnableReaderButton.TabIndex = 0;
            EnableReaderButton.Text = "Enable Reader";
            EnableReaderButton.UseVisualStyleBackColor = true;
            EnableReaderButton.Click += new System.EventHandler(EnableReaderButton_Click);
            //
            // MagStripeSmapleForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(512, 270);
            this.Controls.Add(groupBox1);
            this.Controls.Add(DeviceComboBox);
            this.Controls.Add(label2);
            this.Controls.Add(LoadDeviceButton);
            this.Name = "MagStripeSmapleForm";
            this.Text = "MagStripeSmapleForm";
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
