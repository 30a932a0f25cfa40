/*
 * Describes one media file both as a local file and as a server-side record, carrying identity,
 * upload, audit and path data. The path constructor reads name, extension and length from disk and
 * computes a signature only when the file exists. Otherwise it blanks those fields and assigns a
 * unique dummy signature, so items without a file still get distinct signatures. The static
 * helpers supply the signatures: one hex-encodes bytes sampled at a fixed offset, one delegates to
 * MediaEncrypt, and one builds the dummy value.
 */
using System;
using System.IO;

namespace QuataLia.PackageCore
{
    public sealed class MediaItem
    {
        /// <summary>
        /// Prefix marking a signature that is not derived from file content; GetDummyMediaSignature
        /// appends a fresh GUID to it.
        /// </summary>
        public const string DUMMY_MEDIASIGNATURE = "$DUMMY_SIGNATURE$";
        
        private long m_Id;
        private long m_ClientId;
        private string m_Name;
        private string m_FileName;
        private string m_Type;
        private long m_Size;
        private string m_Description;
        private DateTime m_UploadDate;
        private string m_DownloadUrl;
        private string m_ServerPath;
        private string m_LocalPath;
        private string m_Signature;
        private string m_Sw110Signature;
        private bool m_ServerHas;
        private AuditStatus m_Status;
        private DateTime m_AuditDate;
        private string m_Uploader;
        private string m_Auditor;

        #region 媒体信息相关属性
        public long Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public long ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public long Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        public DateTime UploadDate
        {
            get { return m_UploadDate; }
            set { m_UploadDate = value; }

        }

        public string DownloadUrl
        {
            get { return m_DownloadUrl; }
            set { m_DownloadUrl = value; }
        }

        public string ServerPath
        {
            get { return m_ServerPath; }
            set { m_ServerPath = value; }
        }

        public string Signature
        {
            get { return m_Signature; }
            set { m_Signature = value; }
        }
        public string Sw110Signature
        {
            get { return m_Sw110Signature; }
            set { m_Sw110Signature = value; }
        }
       
        public string LocalPath
        {
            get { return m_LocalPath; }
            set { m_LocalPath = value; }
        }

        public bool ServerHas
        {
            get { return m_ServerHas; }
            set { m_ServerHas = value; }
        }

        /// <summary>
        /// Evaluated on every read, so it turns false if the file is deleted or moved after
        /// construction, independently of ServerHas.
        /// </summary>
        public bool LocalHas
        {
            get
            {
                return !string.IsNullOrEmpty(m_LocalPath) && File.Exists(m_LocalPath);
            }
        }

        public AuditStatus AuditStatus
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public DateTime AuditDate
        {
            get { return m_AuditDate; }
            set { m_AuditDate = value; }
        }

        public string UploaderName
        {
            get { return m_Uploader; }
            set { m_Uploader = value; }
        }

        public string AuditorName
        {
            get { return m_Auditor; }
            set { m_Auditor = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// An empty path takes the no-file branch, giving blank names and a dummy signature.
        /// </summary>
        public MediaItem() : this(string.Empty){}

        public MediaItem(string filePath)
        {
            // Ids use long.MinValue and dates use DateTime.MinValue as the not-yet-assigned value,
            // and user names default to "N/A"; these defaults apply whether or not the file
            // exists.
            m_Id = long.MinValue;
            m_ClientId = long.MinValue;
            m_Description = string.Empty;
            m_UploadDate = DateTime.MinValue;
            m_DownloadUrl = string.Empty;
            m_ServerPath = string.Empty;
            m_ServerHas = false;
            m_Status = AuditStatus.UnAudited;
            m_AuditDate = DateTime.MinValue;
            m_Uploader = "N/A";
            m_Auditor = "N/A";

            if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
            {
                FileInfo file = new FileInfo(filePath);
                m_Name = file.Name;
                m_FileName = file.Name;
                // The extension keeps its leading dot, so "clip.mp4" gives ".MP4"; a file without
                // an extension gives an empty string.
                m_Type = file.Extension.ToUpper();
                m_Size = file.Length;
                m_LocalPath = filePath;
                // Uses the two-argument overload, so the signature comes from
                // MediaEncrypt.encrypt, not from the byte-sampling overload.
                m_Signature = MediaItem.GetMediaFileSignature(filePath, true);
            }
            else
            {
                m_Name = string.Empty;
                m_FileName = string.Empty;
                m_Type = string.Empty;
                m_Size = 0;
                m_LocalPath = string.Empty;
                // Each call produces a new GUID, so two items without files never share a
                // signature.
                m_Signature = MediaItem.GetDummyMediaSignature();
            }
        }
        #endregion

        #region 辅助方法
        public static string GetDummyMediaSignature()
        {
            // The result is the constant prefix followed by the GUID's 36-character hyphenated
            // form.
            return DUMMY_MEDIASIGNATURE + Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Reads 16 bytes starting at offset 64 and hex-encodes them in lowercase, two digits per
        /// byte, giving a 32-character string. A missing file gets a dummy signature instead.
        /// </summary>
        public static string GetMediaFileSignature(string file)
        {
            String result = String.Empty;
            Byte[] buffer = new Byte[16];

            if (File.Exists(file))
            {
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    fs.Seek(64, SeekOrigin.Begin);
                    // A single Read may fill fewer than 16 bytes, for instance when the file is
                    // shorter than 80 bytes. Unfilled buffer positions stay zero and appear as
                    // "00" in the result.
                    fs.Read(buffer, 0, buffer.Length);
                    fs.Close();
                }
                foreach (Byte b in buffer)
                {
                    result += b.ToString("x2");
                }
            }
            else
            {
                result = GetDummyMediaSignature();
            }
            return result;
        }
        
        /// <summary>
        /// The flag is never read; it only distinguishes this overload, which returns whatever
        /// MediaEncrypt.encrypt produces for the path.
        /// </summary>
        public static string GetMediaFileSignature(string file,bool ibool)
        {
            return MediaEncrypt.encrypt(file);
        }
        #endregion
    }
}
