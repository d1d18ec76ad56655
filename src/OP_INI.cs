/*
 * Reads and writes INI values through the Win32 private-profile functions, and encrypts or
 * decrypts whole files with DES. The INI methods pass the section, key and path straight to
 * kernel32. Both DES methods build their key and IV from the same ASCII literals, so a file
 * written by desEncryptFile can be restored by desDecryptFile. Each DES method reads its whole
 * input into memory and writes it through a CryptoStream over the output file.
 */
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace FilesHandler
{
    public class OP_INI
    {
        // Declare API Function.
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        
        // Get iniFile
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        public OP_INI()
        {
        }
        ~OP_INI()
        {
        }
        public bool checkfile(string IN_filepath)
        {
            if (File.Exists(IN_filepath))
                return true;
            else
                return false;
        }

        /// <summary>
        /// GetPrivateProfileString fills the 255-character buffer with the value, or with the empty
        /// default when the section, key or file is missing, so a missing entry comes back as an
        /// empty string; a longer value is cut to fit the buffer and its terminating null.
        /// </summary>
        public string ReadiniFile(string IN_Section, string IN_Key, string IN_filepath)
        {
            StringBuilder strbiniData = new StringBuilder(255);
            GetPrivateProfileString(IN_Section, IN_Key, "", strbiniData, 255, IN_filepath);
            return strbiniData.ToString();

        }

        public bool WriteiniFile(string IN_Section, string IN_Key, string IN_Val, string IN_filepath)
        {
            WritePrivateProfileString(IN_Section, IN_Key, IN_Val, IN_filepath);
            return true;
        }

        /// <summary>
        /// 파일을 암호화하는 코드
        /// </summary>
        /// <param name="sourceFile">원본 파일</param>
        /// <param name="encryptFile">암호화 할 파일</param>
        public void desEncryptFile(string sourceFile, string encryptFile)
        {
            // Empty paths or a missing source end the call silently without creating any output.
            if (string.IsNullOrEmpty(sourceFile) || string.IsNullOrEmpty(encryptFile))
            {
                return;
            }

            if (!File.Exists(sourceFile))
            {
                return;
            }

            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            // DES takes an 8-byte key and IV; these literals must match those in desDecryptFile or
            // decryption fails.
            byte[] desKey = Encoding.ASCII.GetBytes("KEY_HERE");
            byte[] desIV = Encoding.ASCII.GetBytes("IV__HERE");

            des.Key = desKey;
            des.IV = desIV;
            using (FileStream fsEncrypt = new FileStream(sourceFile, FileMode.Open, FileAccess.Read))
            {
                // FileMode.Create replaces any existing file at the output path.
                using (FileStream fsEncryped = new FileStream(encryptFile, FileMode.Create, FileAccess.Write))
                {

                    byte[] bytearrayinput = new byte[fsEncrypt.Length];
                    fsEncrypt.Read(bytearrayinput, 0, bytearrayinput.Length);
                    using (CryptoStream cryptostream = new CryptoStream(fsEncryped, des.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cryptostream.Write(bytearrayinput, 0, bytearrayinput.Length);
                        // FlushFinalBlock writes the last padded block; with the default PKCS7
                        // padding and 8-byte DES blocks, a 10-byte input becomes 16 bytes and a
                        // 16-byte input becomes 24.
                        cryptostream.FlushFinalBlock();
                    }
                }
            }
        }

        /// <summary>
        /// 암호화 된 파일을 복호화 하는 메소드
        /// </summary>
        /// <param name="encryptFile">암호화 된 파일</param>
        /// <param name="decryptFile">복호화 될 파일</param>
        /// <returns>성공 여부</returns>
        public bool desDecryptFile(string encryptFile, string decryptFile)
        {
            if (string.IsNullOrEmpty(encryptFile) || string.IsNullOrEmpty(decryptFile))
            {
                return false;
            }

            if (!File.Exists(encryptFile))
            {
                return false;
            }


            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            byte[] desKey = Encoding.ASCII.GetBytes("KEY_HERE");
            byte[] desIV = Encoding.ASCII.GetBytes("IV__HERE");

            des.Key = desKey;
            des.IV = desIV;

            // A wrong key, an altered or truncated input, or an I/O error throws inside this block
            // and becomes false; by then the output file may already exist, empty or partly
            // written.
            try
            {
                using (FileStream fsEncrypted = new FileStream(encryptFile, FileMode.Open, FileAccess.Read))
                {
                    using (FileStream fsDecrypted = new FileStream(decryptFile, FileMode.Create, FileAccess.Write))
                    {
                        byte[] bytearrayinput = new byte[fsEncrypted.Length];

                        fsEncrypted.Read(bytearrayinput, 0, bytearrayinput.Length);
                        using (CryptoStream cryptostream = new CryptoStream(fsDecrypted, des.CreateDecryptor(), CryptoStreamMode.Write))
                        {
                            cryptostream.Write(bytearrayinput, 0, bytearrayinput.Length);
                            cryptostream.FlushFinalBlock();
                            // Returning here still disposes the CryptoStream and both file streams
                            // before the caller sees true.
                            return true;
                        };
                    }
                }
            }
            catch
            {
                return false;
            }
        }
    }
}
