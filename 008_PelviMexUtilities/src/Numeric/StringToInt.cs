using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace PelviMex.Utilities.Numeric
{
    public class StringToInt
    {
        /// <summary>
        /// Parses a number with an optional SI prefix word, for example "2.5 kilohertz" gives 2500.
        /// Returns 0 when nothing numeric parses.
        /// </summary>
        public static double RemoveSIPrefix(string number)
        {
            var reg = new Regex(@"(?<mantissa>[-.,0-9eE]+)\s*(?<prefix>pico|nano|micro|milli|kilo|mega|giga|tera|peta)?\w*");

            var prefixes = new Dictionary<string, double>() {
                {"pico", 1e-12},
                {"nano", 1e-9},
                {"micro", 1e-6},
                {"milli", 1e-3},
                {"kilo", 1e3},
                {"mega", 1e6},
                {"giga", 1e9},
                {"tera", 1e12},
                {"peta", 1e15}
            };

            // Lowercasing lets "Kilo" and "MEGA" match the lowercase prefix keys.
            var match = reg.Match(number.ToLower());

            double mantissa;

            // The mantissa class also accepts text like "1.2.3" or "e", which TryParse rejects,
            // so that case also returns 0. The dot is always the decimal point and a comma a
            // thousands separator, whatever the user's locale.
            if (!(match.Success && double.TryParse(match.Groups["mantissa"].Value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out mantissa)))
            {
                return 0.0;
            }

            var prefix = match.Groups["prefix"].Value;

            if (string.IsNullOrEmpty(prefix))
            {
                return mantissa;
            }

            // A non-empty prefix group always holds one of the regex alternatives, so this lookup
            // cannot miss.
            var plier = prefixes[prefix];

            return mantissa * plier;
        }
    }
}
