/*
 * Checks that escaped \n, <br> and <br/> all parse to newlines.
 */
using Xunit;

public class TextTests
{
    [Fact]
    public void EscapedLineBreaksFromServerTextBecomeNewlines()
    {
        Assert.Equal("a\nb\nc\nd", CMEscape.parse("a\\nb<br>c<br/>d"));
    }
}
