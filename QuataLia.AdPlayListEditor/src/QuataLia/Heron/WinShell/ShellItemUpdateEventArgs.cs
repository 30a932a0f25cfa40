/*
 * Carries the data for a shell item update event: the item before the update, the item after it,
 * and the kind of update. All three values are set once in the constructor and exposed through
 * read-only properties, so a handler sees a fixed snapshot.
 */
using System;

namespace QuataLia.Heron.WinShell
{
    /// <summary>
    /// Shell 的更新事件参数。
    /// </summary>
    internal class ShellItemUpdateEventArgs : EventArgs
    {
        /// <summary>
        /// These fields are assigned only in the constructor; none of them is checked for null.
        /// </summary>
        private ShellItem oldItem;
        private ShellItem newItem;
        private ShellItemUpdateType type;

        /// <summary>
        /// 初始化或更新之前的项。
        /// </summary>
        public ShellItem OldItem {
            get {
                return this.oldItem;
            }
        }

        /// <summary>
        /// 初始化或更新的项。
        /// </summary>
        public ShellItem NewItem {
            get {
                return newItem;
            }
        }

        /// <summary>
        /// 更新类型。
        /// </summary>
        public ShellItemUpdateType UpdateType {
            get {
                return this.type;
            }
        }

        /// <summary>
        /// 构造 ShellItemUpdateEventArgs 的实例。
        /// </summary>
        public ShellItemUpdateEventArgs (ShellItem oldItem, ShellItem newItem, ShellItemUpdateType type) {
            this.oldItem = oldItem;
            this.newItem = newItem;
            this.type = type;
        }
    }
}
