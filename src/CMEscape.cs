/// <summary>
/// Turns literal backslash-n sequences and &lt;br&gt;, &lt;br/&gt; tags into newlines.
/// </summary>
public static class CMEscape
{
    public static string parse(string val)
    {
        return val.Replace("\\n", "\n")
            .Replace("<br>", "\n")
            .Replace("<br/>", "\n");
    }
}
