// Stand-in for the DevExpress v10.1 editors assembly: the repository items that tell the
// stand-in grid how to show and edit a column (picture, check box, time).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

[assembly: InternalsVisibleTo("DevExpress.XtraGrid.v10.1")]

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : System.ComponentModel.ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    /// <summary>Shows a cell's Image; NullText is shown where there is none.</summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public string NullText { get; set; } = string.Empty;
    }

    /// <summary>Shows a bool cell as a check box; CheckedChanged follows the user's clicks.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public event EventHandler CheckedChanged;

        internal void RaiseCheckedChanged(object editor)
        {
            if (CheckedChanged != null)
            {
                CheckedChanged(editor, EventArgs.Empty);
            }
        }
    }

    /// <summary>Shows and edits a DateTime cell as a time with EditFormat/DisplayFormat.</summary>
    public class RepositoryItemTimeEdit : RepositoryItem
    {
        public DefaultBoolean AllowNullInput { get; set; }
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public Mask.MaskProperties Mask { get; } = new Mask.MaskProperties();
        public Controls.EditorButtonCollection Buttons { get; } = new Controls.EditorButtonCollection();
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            base.AddRange(items);
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties
    {
        public string EditMask { get; set; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            base.AddRange(buttons);
        }
    }
}

namespace DevExpress.XtraEditors
{
    /// <summary>The editor imports this namespace; nothing of it is called.</summary>
    internal static class EditorsNamespace
    {
    }
}
