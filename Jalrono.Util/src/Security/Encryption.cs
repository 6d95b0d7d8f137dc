using System.Security.Cryptography;
using System.Text;

namespace Jalrono.Util.Encryption
{
    public static class Encryption
    {
        /// <summary>
        /// MD5 of the UTF-8 bytes of the text, as lower-case hex.
        /// </summary>
        public static string MD5Signature(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
