// Stand-in for the DevExpress v10.1 base view types that the editor uses.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public enum ScrollVisibility { Auto, Always, Never }

    /// <summary>A view of a GridControl's rows; row handles are row indexes.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_GridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return m_GridControl; }
            set
            {
                m_GridControl = value;
                if (value != null && value.MainView == null)
                {
                    value.MainView = this;
                }
            }
        }

        public abstract int RowCount { get; }

        internal abstract void Bind();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Bind();
        }
    }

    public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

    /// <summary>Raised before a cell is shown; the handler may change its Appearance.</summary>
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            RowHandle = rowHandle;
            Column = column;
            Appearance = appearance;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public AppearanceObject Appearance { get; }
    }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>The editor imports this namespace; nothing of it is called.</summary>
    internal static class LayoutNamespace
    {
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>The editor imports this namespace; nothing of it is called.</summary>
    internal static class CardNamespace
    {
    }
}

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>The editor imports this namespace; nothing of it is called.</summary>
    internal static class BandedGridNamespace
    {
    }
}

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>The editor imports this namespace; nothing of it is called.</summary>
    internal static class RegistratorNamespace
    {
    }
}
