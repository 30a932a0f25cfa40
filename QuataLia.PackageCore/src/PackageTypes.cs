namespace QuataLia.PackageCore
{
    /// <summary>
    /// 包类型，由文件头的前4个字节确定
    /// </summary>
    public enum PackageType
    {
        Unknown,
        IMP,
        ISS,
        IIS,
        SCH,
        CFG,
        GPL
    }

    /// <summary>
    /// 媒体审核状态
    /// </summary>
    public enum AuditStatus
    {
        UnAudited
    }

    /// <summary>
    /// 大图片与其在缓冲目录中的缩小副本
    /// </summary>
    public class SbigImgTmp
    {
        /// <summary>
        /// 原始图片
        /// </summary>
        public string oName;

        /// <summary>
        /// 缓冲目录中的缩小副本
        /// </summary>
        public string nName;
    }

    /// <summary>
    /// PlayList.SCH中的一个节目
    /// </summary>
    public class SCH
    {
        private string m_ProgramID;
        private string m_ProgramName;
        private string m_ProgramFid;
        private string m_ProgramSig;

        public string ProgramID
        {
            get { return m_ProgramID; }
            set { m_ProgramID = value; }
        }

        public string ProgramName
        {
            get { return m_ProgramName; }
            set { m_ProgramName = value; }
        }

        public string ProgramFid
        {
            get { return m_ProgramFid; }
            set { m_ProgramFid = value; }
        }

        public string ProgramSig
        {
            get { return m_ProgramSig; }
            set { m_ProgramSig = value; }
        }
    }
}
