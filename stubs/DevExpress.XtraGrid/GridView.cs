// Stand-in for the DevExpress v10.1 GridView: fills its GridControl's DataGridView with one
// column per visible GridColumn (pictures, check boxes, times, text) bound to FieldName, and
// maps row handles to row indexes. Options that only style the real grid keep their value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus }

    [Flags]
    public enum ScrollStyleFlags { None = 0, LiveVertScroll = 1, LiveHorzScroll = 2 }

    public class GridView : BaseView
    {
        private static readonly Bitmap NoPicture = new Bitmap(1, 1);
        private DataGridView m_Grid;
        private int m_LastRowCount;
        private DataTable m_Table;
        private List<DataRow> m_KeptSelection;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public int RowHeight { get; set; } = -1;
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public ScrollVisibility VertScrollVisibility { get; set; }
        public ScrollStyleFlags ScrollStyle { get; set; }

        public event SelectionChangedEventHandler SelectionChanged;
        public event EventHandler RowCountChanged;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyUp;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event CancelEventHandler ShowingEditor;

        public override int RowCount
        {
            get { return m_Grid == null ? 0 : m_Grid.Rows.Count; }
        }

        public int FocusedRowHandle
        {
            get { return m_Grid == null || m_Grid.CurrentCell == null ? int.MinValue : m_Grid.CurrentCell.RowIndex; }
            set
            {
                if (m_Grid != null && value >= 0 && value < m_Grid.Rows.Count)
                {
                    int column = m_Grid.CurrentCell == null ? FirstVisibleColumn() : m_Grid.CurrentCell.ColumnIndex;
                    if (column >= 0)
                    {
                        m_Grid.CurrentCell = m_Grid.Rows[value].Cells[column];
                    }
                }
            }
        }

        public GridColumn FocusedColumn
        {
            get
            {
                if (m_Grid == null || m_Grid.CurrentCell == null)
                {
                    return null;
                }
                return m_Grid.Columns[m_Grid.CurrentCell.ColumnIndex].Tag as GridColumn;
            }
            set
            {
                if (m_Grid == null || m_Grid.CurrentCell == null || value == null)
                {
                    return;
                }
                foreach (DataGridViewColumn column in m_Grid.Columns)
                {
                    if (column.Tag == value)
                    {
                        m_Grid.EndEdit();
                        m_Grid.CurrentCell = m_Grid.Rows[m_Grid.CurrentCell.RowIndex].Cells[column.Index];
                    }
                }
            }
        }

        public int SelectedRowsCount
        {
            get { return m_Grid == null ? 0 : m_Grid.SelectedRows.Count; }
        }

        public void SelectRow(int rowHandle)
        {
            if (IsValid(rowHandle))
            {
                m_Grid.Rows[rowHandle].Selected = true;
            }
        }

        public void UnselectRow(int rowHandle)
        {
            if (IsValid(rowHandle))
            {
                m_Grid.Rows[rowHandle].Selected = false;
            }
        }

        public bool IsRowSelected(int rowHandle)
        {
            return IsValid(rowHandle) && m_Grid.Rows[rowHandle].Selected;
        }

        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            if (IsValid(rowHandle) && !m_Grid.Rows[rowHandle].Displayed)
            {
                m_Grid.FirstDisplayedScrollingRowIndex = rowHandle;
            }
        }

        /// <summary>The row's bound object: a DataRowView for a table, the item for a list.</summary>
        public object GetRow(int rowHandle)
        {
            return IsValid(rowHandle) ? m_Grid.Rows[rowHandle].DataBoundItem : null;
        }

        public DataRow GetDataRow(int rowHandle)
        {
            DataRowView view = GetRow(rowHandle) as DataRowView;
            return view == null ? null : view.Row;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            object item = GetRow(rowHandle);
            if (item == null || column == null)
            {
                return;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(item)[column.FieldName];
            if (property != null)
            {
                property.SetValue(item, value);
                m_Grid.InvalidateRow(rowHandle);
            }
        }

        public void RefreshEditor(bool updateEditorValue)
        {
            if (m_Grid != null && m_Grid.IsCurrentCellInEditMode && updateEditorValue)
            {
                m_Grid.RefreshEdit();
            }
        }

        public bool Focus()
        {
            return m_Grid != null && m_Grid.Focus();
        }

        public void BeginUpdate()
        {
            if (GridControl != null)
            {
                GridControl.BeginUpdate();
            }
        }

        public void EndUpdate()
        {
            if (GridControl != null)
            {
                GridControl.EndUpdate();
            }
        }

        internal override void Bind()
        {
            if (GridControl == null)
            {
                return;
            }
            if (m_Grid != GridControl.Grid)
            {
                m_Grid = GridControl.Grid;
                Attach();
            }
            if (m_Grid.Columns.Count != Columns.Count)
            {
                BuildColumns();
            }
            ApplyOptions();

            // A DataSet's table is bound itself: bound through DataSet and DataMember, Mono's grid
            // goes on following the tables it showed before instead of the one it shows.
            object source = GridControl.DataSource;
            DataSet set = source as DataSet;
            DataTable table = set != null && set.Tables.Contains(GridControl.DataMember) ? set.Tables[GridControl.DataMember] : null;
            m_Grid.DataSource = set != null ? table : source;
            if (m_Table != table)
            {
                Follow(m_Table, false);
                Follow(table, true);
                m_Table = table;
            }
            OnRowCountChanged();
        }

        /// <summary>
        /// A row added, changed or deleted in the table leaves the selection as it was: the inner
        /// grid selects whatever row it makes current. Attached after the grid binds the table, so
        /// the selection comes back after the grid has followed the change.
        /// </summary>
        private void Follow(DataTable table, bool attach)
        {
            if (table == null)
            {
                return;
            }
            if (attach)
            {
                table.RowChanging += KeepSelection;
                table.RowDeleting += KeepSelection;
                table.RowChanged += RestoreSelection;
                table.RowDeleted += RestoreSelection;
            }
            else
            {
                table.RowChanging -= KeepSelection;
                table.RowDeleting -= KeepSelection;
                table.RowChanged -= RestoreSelection;
                table.RowDeleted -= RestoreSelection;
            }
        }

        private void KeepSelection(object sender, DataRowChangeEventArgs e)
        {
            m_KeptSelection = new List<DataRow>();
            for (int i = 0; i < RowCount; i++)
            {
                if (IsRowSelected(i))
                {
                    m_KeptSelection.Add(GetDataRow(i));
                }
            }
        }

        private void RestoreSelection(object sender, DataRowChangeEventArgs e)
        {
            for (int i = 0; m_KeptSelection != null && i < RowCount; i++)
            {
                m_Grid.Rows[i].Selected = m_KeptSelection.Contains(GetDataRow(i));
            }
            m_KeptSelection = null;
        }

        private void BuildColumns()
        {
            m_Grid.Columns.Clear();
            GridColumn[] ordered = Columns.ToArray();
            Array.Sort(ordered, (a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
            foreach (GridColumn gridColumn in ordered)
            {
                DataGridViewColumn column;
                if (gridColumn.ColumnEdit is RepositoryItemPictureEdit)
                {
                    DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                    imageColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
                    imageColumn.DefaultCellStyle.NullValue = null;
                    column = imageColumn;
                }
                else if (gridColumn.ColumnEdit is RepositoryItemCheckEdit)
                {
                    column = new DataGridViewCheckBoxColumn();
                }
                else
                {
                    column = new DataGridViewTextBoxColumn();
                    RepositoryItemTimeEdit timeEdit = gridColumn.ColumnEdit as RepositoryItemTimeEdit;
                    column.DefaultCellStyle.Format = timeEdit != null && !string.IsNullOrEmpty(timeEdit.DisplayFormat.FormatString)
                        ? timeEdit.DisplayFormat.FormatString : gridColumn.DisplayFormat.FormatString;
                }
                column.Tag = gridColumn;
                gridColumn.ViewColumn = column;
                column.Name = gridColumn.Name;
                column.DataPropertyName = gridColumn.FieldName;
                column.HeaderText = gridColumn.Caption;
                column.Width = gridColumn.Width;
                column.Visible = gridColumn.Visible;
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
                column.ReadOnly = gridColumn.OptionsColumn.ReadOnly || !gridColumn.OptionsColumn.AllowEdit;
                column.Resizable = gridColumn.OptionsColumn.AllowSize && !gridColumn.OptionsColumn.FixedWidth
                    ? DataGridViewTriState.True : DataGridViewTriState.False;
                if (gridColumn.AppearanceCell.Options.UseFont && gridColumn.AppearanceCell.Font != null)
                {
                    column.DefaultCellStyle.Font = gridColumn.AppearanceCell.Font;
                }
                if (gridColumn.AppearanceCell.TextOptions.HAlignment == HorzAlignment.Center)
                {
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
                m_Grid.Columns.Add(column);
            }
        }

        private void ApplyOptions()
        {
            m_Grid.ReadOnly = !OptionsBehavior.Editable;
            m_Grid.MultiSelect = OptionsSelection.MultiSelect;
            m_Grid.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            m_Grid.RowHeadersVisible = OptionsView.ShowIndicator;
            m_Grid.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            m_Grid.CellBorderStyle = OptionsView.ShowVertLines
                ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleHorizontal;
            if (RowHeight > 0)
            {
                m_Grid.RowTemplate.Height = RowHeight;
            }
            if (OptionsView.EnableAppearanceEvenRow && !Appearance.EvenRow.BackColor.IsEmpty)
            {
                m_Grid.RowsDefaultCellStyle.BackColor = Appearance.EvenRow.BackColor;
            }
            if (OptionsView.EnableAppearanceOddRow && !Appearance.OddRow.BackColor.IsEmpty)
            {
                m_Grid.AlternatingRowsDefaultCellStyle.BackColor = Appearance.OddRow.BackColor;
            }
            bool noScroll = HorzScrollVisibility == ScrollVisibility.Never && VertScrollVisibility == ScrollVisibility.Never;
            m_Grid.ScrollBars = noScroll ? ScrollBars.None : ScrollBars.Both;
        }

        private void Attach()
        {
            m_Grid.SelectionChanged += delegate
            {
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, new SelectionChangedEventArgs());
                }
            };
            m_Grid.RowsAdded += delegate { OnRowCountChanged(); };
            m_Grid.RowsRemoved += delegate { OnRowCountChanged(); };
            m_Grid.DataBindingComplete += delegate { OnRowCountChanged(); };
            m_Grid.DoubleClick += delegate(object sender, EventArgs e)
            {
                if (DoubleClick != null)
                {
                    DoubleClick(this, e);
                }
            };
            m_Grid.KeyUp += delegate(object sender, KeyEventArgs e)
            {
                if (KeyUp != null)
                {
                    KeyUp(this, e);
                }
            };
            m_Grid.CellFormatting += Grid_CellFormatting;
            m_Grid.CellBeginEdit += delegate(object sender, DataGridViewCellCancelEventArgs e)
            {
                if (ShowingEditor != null)
                {
                    CancelEventArgs args = new CancelEventArgs();
                    ShowingEditor(this, args);
                    e.Cancel = args.Cancel;
                }
            };
            m_Grid.CellParsing += Grid_CellParsing;
            m_Grid.CurrentCellDirtyStateChanged += delegate
            {
                if (m_Grid.CurrentCell is DataGridViewCheckBoxCell && m_Grid.IsCurrentCellDirty)
                {
                    m_Grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                    GridColumn column = m_Grid.Columns[m_Grid.CurrentCell.ColumnIndex].Tag as GridColumn;
                    RepositoryItemCheckEdit checkEdit = column == null ? null : column.ColumnEdit as RepositoryItemCheckEdit;
                    if (checkEdit != null)
                    {
                        checkEdit.RaiseCheckedChanged(m_Grid.CurrentCell);
                    }
                }
            };
        }

        private void Grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // A picture cell without a picture shows nothing (NullText is not drawn).
            if (e.Value is DBNull && m_Grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                e.Value = NoPicture;
                e.FormattingApplied = true;
            }
            if (CustomDrawCell == null || e.RowIndex < 0)
            {
                return;
            }
            AppearanceObject appearance = new AppearanceObject();
            appearance.ForeColor = e.CellStyle.ForeColor;
            appearance.BackColor = e.CellStyle.BackColor;
            CustomDrawCell(this, new RowCellCustomDrawEventArgs(e.RowIndex, m_Grid.Columns[e.ColumnIndex].Tag as GridColumn, appearance));
            e.CellStyle.ForeColor = appearance.ForeColor;
            e.CellStyle.BackColor = appearance.BackColor;
        }

        /// <summary>A time typed in the cell's format replaces the time of the bound DateTime.</summary>
        private void Grid_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            GridColumn column = m_Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            RepositoryItemTimeEdit timeEdit = column == null ? null : column.ColumnEdit as RepositoryItemTimeEdit;
            DateTime time;
            if (timeEdit != null && e.Value != null && DateTime.TryParseExact(e.Value.ToString().Trim(),
                timeEdit.EditFormat.FormatString, CultureInfo.InvariantCulture, DateTimeStyles.None, out time))
            {
                object old = m_Grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                DateTime date = old is DateTime ? ((DateTime)old).Date : DateTime.Today;
                e.Value = date.Add(time.TimeOfDay);
                e.ParsingApplied = true;
            }
        }

        private void OnRowCountChanged()
        {
            int count = RowCount;
            if (count != m_LastRowCount)
            {
                m_LastRowCount = count;
                if (RowCountChanged != null)
                {
                    RowCountChanged(this, EventArgs.Empty);
                }
            }
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in m_Grid.Columns)
            {
                if (column.Visible)
                {
                    return column.Index;
                }
            }
            return -1;
        }

        private bool IsValid(int rowHandle)
        {
            return m_Grid != null && rowHandle >= 0 && rowHandle < m_Grid.Rows.Count;
        }
    }

    public class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public DefaultBoolean AllowAddRows { get; set; }
        public DefaultBoolean AllowDeleteRows { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowGroupSortSummaryItems { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
    }

    public class GridOptionsSelection
    {
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool MultiSelect { get; set; }
    }
}
