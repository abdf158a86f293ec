/*
 * Provides static helpers for plain-text work: counting words, lines, paragraphs and whitespace,
 * averaging lengths, capitalizing sentence and paragraph starts, collapsing whitespace, wrapping
 * text, hashing, and reading or writing whole text files. Most methods stand alone, but a few are
 * chained. The average paragraph length divides by the blank-line paragraph count. Word parsing
 * and per-line cleanup both go through the whitespace-collapsing regex. File reading checks the
 * file-length helper, and saving is gated by the path pattern. The only shared state is the single
 * Random behind the random-integer helper. The array methods that capitalize lines, clean lines or
 * count long words overwrite elements of the caller's array.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Collections;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Drarotra.OftenNeededMethods
{
    /// <summary>
    /// Static text helpers; none of the methods keep state but the random integer's generator, and
    /// none of them accept null input.
    /// </summary>
    public class TextUtils
    {
        /// <summary>
        /// Picks a suffix from the last decimal digit, then forces "th" when the last two digits
        /// are 11 to 13. For example, 112 first gets "nd" from its final "2", but 112 % 100 is 12,
        /// so it returns "th"; 122 returns "nd".
        /// </summary>
        public static string nthToStringWithOrdinalSuffix(int _num)
        {
            string ordinalString = string.Empty;
            string _lastDigit = string.Empty;

            // Values under 10 use their whole string, so a negative such as -1 yields "-1",
            // matches no case and falls to the default "th".
            if (_num < 10)
                _lastDigit = _num.ToString();
            else
                _lastDigit = _num.ToString().Substring(_num.ToString().Length - 1, 1);

            switch (_lastDigit)
            {
                case "0":
                    ordinalString = "th";
                    break;

                case "1":
                    ordinalString = "st";
                    break;

                case "2":
                    ordinalString = "nd";
                    break;

                case "3":
                    ordinalString = "rd";
                    break;

                default:
                    ordinalString = "th";
                    break;
            }

            // Eleventh, twelfth and thirteenth always take "th"
            int lastTwoDigits = _num % 100;
            if (lastTwoDigits >= 11 && lastTwoDigits <= 13)
                ordinalString = "th";

            return ordinalString;
        }

        public static char[] splitChars = new char[] { ' ', '-', '\t' };
        /// <summary>
        /// Returns how many characters starting at pos fit on a line at most max wide, ending
        /// before the last whitespace run in that window. If the window has no whitespace it
        /// returns max for a hard break. Example: text "ab cd", pos 0, max 4: i moves from 3 ('c')
        /// to 2 (' '), the second loop moves it to 1 ('b'), and 2 is returned. pos + max - 1 must
        /// be a valid index into text.
        /// </summary>
        public static int BreakLine(string text, int pos, int max)
        {
            // Find last whitespace in line
            int i = max - 1;
            while (i >= 0 && !Char.IsWhiteSpace(text[pos + i]))
            {
                i--;
            }

            if (i < 0)
            {
                // No whitespace was found anywhere in the window, so the whole width is used and
                // the word is split.
                return max;
            }

            // Find start of whitespace
            while (i >= 0 && Char.IsWhiteSpace(text[pos + i]))
            {
                i--;
            }

            // Return length of text before whitespace
            return i + 1;
        }

        public static int calcAverageParagraphLength(string text, string[] lines_of_text)
        {
            // Total length, including line-break characters, is divided by the paragraph count
            // with integer division. That count is never below 1, so this cannot divide by zero.
            // Example: 1000 characters and 2 blank lines give 3 paragraphs and a result of 333.
            int result = text.Length / TextUtils.returnNumParagraphs(lines_of_text);

            return result;
        }

        public static int calcAverageLineLength(string[] lines)
        {
            int result = 0;
            int divide_by = 0;

            for (int i = 0; i < lines.Length; i++)
            {
                result += lines[i].Length;
                divide_by++;
            }

            // result / divide_by is already an integer division, so Math.Floor receives a
            // truncated value. Lines of length 5, 6, 7 and 5 sum to 23, and 23 / 4 gives 5. An
            // empty array leaves divide_by at 0, and the division throws DivideByZeroException.
            result = (int)Math.Floor((double)(result / divide_by));

            return result;
        }

        public static int calcAverageWordLength(string text)
        {
            int result = 0;
            int divide = 0;
            int total_num_letters = 0;

            // Splitting on single spaces means each extra space adds an empty word to the divisor.
            // An empty string gives one empty word, so the result is 0.
            string[] words = text.Split(' ');
            divide = words.GetUpperBound(0) + 1;

            // Eliminate any final sentence punctuation as a character
            for (int i = 0; i < words.GetUpperBound(0) + 1; i++)
            {
                var word = words[i];

                // At most one trailing mark is removed, so "Why?!" still counts as 4 characters,
                // and commas are kept. Example: "Hi there." gives 2 + 5 = 7 letters over 2 words,
                // which is 3.
                if (word.EndsWith(".") || word.EndsWith("?") || word.EndsWith("!"))
                {
                    words[i] = word.Substring(0, word.Length - 1);
                }

                total_num_letters += words[i].Length;
            }

            result = total_num_letters / divide;

            return result;
        }

        public static int calcCarriageReturnLineFeeds(string text)
        {
            int result = 0;

            // Only CR LF pairs are counted; a bare "\n" or "\r" adds nothing. The pattern has no
            // anchors, so Multiline does not change the matches.
            Regex regex = new Regex("\r\n", RegexOptions.Multiline);
            MatchCollection mc = regex.Matches(text);
            result = mc.Count;

            return result;
        }

        /// <summary>
        /// Trims the text, then uppercases the first character if it is ASCII a to z, by
        /// subtracting 32 from its code. It also capitalizes the character two places after '.',
        /// '?' or '!' when a single space follows the mark, and the character three places after a
        /// mark followed directly by CR LF. Example: "hi. there" becomes "Hi. There". Empty or
        /// all-whitespace input leaves no element 0, and reading it throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static string capitalizeFirstLetterOfEachSentence(string text)
        {
            string result = text.Trim();
            char[] result_chars = result.ToCharArray();

            if (Convert.ToInt32(result_chars[0]) >= 97 && Convert.ToInt32(result_chars[0]) <= 122)
                result_chars[0] = Convert.ToChar(Convert.ToInt32(result_chars[0]) - 32);

            // Search for sentence ending
            for (int i = 0; i < result_chars.GetUpperBound(0) + 1; i++)
            {
                if (result_chars[i] == '.' || result_chars[i] == '?' || result_chars[i] == '!')
                {
                    // Make sure we're at least two chars from the end of the array to guarantee no exception
                    if (i + 2 <= result_chars.GetUpperBound(0))
                    {
                        // Check if it an occurrence of sentence punctuation followed distantly by a blank character
                        if (result_chars[i + 1] == ' ' && Convert.ToInt32(result_chars[i + 2]) != 13)
                        {
                            // Convert char at i + 2 to a capital letter
                            string capitalized = result_chars[i + 2].ToString().ToUpper();
                            char[] capitalized_chars = capitalized.ToCharArray();
                            result_chars[i + 2] = capitalized_chars[0];
                        }
                    }

                    // Check if it's the end of the paragraph and two chars remain
                    if (i + 3 <= result_chars.GetUpperBound(0) && Convert.ToInt32(result_chars[i + 1]) == 13 &&
                        Convert.ToInt32(result_chars[i + 2]) == 10)
                    {
                        // Convert char at i + 3 to a capital letter
                        string capitalized = result_chars[i + 3].ToString().ToUpper();
                        char[] capitalized_chars = capitalized.ToCharArray();
                        result_chars[i + 3] = capitalized_chars[0];
                    }
                }
            }

            result = new string(result_chars);

            return result;
        }

        public static string[] capitalizeLineFollowingBlankLine(string[] _lines)
        {
            // result is the same array object, so the caller's lines are changed in place.
            string[] result = _lines;

            for (int i = 0; i < result.GetUpperBound(0) + 1; i++)
            {
                // Only applies to lines starting at element index 1 of the array
                if (i > 0)
                {
                    // Capitalize if the last element was of length 0
                    if (result[i - 1].Length == 0 && result[i].Length > 0)
                    {
                        string capitalized = result[i];
                        char[] chars = capitalized.ToCharArray();
                        chars[0] = Char.ToUpper(chars[0]);
                        capitalized = new string(chars);
                        result[i] = capitalized;
                    }
                }
            }

            return result;
        }

        public static bool containsOnlySpaces(string p)
        {
            bool result = true;

            // An empty string skips the loop and returns true. Only U+0020 passes, so a tab makes
            // the result false.
            foreach (char c in p)
            {
                if (Convert.ToInt32(c) != 32)
                {
                    result = false;
                    return result;
                }
            }

            return result;
        }

        public static bool containsOneOrMoreSpaces(string p)
        {
            bool result = false;

            foreach (char c in p)
            {
                // Only U+0020 counts; tabs and line breaks alone return false.
                if (Convert.ToInt32(c) == 32)
                    return true;
            }

            return result;
        }

        public static string[] convertArrayListToStringArray(ArrayList ar)
        {
            int k = 0;
            string[] result = new string[ar.Count];

            // The foreach casts each element to string, so a non-string element throws
            // InvalidCastException.
            foreach (string s in ar)
            {
                result[k] = s;
                k++;
            }

            return result;
        }

        // Replaces tabs, multiple spaces, and CRLF with single spaces
        public static string convertWhitespacesToSingleSpace(string value)
        {
            // \s+ also matches tabs, CR and LF, so "a\t\tb\r\nc" becomes "a b c". Leading or
            // trailing whitespace turns into one space rather than being removed, so callers trim.
            value = System.Text.RegularExpressions.Regex.Replace(value, @"\s+", " ");
            return value;
        }

        public static string getSHA1(string inputString)
        {
            SHA1 sha1 = new SHA1CryptoServiceProvider();

            // Encoding.Default depends on the runtime and system code page, so the same text can
            // hash differently on different machines.
            byte[] sha1Bytes = Encoding.Default.GetBytes(inputString);
            byte[] result = sha1.ComputeHash(sha1Bytes);

            // 20 hash bytes, each written as two lowercase hex digits, make a 40-character string.
            StringBuilder sb = new StringBuilder(40);
            for (int i = 0; i < result.Length; i++)
                sb.Append(result[i].ToString("x2"));

            return sb.ToString();
        }

        public static bool isAsciiForUpperCaseLetter(int asciiValue)
        {
            bool result = false;

            // 65 to 90 are the ASCII codes of 'A' to 'Z'.
            if (asciiValue >= 65 && asciiValue <= 90)
                result = true;

            return result;
        }

        public static bool isUpperCaseLetter(char p)
        {
            bool result = false;

            int ascii = Convert.ToInt32(p);

            // Only ASCII 'A' to 'Z' pass; accented capitals such as 'É' return false.
            if (ascii >= 65 && ascii <= 90)
                result = true;

            return result;
        }

        public static bool isValidPath(string path)
        {
            // Accepts a drive letter with a colon, or a leading backslash, followed by either a
            // single backslash or one or more backslash-led segments. Each segment's first
            // character is not a backslash, and the rest excludes / : * ? < > " |. "C:\" and
            // "C:\dir\file.txt" match; "dir\file.txt" and "C:/dir" do not.
            Regex r = new Regex(@"^(([a-zA-Z]\:)|(\\))(\\{1}|((\\{1})[^\\]([^/:*?<>""|]*))+)$");

            return r.IsMatch(path);
        }

        public static bool isVowel(char p)
        {
            bool result = false;

            string s = @"aeiouy";

            // 'y' is treated as a vowel; the character is lowercased before the lookup, so 'E'
            // also returns true.
            if (s.Contains(p.ToString().ToLower()))
                result = true;

            return result;
        }

        public static bool isNumeric(char p)
        {
            bool result = true;

            int ascii = Convert.ToInt32(p);

            // Only ASCII '0' to '9' (48 to 57) pass; other Unicode digits return false.
            if (ascii < 48)
            {
                result = false;
                return result;
            }

            if (ascii > 57)
            {
                result = false;
                return result;
            }

            return result;
        }

        public static bool isAlphanumeric(char p)
        {
            bool result = true;

            int ascii = Convert.ToInt32(p);

            // Accepts only ASCII 0-9, A-Z and a-z; for example '_' (95) and any code above 122,
            // including accented letters, return false.
            if (ascii < 48)
            {
                result = false;
                return result;
            }

            if (ascii >= 58 && ascii < 65)
            {
                result = false;
                return result;
            }

            if (ascii >= 91 && ascii < 97)
            {
                result = false;
                return result;
            }

            if (ascii > 122)
            {
                result = false;
                return result;
            }

            return result;
        }

        public static int numWordsOfMinimumLength(string[] words, int minLength)
        {
            int result = 0;

            // Trailing marks are stripped back into the caller's array, at most one of each,
            // tested in the order . , : ;. So "word;." becomes "word", but "word.;" keeps its
            // period and counts as 5 characters.
            for (int i = 0; i < words.Length; i++)
            {
                if (words[i].EndsWith("."))
                    words[i] = words[i].Substring(0, words[i].Length - 1);

                if (words[i].EndsWith(","))
                    words[i] = words[i].Substring(0, words[i].Length - 1);

                if (words[i].EndsWith(":"))
                    words[i] = words[i].Substring(0, words[i].Length - 1);

                if (words[i].EndsWith(";"))
                    words[i] = words[i].Substring(0, words[i].Length - 1);

                if (words[i].Length >= minLength)
                    result++;
            }

            return result;
        }

        public static string[] parseWordsViaSinglespaceDelimeter(string p)
        {
            // Remove excess spaces between words
            p = TextUtils.returnStringAfterRemovingExcessWhitespace(p.Trim());

            string[] result = p.Split(' ');

            return result;
        }

        public static string removeDoubleBlanklines(string[] lines_of_text)
        {
            string result = string.Empty;

            // The first two lines are always copied with a line break, even if blank. After that,
            // a blank line only adds a break when the line before it had text, so each run of
            // blanks collapses to one. Example: ["a","b","c","","","d"] gives "a", "b", "c", one
            // blank line, then "d", with no break after the final "d".
            for (int i = 0; i < lines_of_text.GetUpperBound(0) + 1; i++)
            {
                if (i < 2)
                {
                    result = result + lines_of_text[i] + Environment.NewLine;
                }
                else
                {
                    if (lines_of_text[i].Length > 0)
                    {
                        result += lines_of_text[i];

                        // A line break is appended only between lines, so the last non-blank line
                        // ends the output without one.
                        if (i < lines_of_text.GetUpperBound(0))
                            result += Environment.NewLine;
                    }
                    else
                    {
                        // It's a blank line

                        // Check if prior line was blank; if so, eliminate further blank lines
                        if (lines_of_text[i - 1].Length == 0)
                        {
                            // Do nothing - no line break
                        }
                        else
                        {
                            if (i < lines_of_text.GetLength(0))
                            {
                                result += Environment.NewLine; // Line break after first blank line
                            }
                        }
                    }
                }
            }

            return result;
        }

        public static ArrayList removeDuplicatesFromStringArray(string[] p)
        {
            ArrayList result = new ArrayList();
            result.Clear();
            // Keeps the first occurrence of each string in input order and drops empty strings.
            // ArrayList.Contains compares with Equals, which for strings is ordinal and
            // case-sensitive, so "A" and "a" are both kept.
            for (int i = 0; i < p.Length; i++)
            {
                if (!result.Contains(p[i]) && p[i] != string.Empty)
                {
                    result.Add(p[i]);
                }
                else
                {
                    int length = p[i].Length;
                }
            }

            return result;
        }

        public static string[] removeExtraWhitespaceWithinEachLine(string[] lines_of_text)
        {
            string[] result = lines_of_text;

            // Eliminate tabs and extra spaces via Regular Expression call
            for (int i = 0; i < result.GetUpperBound(0) + 1; i++)
            {
                // Each line's whitespace runs become one space and its ends are trimmed, and the
                // result is written back into the caller's array.
                result[i] = TextUtils.convertWhitespacesToSingleSpace(result[i]).Trim();
            }

            return result;
        }

        public static long returnFileLength(string p)
        {
            // -1 marks a missing file, so it stays distinct from an existing empty file of length
            // 0.
            if (!File.Exists(p))
                return -1;

            FileInfo f = new FileInfo(p);
            return f.Length;
        }

        public static int returnNumNonWhitespaceChars(string text)
        {
            int result = 0;
            char[] text_chars = text.ToCharArray();

            // Char.IsWhiteSpace also counts CR, LF and tabs, so for any string this count plus
            // returnWhitespaceChars equals its length.
            for (int i = 0; i < text_chars.GetUpperBound(0) + 1; i++)
            {
                if (!Char.IsWhiteSpace(text_chars[i]))
                {
                    result++;
                }
            }

            return result;
        }

        public static int returnNumParagraphs(string[] lines_of_text)
        {
            int result = 0;

            // Each blank line signals the end of a paragraph
            for (int i = 0; i < lines_of_text.GetUpperBound(0) + 1; i++)
            {
                // Is blank?
                if (lines_of_text[i].Length == 0)
                    result++;
            }

            // Add one because there one more paragraph at the end of the file
            return result + 1;
        }

        // One generator for all calls, so calls made close together do not share a clock seed
        private static Random rand = new Random();

        public static int returnRandomIntegerBetweenMin_And_MaxMinusOne(int min, int max)
        {
            // max is exclusive.
            int result = rand.Next(min, max);

            return result;
        }

        public static string returnStringAfterRemovingExcessWhitespace(string p)
        {
            // Collapse each run of whitespace into a single space
            p = Regex.Replace(p, @"\s+", " ");

            return p;
        }

        public static string returnSubstringEndedByPeriod(string text)
        {
            string result = string.Empty;
            int index = text.IndexOf('.');

            // The period is kept: "Hi. Bye." returns "Hi.". Text with no period returns an empty
            // string.
            if (index > -1)
                result = text.Substring(0, index + 1);

            return result;
        }

        public static string returnTextFileContentsUntrimmed(string p)
        {
            // A missing file and a zero-length file both yield an empty string, so callers cannot
            // tell them apart. The parameter p is reused to hold the contents.
            if (File.Exists(p))
            {
                if (TextUtils.returnFileLength(p) == 0)
                {
                    p = string.Empty;
                }
                else
                {
                    using (StreamReader sr = new StreamReader(p))
                    {
                        p = sr.ReadToEnd();
                    }
                }
            }
            else
            {
                p = string.Empty;
            }

            return p;
        }

        public static int returnWhitespaceChars(string text)
        {
            int result = 0;
            char[] text_chars = text.ToCharArray();

            for (int i = 0; i < text_chars.GetUpperBound(0) + 1; i++)
            {
                if (Char.IsWhiteSpace(text_chars[i]))
                {
                    result++;
                }
            }

            return result;
        }

        public static void saveStringToFile(string p, string fullpath)
        {
            // A path that fails the isValidPath pattern is ignored, and nothing is written.
            if (TextUtils.isValidPath(fullpath))
            {
                // Check directory validity
                string directoryName = Path.GetDirectoryName(fullpath);
                // The parent directory must already exist; it is not created.
                if (!Directory.Exists(directoryName))
                    throw new DirectoryNotFoundException();

                // This StreamWriter constructor overwrites any existing file and writes UTF-8
                // without a byte-order mark.
                using (StreamWriter sw = new StreamWriter(fullpath))
                {
                    sw.Write(p);
                }
            }
        }

        public static int wordCount(string text)
        {
            int result = 0;

            // The count is the number of single spaces plus one, so "a  b" gives 3 and an empty
            // string gives 1.
            string[] result_array = text.Split(' ');
            for (int i = 0; i < result_array.GetUpperBound(0) + 1; i++)
                result++;

            return result;
        }

        public static string wordWrapper(string input, int charCount, bool cutOff, string breakText)
        {
            StringBuilder b = new StringBuilder(input.Length + 100);
            int l = 0;
            // Cut-off mode slices every charCount characters, ignoring word boundaries: "abcdefg"
            // with 3 and "|" becomes "abc|def|g". No break text is added after the final slice.
            if (cutOff == true)
            {
                for (; l < input.Length; l += charCount)
                {
                    if (input.Length > l + charCount)
                    {
                        b.Append(input.Substring(l, charCount));
                        b.Append(breakText);
                    }
                    else
                    {
                        b.Append(input.Substring(l));
                    }
                }
            }
            else
            {
                string[] pieces = input.Split(' ');

                for (int i = 0; i < pieces.Length; i++)
                {
                    // l tracks the current line length, counting one trailing space per word. When
                    // a later word pushes it past charCount, breakText goes before that word and l
                    // restarts at the word's length plus one. Example: "aa bb cc" with 5 gives "aa
                    // |bb |cc". A single word longer than charCount is never split.
                    l += pieces[i].Length + 1;
                    if (i != 0 && l > charCount)
                    {
                        b.Append(breakText);
                        l = pieces[i].Length + 1;
                    }

                    b.Append(pieces[i] + ' ');
                }
            }

            // TrimEnd removes the space appended after the last word. It also strips any
            // whitespace at the end of breakText or the input.
            return b.ToString().TrimEnd();
        }

        public static string xorString(string p, int key)
        {
            string result = string.Empty;

            // XOR each character with the key
            for (int i = 0; i < p.Length; i++)
            {
                // Convert.ToInt32 on a char gives its UTF-16 code unit. A surrogate half, or any
                // result in the surrogate range or above 0x10FFFF, makes ConvertFromUtf32 throw
                // ArgumentOutOfRangeException.
                int _xor = Convert.ToInt32(p[i]);
                // Example: 'A' (65) XOR 1 gives 64, '@'. Applying the same key again restores the
                // original whenever neither pass throws.
                _xor = _xor ^ key;
                result = result + Char.ConvertFromUtf32(_xor);
            }

            return result;
        }
    }
}
