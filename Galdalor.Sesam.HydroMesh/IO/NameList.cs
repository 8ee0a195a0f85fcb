/*
 * Reads a parameter list of "key = value" lines from a file or a TextReader once, at construction,
 * into a dictionary, and then answers typed lookups by key. Lines starting with "&" are skipped,
 * and reading stops at a line starting with "/", at an empty line or at the end of the stream.
 * Each value becomes a boolean, an int or a double (single or as a list), or an apostrophe-quoted
 * string, and any other value throws a FormatException. GetValue converts between int and double
 * on request and returns the type's default otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Galdalor.Sesam.HydroMesh.IO {
    public class NameList : System.Collections.IEnumerable {

        //Store boxed bools to prevent redundant boxing operations
        private static readonly object boxedTrue = true;
        private static readonly object boxedFalse = false;

        /// <summary>
        /// Keys are the trimmed text left of the first "="; a key that appears twice makes
        /// Dictionary.Add throw, so the file must not repeat keys.
        /// </summary>
        private readonly Dictionary<string, object> dictionary = new();

        public NameList(string fileName) {
            ReadDefaultsFile(fileName);
        }

        public NameList(TextReader reader) {
            ReadDefaultsFile(reader);
        }

        /// <summary>
        /// A missing key, or a stored type that is neither the requested one nor convertible
        /// between int and double, gives default(T) (0, false or null), so a lookup cannot tell a
        /// missing key from a stored zero; use HasValue for that. A stored list asked for as a
        /// single number also gives default.
        /// </summary>
        public T GetValue<T>(string key) {

            if (dictionary.TryGetValue(key, out var result)) {

                var resultType = result.GetType();
                var targetedType = typeof(T);

                var doubleType = typeof(double);
                var integerType = typeof(int);
                if (resultType == targetedType) {
                    return (T)result;
                }
                else if (resultType == doubleType && targetedType == integerType) {
                    // Convert.ToInt32 rounds a double to the nearest integer, ties to even (2.5
                    // gives 2, 3.7 gives 4), and throws OverflowException outside the int range.
                    return (T)(object)Convert.ToInt32(result, CultureInfo.InvariantCulture);
                }
                else if (resultType == integerType && targetedType == doubleType) {
                    return (T)(object)Convert.ToDouble(result, CultureInfo.InvariantCulture);
                }
            }
            return default;
        }

        public bool HasValue(string key) {
            return dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Enumerates only the stored values, not their keys, in dictionary order.
        /// </summary>
        public System.Collections.IEnumerator GetEnumerator() {
            return dictionary.Values.GetEnumerator();
        }

        /// <summary>
        /// Returns false only for a character other than a digit, a sign, "E"/"e" or ".", or for a
        /// second "." or exponent mark. It can return true with both outputs null, as for "" or
        /// "1e". Traces: "3" gives int 3; "1.5" gives double 1.5; "2e3" fails the int parse and
        /// gives double 2000.
        /// </summary>
        private static bool TryParseNumber(string value, out int? integerValue, out double? doubleValue) {

            integerValue = null;
            doubleValue = null;

            //use a simple counter to check if value is a double or an integer
            var decimalPointCount = 0;
            var exponentCount = 0;
            foreach (var c in value) {
                if (c is '-' or '+' || char.IsNumber(c)) {
                    continue;
                }
                else if (c is 'E' or 'e') {
                    exponentCount++;
                    if (exponentCount > 1) {
                        return false;
                    }
                }
                else if (c == '.') {
                    decimalPointCount++;
                    if (decimalPointCount > 1) {
                        return false;
                    }
                }
                else
                    return false;
            }

            if (decimalPointCount == 0 && ParserHelper.TryParseInt(value, out var parsedInt)) {
                integerValue = parsedInt;
            }

            // Tried only when the token holds a point or an exponent, so a plain "7" leaves the
            // double null and the caller reuses the int.
            if (decimalPointCount == 1 || exponentCount == 1) {
                if (ParserHelper.TryParseDouble(value, out var parsedDouble)) {
                    doubleValue = parsedDouble;
                }
            }
            return true;
        }

        /// <summary>
        /// Any I/O or format error is written to the console and passed on to the caller.
        /// </summary>
        private void ReadDefaultsFile(string fileName) {
            // The bare throw rethrows the original exception with its stack trace after it has
            // been printed.
            try {
                using var reader = new StreamReader(fileName);
                ReadDefaultsFile(reader);
            }
            catch (Exception ex) {
                Console.WriteLine(ex.Message);
                throw;
            }
        }

        private void ReadDefaultsFile(TextReader reader) {
            string line;
            var lineCount = 0;
            // A blank line ends reading just like "/" does, so settings after a blank line are
            // never read.
            while (!string.IsNullOrEmpty((line = reader.ReadLine()))) {
                if (line.StartsWith("&", StringComparison.OrdinalIgnoreCase)) {
                    //check if it's the line to start reading name list (e.g. this is the line "&nemhyd")  
                    continue;
                }
                if (line.StartsWith("/", StringComparison.OrdinalIgnoreCase)) {
                    //check if it's the line to stop reading name list
                    break;
                }
                // Counts only data lines, so the number in the error message is not the physical
                // line number of the file.
                lineCount++;

                var split = line.Split('=');

                // "a=" and "=5" both fail here; "a = b = c" passes and is rejoined below into the
                // value "b = c".
                if (split.Length < 2 || string.IsNullOrEmpty(split[0]) || string.IsNullOrEmpty(split[1])) {
                    throw new FormatException(ParserHelper.Format("Invalid name list format at line:{0}, missing \"=\" delimiter.", lineCount));
                }

                var lineValue = split[1];

                if (split.Length > 2) {
                    for (var i = 2; i < split.Length; i++) {
                        // recombine value when there's "=" sign in the value string
                        lineValue += "=" + split[i];
                    }
                }


                var key = split[0].Trim();
                var tempValue = lineValue.Trim();

                //Remove any comment text from value string
                var splitedTemps = tempValue.Split(new string[] { " !" }, StringSplitOptions.None);
                if (splitedTemps.Length > 1) {
                    tempValue = splitedTemps[0].Trim();
                }


                // Single-letter flags are matched case-insensitively and stored as the shared
                // boxed objects.
                if (tempValue.ToUpperInvariant() == "F") {
                    dictionary.Add(key, boxedFalse);
                    continue;
                }

                if (tempValue.ToUpperInvariant() == "T") {
                    dictionary.Add(key, boxedTrue);
                    continue;
                }

                var tempValues = Regex.Split(tempValue, @"\s+");

                List<double> doubleValues = null;
                List<int> intValues = null;
                // Tokens that TryParseNumber rejects are dropped, so only the numeric tokens of a
                // value are kept.
                foreach (var singleValue in tempValues) {

                    var trimmedSingleValue = singleValue.Trim();

                    if (TryParseNumber(trimmedSingleValue, out var intValue, out var doubleValue)) {
                        if (intValue != null) {
                            intValues ??= new List<int>(tempValues.Length);
                            intValues.Add(intValue.Value);
                        }
                        // Every number goes to the reals too, so that whole numbers keep their places
                        // in a list of reals.
                        if (doubleValue != null || intValue != null) {
                            doubleValues ??= new List<double>(tempValues.Length);
                            doubleValues.Add(doubleValue ?? intValue.Value);
                        }
                        continue;
                    }
                }

                //A list with any real number is stored as reals; if no converted values, save it as a string
                if (doubleValues != null && doubleValues.Count > (intValues?.Count ?? 0)) {
                    if (doubleValues.Count == 1) {
                        dictionary.Add(key, doubleValues[0]);
                    }
                    else {
                        dictionary.Add(key, doubleValues);
                    }
                    continue;
                }
                else if (intValues != null && intValues.Count > 0) {
                    if (intValues.Count == 1) {
                        dictionary.Add(key, intValues[0]);
                    }
                    else {
                        dictionary.Add(key, intValues);
                    }
                    continue;
                }
                else if (bool.TryParse(tempValue, out var boolValue)) {
                    dictionary.Add(key, boolValue);
                    continue;
                }
                else if (tempValue.StartsWith("'", StringComparison.OrdinalIgnoreCase)) {
                    //Store the value as a string
                    dictionary.Add(key, tempValue.Trim('\''));
                    continue;
                }
                else {
                    throw new FormatException(ParserHelper.Format("Invalid name list value format at tag:{0}", key));
                }
            }
        }
    }
}
