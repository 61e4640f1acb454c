// Stand-in for Mono.Android's Android.Net.Uri and Uri.Builder: a hierarchical or opaque URI kept as its
// parts (scheme, authority, encoded path, query, fragment), with Android's encoding rules.
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using StandIn.Providers;

namespace Android.Net
{
    [Register("android/net/Uri", DoNotGenerateAcw = true)]
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable, Java.Lang.IComparable
    {
        public static readonly Uri Empty = new StringUri("");

        internal Uri()
        {
        }

        public abstract string Scheme { get; }

        public abstract string SchemeSpecificPart { get; }

        public abstract string EncodedSchemeSpecificPart { get; }

        public abstract string Authority { get; }

        public abstract string EncodedAuthority { get; }

        public abstract string Path { get; }

        public abstract string EncodedPath { get; }

        public abstract string Query { get; }

        public abstract string EncodedQuery { get; }

        public abstract string Fragment { get; }

        public abstract string EncodedFragment { get; }

        public abstract bool IsHierarchical { get; }

        public string Host
        {
            get
            {
                string authority = Authority;
                if (authority == null)
                    return null;
                int at = authority.LastIndexOf('@');
                string host = at >= 0 ? authority.Substring(at + 1) : authority;
                int colon = host.LastIndexOf(':');
                return colon >= 0 && !host.EndsWith("]") ? host.Substring(0, colon) : host;
            }
        }

        public IList<string> PathSegments
        {
            get
            {
                var segments = new List<string>();
                string path = EncodedPath;
                if (path == null)
                    return segments;
                foreach (string part in path.Split('/'))
                {
                    if (part.Length > 0)
                        segments.Add(Decode(part));
                }
                return segments;
            }
        }

        public string LastPathSegment
        {
            get
            {
                var segments = PathSegments;
                return segments.Count == 0 ? null : segments[segments.Count - 1];
            }
        }

        public abstract Builder BuildUpon();

        public int CompareTo(Java.Lang.Object another)
        {
            return string.CompareOrdinal(ToString(), another?.ToString());
        }

        public override bool Equals(object obj)
        {
            return obj is Uri other && other.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>Reads a URI string as Android does (no validation).</summary>
        public static Uri Parse(string uriString)
        {
            if (uriString == null)
                throw new ArgumentNullException(nameof(uriString));
            return new StringUri(uriString);
        }

        /// <summary>An opaque URI such as "tel:+1%20555" from its scheme, unencoded scheme-specific part and fragment.</summary>
        public static Uri FromParts(string scheme, string ssp, string fragment)
        {
            string text = scheme + ":" + Encode(ssp);
            if (fragment != null)
                text += "#" + Encode(fragment);
            return new StringUri(text);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Builder().Scheme("file").Authority("").Path(file.AbsolutePath).Build();
        }

        /// <summary>The URI with one more path segment (encoded as given).</summary>
        public static Uri WithAppendedPath(Uri baseUri, string pathSegment)
        {
            return baseUri.BuildUpon().AppendEncodedPath(pathSegment).Build();
        }

        /// <summary>Percent-encodes all but letters, digits and "_-!.~'()*" (UTF-8).</summary>
        public static string Encode(string s)
        {
            return Encode(s, null);
        }

        public static string Encode(string s, string allow)
        {
            if (s == null)
                return null;
            var text = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if (b < 0x80 && (char.IsAsciiLetterOrDigit(c) || "_-!.~'()*".IndexOf(c) >= 0 || (allow != null && allow.IndexOf(c) >= 0)))
                    text.Append(c);
                else
                    text.Append('%').Append(b.ToString("X2"));
            }
            return text.ToString();
        }

        public static string Decode(string s)
        {
            if (s == null)
                return null;
            try
            {
                return System.Uri.UnescapeDataString(s);
            }
            catch (UriFormatException)
            {
                return s;
            }
        }

        [Register("android/net/Uri$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            string scheme;
            string opaquePart;
            string authority;
            string path;
            string query;
            string fragment;

            public Builder()
            {
            }

            internal Builder(string scheme, string opaquePart, string authority, string path, string query, string fragment)
            {
                this.scheme = scheme;
                this.opaquePart = opaquePart;
                this.authority = authority;
                this.path = path;
                this.query = query;
                this.fragment = fragment;
            }

            public Builder Scheme(string scheme)
            {
                this.scheme = scheme;
                return this;
            }

            public Builder Authority(string authority)
            {
                opaquePart = null;
                this.authority = Encode(authority, "@:");
                return this;
            }

            public Builder EncodedAuthority(string authority)
            {
                opaquePart = null;
                this.authority = authority;
                return this;
            }

            public Builder Path(string path)
            {
                opaquePart = null;
                this.path = Encode(path, "/");
                return this;
            }

            public Builder EncodedPath(string path)
            {
                opaquePart = null;
                this.path = path;
                return this;
            }

            public Builder AppendEncodedPath(string newSegment)
            {
                opaquePart = null;
                if (string.IsNullOrEmpty(path))
                    path = newSegment.StartsWith("/") ? newSegment : "/" + newSegment;
                else if (path.EndsWith("/"))
                    path += newSegment.TrimStart('/');
                else
                    path += newSegment.StartsWith("/") ? newSegment : "/" + newSegment;
                return this;
            }

            public Builder Query(string query)
            {
                opaquePart = null;
                this.query = Encode(query, "=&");
                return this;
            }

            public Builder EncodedQuery(string query)
            {
                opaquePart = null;
                this.query = query;
                return this;
            }

            public Builder Fragment(string fragment)
            {
                this.fragment = Encode(fragment);
                return this;
            }

            public Builder EncodedFragment(string fragment)
            {
                this.fragment = fragment;
                return this;
            }

            public Uri Build()
            {
                var text = new StringBuilder();
                if (scheme != null)
                    text.Append(scheme).Append(':');
                // An opaque part with no scheme still builds here, for example into "x#f";
                // Android's Build throws when an opaque URI has no scheme.
                if (opaquePart != null)
                {
                    text.Append(opaquePart);
                }
                else
                {
                    if (authority != null)
                        text.Append("//").Append(authority);
                    if (!string.IsNullOrEmpty(path))
                        text.Append(authority != null && !path.StartsWith("/") ? "/" + path : path);
                    if (query != null)
                        text.Append('?').Append(query);
                }
                if (fragment != null)
                    text.Append('#').Append(fragment);
                return new StringUri(text.ToString());
            }

            public override string ToString()
            {
                return Build().ToString();
            }
        }
    }

}

namespace StandIn.Providers
{
    /// <summary>The stand-in's one kind of Android.Net.Uri: the encoded string, split into parts on demand.</summary>
    sealed class StringUri : Android.Net.Uri
    {
        readonly string text;

