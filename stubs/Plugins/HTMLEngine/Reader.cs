// Stand-in for HTMLEngine.Core.Reader, the library's markup reader: walks HTML-like text and
// returns its pieces one at a time: text (entities decoded, white space kept as it is) and tags
// with their attributes.
using System;
using System.Collections.Generic;
using System.Text;

namespace HTMLEngine.Core
{
    internal class Reader
    {
        private readonly string source;
        private int pos;

        public Reader(string source)
        {
            this.source = source ?? string.Empty;
        }

        public bool IsEnd
        {
            get { return pos >= source.Length; }
        }

        /// <summary>Text read by the last ReadNext, when it was not a tag.</summary>
        public string Text { get; private set; }

        /// <summary>Lower-case name of the tag read by the last ReadNext, or null for text.</summary>
        public string TagName { get; private set; }

        public bool IsClosingTag { get; private set; }

        public Dictionary<string, string> Attributes { get; private set; }

        public void ReadNext()
        {
            Text = null;
            TagName = null;
            IsClosingTag = false;
            Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int close = source[pos] == '<' ? source.IndexOf('>', pos) : -1;
            if (close < 0)
            {
                int next = source.IndexOf('<', pos + 1);
                if (next < 0)
                {
                    next = source.Length;
                }
                Text = Decode(source.Substring(pos, next - pos));
                pos = next;
                return;
            }
            ReadTag(source.Substring(pos + 1, close - pos - 1));
            pos = close + 1;
        }

        private void ReadTag(string body)
        {
            body = body.Trim().TrimEnd('/');
            if (body.StartsWith("/"))
            {
                IsClosingTag = true;
                body = body.Substring(1);
            }
            int i = 0;
            while (i < body.Length && !char.IsWhiteSpace(body[i]))
            {
                i++;
            }
            TagName = body.Substring(0, i).ToLowerInvariant();
            while (i < body.Length)
            {
                while (i < body.Length && (char.IsWhiteSpace(body[i]) || body[i] == '/'))
                {
                    i++;
                }
                int nameStart = i;
                while (i < body.Length && body[i] != '=' && !char.IsWhiteSpace(body[i]))
                {
                    i++;
                }
                string name = body.Substring(nameStart, i - nameStart);
                while (i < body.Length && char.IsWhiteSpace(body[i]))
                {
                    i++;
                }
                string value = string.Empty;
                if (i < body.Length && body[i] == '=')
                {
                    i++;
                    while (i < body.Length && char.IsWhiteSpace(body[i]))
                    {
                        i++;
                    }
                    if (i < body.Length && (body[i] == '\'' || body[i] == '"'))
                    {
                        char quote = body[i];
                        int end = body.IndexOf(quote, i + 1);
                        if (end < 0)
                        {
                            end = body.Length;
                        }
                        value = body.Substring(i + 1, end - i - 1);
                        i = Math.Min(end + 1, body.Length);
                    }
                    else
                    {
                        int valueStart = i;
                        while (i < body.Length && !char.IsWhiteSpace(body[i]))
                        {
                            i++;
                        }
                        value = body.Substring(valueStart, i - valueStart);
                    }
                }
                if (name.Length > 0)
                {
                    Attributes[name] = Decode(value);
                }
            }
        }

        /// <summary>
        /// Decodes character entities; &amp;nbsp; becomes a no-break space (U+00A0).
        /// </summary>
        private static string Decode(string text)
        {
            if (text.IndexOf('&') < 0)
            {
                return text;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                int end = text[i] == '&' ? text.IndexOf(';', i) : -1;
                if (end > i + 1 && end - i <= 10)
                {
                    string entity = text.Substring(i + 1, end - i - 1);
                    string decoded = DecodeEntity(entity);
                    if (decoded != null)
                    {
                        sb.Append(decoded);
                        i = end;
                        continue;
                    }
                }
                sb.Append(text[i]);
            }
            return sb.ToString();
        }

        private static string DecodeEntity(string entity)
        {
            switch (entity)
            {
                case "nbsp": return "\u00A0";
                case "lt": return "<";
                case "gt": return ">";
                case "amp": return "&";
                case "quot": return "\"";
                case "apos": return "'";
            }
            int code;
            if (entity.StartsWith("#x") && int.TryParse(entity.Substring(2), System.Globalization.NumberStyles.HexNumber, null, out code))
            {
                return char.ConvertFromUtf32(code);
            }
            if (entity.StartsWith("#") && int.TryParse(entity.Substring(1), out code))
            {
                return char.ConvertFromUtf32(code);
            }
            return null;
        }
    }
}
