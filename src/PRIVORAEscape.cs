/*
 * Replaces literal backslash-n sequences and <br> or <br/> tags with real newline characters.
 */
using System;
using DarkTonic.MasterAudio;
using UnityEngine;

public static class PRIVORAEscape
{
    public static string parse(string val)
    {
        return val.Replace(@"\n", "\n").Replace("<br>", "\n").Replace("<br/>", "\n");
    }
}
