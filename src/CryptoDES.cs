/*
 * Stores an encrypted registration code in Regist.xml beside the executable and reads it back.
 * Encrypto and Decrypto use DES. The key and the IV both come from the constructor string through
 * ResizeBytesArray, and the ciphertext is wrapped as URL-encoded Base64. WriteProp saves its
 * argument as given, so a caller must encrypt it first for ReadProp, which always decrypts, to
 * succeed.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Web;
using System.Text;
using System.Data;

namespace MyCopyWin
{
    class CryptoDES
    {
        /// <summary>
        /// Text whose UTF-8 bytes become both the DES key and the IV.
        /// </summary>
        private string key;

        public CryptoDES(string _key)
        {
            key = _key;
        }

        public string Encrypto(string str)
        {
            byte[] plainTextBuf = Encoding.UTF8.GetBytes(str);
            DESCryptoServiceProvider cryptObj
                  = new DESCryptoServiceProvider();
            byte[] keyBuf = Encoding.UTF8.GetBytes(key);
            // Key and IV get identical bytes, since both are 8 bytes long for DES and are cut from
            // the same input.
            cryptObj.Key = ResizeBytesArray(keyBuf, cryptObj.Key.Length);
            cryptObj.IV = ResizeBytesArray(keyBuf, cryptObj.IV.Length);
            MemoryStream outStream = new MemoryStream();
            ICryptoTransform encryptor = cryptObj.CreateEncryptor();
            CryptoStream cryptStream = new CryptoStream(outStream,
                  encryptor, CryptoStreamMode.Write);
            cryptStream.Write(plainTextBuf, 0, plainTextBuf.Length);
            cryptStream.FlushFinalBlock();
            byte[] cryptTextBuf = outStream.ToArray();
            cryptStream.Close();
            outStream.Close();
            string retStr = Convert.ToBase64String(cryptTextBuf);
            // URL encoding escapes the '+', '/' and '=' characters that Base64 can produce, and
            // Decrypto undoes it first. Input must therefore come from Encrypto, since UrlDecode
            // reads a bare '+' as a space.
            string ret = HttpUtility.UrlEncode(retStr);
            return ret;
        }
        
        public string Decrypto(string str)
        {
            DESCryptoServiceProvider cryptObj
                  = new DESCryptoServiceProvider();
            byte[] keyBuf = Encoding.UTF8.GetBytes(key);
            cryptObj.Key = ResizeBytesArray(keyBuf, cryptObj.Key.Length);
            cryptObj.IV = ResizeBytesArray(keyBuf, cryptObj.IV.Length);
            string str2 = HttpUtility.UrlDecode(str);
            byte[] cryptTextBuf = Convert.FromBase64String(str2);
            MemoryStream inStream = new MemoryStream(cryptTextBuf);
            ICryptoTransform decryptor = cryptObj.CreateDecryptor();
            CryptoStream cryptStream = new CryptoStream(inStream,
                  decryptor, CryptoStreamMode.Read);
            StreamReader streamReader = new StreamReader(cryptStream,
                  Encoding.UTF8);
            // A wrong key or damaged text throws here or during Base64 decoding; ReadProp catches
            // it.
            string plainText = streamReader.ReadToEnd();
            streamReader.Close();
            cryptStream.Close();
            inStream.Close();
            return plainText;
        }

        /// <summary>
        /// Fits a byte array to newSize: shorter input is zero-padded and longer input is
        /// XOR-folded around the buffer. With a 10-byte input and newSize 8, bytes 0 to 7 fill the
        /// buffer, then bytes 8 and 9 are XORed into positions 0 and 1.
        /// </summary>
        private byte[] ResizeBytesArray(byte[] bytes, int newSize)
        {
            byte[] newBytes = new byte[newSize];
            if (bytes.Length <= newSize){
                for (int i = 0; i < bytes.Length; i++){
                    newBytes[i] = bytes[i];
                }
            }
            else{
                int j = 0;
                for (int i = 0; i < bytes.Length; i++){
                    newBytes[j++] ^= bytes[i];
                    if (j >= newBytes.Length) j = 0;
                }
            }
            return newBytes;
        }

		public void WriteProp(string code)
		{
			DataSet ds=new DataSet("properties");
			DataTable init=ds.Tables.Add("init");
			DataColumn codeColumn=init.Columns.Add("code",Type.GetType("System.String"));
			// One table "init" with a single row keyed on its string column "code".
			init.PrimaryKey= new DataColumn[]{codeColumn};

			DataRowCollection cols=init.Rows;
			cols.Add(new object[]{code});

			string path=GetPropPath();
			// Append is false, so any existing file is overwritten.
			StreamWriter wr=new StreamWriter(path,false,Encoding.GetEncoding("Shift_JIS"));

			// 書き出し時にXML宣言文が出力されないので強制的に出力する
			wr.WriteLine(@"<?xml version=""1.0"" encoding=""shift_jis""?>");
			ds.WriteXml(wr);
			wr.Close();
		}

		public bool ReadProp(out string code)
		{
			DataSet ds=new DataSet("properties");
			DataTable init;

			string path=GetPropPath();
			if(!File.Exists(path)){
				// A missing file reports false with an empty code rather than throwing.
				code="";
				return false;
			}

			StreamReader rd=new StreamReader(path,Encoding.GetEncoding("Shift_JIS"));
			// XML宣言文は無視する必要がある
			rd.ReadLine();
			ds.ReadXml(rd);
			rd.Close();
			// A file with no table or no row throws from these indexers to the caller; only
			// decryption failures are turned into false.
			init=ds.Tables[0];
			// 文字列の為ToStringで取得する
			code=init.Rows[0]["code"].ToString();
			try{
				code=Decrypto(code);
			}
			catch(Exception){
				// The code then still holds the undecrypted text read from the file.
				return false;
			}
			return true;
		}

		private string GetPropPath()
		{
			string path=Application.StartupPath;
			path+="\\Regist.xml";
			return path;
		}
	}
}
