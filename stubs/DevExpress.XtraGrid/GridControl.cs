// Stand-in for the DevExpress v10.1 grid control: a UserControl hosting a DataGridView that its
// MainView fills from DataSource + DataMember. Written from the editor's calls only.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : UserControl, ISupportInitialize
    {
        private object m_DataSource;
        private string m_DataMember = string.Empty;
        private BaseView m_MainView;

        internal readonly DataGridView Grid = new DataGridView();

        public GridControl()
        {
            Grid.Dock = DockStyle.Fill;
            Grid.AutoGenerateColumns = false;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.AllowUserToResizeRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid.BackgroundColor = System.Drawing.SystemColors.Window;
            // Drags and mouse or key events of the inner grid are the control's own.
            Grid.DragOver += delegate(object sender, DragEventArgs e) { OnDragOver(e); };
            Grid.DragDrop += delegate(object sender, DragEventArgs e) { OnDragDrop(e); };
            Controls.Add(Grid);
        }

        public override bool AllowDrop
        {
            get { return base.AllowDrop; }
            set { base.AllowDrop = value; Grid.AllowDrop = value; }
        }

        public object DataSource
        {
            get { return m_DataSource; }
            set { m_DataSource = value; Bind(); }
        }

        public string DataMember
        {
            get { return m_DataMember; }
            set { m_DataMember = value ?? string.Empty; Bind(); }
        }

        public BaseView MainView
        {
            get { return m_MainView; }
            set
            {
                m_MainView = value;
                if (value != null && value.GridControl != this)
                {
                    value.GridControl = this;
                }
                Bind();
            }
        }

        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginUpdate()
        {
            Grid.SuspendLayout();
        }

        public void EndUpdate()
        {
            Grid.ResumeLayout();
            Grid.Invalidate();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Bind();
        }

        private void Bind()
        {
            if (m_MainView != null)
            {
                m_MainView.Bind();
            }
        }
    }
}
