using System.Globalization;
using UnityEngine;

namespace GameSpace
{
    public static class ColorFormat
    {
        /// <summary>
        /// "RRGGBB" or "RRGGBBAA" hex, with or without a leading '#', to a Color; e.g. "FF8000"
        /// gives (1, 0.5, 0, 1). Alpha is 1 when not given.
        /// </summary>
        public static Color HexToRGB(string hex)
        {
            if (hex.StartsWith("#"))
            {
                hex = hex.Substring(1);
            }
            if (hex.Length != 6 && hex.Length != 8)
            {
                throw new System.FormatException("Not an RRGGBB or RRGGBBAA color: " + hex);
            }

            float r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
            float g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
            float b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
            float a = hex.Length == 8 ? byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) / 255f : 1f;
            return new Color(r, g, b, a);
        }
    }
}
