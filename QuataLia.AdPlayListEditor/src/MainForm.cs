using System;
using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 主窗口：左边是文件浏览器，右边是播放表编辑器，菜单操作交给编辑器
    /// </summary>
    internal class MainForm : Form
    {
        internal static readonly string EDITOR_VIEW = typeof(EditorUserControl).FullName;
        internal static readonly string FILEEXPLORER_VIEW = typeof(FileExplorerUserControl).FullName;

        private static readonly Dictionary<string, ResourceManager> m_StringTables = new Dictionary<string, ResourceManager>();

        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileMenuItem;
        private SplitContainer mainSplitContainer;
        private EditorUserControl m_Editor;
        private readonly Dictionary<ToolStripMenuItem, MainAction> m_Actions = new Dictionary<ToolStripMenuItem, MainAction>();

        internal MainForm()
        {
            this.Text = "ADPlayListEditor";
            this.ClientSize = new Size(1280, 760);
            this.StartPosition = FormStartPosition.CenterScreen;

            mainSplitContainer = new SplitContainer();
            mainSplitContainer.Dock = DockStyle.Fill;

            mainMenuStrip = new MenuStrip();
            fileMenuItem = new ToolStripMenuItem();
            fileMenuItem.Name = "fileMenuItem";
            AddAction("newMenuItem", MainAction.New, Keys.Control | Keys.N);
            AddAction("openMenuItem", MainAction.Open, Keys.Control | Keys.O);
            AddAction("closeMenuItem", MainAction.Close, Keys.None);
            AddAction("saveMenuItem", MainAction.Save, Keys.Control | Keys.S);
            AddAction("saveAsMenuItem", MainAction.SaveAs, Keys.None);
            fileMenuItem.DropDownItems.Add(new ToolStripSeparator());
            AddAction("playerSettingsMenuItem", MainAction.PlayerSettings, Keys.None);
            AddAction("createCardMenuItem", MainAction.CreateCard, Keys.None);
            fileMenuItem.DropDownItems.Add(new ToolStripSeparator());
            ToolStripMenuItem exitMenuItem = new ToolStripMenuItem();
            exitMenuItem.Name = "exitMenuItem";
            exitMenuItem.Click += delegate { Close(); };
            fileMenuItem.DropDownItems.Add(exitMenuItem);
            mainMenuStrip.Items.Add(fileMenuItem);

            this.Controls.Add(mainSplitContainer);
            this.Controls.Add(mainMenuStrip);
            this.MainMenuStrip = mainMenuStrip;

            UserControlCollection.GetControl<FileExplorerUserControl>(FILEEXPLORER_VIEW, mainSplitContainer.Panel1);
            m_Editor = UserControlCollection.GetControl<EditorUserControl>(EDITOR_VIEW, mainSplitContainer.Panel2);

            ApplyLanguage();
            this.Load += delegate { mainSplitContainer.SplitterDistance = 300; };
            this.Shown += delegate { SplashScreen.CloseSplashScreen(); };
            this.FormClosing += MainForm_FormClosing;
        }

        private void AddAction(string name, MainAction action, Keys shortcut)
        {
            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Name = name;
            item.ShortcutKeys = shortcut;
            item.Click += delegate { m_Editor.DoAction(m_Actions[item]); };
            m_Actions.Add(item, action);
            fileMenuItem.DropDownItems.Add(item);
        }

        /// <summary>
        /// 关闭前提示保存，选“取消”时不关闭
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!m_Editor.CloseControl())
            {
                e.Cancel = true;
            }
        }

        internal void ApplyLanguage()
        {
            this.Text = GetString("MainForm");
            fileMenuItem.Text = GetString("MainForm.fileMenuItem");
            foreach (ToolStripItem item in fileMenuItem.DropDownItems)
            {
                if (item is ToolStripMenuItem)
                {
                    item.Text = GetString("MainForm." + item.Name);
                }
            }
            m_Editor.ApplyLanguage();
        }

        /// <summary>
        /// 把当前语言应用到打开的主窗口和它的视图
        /// </summary>
        internal static void ApplyLanguageToViews()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form is MainForm)
                {
                    ((MainForm)form).ApplyLanguage();
                }
            }
        }

        /// <summary>
        /// 当前语言（Settings.Language）的文本，表中没有时返回键名
        /// </summary>
        internal static string GetString(string key)
        {
            string language = Properties.Settings.Default.Language;
            ResourceManager table;
            lock (m_StringTables)
            {
                if (!m_StringTables.TryGetValue(language, out table))
                {
                    table = new ResourceManager("QuataLia.AdPlayListEditor.Languages.Strings_" + language.Replace('-', '_'),
                        typeof(MainForm).Assembly);
                    m_StringTables.Add(language, table);
                }
            }
            string text = null;
            try
            {
                text = table.GetString(key);
            }
            catch (MissingManifestResourceException)
            {
                AppLogger.Log(AppLogger.LoggerLevel.Warning, "No string table for the language " + language + ".");
            }
            return text ?? key;
        }
    }
}
