namespace QuataLia.AdPlayListEditor
{
    internal sealed partial class ScheduleEditForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduleEditForm));
            this.timeGroupBox = new System.Windows.Forms.GroupBox();
            this.timeEndLabel = new System.Windows.Forms.Label();
            this.timeStartLabel = new System.Windows.Forms.Label();
            this.timeCheckBox = new System.Windows.Forms.CheckBox();
            this.beginTimePicker = new System.Windows.Forms.DateTimePicker();
            this.endTimePicker = new System.Windows.Forms.DateTimePicker();
            this.dateGroupBox = new System.Windows.Forms.GroupBox();
            this.dateEndLabel = new System.Windows.Forms.Label();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.dateCheckBox = new System.Windows.Forms.CheckBox();
            this.dateStartLabel = new System.Windows.Forms.Label();
            this.beginDatePicker = new System.Windows.Forms.DateTimePicker();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.errorLabel = new System.Windows.Forms.Label();
            this.screenModeGroupBox = new System.Windows.Forms.GroupBox();
            this.screenModeTextBox = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Mode202pictureBox = new System.Windows.Forms.PictureBox();
            this.Mode201pictureBox = new System.Windows.Forms.PictureBox();
            this.Mode200pictureBox = new System.Windows.Forms.PictureBox();
            this.Mode102pictureBox = new System.Windows.Forms.PictureBox();
            this.Mode101pictureBox = new System.Windows.Forms.PictureBox();
            this.Mode100pictureBox = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.timeGroupBox.SuspendLayout();
            this.dateGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.screenModeGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Mode202pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode201pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode200pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode102pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode101pictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode100pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // timeGroupBox
            // 
            this.timeGroupBox.Controls.Add(this.timeEndLabel);
            this.timeGroupBox.Controls.Add(this.timeStartLabel);
            this.timeGroupBox.Controls.Add(this.timeCheckBox);
            this.timeGroupBox.Controls.Add(this.beginTimePicker);
            this.timeGroupBox.Controls.Add(this.endTimePicker);
            this.timeGroupBox.Location = new System.Drawing.Point(313, 12);
            this.timeGroupBox.Name = "timeGroupBox";
            this.timeGroupBox.Size = new System.Drawing.Size(295, 51);
            this.timeGroupBox.TabIndex = 10;
            this.timeGroupBox.TabStop = false;
            // 
            // timeEndLabel
            // 
            this.timeEndLabel.AutoSize = true;
            this.timeEndLabel.Location = new System.Drawing.Point(156, 21);
            this.timeEndLabel.Name = "timeEndLabel";
            this.timeEndLabel.Size = new System.Drawing.Size(23, 12);
            this.timeEndLabel.TabIndex = 14;
            this.timeEndLabel.Text = "End";
            // 
            // timeStartLabel
            // 
            this.timeStartLabel.AutoSize = true;
            this.timeStartLabel.Location = new System.Drawing.Point(11, 21);
            this.timeStartLabel.Name = "timeStartLabel";
            this.timeStartLabel.Size = new System.Drawing.Size(35, 12);
            this.timeStartLabel.TabIndex = 13;
            this.timeStartLabel.Text = "Start";
            // 
            // timeCheckBox
            // 
            this.timeCheckBox.AutoSize = true;
            this.timeCheckBox.Location = new System.Drawing.Point(12, 0);
            this.timeCheckBox.Name = "timeCheckBox";
            this.timeCheckBox.Size = new System.Drawing.Size(48, 16);
            this.timeCheckBox.TabIndex = 10;
            this.timeCheckBox.Text = "Time";
            this.timeCheckBox.UseVisualStyleBackColor = true;
            this.timeCheckBox.CheckedChanged += new System.EventHandler(this.timeCheckBox_CheckedChanged);
            // 
            // beginTimePicker
            // 
            this.beginTimePicker.Checked = false;
            this.beginTimePicker.CustomFormat = "HH : mm";
            this.beginTimePicker.Enabled = false;
            this.beginTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.beginTimePicker.Location = new System.Drawing.Point(46, 18);
            this.beginTimePicker.Name = "beginTimePicker";
            this.beginTimePicker.ShowUpDown = true;
            this.beginTimePicker.Size = new System.Drawing.Size(90, 21);
            this.beginTimePicker.TabIndex = 9;
            // 
            // endTimePicker
            // 
            this.endTimePicker.Checked = false;
            this.endTimePicker.CustomFormat = "HH : mm";
            this.endTimePicker.Enabled = false;
            this.endTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endTimePicker.Location = new System.Drawing.Point(188, 18);
            this.endTimePicker.Name = "endTimePicker";
            this.endTimePicker.ShowUpDown = true;
            this.endTimePicker.Size = new System.Drawing.Size(90, 21);
            this.endTimePicker.TabIndex = 8;
            // 
            // dateGroupBox
            // 
            this.dateGroupBox.Controls.Add(this.dateEndLabel);
            this.dateGroupBox.Controls.Add(this.endDatePicker);
            this.dateGroupBox.Controls.Add(this.dateCheckBox);
            this.dateGroupBox.Controls.Add(this.dateStartLabel);
            this.dateGroupBox.Controls.Add(this.beginDatePicker);
            this.dateGroupBox.Location = new System.Drawing.Point(12, 11);
            this.dateGroupBox.Name = "dateGroupBox";
            this.dateGroupBox.Size = new System.Drawing.Size(295, 52);
            this.dateGroupBox.TabIndex = 9;
            this.dateGroupBox.TabStop = false;
            // 
            // dateEndLabel
            // 
            this.dateEndLabel.AutoSize = true;
            this.dateEndLabel.Location = new System.Drawing.Point(156, 25);
            this.dateEndLabel.Name = "dateEndLabel";
            this.dateEndLabel.Size = new System.Drawing.Size(23, 12);
            this.dateEndLabel.TabIndex = 12;
            this.dateEndLabel.Text = "End";
            // 
            // endDatePicker
            // 
            this.endDatePicker.Checked = false;
            this.endDatePicker.CustomFormat = "yyyy\'/\'MM\'/\'dd";
            this.endDatePicker.Enabled = false;
            this.endDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.endDatePicker.Location = new System.Drawing.Point(188, 21);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(90, 21);
            this.endDatePicker.TabIndex = 11;
            // 
            // dateCheckBox
            // 
            this.dateCheckBox.AutoSize = true;
            this.dateCheckBox.Location = new System.Drawing.Point(12, 0);
            this.dateCheckBox.Name = "dateCheckBox";
            this.dateCheckBox.Size = new System.Drawing.Size(48, 16);
            this.dateCheckBox.TabIndex = 10;
            this.dateCheckBox.Text = "Date";
            this.dateCheckBox.UseVisualStyleBackColor = true;
            this.dateCheckBox.CheckedChanged += new System.EventHandler(this.dateCheckBox_CheckedChanged);
            // 
            // dateStartLabel
            // 
            this.dateStartLabel.AutoSize = true;
            this.dateStartLabel.Location = new System.Drawing.Point(11, 25);
            this.dateStartLabel.Name = "dateStartLabel";
            this.dateStartLabel.Size = new System.Drawing.Size(35, 12);
            this.dateStartLabel.TabIndex = 9;
            this.dateStartLabel.Text = "Start";
            // 
            // beginDatePicker
            // 
            this.beginDatePicker.Checked = false;
            this.beginDatePicker.CustomFormat = "yyyy\'/\'MM\'/\'dd";
            this.beginDatePicker.Enabled = false;
            this.beginDatePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.beginDatePicker.Location = new System.Drawing.Point(46, 21);
            this.beginDatePicker.Name = "beginDatePicker";
            this.beginDatePicker.Size = new System.Drawing.Size(90, 21);
            this.beginDatePicker.TabIndex = 7;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(530, 323);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 21);
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(422, 324);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(90, 22);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // errorLabel
            // 
            this.errorLabel.AutoSize = true;
            this.errorLabel.Location = new System.Drawing.Point(21, 290);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(0, 12);
            this.errorLabel.TabIndex = 13;
            // 
            // screenModeGroupBox
            // 
            this.screenModeGroupBox.Controls.Add(this.screenModeTextBox);
            this.screenModeGroupBox.Controls.Add(this.panel1);
            this.screenModeGroupBox.Location = new System.Drawing.Point(12, 69);
            this.screenModeGroupBox.Name = "screenModeGroupBox";
            this.screenModeGroupBox.Size = new System.Drawing.Size(596, 233);
            this.screenModeGroupBox.TabIndex = 14;
            this.screenModeGroupBox.TabStop = false;
            this.screenModeGroupBox.Text = "Screen Mode";
            // 
            // screenModeTextBox
            // 
            this.screenModeTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.screenModeTextBox.Location = new System.Drawing.Point(85, 0);
            this.screenModeTextBox.Name = "screenModeTextBox";
            this.screenModeTextBox.ReadOnly = true;
            this.screenModeTextBox.Size = new System.Drawing.Size(494, 21);
            this.screenModeTextBox.TabIndex = 15;
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.Mode202pictureBox);
            this.panel1.Controls.Add(this.Mode201pictureBox);
            this.panel1.Controls.Add(this.Mode200pictureBox);
            this.panel1.Controls.Add(this.Mode102pictureBox);
            this.panel1.Controls.Add(this.Mode101pictureBox);
            this.panel1.Controls.Add(this.Mode100pictureBox);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 27);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(590, 203);
            this.panel1.TabIndex = 16;
            // 
            // Mode202pictureBox
            // 
            this.Mode202pictureBox.Image = global::QuataLia.AdPlayListEditor.Properties.Resources.mode202_vertical;
            this.Mode202pictureBox.Location = new System.Drawing.Point(386, 22);
            this.Mode202pictureBox.Name = "Mode202pictureBox";
            this.Mode202pictureBox.Size = new System.Drawing.Size(160, 160);
            this.Mode202pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Mode202pictureBox.TabIndex = 6;
            this.Mode202pictureBox.TabStop = false;
            this.Mode202pictureBox.Tag = "6";
            this.Mode202pictureBox.Click += new System.EventHandler(this.Mode_Click);
            // 
            // Mode201pictureBox
            // 
            this.Mode201pictureBox.Image = global::QuataLia.AdPlayListEditor.Properties.Resources.mode201_vertical;
            this.Mode201pictureBox.Location = new System.Drawing.Point(211, 22);
            this.Mode201pictureBox.Name = "Mode201pictureBox";
            this.Mode201pictureBox.Size = new System.Drawing.Size(160, 160);
            this.Mode201pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Mode201pictureBox.TabIndex = 5;
            this.Mode201pictureBox.TabStop = false;
            this.Mode201pictureBox.Tag = "5";
            this.Mode201pictureBox.Click += new System.EventHandler(this.Mode_Click);
            // 
            // Mode200pictureBox
            // 
            this.Mode200pictureBox.Image = global::QuataLia.AdPlayListEditor.Properties.Resources.mode200_vertical;
            this.Mode200pictureBox.Location = new System.Drawing.Point(34, 22);
            this.Mode200pictureBox.Name = "Mode200pictureBox";
            this.Mode200pictureBox.Size = new System.Drawing.Size(160, 160);
            this.Mode200pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Mode200pictureBox.TabIndex = 4;
            this.Mode200pictureBox.TabStop = false;
            this.Mode200pictureBox.Tag = "4";
            this.Mode200pictureBox.Click += new System.EventHandler(this.Mode_Click);
            // 
            // Mode102pictureBox
            // 
            this.Mode102pictureBox.Image = global::QuataLia.AdPlayListEditor.Properties.Resources.mode102_horizontal;
            this.Mode102pictureBox.Location = new System.Drawing.Point(387, 22);
            this.Mode102pictureBox.Name = "Mode102pictureBox";
            this.Mode102pictureBox.Size = new System.Drawing.Size(160, 160);
            this.Mode102pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Mode102pictureBox.TabIndex = 3;
            this.Mode102pictureBox.TabStop = false;
            this.Mode102pictureBox.Tag = "3";
            this.Mode102pictureBox.Click += new System.EventHandler(this.Mode_Click);
            // 
            // Mode101pictureBox
            // 
            this.Mode101pictureBox.Image = global::QuataLia.AdPlayListEditor.Properties.Resources.mode101_horizontal;
            this.Mode101pictureBox.Location = new System.Drawing.Point(211, 22);
            this.Mode101pictureBox.Name = "Mode101pictureBox";
            this.Mode101pictureBox.Size = new System.Drawing.Size(160, 160);
            this.Mode101pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Mode101pictureBox.TabIndex = 2;
            this.Mode101pictureBox.TabStop = false;
            this.Mode101pictureBox.Tag = "2";
            this.Mode101pictureBox.Click += new System.EventHandler(this.Mode_Click);
            // 
            // Mode100pictureBox
            // 
            this.Mode100pictureBox.Image = global::QuataLia.AdPlayListEditor.Properties.Resources.mode100_horizontal;
            this.Mode100pictureBox.Location = new System.Drawing.Point(35, 22);
            this.Mode100pictureBox.Name = "Mode100pictureBox";
            this.Mode100pictureBox.Size = new System.Drawing.Size(160, 160);
            this.Mode100pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.Mode100pictureBox.TabIndex = 1;
            this.Mode100pictureBox.TabStop = false;
            this.Mode100pictureBox.Tag = "1";
            this.Mode100pictureBox.Click += new System.EventHandler(this.Mode_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(10, 318);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(406, 42);
            this.label1.TabIndex = 15;
            this.label1.Text = "label1";
            this.label1.Visible = false;
            // 
            // ScheduleEditForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(623, 369);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.screenModeGroupBox);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.timeGroupBox);
            this.Controls.Add(this.dateGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Schedule Editor";
            this.Load += new System.EventHandler(this.ScheduleEditForm_Load);
            this.timeGroupBox.ResumeLayout(false);
            this.timeGroupBox.PerformLayout();
            this.dateGroupBox.ResumeLayout(false);
            this.dateGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.screenModeGroupBox.ResumeLayout(false);
            this.screenModeGroupBox.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Mode202pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode201pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode200pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode102pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode101pictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Mode100pictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox timeGroupBox;
        private System.Windows.Forms.DateTimePicker endTimePicker;
        private System.Windows.Forms.GroupBox dateGroupBox;
        private System.Windows.Forms.DateTimePicker beginDatePicker;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Label dateStartLabel;
        private System.Windows.Forms.DateTimePicker beginTimePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.CheckBox dateCheckBox;
        private System.Windows.Forms.Label dateEndLabel;
        private System.Windows.Forms.CheckBox timeCheckBox;
        private System.Windows.Forms.Label timeEndLabel;
        private System.Windows.Forms.Label timeStartLabel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.GroupBox screenModeGroupBox;
        private System.Windows.Forms.Label errorLabel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox Mode102pictureBox;
        private System.Windows.Forms.PictureBox Mode101pictureBox;
        private System.Windows.Forms.PictureBox Mode100pictureBox;
        private System.Windows.Forms.PictureBox Mode201pictureBox;
        private System.Windows.Forms.PictureBox Mode200pictureBox;
        private System.Windows.Forms.PictureBox Mode202pictureBox;
        private System.Windows.Forms.TextBox screenModeTextBox;
        private System.Windows.Forms.Label label1;
    }
}
