namespace SolteRix.CameraSample
{
    partial class CameraSettingsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.CameraSettings = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ResolutionComboBox = new System.Windows.Forms.ComboBox();
            this.FrameRateComboBox = new System.Windows.Forms.ComboBox();
            this.ActiveCameraComboBox = new System.Windows.Forms.ComboBox();
            this.ZoomTrackBar = new System.Windows.Forms.TrackBar();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.RotateComboBox = new System.Windows.Forms.ComboBox();
            this.FlipComboBox = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.GammaScrollBar = new System.Windows.Forms.TrackBar();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.GainScrollBar = new System.Windows.Forms.TrackBar();
            this.SaturationScrollBar = new System.Windows.Forms.TrackBar();
            this.label10 = new System.Windows.Forms.Label();
            this.HueScrollBar = new System.Windows.Forms.TrackBar();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.SharpnessScrollBar = new System.Windows.Forms.TrackBar();
            this.label7 = new System.Windows.Forms.Label();
            this.ContrastScrollBar = new System.Windows.Forms.TrackBar();
            this.label5 = new System.Windows.Forms.Label();
            this.BrightnessScrollBar = new System.Windows.Forms.TrackBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.CameraSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomTrackBar)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GammaScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GainScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaturationScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.HueScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SharpnessScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContrastScrollBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrightnessScrollBar)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // CameraSettings
            // 
            this.CameraSettings.Controls.Add(this.label3);
            this.CameraSettings.Controls.Add(this.label2);
            this.CameraSettings.Controls.Add(this.label1);
            this.CameraSettings.Controls.Add(this.ResolutionComboBox);
            this.CameraSettings.Controls.Add(this.FrameRateComboBox);
            this.CameraSettings.Controls.Add(this.ActiveCameraComboBox);
            this.CameraSettings.Location = new System.Drawing.Point(12, 12);
            this.CameraSettings.Name = "CameraSettings";
            this.CameraSettings.Size = new System.Drawing.Size(200, 177);
            this.CameraSettings.TabIndex = 0;
            this.CameraSettings.TabStop = false;
            this.CameraSettings.Text = "Camera Settings";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 117);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "Resolution";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "Frame Rate";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "Active Camera";
            // 
            // ResolutionComboBox
            // 
            this.ResolutionComboBox.FormattingEnabled = true;
            this.ResolutionComboBox.Location = new System.Drawing.Point(18, 132);
            this.ResolutionComboBox.Name = "ResolutionComboBox";
            this.ResolutionComboBox.Size = new System.Drawing.Size(156, 20);
            this.ResolutionComboBox.TabIndex = 3;
            this.ResolutionComboBox.SelectedIndexChanged += new System.EventHandler(this.ResolutionComboBox_SelectedIndexChanged);
            // 
            // FrameRateComboBox
            // 
            this.FrameRateComboBox.FormattingEnabled = true;
            this.FrameRateComboBox.Location = new System.Drawing.Point(18, 81);
            this.FrameRateComboBox.Name = "FrameRateComboBox";
            this.FrameRateComboBox.Size = new System.Drawing.Size(156, 20);
            this.FrameRateComboBox.TabIndex = 2;
            this.FrameRateComboBox.SelectedIndexChanged += new System.EventHandler(this.FrameRateComboBox_SelectedIndexChanged);
            // 
            // ActiveCameraComboBox
            // 
            this.ActiveCameraComboBox.FormattingEnabled = true;
            this.ActiveCameraComboBox.Location = new System.Drawing.Point(18, 33);
            this.ActiveCameraComboBox.Name = "ActiveCameraComboBox";
            this.ActiveCameraComboBox.Size = new System.Drawing.Size(156, 20);
            this.ActiveCameraComboBox.TabIndex = 1;
            this.ActiveCameraComboBox.SelectedIndexChanged += new System.EventHandler(this.ActiveCameraComboBox_SelectedIndexChanged);
            // 
            // ZoomTrackBar
            // 
            this.ZoomTrackBar.LargeChange = 1;
            this.ZoomTrackBar.Location = new System.Drawing.Point(15, 37);
            this.ZoomTrackBar.Maximum = 80;
            this.ZoomTrackBar.Minimum = 10;
            this.ZoomTrackBar.Name = "ZoomTrackBar";
            this.ZoomTrackBar.Size = new System.Drawing.Size(286, 45);
            this.ZoomTrackBar.TabIndex = 12;
            this.ZoomTrackBar.TickFrequency = 10;
            this.ZoomTrackBar.Value = 10;
            this.ZoomTrackBar.Scroll += new System.EventHandler(this.ZoomTrackBar_Scroll);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.RotateComboBox);
            this.groupBox1.Controls.Add(this.FlipComboBox);
            this.groupBox1.Location = new System.Drawing.Point(12, 209);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 122);
            this.groupBox1.TabIndex = 13;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Orientation";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(16, 66);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(39, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "Rotate";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(24, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "Flip";
            // 
            // RotateComboBox
            // 
            this.RotateComboBox.FormattingEnabled = true;
            this.RotateComboBox.Location = new System.Drawing.Point(18, 81);
            this.RotateComboBox.Name = "RotateComboBox";
            this.RotateComboBox.Size = new System.Drawing.Size(156, 20);
            this.RotateComboBox.TabIndex = 14;
            this.RotateComboBox.SelectedIndexChanged += new System.EventHandler(this.RotateComboBox_SelectedIndexChanged);
            // 
            // FlipComboBox
            // 
            this.FlipComboBox.FormattingEnabled = true;
            this.FlipComboBox.Location = new System.Drawing.Point(18, 36);
            this.FlipComboBox.Name = "FlipComboBox";
            this.FlipComboBox.Size = new System.Drawing.Size(156, 20);
            this.FlipComboBox.TabIndex = 15;
            this.FlipComboBox.SelectedIndexChanged += new System.EventHandler(this.FlipComboBox_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.GammaScrollBar);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.GainScrollBar);
            this.groupBox2.Controls.Add(this.SaturationScrollBar);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.HueScrollBar);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.SharpnessScrollBar);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.ContrastScrollBar);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.BrightnessScrollBar);
            this.groupBox2.Location = new System.Drawing.Point(218, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(322, 230);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Image Properties";
            // 
            // GammaScrollBar
            // 
            this.GammaScrollBar.LargeChange = 1;
            this.GammaScrollBar.Location = new System.Drawing.Point(161, 171);
            this.GammaScrollBar.Maximum = 80;
            this.GammaScrollBar.Minimum = 10;
            this.GammaScrollBar.Name = "GammaScrollBar";
            this.GammaScrollBar.Size = new System.Drawing.Size(140, 45);
            this.GammaScrollBar.TabIndex = 37;
            this.GammaScrollBar.TickFrequency = 10;
            this.GammaScrollBar.Value = 10;
            this.GammaScrollBar.Scroll += new System.EventHandler(this.GammaScrollBar_Scroll);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(161, 161);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(43, 12);
            this.label12.TabIndex = 36;
            this.label12.Text = "Gamma";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(161, 125);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(28, 12);
            this.label11.TabIndex = 35;
            this.label11.Text = "Gain";
            // 
            // GainScrollBar
            // 
            this.GainScrollBar.LargeChange = 1;
            this.GainScrollBar.Location = new System.Drawing.Point(161, 135);
            this.GainScrollBar.Maximum = 80;
            this.GainScrollBar.Minimum = 10;
            this.GainScrollBar.Name = "GainScrollBar";
            this.GainScrollBar.Size = new System.Drawing.Size(140, 45);
            this.GainScrollBar.TabIndex = 34;
            this.GainScrollBar.TickFrequency = 10;
            this.GainScrollBar.Value = 10;
            this.GainScrollBar.Scroll += new System.EventHandler(this.GainScrollBar_Scroll);
            // 
            // SaturationScrollBar
            // 
            this.SaturationScrollBar.LargeChange = 1;
            this.SaturationScrollBar.Location = new System.Drawing.Point(161, 84);
            this.SaturationScrollBar.Maximum = 80;
            this.SaturationScrollBar.Minimum = 10;
            this.SaturationScrollBar.Name = "SaturationScrollBar";
            this.SaturationScrollBar.Size = new System.Drawing.Size(140, 45);
            this.SaturationScrollBar.TabIndex = 33;
            this.SaturationScrollBar.TickFrequency = 10;
            this.SaturationScrollBar.Value = 10;
            this.SaturationScrollBar.Scroll += new System.EventHandler(this.SaturationScrollBar_Scroll);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(163, 73);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 12);
            this.label10.TabIndex = 32;
            this.label10.Text = "Saturation";
            // 
            // HueScrollBar
            // 
            this.HueScrollBar.LargeChange = 1;
            this.HueScrollBar.Location = new System.Drawing.Point(161, 33);
            this.HueScrollBar.Maximum = 80;
            this.HueScrollBar.Minimum = 10;
            this.HueScrollBar.Name = "HueScrollBar";
            this.HueScrollBar.Size = new System.Drawing.Size(140, 45);
            this.HueScrollBar.TabIndex = 31;
            this.HueScrollBar.TickFrequency = 10;
            this.HueScrollBar.Value = 10;
            this.HueScrollBar.Scroll += new System.EventHandler(this.HueScrollBar_Scroll);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(161, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(25, 12);
            this.label9.TabIndex = 30;
            this.label9.Text = "Hue";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 125);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 12);
            this.label8.TabIndex = 28;
            this.label8.Text = "Sharpness";
            // 
            // SharpnessScrollBar
            // 
            this.SharpnessScrollBar.LargeChange = 1;
            this.SharpnessScrollBar.Location = new System.Drawing.Point(17, 135);
            this.SharpnessScrollBar.Maximum = 80;
            this.SharpnessScrollBar.Minimum = 10;
            this.SharpnessScrollBar.Name = "SharpnessScrollBar";
            this.SharpnessScrollBar.Size = new System.Drawing.Size(140, 45);
            this.SharpnessScrollBar.TabIndex = 27;
            this.SharpnessScrollBar.TickFrequency = 10;
            this.SharpnessScrollBar.Value = 10;
            this.SharpnessScrollBar.Scroll += new System.EventHandler(this.SharpnessScrollBar_Scroll);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(49, 12);
            this.label7.TabIndex = 26;
            this.label7.Text = "Contrast";
            // 
            // ContrastScrollBar
            // 
            this.ContrastScrollBar.LargeChange = 1;
            this.ContrastScrollBar.Location = new System.Drawing.Point(15, 84);
            this.ContrastScrollBar.Maximum = 80;
            this.ContrastScrollBar.Minimum = 10;
            this.ContrastScrollBar.Name = "ContrastScrollBar";
            this.ContrastScrollBar.Size = new System.Drawing.Size(140, 45);
            this.ContrastScrollBar.TabIndex = 25;
            this.ContrastScrollBar.TickFrequency = 10;
            this.ContrastScrollBar.Value = 10;
            this.ContrastScrollBar.Scroll += new System.EventHandler(this.ContrastScrollBar_Scroll);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 12);
            this.label5.TabIndex = 24;
            this.label5.Text = "Brightness";
            // 
            // BrightnessScrollBar
            // 
            this.BrightnessScrollBar.LargeChange = 1;
            this.BrightnessScrollBar.Location = new System.Drawing.Point(15, 33);
            this.BrightnessScrollBar.Maximum = 80;
            this.BrightnessScrollBar.Minimum = 10;
            this.BrightnessScrollBar.Name = "BrightnessScrollBar";
            this.BrightnessScrollBar.Size = new System.Drawing.Size(140, 45);
            this.BrightnessScrollBar.TabIndex = 23;
            this.BrightnessScrollBar.TickFrequency = 10;
            this.BrightnessScrollBar.Value = 10;
            this.BrightnessScrollBar.Scroll += new System.EventHandler(this.BrightnessScrollBar_Scroll);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label15);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.ZoomTrackBar);
            this.groupBox3.Location = new System.Drawing.Point(218, 248);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(322, 83);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Zoom";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(146, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(25, 12);
            this.label15.TabIndex = 40;
            this.label15.Text = "4.0x";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(276, 22);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(25, 12);
            this.label14.TabIndex = 39;
            this.label14.Text = "8.0x";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 22);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(25, 12);
            this.label13.TabIndex = 38;
            this.label13.Text = "1.0x";
            // 
            // CameraSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 367);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.CameraSettings);
            this.Name = "CameraSettingsForm";
            this.Text = "CameraSettingsForm";
            this.CameraSettings.ResumeLayout(false);
            this.CameraSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ZoomTrackBar)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GammaScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GainScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SaturationScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.HueScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SharpnessScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContrastScrollBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BrightnessScrollBar)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox CameraSettings;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ResolutionComboBox;
        private System.Windows.Forms.ComboBox FrameRateComboBox;
        private System.Windows.Forms.ComboBox ActiveCameraComboBox;
        private System.Windows.Forms.TrackBar ZoomTrackBar;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox RotateComboBox;
        private System.Windows.Forms.ComboBox FlipComboBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar BrightnessScrollBar;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TrackBar ContrastScrollBar;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TrackBar SharpnessScrollBar;
        private System.Windows.Forms.TrackBar HueScrollBar;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TrackBar SaturationScrollBar;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TrackBar GainScrollBar;
        private System.Windows.Forms.TrackBar GammaScrollBar;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
    }
}
