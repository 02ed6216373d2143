namespace StkImExTool
{
    partial class Main_Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main_Form));
            this.Import_groupBox = new System.Windows.Forms.GroupBox();
            this.ImpVehicle_comboBox = new System.Windows.Forms.ComboBox();
            this.ImpVehicle_label = new System.Windows.Forms.Label();
            this.ImpImp_button = new System.Windows.Forms.Button();
            this.ImpBrowse_button = new System.Windows.Forms.Button();
            this.ImpFile_textBox = new System.Windows.Forms.TextBox();
            this.EphFileLoc_label = new System.Windows.Forms.Label();
            this.Export_groupBox = new System.Windows.Forms.GroupBox();
            this.ExpEphTo_label = new System.Windows.Forms.Label();
            this.ExpWhatEph_label = new System.Windows.Forms.Label();
            this.ExpWhatEph1_checkBox = new System.Windows.Forms.CheckBox();
            this.ExpWhatEph0_checkBox = new System.Windows.Forms.CheckBox();
            this.ExpTo_comboBox = new System.Windows.Forms.ComboBox();
            this.ExpFrom_comboBox = new System.Windows.Forms.ComboBox();
            this.ExpEphFrom_label = new System.Windows.Forms.Label();
            this.ExpEph_button = new System.Windows.Forms.Button();
            this.ExpEphBrowse_button = new System.Windows.Forms.Button();
            this.ExpEph_textBox = new System.Windows.Forms.TextBox();
            this.ExpEph_label = new System.Windows.Forms.Label();
            this.ExpRec_comboBox = new System.Windows.Forms.ComboBox();
            this.ExpTrans_comboBox = new System.Windows.Forms.ComboBox();
            this.ExpRec_label = new System.Windows.Forms.Label();
            this.ExpTrans_label = new System.Windows.Forms.Label();
            this.ExpProf_button = new System.Windows.Forms.Button();
            this.ExpFadProfBrowse_button = new System.Windows.Forms.Button();
            this.ExpFadProf_textBox = new System.Windows.Forms.TextBox();
            this.ExpFadProf_label = new System.Windows.Forms.Label();
            this.AttachScen_button = new System.Windows.Forms.Button();
            this.Status_comboBox = new System.Windows.Forms.ComboBox();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.ExpFader_groupBox = new System.Windows.Forms.GroupBox();
            this.Import_groupBox.SuspendLayout();
            this.Export_groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.ExpFader_groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Import_groupBox
            // 
            this.Import_groupBox.Controls.Add(this.ImpVehicle_comboBox);
            this.Import_groupBox.Controls.Add(this.ImpVehicle_label);
            this.Import_groupBox.Controls.Add(this.ImpImp_button);
            this.Import_groupBox.Controls.Add(this.ImpBrowse_button);
            this.Import_groupBox.Controls.Add(this.ImpFile_textBox);
            this.Import_groupBox.Controls.Add(this.EphFileLoc_label);
            this.Import_groupBox.Location = new System.Drawing.Point(3, 71);
            this.Import_groupBox.Name = "Import_groupBox";
            this.Import_groupBox.Size = new System.Drawing.Size(554, 130);
            this.Import_groupBox.TabIndex = 1;
            this.Import_groupBox.TabStop = false;
            this.Import_groupBox.Text = "Import Ephemeris into STK";
            this.Import_groupBox.Enter += new System.EventHandler(this.Import_groupBox_Enter);
            // 
            // ImpVehicle_comboBox
            // 
            this.ImpVehicle_comboBox.FormattingEnabled = true;
            this.ImpVehicle_comboBox.Location = new System.Drawing.Point(131, 23);
            this.ImpVehicle_comboBox.Name = "ImpVehicle_comboBox";
            this.ImpVehicle_comboBox.Size = new System.Drawing.Size(378, 21);
            this.ImpVehicle_comboBox.TabIndex = 23;
            this.ImpVehicle_comboBox.Text = "no vehicle detected";
            // 
            // ImpVehicle_label
            // 
            this.ImpVehicle_label.AutoSize = true;
            this.ImpVehicle_label.Location = new System.Drawing.Point(8, 26);
            this.ImpVehicle_label.Name = "ImpVehicle_label";
            this.ImpVehicle_label.Size = new System.Drawing.Size(102, 13);
            this.ImpVehicle_label.TabIndex = 5;
            this.ImpVehicle_label.Text = "Assign Ephemeris to";
            // 
            // ImpImp_button
            // 
            this.ImpImp_button.Location = new System.Drawing.Point(9, 76);
            this.ImpImp_button.Name = "ImpImp_button";
            this.ImpImp_button.Size = new System.Drawing.Size(534, 45);
            this.ImpImp_button.TabIndex = 4;
            this.ImpImp_button.Text = "Import Ephemeris";
            this.ImpImp_button.UseVisualStyleBackColor = true;
            this.ImpImp_button.Click += new System.EventHandler(this.Import_button_Click);
            // 
            // ImpBrowse_button
            // 
            this.ImpBrowse_button.Location = new System.Drawing.Point(511, 48);
            this.ImpBrowse_button.Name = "ImpBrowse_button";
            this.ImpBrowse_button.Size = new System.Drawing.Size(30, 23);
            this.ImpBrowse_button.TabIndex = 3;
            this.ImpBrowse_button.Text = "...";
            this.ImpBrowse_button.UseVisualStyleBackColor = true;
            this.ImpBrowse_button.Click += new System.EventHandler(this.ImpBrowse_button_Click);
            // 
            // ImpFile_textBox
            // 
            this.ImpFile_textBox.Location = new System.Drawing.Point(131, 50);
            this.ImpFile_textBox.Name = "ImpFile_textBox";
            this.ImpFile_textBox.Size = new System.Drawing.Size(378, 20);
            this.ImpFile_textBox.TabIndex = 2;
            // 
            // EphFileLoc_label
            // 
            this.EphFileLoc_label.AutoSize = true;
            this.EphFileLoc_label.Location = new System.Drawing.Point(8, 53);
            this.EphFileLoc_label.Name = "EphFileLoc_label";
            this.EphFileLoc_label.Size = new System.Drawing.Size(119, 13);
            this.EphFileLoc_label.TabIndex = 0;
            this.EphFileLoc_label.Text = "Ephemeris File Location";
            // 
            // Export_groupBox
            // 
            this.Export_groupBox.Controls.Add(this.ExpEphTo_label);
            this.Export_groupBox.Controls.Add(this.ExpWhatEph_label);
            this.Export_groupBox.Controls.Add(this.ExpWhatEph1_checkBox);
            this.Export_groupBox.Controls.Add(this.ExpWhatEph0_checkBox);
            this.Export_groupBox.Controls.Add(this.ExpTo_comboBox);
            this.Export_groupBox.Controls.Add(this.ExpFrom_comboBox);
            this.Export_groupBox.Controls.Add(this.ExpEphFrom_label);
            this.Export_groupBox.Controls.Add(this.ExpEph_button);
            this.Export_groupBox.Controls.Add(this.ExpEphBrowse_button);
            this.Export_groupBox.Controls.Add(this.ExpEph_textBox);
            this.Export_groupBox.Controls.Add(this.ExpEph_label);
            this.Export_groupBox.Location = new System.Drawing.Point(3, 210);
            this.Export_groupBox.Name = "Export_groupBox";
            this.Export_groupBox.Size = new System.Drawing.Size(554, 170);
            this.Export_groupBox.TabIndex = 2;
            this.Export_groupBox.TabStop = false;
            this.Export_groupBox.Text = "Export Ephemeris from STK";
            // 
            // ExpEphTo_label
            // 
            this.ExpEphTo_label.AutoSize = true;
            this.ExpEphTo_label.Location = new System.Drawing.Point(113, 71);
            this.ExpEphTo_label.Name = "ExpEphTo_label";
            this.ExpEphTo_label.Size = new System.Drawing.Size(16, 13);
            this.ExpEphTo_label.TabIndex = 32;
            this.ExpEphTo_label.Text = "to";
            // 
            // ExpWhatEph_label
            // 
            this.ExpWhatEph_label.AutoSize = true;
            this.ExpWhatEph_label.Location = new System.Drawing.Point(512, 15);
            this.ExpWhatEph_label.Name = "ExpWhatEph_label";
            this.ExpWhatEph_label.Size = new System.Drawing.Size(36, 13);
            this.ExpWhatEph_label.TabIndex = 26;
            this.ExpWhatEph_label.Text = "export";
            // 
            // ExpWhatEph1_checkBox
            // 
            this.ExpWhatEph1_checkBox.AutoSize = true;
            this.ExpWhatEph1_checkBox.Location = new System.Drawing.Point(527, 65);
            this.ExpWhatEph1_checkBox.Name = "ExpWhatEph1_checkBox";
            this.ExpWhatEph1_checkBox.Size = new System.Drawing.Size(15, 14);
            this.ExpWhatEph1_checkBox.TabIndex = 25;
            this.ExpWhatEph1_checkBox.UseVisualStyleBackColor = true;
            this.ExpWhatEph1_checkBox.CheckedChanged += new System.EventHandler(this.ExpWhatEph1_checkBox_CheckedChanged);
            // 
            // ExpWhatEph0_checkBox
            // 
            this.ExpWhatEph0_checkBox.AutoSize = true;
            this.ExpWhatEph0_checkBox.Checked = true;
            this.ExpWhatEph0_checkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ExpWhatEph0_checkBox.Location = new System.Drawing.Point(527, 38);
            this.ExpWhatEph0_checkBox.Name = "ExpWhatEph0_checkBox";
            this.ExpWhatEph0_checkBox.Size = new System.Drawing.Size(15, 14);
            this.ExpWhatEph0_checkBox.TabIndex = 24;
            this.ExpWhatEph0_checkBox.UseVisualStyleBackColor = true;
            this.ExpWhatEph0_checkBox.CheckedChanged += new System.EventHandler(this.ExpWhatEph0_checkBox_CheckedChanged);
            // 
            // ExpTo_comboBox
            // 
            this.ExpTo_comboBox.FormattingEnabled = true;
            this.ExpTo_comboBox.Location = new System.Drawing.Point(132, 68);
            this.ExpTo_comboBox.Name = "ExpTo_comboBox";
            this.ExpTo_comboBox.Size = new System.Drawing.Size(377, 21);
            this.ExpTo_comboBox.TabIndex = 23;
            this.ExpTo_comboBox.Text = "no vehicle detected";
            // 
            // ExpFrom_comboBox
            // 
            this.ExpFrom_comboBox.FormattingEnabled = true;
            this.ExpFrom_comboBox.Location = new System.Drawing.Point(132, 41);
            this.ExpFrom_comboBox.Name = "ExpFrom_comboBox";
            this.ExpFrom_comboBox.Size = new System.Drawing.Size(377, 21);
            this.ExpFrom_comboBox.TabIndex = 22;
            this.ExpFrom_comboBox.Text = "no vehicle detected";
            // 
            // ExpEphFrom_label
            // 
            this.ExpEphFrom_label.AutoSize = true;
            this.ExpEphFrom_label.Location = new System.Drawing.Point(6, 44);
            this.ExpEphFrom_label.Name = "ExpEphFrom_label";
            this.ExpEphFrom_label.Size = new System.Drawing.Size(123, 13);
            this.ExpEphFrom_label.TabIndex = 20;
            this.ExpEphFrom_label.Text = "Signal is transmitted from";
            // 
            // ExpEph_button
            // 
            this.ExpEph_button.Location = new System.Drawing.Point(9, 121);
            this.ExpEph_button.Name = "ExpEph_button";
            this.ExpEph_button.Size = new System.Drawing.Size(533, 42);
            this.ExpEph_button.TabIndex = 13;
            this.ExpEph_button.Text = "Export Ephemeris";
            this.ExpEph_button.UseVisualStyleBackColor = true;
            this.ExpEph_button.Click += new System.EventHandler(this.ExpEph_button_Click);
            // 
            // ExpEphBrowse_button
            // 
            this.ExpEphBrowse_button.Location = new System.Drawing.Point(511, 92);
            this.ExpEphBrowse_button.Name = "ExpEphBrowse_button";
            this.ExpEphBrowse_button.Size = new System.Drawing.Size(30, 23);
            this.ExpEphBrowse_button.TabIndex = 10;
            this.ExpEphBrowse_button.Text = "...";
            this.ExpEphBrowse_button.UseVisualStyleBackColor = true;
            this.ExpEphBrowse_button.Click += new System.EventHandler(this.ExpEphBrowse_button_Click);
            // 
            // ExpEph_textBox
            // 
            this.ExpEph_textBox.Location = new System.Drawing.Point(131, 94);
            this.ExpEph_textBox.Name = "ExpEph_textBox";
            this.ExpEph_textBox.Size = new System.Drawing.Size(378, 20);
            this.ExpEph_textBox.TabIndex = 9;
            // 
            // ExpEph_label
            // 
            this.ExpEph_label.AutoSize = true;
            this.ExpEph_label.Location = new System.Drawing.Point(6, 96);
            this.ExpEph_label.Name = "ExpEph_label";
            this.ExpEph_label.Size = new System.Drawing.Size(119, 13);
            this.ExpEph_label.TabIndex = 8;
            this.ExpEph_label.Text = "Ephemeris File Location";
            // 
            // ExpRec_comboBox
            // 
            this.ExpRec_comboBox.FormattingEnabled = true;
            this.ExpRec_comboBox.Location = new System.Drawing.Point(130, 41);
            this.ExpRec_comboBox.Name = "ExpRec_comboBox";
            this.ExpRec_comboBox.Size = new System.Drawing.Size(377, 21);
            this.ExpRec_comboBox.TabIndex = 31;
            this.ExpRec_comboBox.Text = "not detected";
            // 
            // ExpTrans_comboBox
            // 
            this.ExpTrans_comboBox.FormattingEnabled = true;
            this.ExpTrans_comboBox.Location = new System.Drawing.Point(130, 14);
            this.ExpTrans_comboBox.Name = "ExpTrans_comboBox";
            this.ExpTrans_comboBox.Size = new System.Drawing.Size(377, 21);
            this.ExpTrans_comboBox.TabIndex = 30;
            this.ExpTrans_comboBox.Text = "not detected";
            // 
            // ExpRec_label
            // 
            this.ExpRec_label.AutoSize = true;
            this.ExpRec_label.Location = new System.Drawing.Point(6, 44);
            this.ExpRec_label.Name = "ExpRec_label";
            this.ExpRec_label.Size = new System.Drawing.Size(50, 13);
            this.ExpRec_label.TabIndex = 29;
            this.ExpRec_label.Text = "Receiver";
            // 
            // ExpTrans_label
            // 
            this.ExpTrans_label.AutoSize = true;
            this.ExpTrans_label.Location = new System.Drawing.Point(6, 17);
            this.ExpTrans_label.Name = "ExpTrans_label";
            this.ExpTrans_label.Size = new System.Drawing.Size(59, 13);
            this.ExpTrans_label.TabIndex = 28;
            this.ExpTrans_label.Text = "Transmitter";
            // 
            // ExpProf_button
            // 
            this.ExpProf_button.Location = new System.Drawing.Point(9, 94);
            this.ExpProf_button.Name = "ExpProf_button";
            this.ExpProf_button.Size = new System.Drawing.Size(530, 42);
            this.ExpProf_button.TabIndex = 18;
            this.ExpProf_button.Text = "Export Fader Data";
            this.ExpProf_button.UseVisualStyleBackColor = true;
            this.ExpProf_button.Click += new System.EventHandler(this.ExpProf_button_Click);
            // 
            // ExpFadProfBrowse_button
            // 
            this.ExpFadProfBrowse_button.Location = new System.Drawing.Point(509, 65);
            this.ExpFadProfBrowse_button.Name = "ExpFadProfBrowse_button";
            this.ExpFadProfBrowse_button.Size = new System.Drawing.Size(30, 23);
            this.ExpFadProfBrowse_button.TabIndex = 16;
            this.ExpFadProfBrowse_button.Text = "...";
            this.ExpFadProfBrowse_button.UseVisualStyleBackColor = true;
            this.ExpFadProfBrowse_button.Click += new System.EventHandler(this.ExpFadProfBrowse_button_Click);
            // 
            // ExpFadProf_textBox
            // 
            this.ExpFadProf_textBox.Location = new System.Drawing.Point(129, 68);
            this.ExpFadProf_textBox.Name = "ExpFadProf_textBox";
            this.ExpFadProf_textBox.Size = new System.Drawing.Size(378, 20);
            this.ExpFadProf_textBox.TabIndex = 15;
            // 
            // ExpFadProf_label
            // 
            this.ExpFadProf_label.AutoSize = true;
            this.ExpFadProf_label.Location = new System.Drawing.Point(6, 71);
            this.ExpFadProf_label.Name = "ExpFadProf_label";
            this.ExpFadProf_label.Size = new System.Drawing.Size(97, 13);
            this.ExpFadProf_label.TabIndex = 14;
            this.ExpFadProf_label.Text = "Fader File Location";
            // 
            // AttachScen_button
            // 
            this.AttachScen_button.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AttachScen_button.Location = new System.Drawing.Point(12, 12);
            this.AttachScen_button.Name = "AttachScen_button";
            this.AttachScen_button.Size = new System.Drawing.Size(477, 42);
            this.AttachScen_button.TabIndex = 27;
            this.AttachScen_button.Text = "Attach to Open Scenario";
            this.AttachScen_button.UseVisualStyleBackColor = true;
            this.AttachScen_button.Click += new System.EventHandler(this.ExpLoadScen_button_Click);
            // 
            // Status_comboBox
            // 
            this.Status_comboBox.FormattingEnabled = true;
            this.Status_comboBox.Location = new System.Drawing.Point(3, 534);
            this.Status_comboBox.Name = "Status_comboBox";
            this.Status_comboBox.Size = new System.Drawing.Size(554, 21);
            this.Status_comboBox.TabIndex = 28;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(3, 561);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(554, 23);
            this.ProgressBar.Step = 1;
            this.ProgressBar.TabIndex = 29;
            // 
            // pictureBox
            // 
            this.pictureBox.Image = global::StkImExTool.Properties.Resources.reddot;
            this.pictureBox.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBox.InitialImage")));
            this.pictureBox.Location = new System.Drawing.Point(505, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(39, 39);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 30;
            this.pictureBox.TabStop = false;
            // 
            // ExpFader_groupBox
            // 
            this.ExpFader_groupBox.Controls.Add(this.ExpProf_button);
            this.ExpFader_groupBox.Controls.Add(this.ExpRec_comboBox);
            this.ExpFader_groupBox.Controls.Add(this.ExpFadProf_label);
            this.ExpFader_groupBox.Controls.Add(this.ExpTrans_comboBox);
            this.ExpFader_groupBox.Controls.Add(this.ExpFadProf_textBox);
            this.ExpFader_groupBox.Controls.Add(this.ExpRec_label);
            this.ExpFader_groupBox.Controls.Add(this.ExpFadProfBrowse_button);
            this.ExpFader_groupBox.Controls.Add(this.ExpTrans_label);
            this.ExpFader_groupBox.Location = new System.Drawing.Point(3, 386);
            this.ExpFader_groupBox.Name = "ExpFader_groupBox";
            this.ExpFader_groupBox.Size = new System.Drawing.Size(554, 142);
            this.ExpFader_groupBox.TabIndex = 31;
            this.ExpFader_groupBox.TabStop = false;
            this.ExpFader_groupBox.Text = "Export Fader Data from STK";
            this.ExpFader_groupBox.Enter += new System.EventHandler(this.ExpFader_groupBox_Enter);
            // 
            // Main_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(561, 589);
            this.Controls.Add(this.ExpFader_groupBox);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.ProgressBar);
            this.Controls.Add(this.Status_comboBox);
            this.Controls.Add(this.AttachScen_button);
            this.Controls.Add(this.Export_groupBox);
            this.Controls.Add(this.Import_groupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Main_Form";
            this.Text = "SELTEZO Dynamic Scenario Simulation <-> AGI STK  - Import/Export Tool";
            this.Load += new System.EventHandler(this.Main_Form_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_Form_FormClosing);
            this.Import_groupBox.ResumeLayout(false);
            this.Import_groupBox.PerformLayout();
            this.Export_groupBox.ResumeLayout(false);
            this.Export_groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ExpFader_groupBox.ResumeLayout(false);
            this.ExpFader_groupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox Import_groupBox;
        private System.Windows.Forms.GroupBox Export_groupBox;
        private System.Windows.Forms.Label EphFileLoc_label;
        private System.Windows.Forms.TextBox ImpFile_textBox;
        private System.Windows.Forms.Button ImpBrowse_button;
        private System.Windows.Forms.Button ExpEphBrowse_button;
        private System.Windows.Forms.TextBox ExpEph_textBox;
        private System.Windows.Forms.Label ExpEph_label;
        private System.Windows.Forms.Button ExpFadProfBrowse_button;
        private System.Windows.Forms.TextBox ExpFadProf_textBox;
        private System.Windows.Forms.Label ExpFadProf_label;
        private System.Windows.Forms.Button ExpEph_button;
        private System.Windows.Forms.Button ExpProf_button;
        private System.Windows.Forms.ComboBox ExpTo_comboBox;
        private System.Windows.Forms.ComboBox ExpFrom_comboBox;
        private System.Windows.Forms.Label ExpEphFrom_label;
        private System.Windows.Forms.CheckBox ExpWhatEph0_checkBox;
        private System.Windows.Forms.Label ExpWhatEph_label;
        private System.Windows.Forms.CheckBox ExpWhatEph1_checkBox;
        private System.Windows.Forms.Button AttachScen_button;
        private System.Windows.Forms.Label ExpTrans_label;
        private System.Windows.Forms.ComboBox ExpRec_comboBox;
        private System.Windows.Forms.ComboBox ExpTrans_comboBox;
        private System.Windows.Forms.Label ExpRec_label;
        private System.Windows.Forms.Button ImpImp_button;
        private System.Windows.Forms.Label ImpVehicle_label;
        private System.Windows.Forms.ComboBox ImpVehicle_comboBox;
        private System.Windows.Forms.ComboBox Status_comboBox;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label ExpEphTo_label;
        private System.Windows.Forms.GroupBox ExpFader_groupBox;
    }
}
