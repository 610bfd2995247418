// Stand-in for the HTMLEngine rich-text library's settings hub (HtEngine) and its colour type
// (HtColor): the device and logger the game registers, the link settings and the look-ups of
// atlases and fonts by name that NGUIHTML uses when it lays out markup.
using System;
using System.Collections.Generic;
using System.Globalization;
using HTMLEngine.NGUI;
using HTMLEngine.Unity3D;

namespace HTMLEngine
{
    public static class HtEngine
    {
        public static string LinkFunctionName = "onLinkClicked";
        public static HtColor LinkHoverColor = HtColor.Parse("#FF4444");
        public static float LinkPressedFactor = 0.5f;
        public static Func<string, UIAtlas> GetExtAltas;
        public static Func<string, UIFont> GetExtFont;

        internal static NGUIDevice Device { get; private set; }

        private static Unity3DLogger logger;

        public static void RegisterDevice(NGUIDevice device)
        {
            Device = device;
        }

        public static void RegisterLogger(Unity3DLogger newLogger)
        {
            logger = newLogger;
        }

        internal static void Log(HtLogLevel level, string message)
        {
            if (logger != null)
            {
                logger.Log(level, message);
            }
        }
    }

    public struct HtColor
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        private static readonly Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "black", "#000000" }, { "white", "#FFFFFF" }, { "red", "#FF0000" }, { "green", "#00FF00" },
            { "blue", "#0000FF" }, { "yellow", "#FFFF00" }, { "cyan", "#00FFFF" }, { "magenta", "#FF00FF" },
            { "gray", "#808080" }, { "grey", "#808080" }, { "orange", "#FFA500" }, { "purple", "#800080" },
        };

        public HtColor(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>
        /// "#RRGGBB", "#RRGGBBAA", "RRGGBB" or a colour name; anything else gives opaque white.
        /// </summary>
        public static HtColor Parse(string text)
        {
            string hex;
            text = (text ?? string.Empty).Trim().Trim('\'', '"');
            if (!names.TryGetValue(text, out hex))
            {
                hex = text;
            }
            hex = hex.TrimStart('#');
            uint value;
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                HtEngine.Log(HtLogLevel.Warning, "Unknown colour: " + text);
                return new HtColor(255, 255, 255, 255);
            }
            if (hex.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }
            return new HtColor((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }

    /// <summary>
    /// Base of the library's pooled objects; the stand-in keeps no pools.
    /// </summary>
    public abstract class PoolableObject
    {
    }
}
