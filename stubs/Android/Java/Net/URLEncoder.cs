// Stand-in for Mono.Android's Java.Net.URLEncoder: application/x-www-form-urlencoded as Java writes it.
using System;
using System.Text;
using Android.Runtime;

namespace Java.Net
{
    [Register("java/net/URLEncoder", DoNotGenerateAcw = true)]
    public class URLEncoder : Java.Lang.Object
    {
        URLEncoder()
        {
        }

        /// <summary>Letters, digits and ". - * _" stay, a space becomes "+", every other byte "%XX" (upper-case hex).</summary>
        public static string Encode(string s, string charsetName)
        {
            Encoding encoding;
            try
            {
                encoding = Encoding.GetEncoding(charsetName);
            }
            catch (ArgumentException)
            {
                // A null charset name also lands here, because ArgumentNullException is an
                // ArgumentException; Java throws NullPointerException for a null charset name
                // instead.
                throw new Java.IO.UnsupportedEncodingException(charsetName);
            }
            var text = new StringBuilder();
            foreach (byte b in encoding.GetBytes(s))
            {
                char c = (char)b;
                if (char.IsAsciiLetterOrDigit(c) || c == '.' || c == '-' || c == '*' || c == '_')
                    text.Append(c);
                else if (c == ' ')
                    text.Append('+');
                else
                    text.Append('%').Append(b.ToString("X2"));
            }
            return text.ToString();
        }
    }
}

namespace Java.IO
{
    [Register("java/io/UnsupportedEncodingException", DoNotGenerateAcw = true)]
    public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException(string detailMessage) : base(detailMessage)
        {
        }
    }
}
