using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace QuataLia.PackageCore
{
    /// <summary>
    /// 播放机密钥文件（ADPKey.BIN）：把GPL包的签名与密钥文本绑定
    /// </summary>
    public class AdpKey
    {
        /// <summary>
        /// 写入密钥文件：'%' 'K' 'E' 'Y'，GPL包签名（文件头64..79），MD5(包签名 + 密钥文本)
        /// </summary>
        public static void CreateKey(string gplFile, string keyFile, string key)
        {
            if (!File.Exists(gplFile))
            {
                return;
            }
            byte[] signature = new byte[16];
            using (FileStream fs = new FileStream(gplFile, FileMode.Open, FileAccess.Read))
            {
                fs.Seek(64, SeekOrigin.Begin);
                fs.Read(signature, 0, signature.Length);
            }
            byte[] keyBytes = Encoding.UTF8.GetBytes(key ?? string.Empty);
            byte[] source = new byte[signature.Length + keyBytes.Length];
            Array.Copy(signature, source, signature.Length);
            Array.Copy(keyBytes, 0, source, signature.Length, keyBytes.Length);
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(source);
            }
            using (BinaryWriter w = new BinaryWriter(File.Open(keyFile, FileMode.Create)))
            {
                w.Write(Encoding.ASCII.GetBytes("%KEY"));
                w.Write(signature);
                w.Write(hash);
            }
        }
    }
}
