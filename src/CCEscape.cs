/*
 * Turns escaped "\n" sequences and <br> tags in table text into real newlines.
 */
using UnityEngine;

public static class CCEscape
{
    public static string parse(string val)
    {
        // "a\\nb<br/>c" becomes a, b, c on three lines.
        return val.Replace("\\n", "\n").Replace("<br>", "\n").Replace("<br/>", "\n");
    }
}
