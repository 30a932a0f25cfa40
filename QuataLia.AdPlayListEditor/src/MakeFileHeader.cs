using System;
using System.Text;

namespace QuataLia.AdPlayListEditor
{
   internal class MakeFileHeader
   {
      private class FileHeader
      {
         private string m_Id;
         private uint m_Version;
         private string m_Copyright;
         private byte[] m_Signature;
         private uint m_FileSize;

         internal string Id { get { return m_Id; } }
         internal uint Version { get { return m_Version; } }
         internal uint FileSize { get { return m_FileSize; } set { m_FileSize = value; } }
         internal string Copyright { get { return m_Copyright; } }
         internal byte[] Signature { get { return m_Signature; } }

         public FileHeader( byte[] sig, uint dataSize )
         {
            m_Id = "%SMS";
            m_Copyright = "SNMS by TORRANO";
            m_FileSize = dataSize;
            m_Signature = sig;
         }

         /// <summary>
         ///  构造相应的数据序列 大小44字节
         /// </summary>
         /// <returns>44字节的数据序列</returns>
         public byte[] GetByteArray()
         {
            Byte[] outArray = new byte[44];
            int pos = 0;

            //ID
            Byte[] pArray = Encoding.UTF8.GetBytes( m_Id );
            foreach ( byte ch in pArray )
               outArray[pos++] = ch;

            //VERSION
            pArray = BitConverter.GetBytes( (uint)0x00010000 );
            // BitConverter gives bytes in host order, and copying them from index 3 down writes
            // big-endian on a little-endian host, so 0x00010000 becomes 00 01 00 00. This constant
            // is written, not m_Version.
            for ( int i = 3; i >= 0; i-- )
               outArray[pos++] = pArray[i];

            //FileSize
            pArray = BitConverter.GetBytes( m_FileSize );
            for ( int i = 3; i >= 0; i-- )
               outArray[pos++] = pArray[i];

            //CopyRight
            pArray = Encoding.UTF8.GetBytes( m_Copyright );
            foreach ( byte ch in pArray )
               outArray[pos++] = ch;
            outArray[pos++] = 0;

            //MD5 - DataPartSig
            pArray = m_Signature;
            foreach ( byte ch in pArray )
               outArray[pos++] = ch; ;

            return outArray;
         }
      }

      private string m_sourceFile;
      private byte[] m_fileHeader;
      private byte[] m_signature;

      public byte[] OutFileHeader { get { return m_fileHeader; } }
      public byte[] SIG { get { return m_signature; } }

      public MakeFileHeader( string sourceFile )
      {
         m_sourceFile = sourceFile;

         // GetFileSignature runs first so that SIG is set. The size passed is the number of
         // characters in sourceFile, so a 10-character string gives 10.
         FileHeader fileHeader = new FileHeader( GetFileSignature(), (uint)m_sourceFile.Length );
         m_fileHeader = fileHeader.GetByteArray();
      }
      /// <summary>
      /// 取干扰字符串的MD5作为签名
      /// </summary>
      /// <returns></returns>
      public byte[] GetFileSignature()
      {
         byte[] MD5Array = new byte[16];
         string sMD5 = "";
         try
         {
            System.Security.Cryptography.MD5CryptoServiceProvider m = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // Takes 8 of the 16 hash bytes, starting at offset 4. ToString gives "AB-CD-…" (23
            // chars), and removing the dashes leaves 16 hex characters, which encode to exactly 16
            // UTF-8 bytes.
            string s = BitConverter.ToString( m.ComputeHash( System.Text.Encoding.Default.GetBytes( m_sourceFile ) ), 4, 8 );
            s = s.Replace( "-", "" );
            sMD5 = s;
            m.Clear();
         }
         catch
         {
            // If hashing throws, the source string itself becomes the signature.
            sMD5 = m_sourceFile;
         }
         MD5Array = Encoding.UTF8.GetBytes( sMD5 );
         m_signature = MD5Array;
         return MD5Array;
      }
   }
}
