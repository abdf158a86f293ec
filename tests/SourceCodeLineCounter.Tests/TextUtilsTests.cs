/*
 * Fixes the behaviour of the TextUtils helper library with small literal inputs and exact expected
 * outputs, the asserted values acting as the specification. Form1 relies on its non-whitespace
 * count to find code lines. The other tests cover ordinal suffixes, line breaking and wrapping,
 * text statistics, capitalization, ASCII character tests, whitespace cleanup, array helpers, SHA-1
 * and XOR, file helpers and random integers.
 */
using System;
using System.Collections;
using System.IO;
using Drarotra.OftenNeededMethods;
using Xunit;

namespace SourceCodeLineCounter.Tests
{
    public class TextUtilsTests
    {
        [Fact]
        public void ordinalSuffixFollowsTheLastDigitsButElevenToThirteenTakeTh()
        {
            foreach (string expected in new[] { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "22nd", "112th" })
            {
                // The number is the text without its two-letter suffix, for example "112th" gives
                // 112, and the method returns only the suffix.
                int number = int.Parse(expected.Substring(0, expected.Length - 2));
                Assert.Equal(expected, number + TextUtils.nthToStringWithOrdinalSuffix(number));
            }
        }

        [Fact]
        public void lineBreakingAndWordWrapKeepLinesWithinTheirLength()
        {
            // With a space inside the first 4 characters, the break is at the space, index 2.
            // Without one, it is the full length, 4.
            Assert.Equal(2, TextUtils.BreakLine("ab cd", 0, 4));
            Assert.Equal(4, TextUtils.BreakLine("abcdef", 0, 4));
            // Wrapped lines keep their trailing space before the separator. With true, a long word
            // is cut every 3 characters.
            Assert.Equal("aa bb \ncc dd \nee", TextUtils.wordWrapper("aa bb cc dd ee", 6, false, "\n"));
            Assert.Equal("abc|def|gh", TextUtils.wordWrapper("abcdefgh", 3, true, "|"));
        }

        [Fact]
        public void textStatisticsCountWhatTheirNamesSay()
        {
            // Results are whole numbers: lengths 3 and 4 average 3.5, expected as 3.
            Assert.Equal(3, TextUtils.calcAverageLineLength(new[] { "abc", "abcd" }));
            // The lines "a", "", "b" form 2 paragraphs, and 10 characters over 2 paragraphs gives
            // 5.
            Assert.Equal(5, TextUtils.calcAverageParagraphLength("abcdefghij", new[] { "a", "", "b" }));
            Assert.Equal(2, TextUtils.calcAverageWordLength("ab cde."));
            Assert.Equal(3, TextUtils.returnNumParagraphs(new[] { "a", "", "b", "" }));
            // Only "\r\n" pairs are counted, so the lone "\n" adds nothing.
            Assert.Equal(2, TextUtils.calcCarriageReturnLineFeeds("a\r\nb\nc\r\n"));
            Assert.Equal(3, TextUtils.returnWhitespaceChars("a b\tc\n"));
            // The space, the tab and the newline are the 3 whitespace characters. The letters are
            // the 3 others.
            Assert.Equal(3, TextUtils.returnNumNonWhitespaceChars("a b\tc\n"));
            // Two adjacent spaces give a count of 3, one more than the visible words.
            Assert.Equal(3, TextUtils.wordCount("a  b"));
            Assert.Equal(new[] { "a", "b" }, TextUtils.parseWordsViaSinglespaceDelimeter("  a \t b  "));

            string[] words = { "end.;", "ab,", "abc:" };
            // The method strips the last character of each word in place, as the next assert
            // shows. After stripping, "end." and "abc" reach length 3 but "ab" does not.
            Assert.Equal(2, TextUtils.numWordsOfMinimumLength(words, 3));
            Assert.Equal(new[] { "end.", "ab", "abc" }, words);
        }

        [Fact]
        public void capitalizationStartsSentencesAndLinesAfterABlankLine()
        {
            // The result is trimmed, and a capital follows each '.', '?', '!' and line break.
            Assert.Equal("Hello. World? Yes!\r\nNext", TextUtils.capitalizeFirstLetterOfEachSentence(" hello. world? yes!\r\nnext "));
            // Only the line right after a blank line is capitalized. The first line is left as it
            // is.
            Assert.Equal(new[] { "a", "", "B", "c" }, TextUtils.capitalizeLineFollowingBlankLine(new[] { "a", "", "b", "c" }));
        }

