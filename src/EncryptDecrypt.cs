/*
 * Encrypts and decrypts whole files with AES under one fixed key and IV. The source is read
 * completely and the result is written in one call. The three public methods only choose the
 * source and target paths. Each returns "1" on success and "0" after logging the error.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace qpos_KIT
{
    public class EncryptDecrypt
    {
        /// <summary>
        /// 32 ASCII bytes make an AES-256 key, and the 16-byte IV string is one AES block.
        /// </summary>
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("AF60KIT#qpos@UserSettingsKey2019");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("AF60KIT_V1.0.1IV");
        private string dir = AppDomain.CurrentDomain.BaseDirectory;
        Logger log = new Logger();

        public string Encrypt_File()
        {
            if (Crypt(dir + "UD.dat", dir + "UserDetails.dat", true) == "0")
                return "0";
            // This runs only after the encrypted copy has been written, so a failed encryption
            // leaves the plain UD.dat in place.
            File.Delete(dir + "UD.dat");
            return "1";
        }

        public string Decrypt_File()
        {
            // This leaves the plain text in UserDetails_dec.dat, and callers read it and then
            // delete it.
            return Crypt(dir + "UserDetails.dat", dir + "UserDetails_dec.dat", false);
        }

        public string Decrypt_XMLFile(string path)
        {
            return Crypt(path, Path.Combine(Path.GetDirectoryName(path), "settings.xml"), false);
        }

        private string Crypt(string source, string target, bool encrypt)
        {
            try
            {
                using (Aes aes = Aes.Create())
                using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor(Key, IV) : aes.CreateDecryptor(Key, IV))
                {
                    byte[] data = File.ReadAllBytes(source);
                    // If TransformFinalBlock throws, for example on a wrong key or bad padding,
                    // WriteAllBytes is never reached and no target is written.
                    File.WriteAllBytes(target, transform.TransformFinalBlock(data, 0, data.Length));
                }
                return "1";
            }
            catch (Exception ex)
            {
                log.Createlogfile("EncryptDecrypt  : ", " ERR  : " + source + " : " + ex.Message);
                return "0";
            }
        }
    }
}
