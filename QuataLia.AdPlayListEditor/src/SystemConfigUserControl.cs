/*
 * Edits a power-timer setting: a mode drop-down with three entries and a grid of three timer rows
 * bound to a GridIBindingListItemCollection. On load outside the designer it loads localized text
 * and seeds default rows if no data source was set. Grid events tie the rows together: only a
 * checked row lets its on and off times be edited, unchecked rows are drawn in gray, and ticking a
 * checkbox moves focus to the On Time column. Callers read or replace the data through
 * TimerConfigData and the mode through TimerMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;


namespace QuataLia.AdPlayListEditor
{
    public class SystemConfigUserControl : UserControl
    {
        /// <summary>
        /// Prefix for language keys, joined with a control name, e.g.
        /// "SystemConfigUserControl.modeLabel".
        /// </summary>
        private string m_LanguagePrefix = "SystemConfigUserControl.";

        private System.ComponentModel.IContainer components;

        private GroupBox configGroupBox;
        internal GridControl timerGridControl;
        private GridView timerGridView;
        private GridColumn checkGridColumn;
        private RepositoryItemCheckEdit repositoryItemCheckEdit;
        private GridColumn timerGridColumn;
        private GridColumn onTimeGridColumn;
        private RepositoryItemTimeEdit repositoryItemTimeEdit;
        private GridColumn offTimeGridColumn;
        private ComboBox modeComboBox;
        private Label modeLabel;

        /// <summary>
        /// Row data; it is also the grid's DataSource once InitializeData or the TimerConfigData
        /// setter has run.
        /// </summary>
        private GridIBindingListItemCollection m_ConfigData;

        public SystemConfigUserControl()
        {
            InitializeComponent();
        }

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
            this.configGroupBox = new System.Windows.Forms.GroupBox();
            this.timerGridControl = new DevExpress.XtraGrid.GridControl();
            this.timerGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.checkGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.timerGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.onTimeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTimeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTimeEdit();
            this.offTimeGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.modeComboBox = new System.Windows.Forms.ComboBox();
            this.modeLabel = new System.Windows.Forms.Label();
            this.configGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timerGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // configGroupBox
            // 
            this.configGroupBox.Controls.Add(this.timerGridControl);
            this.configGroupBox.Controls.Add(this.modeComboBox);
            this.configGroupBox.Controls.Add(this.modeLabel);
            this.configGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configGroupBox.Location = new System.Drawing.Point(0, 0);
            this.configGroupBox.Name = "configGroupBox";
            this.configGroupBox.Size = new System.Drawing.Size(231, 131);
            this.configGroupBox.TabIndex = 0;
            this.configGroupBox.TabStop = false;
            // 
            // timerGridControl
            // 
            this.timerGridControl.Location = new System.Drawing.Point(9, 40);
            this.timerGridControl.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.timerGridControl.LookAndFeel.UseDefaultLookAndFeel = false;
            this.timerGridControl.LookAndFeel.UseWindowsXPTheme = true;
            this.timerGridControl.MainView = this.timerGridView;
            this.timerGridControl.Name = "timerGridControl";
            this.timerGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit,
            this.repositoryItemTimeEdit});
            this.timerGridControl.Size = new System.Drawing.Size(213, 85);
            this.timerGridControl.TabIndex = 8;
            this.timerGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.timerGridView});
            // 
            // timerGridView
            // 
            this.timerGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.checkGridColumn,
            this.timerGridColumn,
            this.onTimeGridColumn,
            this.offTimeGridColumn});
            this.timerGridView.GridControl = this.timerGridControl;
            this.timerGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.timerGridView.Name = "timerGridView";
            this.timerGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.timerGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.timerGridView.OptionsCustomization.AllowColumnMoving = false;
            this.timerGridView.OptionsCustomization.AllowColumnResizing = false;
            this.timerGridView.OptionsCustomization.AllowFilter = false;
            this.timerGridView.OptionsCustomization.AllowGroup = false;
            this.timerGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.timerGridView.OptionsCustomization.AllowSort = false;
            this.timerGridView.OptionsMenu.EnableColumnMenu = false;
            this.timerGridView.OptionsMenu.EnableFooterMenu = false;
            this.timerGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.timerGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.timerGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.timerGridView.OptionsView.ColumnAutoWidth = false;
            this.timerGridView.OptionsView.ShowGroupPanel = false;
            this.timerGridView.OptionsView.ShowIndicator = false;
            this.timerGridView.ScrollStyle = DevExpress.XtraGrid.Views.Grid.ScrollStyleFlags.None;
            this.timerGridView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            this.timerGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.timerGridView_CustomDrawCell);
            this.timerGridView.ShowingEditor += new CancelEventHandler(timerGridView_ShowingEditor);
            // 
            // checkGridColumn
            // 
            this.checkGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkGridColumn.AppearanceCell.Options.UseFont = true;
            this.checkGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkGridColumn.AppearanceHeader.Options.UseFont = true;
            this.checkGridColumn.ColumnEdit = this.repositoryItemCheckEdit;
            this.checkGridColumn.FieldName = "IsChecked";
            this.checkGridColumn.Name = "checkGridColumn";
            this.checkGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.checkGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.checkGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.checkGridColumn.OptionsColumn.AllowMove = false;
            this.checkGridColumn.OptionsColumn.AllowSize = false;
            this.checkGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.checkGridColumn.OptionsColumn.FixedWidth = true;
            this.checkGridColumn.OptionsColumn.ShowCaption = false;
            this.checkGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.checkGridColumn.OptionsFilter.AllowAutoFilter = false;
            this.checkGridColumn.OptionsFilter.AllowFilter = false;
            this.checkGridColumn.Visible = true;
            this.checkGridColumn.VisibleIndex = 0;
            this.checkGridColumn.Width = 20;
            // 
            // repositoryItemCheckEdit
            // 
            this.repositoryItemCheckEdit.AutoHeight = false;
            this.repositoryItemCheckEdit.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.repositoryItemCheckEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repositoryItemCheckEdit.LookAndFeel.UseWindowsXPTheme = true;
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            this.repositoryItemCheckEdit.CheckedChanged += new EventHandler(repositoryItemCheckEdit_CheckedChanged);
            // 
            // timerGridColumn
            // 
            this.timerGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.timerGridColumn.AppearanceCell.Options.UseFont = true;
            this.timerGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.timerGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.timerGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.timerGridColumn.AppearanceHeader.Options.UseFont = true;
            this.timerGridColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.timerGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.timerGridColumn.Caption = "Timer";
            this.timerGridColumn.FieldName = "Index";
            this.timerGridColumn.Name = "timerGridColumn";
            this.timerGridColumn.OptionsColumn.AllowEdit = false;
            this.timerGridColumn.OptionsColumn.AllowFocus = false;
            this.timerGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.timerGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.timerGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.timerGridColumn.OptionsColumn.AllowMove = false;
            this.timerGridColumn.OptionsColumn.AllowSize = false;
            this.timerGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.timerGridColumn.OptionsColumn.FixedWidth = true;
            this.timerGridColumn.OptionsColumn.ReadOnly = true;
            this.timerGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.timerGridColumn.OptionsColumn.TabStop = false;
            this.timerGridColumn.OptionsFilter.AllowAutoFilter = false;
            this.timerGridColumn.OptionsFilter.AllowFilter = false;
            this.timerGridColumn.Visible = true;
            this.timerGridColumn.VisibleIndex = 1;
            this.timerGridColumn.Width = 39;
            // 
            // onTimeGridColumn
            // 
            this.onTimeGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.onTimeGridColumn.AppearanceCell.Options.UseFont = true;
            this.onTimeGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.onTimeGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.onTimeGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.onTimeGridColumn.AppearanceHeader.Options.UseFont = true;
            this.onTimeGridColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.onTimeGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.onTimeGridColumn.Caption = "On Time";
            this.onTimeGridColumn.ColumnEdit = this.repositoryItemTimeEdit;
            this.onTimeGridColumn.DisplayFormat.FormatString = "HH : mm";
            this.onTimeGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.onTimeGridColumn.FieldName = "OnTime";
            this.onTimeGridColumn.Name = "onTimeGridColumn";
            this.onTimeGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.onTimeGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.onTimeGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.onTimeGridColumn.OptionsColumn.AllowMove = false;
            this.onTimeGridColumn.OptionsColumn.AllowSize = false;
            this.onTimeGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.onTimeGridColumn.OptionsColumn.FixedWidth = true;
            this.onTimeGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.onTimeGridColumn.OptionsFilter.AllowAutoFilter = false;
            this.onTimeGridColumn.OptionsFilter.AllowFilter = false;
            this.onTimeGridColumn.Visible = true;
            this.onTimeGridColumn.VisibleIndex = 2;
            // 
            // repositoryItemTimeEdit
            // 
            this.repositoryItemTimeEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.repositoryItemTimeEdit.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.repositoryItemTimeEdit.Appearance.Options.UseFont = true;
            this.repositoryItemTimeEdit.AutoHeight = false;
            this.repositoryItemTimeEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemTimeEdit.DisplayFormat.FormatString = "HH : mm";
            this.repositoryItemTimeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemTimeEdit.EditFormat.FormatString = "HH : mm";
            this.repositoryItemTimeEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.repositoryItemTimeEdit.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this.repositoryItemTimeEdit.LookAndFeel.UseDefaultLookAndFeel = false;
            this.repositoryItemTimeEdit.LookAndFeel.UseWindowsXPTheme = true;
            this.repositoryItemTimeEdit.Mask.EditMask = "HH : mm";
            this.repositoryItemTimeEdit.Name = "repositoryItemTimeEdit";
            // 
            // offTimeGridColumn
            // 
            this.offTimeGridColumn.AppearanceCell.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.offTimeGridColumn.AppearanceCell.Options.UseFont = true;
            this.offTimeGridColumn.AppearanceCell.Options.UseTextOptions = true;
            this.offTimeGridColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.offTimeGridColumn.AppearanceHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.offTimeGridColumn.AppearanceHeader.Options.UseFont = true;
            this.offTimeGridColumn.AppearanceHeader.Options.UseTextOptions = true;
            this.offTimeGridColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.offTimeGridColumn.Caption = "Off Time";
            this.offTimeGridColumn.ColumnEdit = this.repositoryItemTimeEdit;
            this.offTimeGridColumn.DisplayFormat.FormatString = "HH : mm";
            this.offTimeGridColumn.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.offTimeGridColumn.FieldName = "OffTime";
            this.offTimeGridColumn.Name = "offTimeGridColumn";
            this.offTimeGridColumn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.offTimeGridColumn.OptionsColumn.AllowIncrementalSearch = false;
            this.offTimeGridColumn.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.offTimeGridColumn.OptionsColumn.AllowMove = false;
            this.offTimeGridColumn.OptionsColumn.AllowSize = false;
            this.offTimeGridColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.offTimeGridColumn.OptionsColumn.FixedWidth = true;
            this.offTimeGridColumn.OptionsColumn.ShowInCustomizationForm = false;
            this.offTimeGridColumn.OptionsFilter.AllowAutoFilter = false;
            this.offTimeGridColumn.OptionsFilter.AllowFilter = false;
            this.offTimeGridColumn.Visible = true;
            this.offTimeGridColumn.VisibleIndex = 3;
            // 
            // modeComboBox
            // 
            this.modeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modeComboBox.FormattingEnabled = true;
            this.modeComboBox.Items.AddRange(new object[] {
            "Always On",
            "Always Off",
            "Timer On/Off"});
            this.modeComboBox.Location = new System.Drawing.Point(82, 13);
            this.modeComboBox.Name = "modeComboBox";
            this.modeComboBox.Size = new System.Drawing.Size(140, 21);
            this.modeComboBox.TabIndex = 6;
            // 
            // modeLabel
            // 
            this.modeLabel.AutoSize = true;
            this.modeLabel.Location = new System.Drawing.Point(6, 16);
            this.modeLabel.Name = "modeLabel";
            this.modeLabel.Size = new System.Drawing.Size(70, 13);
            this.modeLabel.TabIndex = 7;
            this.modeLabel.Text = "Control Mode";
            // 
            // SystemConfigUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.configGroupBox);
            this.Name = "SystemConfigUserControl";
            this.Size = new System.Drawing.Size(231, 131);
            this.Load += new System.EventHandler(this.SystemConfigUserControl_Load);
            this.configGroupBox.ResumeLayout(false);
            this.configGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timerGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timerGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTimeEdit)).EndInit();
            this.ResumeLayout(false);
        }


        /// <summary>
        /// The setter both stores and binds the collection, so the field and the grid stay the same
        /// object.
        /// </summary>
        public GridIBindingListItemCollection TimerConfigData
        {
            get
            {
                return m_ConfigData;
            }
            set
            {
                m_ConfigData = value;
                timerGridControl.DataSource = value;
            }
        }

        /// <summary>
        /// Index into the mode entries: 0, 1 or 2 in the order they were added; -1 means nothing is
        /// selected.
        /// </summary>
        public int TimerMode
        {
            get
            {
                return modeComboBox.SelectedIndex;
            }
            set
            {
                modeComboBox.SelectedIndex = value;
            }
        }

        public string Caption
        {
            get
            {
                return configGroupBox.Text;
            }
            set
            {
                configGroupBox.Text = value;
            }
        }

        // Timer Grid
        internal void InitializeData()
        {
            // onTime is today at midnight. offTime is midnight of the day one hour from now, so it
            // is the same day unless it is after 23:00, e.g. 23:30 on the 5th gives the 6th at
            // 00:00.
            DateTime d = DateTime.Now;

            DateTime onTime = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0);
            d = d.AddHours(1);
            DateTime offTime = new DateTime(d.Year, d.Month, d.Day, 0, 0, 0);

            // Three unchecked rows numbered 1 to 3; the grid handlers only handle row handles 0 to
            // 2.
            m_ConfigData = new GridIBindingListItemCollection();
            m_ConfigData.Add(new GridIBindingListItem(m_ConfigData, false, 1, onTime, offTime));
            m_ConfigData.Add(new GridIBindingListItem(m_ConfigData, false, 2, onTime, offTime));
            m_ConfigData.Add(new GridIBindingListItem(m_ConfigData, false, 3, onTime, offTime));

            timerGridControl.DataSource = m_ConfigData;

            // Mode index 2, the timer entry, is the default.
            modeComboBox.SelectedIndex = 2;
        }

        /// <summary>
        /// BeginUpdate and EndUpdate group the three cell writes into one repaint; RefreshEditor
        /// makes an open editor show the new values.
        /// </summary>
        internal void RefreshData(int rowHandle, bool isChecked, DateTime onTime, DateTime offTime)
        {
            timerGridView.BeginUpdate();

            timerGridView.SetRowCellValue(rowHandle, checkGridColumn, isChecked);
            timerGridView.SetRowCellValue(rowHandle, onTimeGridColumn, onTime);
            timerGridView.SetRowCellValue(rowHandle, offTimeGridColumn, offTime);

            timerGridView.RefreshEditor(true);

            timerGridView.EndUpdate();
        }


        private void ApplyLanguage()
        {
            modeLabel.Text = MainForm.GetString(m_LanguagePrefix + modeLabel.Name);

            timerGridColumn.Caption = MainForm.GetString(m_LanguagePrefix + timerGridColumn.Name);
            onTimeGridColumn.Caption = MainForm.GetString(m_LanguagePrefix + onTimeGridColumn.Name);
            offTimeGridColumn.Caption = MainForm.GetString(m_LanguagePrefix + offTimeGridColumn.Name);

            // Items.Clear resets the selection, so the index is kept first; an out-of-range index
            // falls back to 2.
            int sel = modeComboBox.SelectedIndex;
            if ((sel < 0) || (sel > 2)) sel = 2;

            modeComboBox.Items.Clear();
            modeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + modeComboBox.Name + "1"));
            modeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + modeComboBox.Name + "2"));
            modeComboBox.Items.Add(MainForm.GetString(m_LanguagePrefix + modeComboBox.Name + "3"));

            modeComboBox.SelectedIndex = sel;
        }


        private void SystemConfigUserControl_Load(object sender, EventArgs e)
        {
            // MainForm lookups are skipped in the designer.
            if(!this.DesignMode)
            {
                ApplyLanguage();

                // Defaults are seeded only when no data was set through TimerConfigData before the
                // control loaded.
                if (timerGridControl.DataSource == null) InitializeData();
            }
        }

        /// <summary>
        /// The checkbox column is always editable; other cells start cancelled and open only when
        /// the focused row is one of the three rows and its item is checked.
        /// </summary>
        private void timerGridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if ((timerGridView.FocusedColumn != null) && (timerGridView.FocusedColumn.Name == "checkGridColumn")) return;

            e.Cancel = true;

            int row = timerGridView.FocusedRowHandle;
            if ((row < 0) || (row > 2)) return;

            GridIBindingListItem item = (GridIBindingListItem)timerGridView.GetRow(row);
            if (item == null) return;

            e.Cancel = !item.IsChecked;
        }

        /// <summary>
        /// Only rows 0 to 2 are recolored: black text when checked, dark gray when not.
        /// </summary>
        private void timerGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            if ((e.RowHandle < 0) || (e.RowHandle > 2)) return;

            GridIBindingListItem item = (GridIBindingListItem)timerGridView.GetRow(e.RowHandle);
            if (item == null) return;

            if (item.IsChecked)
            {
                e.Appearance.ForeColor = Color.Black;
                return;
            }

            e.Appearance.ForeColor = Color.DarkGray;
        }

        private void repositoryItemCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            timerGridView.FocusedColumn = onTimeGridColumn;
        }
    }
}
