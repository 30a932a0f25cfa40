using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuataLia.AdPlayListEditor.FileExplorer;
using QuataLia.PackageCore;

namespace QuataLia.AdPlayListEditor
{
    /// <summary>
    /// 文件浏览器：上面是文件夹树，下面是符合FileMask的文件，选中的文件可以拖到媒体表格
    /// </summary>
    public class FileExplorerUserControl : UserControl
    {
        /// <summary>
        /// 打开播放表时缩小过的大图片（原图与缓冲目录中的副本）
        /// </summary>
        public static List<SbigImgTmp> imgList = new List<SbigImgTmp>();

        private string m_FileMask = "*.*";
        private SplitContainer explorerSplitContainer;
        private TreeView folderTreeView;
        private ListView fileListView;
        private ImageList fileImageList;

        private FileExplorerUserControl()
        {
            explorerSplitContainer = new SplitContainer();
            explorerSplitContainer.Dock = DockStyle.Fill;
            explorerSplitContainer.Orientation = Orientation.Horizontal;

            folderTreeView = new TreeView();
            folderTreeView.Dock = DockStyle.Fill;
            folderTreeView.HideSelection = false;
            folderTreeView.BeforeExpand += folderTreeView_BeforeExpand;
            folderTreeView.AfterSelect += delegate { ListFiles(); };

            fileImageList = new ImageList();
            fileImageList.ImageSize = new Size(16, 16);
            fileImageList.ColorDepth = ColorDepth.Depth32Bit;

            fileListView = new ListView();
            fileListView.Dock = DockStyle.Fill;
            fileListView.View = View.List;
            fileListView.SmallImageList = fileImageList;
            fileListView.ItemDrag += fileListView_ItemDrag;

            explorerSplitContainer.Panel1.Controls.Add(folderTreeView);
            explorerSplitContainer.Panel2.Controls.Add(fileListView);
            this.Controls.Add(explorerSplitContainer);

            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.IsReady)
                {
                    folderTreeView.Nodes.Add(CreateFolderNode(drive.RootDirectory.FullName, drive.Name));
                }
            }
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (Directory.Exists(personal))
            {
                TreeNode home = CreateFolderNode(personal, personal);
                folderTreeView.Nodes.Insert(0, home);
                folderTreeView.SelectedNode = home;
            }
        }

        /// <summary>
        /// 显示的文件类型，“*.ext”以“|”相连
        /// </summary>
        public string FileMask
        {
            get { return m_FileMask; }
            set
            {
                m_FileMask = value;
                ListFiles();
            }
        }

        private static TreeNode CreateFolderNode(string path, string text)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = path;
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private void folderTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag == null)
            {
                e.Node.Nodes.Clear();
                try
                {
                    List<string> folders = new List<string>(Directory.GetDirectories((string)e.Node.Tag));
                    folders.Sort(StringComparer.OrdinalIgnoreCase);
                    foreach (string folder in folders)
                    {
                        if (!Path.GetFileName(folder).StartsWith("."))
                        {
                            e.Node.Nodes.Add(CreateFolderNode(folder, Path.GetFileName(folder)));
                        }
                    }
                }
                catch (Exception)
                {
                    AppLogger.Log(AppLogger.LoggerLevel.Warning, "Can not list the folder \"" + e.Node.Tag + "\".");
                }
            }
        }

        private void ListFiles()
        {
            fileListView.BeginUpdate();
            fileListView.Items.Clear();
            if (folderTreeView.SelectedNode != null)
            {
                List<string> files = new List<string>();
                try
                {
                    foreach (string pattern in m_FileMask.Split('|'))
                    {
                        foreach (string file in Directory.GetFiles((string)folderTreeView.SelectedNode.Tag, pattern))
                        {
                            if (!files.Contains(file))
                            {
                                files.Add(file);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    AppLogger.Log(AppLogger.LoggerLevel.Warning, "Can not list the files of \"" + folderTreeView.SelectedNode.Tag + "\".");
                }
                files.Sort(StringComparer.OrdinalIgnoreCase);
                foreach (string file in files)
                {
                    ListViewItem item = new ListViewItem(Path.GetFileName(file));
                    item.Tag = file;
                    string extension = Path.GetExtension(file).ToLowerInvariant();
                    if (!fileImageList.Images.ContainsKey(extension))
                    {
                        Icon icon = GetSystemIcon.GetIconByFileName(file);
                        if (icon != null)
                        {
                            fileImageList.Images.Add(extension, icon);
                        }
                    }
                    item.ImageKey = extension;
                    fileListView.Items.Add(item);
                }
            }
            fileListView.EndUpdate();
        }

        /// <summary>
        /// 把选中的文件作为List&lt;string&gt;拖出
        /// </summary>
        private void fileListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            List<string> files = new List<string>();
            foreach (ListViewItem item in fileListView.SelectedItems)
            {
                files.Add((string)item.Tag);
            }
            if (files.Count > 0)
            {
                fileListView.DoDragDrop(files, DragDropEffects.Copy);
            }
        }
    }
}
