/*
 * Checks how compiler messages are split into a location and text, how warnings are told apart
 * from errors, and how a line and position become a character offset.
 */
using Mini_CSharp_Pro;
using Xunit;

namespace Tests
{
    public class ParseErrorTests
    {
        [Fact]
        public void LocationIsReadAndRemovedFromTheMessage()
        {
            int line = -1, position = -1;
            // The "(8,12):" prefix is read into the ref arguments and removed, but the space after
            // the colon stays in the message.
            var message = UtilParseError.ParseRawErrorMessage("(8,12): error CS1525: Unexpected symbol", ref line, ref position);

            Assert.Equal(" error CS1525: Unexpected symbol", message);
            Assert.Equal(8, line);
            Assert.Equal(12, position);
        }

        [Fact]
        public void MessageWithoutLocationStaysWhole()
        {
            int line = -1, position = -1;
            // Without a prefix the refs keep their -1 values.
            var message = UtilParseError.ParseRawErrorMessage("error CS0006: Metadata file not found", ref line, ref position);

            Assert.Equal("error CS0006: Metadata file not found", message);
            Assert.Equal(-1, line);
            Assert.Equal(-1, position);
        }

        [Theory]
        [InlineData(" warning CS0168: The variable `q' is declared but never used", true)]
        [InlineData(" error CS0168: warning", false)]
        public void OnlyWarningsAreWarnings(string message, bool isWarning)
        {
            Assert.Equal(isWarning, UtilParseError.ErrorIsWarning(message));
        }

        [Theory]
        [InlineData(2, 3, 7)]
        [InlineData(5, 1, 0)]
        public void PositionCountsWholeLinesBeforeTheErrorLine(int line, int position, int expected)
        {
            Assert.Equal(expected, UtilParseError.PositionFromLineAndCharPos("abc\ndef\nghi", line, position));
        }
    }
}
