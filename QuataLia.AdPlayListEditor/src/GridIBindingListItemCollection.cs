using System;
using System.Collections;
using System.ComponentModel;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 定时开关机表格的数据源：GridIBindingListItem的列表，项目变化时发出ListChanged
    /// </summary>
    public sealed class GridIBindingListItemCollection : CollectionBase, IBindingList
    {
        private ListChangedEventHandler m_ListChanged;

        public int Add(GridIBindingListItem item)
        {
            return List.Add(item);
        }

        public int IndexOf(GridIBindingListItem item)
        {
            return List.IndexOf(item);
        }

        internal void OnListChanged(ListChangedEventArgs e)
        {
            if (m_ListChanged != null)
            {
                m_ListChanged(this, e);
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
        }

        protected override void OnClearComplete()
        {
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        #region IBindingList
        public event ListChangedEventHandler ListChanged
        {
            add { m_ListChanged += value; }
            remove { m_ListChanged -= value; }
        }

        bool IBindingList.AllowEdit { get { return true; } }
        bool IBindingList.AllowNew { get { return false; } }
        bool IBindingList.AllowRemove { get { return false; } }
        bool IBindingList.IsSorted { get { return false; } }
        ListSortDirection IBindingList.SortDirection { get { return ListSortDirection.Ascending; } }
        PropertyDescriptor IBindingList.SortProperty { get { return null; } }
        bool IBindingList.SupportsChangeNotification { get { return true; } }
        bool IBindingList.SupportsSearching { get { return false; } }
        bool IBindingList.SupportsSorting { get { return false; } }

        object IBindingList.AddNew()
        {
            throw new NotSupportedException();
        }

        void IBindingList.AddIndex(PropertyDescriptor property) { }
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        int IBindingList.Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }
        void IBindingList.RemoveIndex(PropertyDescriptor property) { }
        void IBindingList.RemoveSort() { throw new NotSupportedException(); }
        #endregion
    }
}
