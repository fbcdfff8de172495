/*
 * Loads a byte table from an assembly manifest resource once, in the static constructor. Callers
 * then pull length-prefixed UTF-16 strings out of it by byte offset, and each string comes back
 * interned.
 */
using System;
using System.IO;
using System.Text;

namespace A
{
    internal class DER
    {
        #region Static Field
        internal static readonly byte[] K;
        #endregion Static Field

        #region Static Initialiser
        static DER()
        {
            if (K == null)
            {
                string resourceName = "VGF4RW5naW5lMjAxNCQ=";
                byte[] bytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
                // The resource name is Base64 text decoded as UTF-8. The stream it names goes to
                // RER.M together with 97, and the result becomes K.
                Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                K = RER.M(97L, stream);
            }
        }
        #endregion Static Initialiser

        #region Constructor
        public DER()
        {
        }
        #endregion Constructor

        #region Static Method
        /// <summary>
        /// The length prefix at offset counts bytes, not characters. With the top bit clear it is
        /// one byte, so 0x0A gives 10 bytes or 5 chars. With top bits 10 it is 14 bits over two
        /// bytes, so 0x81 0x02 gives 258. With top bits 11 it is 30 bits over four bytes.
        /// </summary>
        internal static string Z(int offset)
        {
            int length = 0;
            if ((K[offset] & 128) == 0)
            {
                length = K[offset];
                offset++;
            }
            else if ((K[offset] & 64) == 0)
            {
                length = (K[offset] & -129) << 8;
                length |= K[offset + 1];
                offset += 2;
            }
            else
            {
                length = (K[offset] & -193) << 24;
                length |= K[offset + 1] << 16;
                length |= K[offset + 2] << 8;
                length |= K[offset + 3];
                offset += 4;
            }
            // A zero length returns string.Empty without decoding anything.
            if (length < 1)
            {
                return string.Empty;
            }
            string text = Encoding.Unicode.GetString(K, offset, length);
            return string.Intern(text);
        }
        #endregion Static Method
    }
}
