using System;
using System.Linq;

namespace Ticketing.Mobile.Core.Helpers
{
    public static class TeamColorsHelper
    {
        /// <summary>
        /// Returns the team colour as "#" and its hex digits (3, 4, 6 or 8 of them), as Color.FromHex
        /// takes it; throws FormatException on anything else.
        /// </summary>
        public static string ExtractColorFromHex(string color)
        {
            var hex = color?.Trim().TrimStart('#') ?? "";
            if (!new[] { 3, 4, 6, 8 }.Contains(hex.Length) || !hex.All(Uri.IsHexDigit))
                throw new FormatException($"'{color}' is no hex colour");
            return "#" + hex.ToUpperInvariant();
        }
    }
}