        [Fact]
        public void characterAndStringTestsTakeOnlyTheirAsciiRanges()
        {
            Assert.True(TextUtils.isUpperCaseLetter('A') && TextUtils.isUpperCaseLetter('Z'));
            // '[' is the character just after 'Z', so the range ends exactly at 'Z'.
            Assert.False(TextUtils.isUpperCaseLetter('a') || TextUtils.isUpperCaseLetter('['));
            Assert.True(TextUtils.isAsciiForUpperCaseLetter(65) && !TextUtils.isAsciiForUpperCaseLetter(91));
            Assert.True(TextUtils.isVowel('E') && TextUtils.isVowel('y') && !TextUtils.isVowel('b'));
            Assert.True(TextUtils.isNumeric('0') && TextUtils.isNumeric('9'));
            // '/' and ':' sit just outside '0' to '9'.
            Assert.False(TextUtils.isNumeric('/') || TextUtils.isNumeric(':'));
            Assert.True(TextUtils.isAlphanumeric('7') && TextUtils.isAlphanumeric('Q') && TextUtils.isAlphanumeric('z'));
            Assert.False(TextUtils.isAlphanumeric('@') || TextUtils.isAlphanumeric('_') || TextUtils.isAlphanumeric('{'));
            // A tab is not a space for either of these checks.
            Assert.True(TextUtils.containsOnlySpaces("  ") && !TextUtils.containsOnlySpaces(" \t"));
            Assert.True(TextUtils.containsOneOrMoreSpaces("a b") && !TextUtils.containsOneOrMoreSpaces("a\tb"));
            Assert.Equal("one.", TextUtils.returnSubstringEndedByPeriod("one. two."));
            // With no period at all the result is the empty string.
            Assert.Equal("", TextUtils.returnSubstringEndedByPeriod("none"));
        }

        [Fact]
        public void whitespaceAndBlankLineCleanupLeavesSingleSpacesAndSingleBlankLines()
        {
            Assert.Equal("a b", TextUtils.convertWhitespacesToSingleSpace("a \t\r\n b"));
            // Runs of whitespace become one space, but unlike the method above the ends are not
            // trimmed.
            Assert.Equal(" a b ", TextUtils.returnStringAfterRemovingExcessWhitespace("  a\t\tb\n"));
            Assert.Equal(new[] { "a b", "c" }, TextUtils.removeExtraWhitespaceWithinEachLine(new[] { "  a   b ", "\tc" }));
            string nl = Environment.NewLine;
            // Runs of blank lines shrink to one, and lines are joined with Environment.NewLine.
            Assert.Equal("t" + nl + nl + "a" + nl + nl + "b", TextUtils.removeDoubleBlanklines(new[] { "t", "", "a", "", "", "b" }));
        }

        [Fact]
        public void arrayHelpersDropDuplicatesAndEmptiesAndConvertArrayLists()
        {
            // Duplicates and empty strings are dropped, keeping first-occurrence order.
            ArrayList unique = TextUtils.removeDuplicatesFromStringArray(new[] { "b", "a", "b", "", "a" });
            Assert.Equal(new[] { "b", "a" }, TextUtils.convertArrayListToStringArray(unique));
        }

        [Fact]
        public void sha1GivesTheKnownDigestAndXorTwiceGivesTheTextBack()
        {
            // This is the SHA-1 digest of "abc", expected as lowercase hex.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", TextUtils.getSHA1("abc"));
            // XOR with the same key twice must give back the original text.
            string hidden = TextUtils.xorString("Line counter", 42);
            Assert.NotEqual("Line counter", hidden);
            Assert.Equal("Line counter", TextUtils.xorString(hidden, 42));
        }

        [Fact]
        public void fileHelpersSaveReadAndMeasureFiles()
        {
            // isValidPath takes only Windows paths: here the drive "C:" is a folder in the current
            // directory, and MONO_IOMAP=all resolves the backslashes
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string current = Environment.CurrentDirectory;
            // A folder literally named "C:" under the temp folder stands in for the drive.
            Directory.CreateDirectory(Path.Combine(folder, "C:", "sub"));
            Environment.CurrentDirectory = folder;
            try
            {
                Assert.True(TextUtils.isValidPath(@"C:\sub\saved.txt"));
                Assert.False(TextUtils.isValidPath("C:/sub/saved.txt"));
                TextUtils.saveStringToFile(" two\nlines \n", @"C:\sub\saved.txt");
                // Saving into a folder that does not exist throws, and no folder is created.
                Assert.Throws<DirectoryNotFoundException>(() => TextUtils.saveStringToFile("x", @"C:\none\f.txt"));

                string saved = Path.Combine(folder, "C:", "sub", "saved.txt");
                Assert.Equal(" two\nlines \n", TextUtils.returnTextFileContentsUntrimmed(saved));
                // The file length is 12, its byte count. A missing file gives -1 here and an empty
                // string from the read above.
                Assert.Equal(12, TextUtils.returnFileLength(saved));
                Assert.Equal(-1, TextUtils.returnFileLength(saved + ".missing"));
                Assert.Equal("", TextUtils.returnTextFileContentsUntrimmed(saved + ".missing"));
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void randomIntegerStaysWithinMinAndMaxMinusOneAndDiffersBetweenCallsCloseTogether()
        {
            for (int i = 0; i < 20; i++)
            {
                int value = TextUtils.returnRandomIntegerBetweenMin_And_MaxMinusOne(5, 8);
                // The maximum is exclusive, so (5, 8) must give 5, 6 or 7.
                Assert.InRange(value, 5, 7);
            }
            // Two calls in a row over the full range are expected to differ.
            Assert.NotEqual(TextUtils.returnRandomIntegerBetweenMin_And_MaxMinusOne(0, int.MaxValue),
                TextUtils.returnRandomIntegerBetweenMin_And_MaxMinusOne(0, int.MaxValue));
        }
    }
}
