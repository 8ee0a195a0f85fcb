/*
 * Parses and formats numbers, flags and messages with the invariant culture, so that files read
 * and written do not depend on the machine's locale. The Parse methods throw FormatException or
 * OverflowException on bad input, while the TryParse methods return false instead. Doubles and
 * ints use the different number styles set at the end of the class.
 */
using System;
using System.Globalization;
using System.IO;

namespace Galdalor.Sesam.HydroMesh.IO {
    public static class ParserHelper {
        public static int ParseFlagLine(TextReader reader, string tagName) {
            return ParseFlagValue(reader.ReadLine(), tagName);
        }

        /// <summary>
        /// Accepts only 0 or 1 after trimming; "2" throws a FormatException that names the tag, and
        /// non-numeric text fails inside ParseInt.
        /// </summary>
        public static int ParseFlagValue(string value, string tagName) {
            var result = ParseInt(value.Trim());

            if (result is not 0 and not 1) {
                throw new FormatException(Format("invalid {0} value :{1}", tagName, result));
            }
            return result;
        }

        public static bool TryParseDouble(string input, out double value) {
            return double.TryParse(input, doubleNumberStyles, cultureInfo, out value);
        }
        public static bool TryParseInt(string input, out int value) {
            return int.TryParse(input, intNumberStyles, cultureInfo, out value);
        }

        public static double ParseDouble(string input) {
            return double.Parse(input, doubleNumberStyles, cultureInfo);
        }

        public static int ParseInt(string input) {
            return int.Parse(input, intNumberStyles, cultureInfo);
        }

        public static string FormatDouble(double value) {
            // Values within 1e-9 of zero print as zero, so that no "-0" or tiny exponent is
            // written; 5e-10 gives "0.00000000E+00" and 1234.5 gives "1.23450000E+03".
            if (Math.Abs(value) <= decimalTolerance) {
                return 0.ToString("0.00000000E+00",cultureInfo);
            }
            return value.ToString("0.00000000E+00", cultureInfo);
        }
        public static string Format(double value) {
            return value.ToString(cultureInfo);
        }

        public static string Format(string format, params object[] args) {
            return string.Format(cultureInfo, format, args);
        }

        public static string FormatDouble(string format, double value) {
            return value.ToString(format, cultureInfo);
        }
        public static string FormatInt(int value) {
            return value.ToString(cultureInfo);
        }
        public static string FormatString(string value) {
            return value.ToString(cultureInfo);
        }

        private static readonly CultureInfo cultureInfo = CultureInfo.InvariantCulture;
        /// <summary>
        /// With these styles "1,000" parses as 1000 (thousands), "5-" as -5 (trailing sign) and
        /// "2e3" as 2000, with spaces allowed around the text.
        /// </summary>
        private static readonly NumberStyles doubleNumberStyles = NumberStyles.AllowLeadingWhite |
                                       NumberStyles.AllowTrailingWhite |
                                       NumberStyles.AllowLeadingSign |
                                       NumberStyles.AllowTrailingSign |
                                       NumberStyles.AllowDecimalPoint |
                                       NumberStyles.AllowThousands |
                                       NumberStyles.AllowExponent;
        /// <summary>
        /// Integer allows only surrounding spaces and a leading sign, so "1.0" and "2e3" fail to
        /// parse as ints.
        /// </summary>
        private static readonly NumberStyles intNumberStyles = NumberStyles.Integer;
        private static readonly double decimalTolerance = 0.000000001; 
    }
}
