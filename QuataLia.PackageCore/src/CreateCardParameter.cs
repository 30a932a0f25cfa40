/*
 * Bundles the inputs for building a card: target disks, system and media file paths, picture
 * folders, schedule items and import groups. Each constructor chains into the seven-argument one,
 * which replaces any null list with an empty one, so right after construction IsConfigSystem and
 * GetRepeatFiles can enumerate without null checks. IsValidParamenter and IsConfigSystem answer
 * questions about the chosen files. GetRepeatFiles picks out configuration and schedule files only
 * when a group import is active.
 */
using System;
using System.Collections.Generic;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// The setters store whatever list they are given, including null, so the empty-list guarantee
    /// from the constructor holds only until a setter replaces a list.
    /// </summary>
    public sealed class CreateCardParameter
    {
        private List<string> m_Disks;
        private List<string> m_SystemFiles;
        private List<String> m_MediaFiles;
        private List<string> m_Groups;
        private List<string> m_picFiles;   //增加手动选择图片文件夹参数  130104
        private List<ScheduleItem> m_ScheduleItems;
        private bool m_IsGroupImport;

        public bool IsValidParamenter
        {
            // True only with at least one disk and at least one media file; system files,
            // pictures, schedules and groups do not count, so a parameter built from disks alone
            // is invalid.
            get { return m_Disks.Count >= 1 && m_MediaFiles.Count >= 1; }
        }

        #region 参数属性
        public List<string> Disks
        {
            get { return m_Disks; }
            set { m_Disks = value; }
        }

        public List<string> SystemFiles
        {
            get { return m_SystemFiles; }
            set { m_SystemFiles = value; }
        }

        public List<string> MediaFiles
        {
            get { return m_MediaFiles; }
            set { m_MediaFiles = value; }
        }
        public List<string> PicFiles
        {
            get { return m_picFiles; }
            set { m_picFiles = value; }
        }
        public List<ScheduleItem> ScheduleItems
        {
            get { return m_ScheduleItems; }
            set { m_ScheduleItems = value; }
        }
        #endregion

        public List<string> Groups
        {
            get { return m_Groups; }
            set { m_Groups = value; }
        }

        public bool IsGroupImport
        {
            get { return m_IsGroupImport; }
            set { m_IsGroupImport = value; }
        }

        /// <summary>
        /// Case-insensitive suffix match over SystemFiles that stops at the first hit; an empty
        /// list yields false. For example "D:\cfg\iPosterSysSet.cfg" matches because it is
        /// upper-cased before the comparison.
        /// </summary>
        public bool IsConfigSystem
        {
            get 
            {
                bool result = false;
                foreach (string path in m_SystemFiles)
                {
                    if (path.ToUpper().EndsWith("IPOSTERSYSSET.CFG"))
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
        }

        #region 构造函数
        /// <summary>
        /// Disks only: every other list becomes empty and IsGroupImport is false.
        /// </summary>
        public CreateCardParameter(List<string> disks) : this(disks, null, null, null) { }

        public CreateCardParameter(List<string> disks, List<string> systemFiles, List<string> mediaFiles, List<string> picFiles) : this(disks, systemFiles, mediaFiles, picFiles, null) { }

        public CreateCardParameter(List<string> disks, List<string> systemFiles, List<string> mediaFiles, List<string> picFiles, List<ScheduleItem> scheduleItems)
            : this(disks, systemFiles, mediaFiles, picFiles, scheduleItems, null, false) { }

        /// <summary>
        /// Group variant: the null scheduleItems becomes an empty list.
        /// </summary>
        public CreateCardParameter(List<string> disks, List<string> systemFiles, List<string> mediaFiles, List<string> picFiles, List<string> groups, bool isGroupImport)
            : this(disks, systemFiles, mediaFiles, picFiles, null, groups, isGroupImport) { }

        public CreateCardParameter(List<string> disks, List<string> systemFiles, List<string> mediaFiles, List<string> picFiles, List<ScheduleItem> scheduleItems, List<string> groups, bool isGroupImport)
        {
            m_Disks = disks;
            m_SystemFiles = systemFiles;
            m_MediaFiles = mediaFiles;
            m_picFiles = picFiles;
            m_ScheduleItems = scheduleItems;
            m_Groups = groups;
            m_IsGroupImport = isGroupImport;

            if (m_Disks == null)
            {
                m_Disks = new List<string>();
            }
            if (m_SystemFiles == null)
            {
                m_SystemFiles = new List<string>();
            }
            if (m_MediaFiles == null)
            {
                m_MediaFiles = new List<string>();
            }
            if (m_picFiles == null)
            {
                m_picFiles = new List<string>();
            }
            if (m_ScheduleItems == null)
            {
                m_ScheduleItems = new List<ScheduleItem>();
            }
            if (m_Groups == null)
            {
                m_Groups = new List<string>();
                // A group import with no group list is not kept, so the flag is cleared even if
                // the caller passed true.
                m_IsGroupImport = false;
            }
        }
        #endregion

        /// <summary>
        /// Returns an empty list unless IsGroupImport is set and at least one group exists.
        /// Otherwise it collects system files ending in .CFG, then media files ending in .SCH, both
        /// case-insensitively. For example, system [a.cfg, b.txt] and media [x.SCH, y.mp4] give
        /// [a.cfg, x.SCH]. A file matched by IsConfigSystem also lands here because it ends in
        /// .CFG.
        /// </summary>
        public List<string> GetRepeatFiles()
        {
            List<string> lstRepeatFiles = new List<string>();

            if (m_IsGroupImport && m_Groups.Count > 0)
            {
                foreach (string file in m_SystemFiles)
                {
                    if (file.ToUpper().EndsWith(".CFG"))
                    {
                        lstRepeatFiles.Add(file);
                    }
                }

                foreach (string file in m_MediaFiles)
                {
                    if (file.ToUpper().EndsWith(".SCH"))
                    {
                        lstRepeatFiles.Add(file);
                    }
                }
            }
            return lstRepeatFiles;
        }
       
    }
}
