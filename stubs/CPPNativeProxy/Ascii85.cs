// Stand-in for the maker's native proxy (ValviVik.CPPNativeProxy): its Ascii85 text encoder
// (CMLicenseManager.SetMachineQualifier turns a client Guid into a machine qualifier with it).
using System;
using System.Text;

namespace ValviVik.CPPNativeProxy
{
    /// <summary>
    /// Ascii85: each 4 bytes become 5 characters '!'..'u'; an all-zero group becomes 'z'; a last
    /// partial group of n bytes gives n+1 characters. With EnforceMarks the text is wrapped in
    /// "&lt;~" and "~&gt;".
    /// </summary>
    public class Ascii85
    {
        public Ascii85()
        {
            EnforceMarks = true;
        }

        public bool EnforceMarks { get; set; }

        public string Encode(byte[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");
            var sb = new StringBuilder(data.Length * 5 / 4 + 5);
            if (EnforceMarks)
                sb.Append("<~");
            char[] chunk = new char[5];
            for (int i = 0; i < data.Length; i += 4)
            {
                int n = Math.Min(4, data.Length - i);
                uint value = 0;
                for (int j = 0; j < 4; j++)
                    value = (value << 8) | (j < n ? data[i + j] : (byte)0);
                if (n == 4 && value == 0)
                {
                    sb.Append('z');
                    continue;
                }
                for (int j = 4; j >= 0; j--)
                {
                    chunk[j] = (char)('!' + (value % 85));
                    value /= 85;
                }
                sb.Append(chunk, 0, n + 1);
            }
            if (EnforceMarks)
                sb.Append("~>");
            return sb.ToString();
        }
    }
}
