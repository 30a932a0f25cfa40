/*
 * Dialog for editing one schedule item: a date range and a time range, each switched on by a
 * checkbox, plus a screen mode picked by clicking one of six preview images. The constructor takes
 * or builds the item and shows the image set for the editor's current screen scale. Load copies
 * the item into the controls and highlights its mode. OK writes the controls back into the item,
 * turns the mode's display text into a three-character code, and asks the editor control to
 * validate. On a validation error every field is put back, so a cancelled or failed edit leaves
 * the item as it was.
 */
using System;
using System.Text;
using System.Windows.Forms;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    internal sealed partial class ScheduleEditForm : Form
    {
        /// <summary>
        /// The item being edited; the constructor either receives it or builds it. After OK
        /// succeeds it holds the edited values.
        /// </summary>
        internal ScheduleItem ScheduleItem
        {
            get { return m_ScheduleItem; }
        }

        /// <summary>
        /// Localized text of the chosen screen mode, read from the read-only box that Mode_Click
        /// and the load code fill in.
        /// </summary>
        internal string ScreenModeDescription
        {
            get { return screenModeTextBox.Text; }
        }

        private ScheduleItem m_ScheduleItem = null;
        /// <summary>
        /// DateString of the item as it stood when the form loaded; ValidateScheduleItem receives
        /// it alongside m_IsUpdate.
        /// </summary>
        private string m_OriginalDateString = String.Empty;
        private bool m_IsUpdate = false;
        /// <summary>
        /// Localized texts are looked up by this prefix plus a control's Name, so renaming a
        /// control changes its lookup key.
        /// </summary>
        private String m_LanguagePrefix = "ScheduleEditForm.";

        internal ScheduleEditForm(bool isUpdate)
            : this(null, isUpdate)
        {
        }

        internal ScheduleEditForm(ScheduleItem item, bool isUpdate)
        {
            //'update' flag
            m_IsUpdate = isUpdate;

            // With no item given, build a default with date and time unassigned, running from the
            // start of the current hour to one hour later. At 14:37 this gives 14:00 to 15:00; at
            // 23:37 AddHours rolls dtNext to 00:00 on the next day.
            if (item == null)
            {
                DateTime dtNow = DateTime.Now;
                DateTime dtNext = dtNow.AddHours(1);
                m_ScheduleItem = new ScheduleItem(false, false, 
                    new DateTime(dtNow.Year, dtNow.Month, dtNow.Day, dtNow.Hour, 0, 0),
                    new DateTime(dtNext.Year, dtNext.Month, dtNext.Day, dtNext.Hour, 0, 0));

                // saving date & time value
                EditorUserControl.DefaultItem = m_ScheduleItem;
            }
            else
            {
                m_ScheduleItem = item;
            }

            InitializeComponent();

            // Scales "1" and "3" show the three 10x mode images and "2" and "4" show the 20x ones;
            // each pair of sets sits at the same panel positions. For any other scale, visibility
            // and the mode text stay as the designer left them.
            if (UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW).CurrentScreenScale == "1" || UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW).CurrentScreenScale == "3")
            {
                Mode100pictureBox.Visible = true;
                Mode101pictureBox.Visible = true;
                Mode102pictureBox.Visible = true;
                Mode200pictureBox.Visible = false;
                Mode201pictureBox.Visible = false;
                Mode202pictureBox.Visible = false;
                screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_100");
            }
            else if (UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW).CurrentScreenScale == "2" || UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW).CurrentScreenScale == "4")
            {
                Mode100pictureBox.Visible = false;
                Mode101pictureBox.Visible = false;
                Mode102pictureBox.Visible = false;
                Mode200pictureBox.Visible = true;
                Mode201pictureBox.Visible = true;
                Mode202pictureBox.Visible = true;
                screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_200");
            }
            
        }

        private void ApplyLanguage()
        {
            this.Text = MainForm.GetString("ScheduleEditForm");
            dateCheckBox.Text = MainForm.GetString(m_LanguagePrefix + dateCheckBox.Name);
            timeCheckBox.Text = MainForm.GetString(m_LanguagePrefix + timeCheckBox.Name);

            // Date and time groups share one pair of Start and End strings.
            dateStartLabel.Text = timeStartLabel.Text = MainForm.GetString("ScheduleEditForm.Start");
            dateEndLabel.Text = timeEndLabel.Text = MainForm.GetString("ScheduleEditForm.End");
            screenModeGroupBox.Text = MainForm.GetString(
                m_LanguagePrefix + screenModeGroupBox.Name);
            okButton.Text = MainForm.GetString(
                m_LanguagePrefix + okButton.Name);
            cancelButton.Text = MainForm.GetString(
                m_LanguagePrefix + cancelButton.Name);
        }

        private void ScheduleEditForm_Load(object sender, EventArgs e)
        {
            ApplyLanguage();

            // Setting Checked raises CheckedChanged only when the value changes. An unassigned
            // item therefore leaves the pickers disabled, as set in the designer.
            dateCheckBox.Checked = m_ScheduleItem.IsDateAssigned;
            timeCheckBox.Checked = m_ScheduleItem.IsTimeAssigned;
            // Begin and end values go to both the date picker and the time picker. Each picker
            // shows only its own part, and okButton_Click recombines them.
            beginDatePicker.Value = m_ScheduleItem.BeginDateTime;
            beginTimePicker.Value = m_ScheduleItem.BeginDateTime;
            endDatePicker.Value = m_ScheduleItem.EndDateTime;
            endTimePicker.Value = m_ScheduleItem.EndDateTime;

            // Highlights the stored mode and replaces the text chosen in the constructor. An
            // unrecognized mode highlights nothing and keeps that text.
            switch (m_ScheduleItem.ScreenMode)
            {
                case "100":
                    Mode100pictureBox.BackColor = System.Drawing.Color.SkyBlue;
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_100");
                    break;
                case "200":
                    Mode200pictureBox.BackColor = System.Drawing.Color.SkyBlue;
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_200");
                    break;
                case "101":
                    Mode101pictureBox.BackColor = System.Drawing.Color.SkyBlue;
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_101");
                    break;
                case "201":
                    Mode201pictureBox.BackColor = System.Drawing.Color.SkyBlue;
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_201");
                    break;
                case "102":
                    Mode102pictureBox.BackColor = System.Drawing.Color.SkyBlue;
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_102");
                    break;
                case "202":
                    Mode202pictureBox.BackColor = System.Drawing.Color.SkyBlue;
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_202");
                    break;
                default :
                    break;
            }

            // Captured after the item is loaded, before any edit, so validation can compare the
            // edited item against its stored date.
            m_OriginalDateString = m_ScheduleItem.DateString;

            // An empty string clears any error icon left next to errorLabel.
            errorProvider.SetError(errorLabel, String.Empty);
        }

        private void dateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers are usable only while their checkbox is on, and CheckDate on
            // ScheduleItem follows the same state.
            beginDatePicker.Enabled = endDatePicker.Enabled = dateCheckBox.Checked;
            ScheduleItem.CheckDate = dateCheckBox.Checked;
        }

        private void timeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            beginTimePicker.Enabled = endTimePicker.Enabled = timeCheckBox.Checked;
            ScheduleItem.CheckTime = timeCheckBox.Checked;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // Snapshot of every field written below, restored if validation fails.
            bool isDateAssigned = m_ScheduleItem.IsDateAssigned;
            bool isTimeAssigned = m_ScheduleItem.IsTimeAssigned;
            DateTime beginDateTime = m_ScheduleItem.BeginDateTime;
            DateTime endDateTime = m_ScheduleItem.EndDateTime;
            String ScreenScale = m_ScheduleItem.ScreenScale;
            String ScreenMode = m_ScheduleItem.ScreenMode;

            m_ScheduleItem.IsDateAssigned = dateCheckBox.Checked;
            m_ScheduleItem.IsTimeAssigned = timeCheckBox.Checked;
            // The day comes from the date picker and the hour and minute from the time picker,
            // with seconds set to zero. For example, 2024/05/01 and 09:30 give 2024-05-01
            // 09:30:00.
            m_ScheduleItem.BeginDateTime = new DateTime(
                beginDatePicker.Value.Year, 
                beginDatePicker.Value.Month, 
                beginDatePicker.Value.Day,
                beginTimePicker.Value.Hour, 
                beginTimePicker.Value.Minute, 
                0);
            m_ScheduleItem.EndDateTime = new DateTime(
                endDatePicker.Value.Year, 
                endDatePicker.Value.Month, 
                endDatePicker.Value.Day,
                endTimePicker.Value.Hour, 
                endTimePicker.Value.Minute, 
                0);

            // The item takes the editor's current scale, not the one it was stored with.
            m_ScheduleItem.ScreenScale = UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW).CurrentScreenScale;

            // The mode is derived from the localized display text, not from the highlighted image.
            // Chinese, Japanese and English variants of each layout map to the suffix "00", "01"
            // or "02", and any text not listed falls back to "00".
            String mode = screenModeTextBox.Text;
            switch (mode)
            {
                case "全屏(水平)":
                case "全画面(横置き)":
                case "Full Screen(Horizontal)":
                case "全屏(垂直)":
                case "全画面(縦置き)":
                case "Full Screen(Vertical)":
                    m_ScheduleItem.ScreenMode = "00";
                    break;
                case "分屏1 VID(L)+PIC(R)+BOT":
                case "分割1 VID(L)+PIC(R)+BOT":
                case "Split1 VID(L)+PIC(R)+BOT":
                case "分屏1 TOP+VID(U)+PIC(D)+BOT":
                case "分割1 TOP+VID(U)+PIC(D)+BOT":
                case "Split1 TOP+VID(U)+PIC(D)+BOT":
                    m_ScheduleItem.ScreenMode = "01";
                    break;
                case "分屏2 VID(R)+PIC(L)+BOT":
                case "分割2 VID(R)+PIC(L)+BOT":
                case "Split2 VID(R)+PIC(L)+BOT":
                case "分屏2 TOP+VID(D)+PIC(U)+BOT":
                case "分割2 TOP+VID(D)+PIC(U)+BOT":
                case "Split2 TOP+VID(D)+PIC(U)+BOT":
                    m_ScheduleItem.ScreenMode = "02";
                    break;
                default :
                    m_ScheduleItem.ScreenMode = "00";
                    break;
            }
           
            // Prefix the suffix by scale: "1" and "3" give "1", "2" and "4" give "2", and anything
            // else gives "1". For example, "Split2 VID(R)+PIC(L)+BOT" at scale "4" becomes "202".
            switch (m_ScheduleItem.ScreenScale)
            {
                case "1":
                case "3":
                    m_ScheduleItem.ScreenMode = "1" + m_ScheduleItem.ScreenMode;
                    break;
                case "2":
                case "4":
                    m_ScheduleItem.ScreenMode = "2" + m_ScheduleItem.ScreenMode;
                    break;
                default:
                    m_ScheduleItem.ScreenMode = "1" + m_ScheduleItem.ScreenMode;
                    break;
            }

            // The editor control returns an empty or null string when the item is acceptable, and
            // error text otherwise.
            string error = UserControlCollection.GetControl<EditorUserControl>(MainForm.EDITOR_VIEW).ValidateScheduleItem(
                m_ScheduleItem, m_IsUpdate, m_OriginalDateString);
            errorProvider.SetError(errorLabel, error);
            
            if (string.IsNullOrEmpty(error))
            {
                // Setting DialogResult before Close lets the caller see OK. The Cancel button gets
                // Cancel through its designer DialogResult.
                DialogResult = DialogResult.OK;
                Close();
            }
            else
            {
                // Show the error in the red label and restore the snapshot, so the item is
                // unchanged while the dialog stays open.
                label1.Text = error;
                label1.Visible = true;
                m_ScheduleItem.IsDateAssigned = isDateAssigned;
                m_ScheduleItem.IsTimeAssigned = isTimeAssigned;
                m_ScheduleItem.BeginDateTime = beginDateTime;
                m_ScheduleItem.EndDateTime = endDateTime;
                m_ScheduleItem.ScreenScale = ScreenScale;
                m_ScheduleItem.ScreenMode = ScreenMode;
            }
        }

        /// <summary>
        /// Shared click handler for all six mode images: clear every highlight, highlight the
        /// clicked image, then set the mode text from its Tag.
        /// </summary>
        private void Mode_Click(object sender, EventArgs e)
        {
            SetPictureBoxBackColor();
            System.Windows.Forms.PictureBox Mode_pictureBox = sender as PictureBox;
            Mode_pictureBox.BackColor = System.Drawing.Color.SkyBlue;
            // Tags are the strings "1" to "6" from the designer. They map in order to modes 100,
            // 101, 102, 200, 201 and 202, which okButton_Click later reads back through the
            // display text.
            int mode = Convert.ToInt32(Mode_pictureBox.Tag);
            switch (mode)
            {
                case 1:
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_100");
                    break;
                case 2:
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_101");
                    break;
                case 3:
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_102");
                    break;
                case 4:
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_200");
                    break;
                case 5:
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_201");
                    break;
                case 6:
                    screenModeTextBox.Text = MainForm.GetString("EditorUserControl.ScreenMode_202");
                    break;
                default :
                    break;
            }
        }

        /// <summary>
        /// Resets all six images to the panel's white background before a single one is
        /// highlighted.
        /// </summary>
        public void SetPictureBoxBackColor()
        {
            this.Mode100pictureBox.BackColor = System.Drawing.Color.White;
            this.Mode101pictureBox.BackColor = System.Drawing.Color.White;
            this.Mode102pictureBox.BackColor = System.Drawing.Color.White;
            this.Mode200pictureBox.BackColor = System.Drawing.Color.White;
            this.Mode201pictureBox.BackColor = System.Drawing.Color.White;
            this.Mode202pictureBox.BackColor = System.Drawing.Color.White;
        }

    }
}
