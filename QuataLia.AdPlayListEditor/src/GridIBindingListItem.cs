/*
 * Represents one timer row in a data-bound grid, holding a check flag, an index, and on and off
 * times. BeginEdit copies the current values into a lazily created RecordCache item, and
 * CancelEdit copies them back. CancelEdit also removes the row from its owning collection while
 * the row has not been committed. EndEdit commits the row. ToString renders the row as one XML
 * element.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    public sealed class GridIBindingListItem : IEditableObject
    {
        /// <summary>
        /// Placeholder {0} takes the index, {1} takes 1 or 0 from the check flag, and {2} and {3}
        /// take the times as HH:mm; for example, index 3, checked, 08:00 to 17:30 gives
        /// name="Timer3" value="1" ontime="08:00" offtime="17:30".
        /// </summary>
        private const string XML_ITEM = "<pi name=\"Timer{0}\" value=\"{1}\" ontime=\"{2}\" offtime=\"{3}\"/>";

        private bool m_Checked = false;
        private int m_Index = 0;
        private DateTime m_OnTime;
        private DateTime m_OffTime;
        /// <summary>
        /// False only for rows built by the single-argument constructor until EndEdit runs; while
        /// false, CancelEdit removes the row from m_Records.
        /// </summary>
        private bool m_Committed = false;
        private bool m_Editing = false;

        private GridIBindingListItemCollection m_Records = null;
        private GridIBindingListItem m_RecordCache = null;

        public bool IsChecked
        {
            get
            {
                return m_Checked;
            }
            set
            {
                m_Checked = value;
            }
        }

        public int Index
        {
            get
            {
                return m_Index;
            }
            set
            {
                m_Index = value;
            }
        }

        public DateTime OnTime
        {
            get
            {
                return m_OnTime;
            }
            set
            {
                m_OnTime = value;
            }
        }

        public DateTime OffTime
        {
            get
            {
                return m_OffTime;
            }
            set
            {
                m_OffTime = value;
            }
        }

        /// <summary>
        /// The cache is created with the parameterless constructor on first access, so it has no
        /// collection; it only holds the values saved by BeginEdit.
        /// </summary>
        public GridIBindingListItem RecordCache
        {
            get
            {
                if (m_RecordCache == null)
                {
                    m_RecordCache = new GridIBindingListItem();
                }
                return m_RecordCache;
            }
        }

        internal GridIBindingListItem()
        {
        }

        /// <summary>
        /// A new blank row gets index 1 and the current time for both times, and stays uncommitted
        /// so that cancelling the edit discards it.
        /// </summary>
        internal GridIBindingListItem(GridIBindingListItemCollection records)
        {
            m_Records = records;

            m_Checked = false;
            m_Index = 1;
            m_OnTime = DateTime.Now;
            m_OffTime = DateTime.Now;
            m_Committed = false;
        }

        /// <summary>
        /// A row built from existing values starts committed, so CancelEdit only restores its
        /// values and never removes it.
        /// </summary>
        internal GridIBindingListItem(GridIBindingListItemCollection records, bool isChecked, int index, DateTime onTime, DateTime offTime)
        {
            m_Records = records;
            m_Checked = isChecked;
            m_Index = index;
            m_OnTime = onTime;
            m_OffTime = offTime;
            m_Committed = true;
        }

        /// <summary>
        /// Only the four data values are copied; the owning collection and the edit and commit
        /// flags of this item are left unchanged.
        /// </summary>
        public void Assign(GridIBindingListItem rec)
        {
            this.IsChecked = rec.IsChecked;
            this.Index = rec.Index;
            this.OnTime = rec.OnTime;
            this.OffTime = rec.OffTime;
        }

        private void OnListChanged()
        {
            if (m_Records != null)
            {
                int index = m_Records.IndexOf(this);
                m_Records.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
            }
        }

        public override string ToString()
        {
            return string.Format(XML_ITEM, m_Index, m_Checked ? 1 : 0, m_OnTime.ToString("HH:mm"), m_OffTime.ToString("HH:mm"));
        }

        #region IEditableObject

        public void BeginEdit()
        {
            // The snapshot is taken at the first BeginEdit only, so CancelEdit restores the
            // values from before the edit.
            if (!m_Editing)
            {
                m_Editing = true;
                RecordCache.Assign(this);
            }
        }

        public void CancelEdit()
        {
            // This removal does not depend on m_Editing, so an uncommitted row leaves the list
            // even if BeginEdit was never called.
            if (!m_Committed)
            {
                ((IList)m_Records).Remove(this);
            }

            if (m_Editing)
            {
                Assign(RecordCache);
                m_Editing = false;
            }
        }

        public void EndEdit()
        {
            // Once committed, later cancels restore the saved values instead of deleting the row.
            m_Committed = true;
            m_Editing = false;
        }

        #endregion
    }
}
