/*
 * The protocol's cipher: AES (System.Security.Cryptography) in CBC mode with PKCS7 padding, so
 * the encrypted size is the plain size rounded up to the next multiple of 16 bytes (a whole block
 * more when it is already a multiple).
 * Details:
 * - Key and IV arrive as strings: a key-table entry (KeyTable holds one placeholder) or the
 *   literals that Colog and WeekEventService pass (placeholders too). Their UTF-8 bytes are used,
 *   cut or padded with zero bytes to 32 bytes for the key (AES-256) and 16 for the IV; a
 *   32-character key and a 16-character IV are used as they are. Nothing here makes a key.
 * - Encrypt(string): the UTF-8 bytes of the text, encrypted, as Base64 (the callers put it into
 *   URLs and JSON).
 * - Encrypt/Decrypt of bytes: source[offset, offset + length) in, the whole result out.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace JalraZo.Security
{
    public class AESCipher : IDisposable
    {
        private Aes _aes = Aes.Create();

        public AESCipher(string key, string iv)
        {
            _aes.Mode = CipherMode.CBC;
            _aes.Padding = PaddingMode.PKCS7;
            _aes.Key = Fit(key, 32);
            _aes.IV = Fit(iv, 16);
        }

        private static byte[] Fit(string text, int size)
        {
            byte[] bytes = new byte[size];
            byte[] source = Encoding.UTF8.GetBytes(text);
            Array.Copy(source, bytes, System.Math.Min(source.Length, size));
            return bytes;
        }

        public string Encrypt(string plain_text)
        {
            byte[] source = Encoding.UTF8.GetBytes(plain_text);
            byte[] encrypted;
            Encrypt(out encrypted, source, 0, (uint)source.Length);
            return Convert.ToBase64String(encrypted);
        }

        public void Encrypt(out byte[] encrypted, byte[] source, uint offset, uint length)
        {
            using (ICryptoTransform transform = _aes.CreateEncryptor())
                encrypted = transform.TransformFinalBlock(source, (int)offset, (int)length);
        }

        public void Decrypt(out byte[] decrypted, byte[] source, int offset, int length)
        {
            using (ICryptoTransform transform = _aes.CreateDecryptor())
                decrypted = transform.TransformFinalBlock(source, offset, length);
        }

        public void Dispose()
        {
            _aes.Dispose();
        }
    }
}