        internal StringUri(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }

        int SchemeEnd
        {
            get
            {
                // The scan stops at the first '/', '?' or '#', so "a/b:c" has no scheme here;
                // Android takes the first ':' anywhere in the string.
                for (int i = 0; i < text.Length; i++)
                {
                    char c = text[i];
                    if (c == ':')
                        return i;
                    if (c == '/' || c == '?' || c == '#')
                        return -1;
                }
                return -1;
            }
        }

        int FragmentStart => text.IndexOf('#');

        public override string Scheme => SchemeEnd < 0 ? null : text.Substring(0, SchemeEnd);

        public override string EncodedSchemeSpecificPart
        {
            get
            {
                int start = SchemeEnd + 1;
                int end = FragmentStart < 0 ? text.Length : FragmentStart;
                return text.Substring(start, end - start);
            }
        }

        public override string SchemeSpecificPart => Decode(EncodedSchemeSpecificPart);

        public override bool IsHierarchical
        {
            get
            {
                int schemeEnd = SchemeEnd;
                if (schemeEnd < 0)
                    return true;
                // A URI that ends right after its colon, such as "x:", counts as hierarchical
                // here; Android calls it opaque.
                return text.Length == schemeEnd + 1 || text[schemeEnd + 1] == '/';
            }
        }

        /// <summary>The scheme-specific part without the query (hierarchical URIs only).</summary>
        string Hier
        {
            get
            {
                if (!IsHierarchical)
                    return null;
                string ssp = EncodedSchemeSpecificPart;
                int q = ssp.IndexOf('?');
                return q < 0 ? ssp : ssp.Substring(0, q);
            }
        }

        public override string EncodedAuthority
        {
            get
            {
                string hier = Hier;
                if (hier == null || !hier.StartsWith("//"))
                    return null;
                int end = hier.IndexOf('/', 2);
                return end < 0 ? hier.Substring(2) : hier.Substring(2, end - 2);
            }
        }

        public override string Authority => Decode(EncodedAuthority);

        public override string EncodedPath
        {
            get
            {
                string hier = Hier;
                if (hier == null)
                    return null;
                if (!hier.StartsWith("//"))
                    return hier;
                int end = hier.IndexOf('/', 2);
                return end < 0 ? "" : hier.Substring(end);
            }
        }

        public override string Path => Decode(EncodedPath);

        public override string EncodedQuery
        {
            get
            {
                if (!IsHierarchical)
                    return null;
                string ssp = EncodedSchemeSpecificPart;
                int q = ssp.IndexOf('?');
                return q < 0 ? null : ssp.Substring(q + 1);
            }
        }

        public override string Query => Decode(EncodedQuery);

        public override string EncodedFragment => FragmentStart < 0 ? null : text.Substring(FragmentStart + 1);

        public override string Fragment => Decode(EncodedFragment);

        public override Builder BuildUpon()
        {
            if (!IsHierarchical)
                return new Builder(Scheme, EncodedSchemeSpecificPart, null, null, null, EncodedFragment);
            return new Builder(Scheme, null, EncodedAuthority, EncodedPath, EncodedQuery, EncodedFragment);
        }
    }
}
