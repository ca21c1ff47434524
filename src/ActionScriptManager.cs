using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 动作脚本: scripted match sequences queued to play out before play goes on (the kick-off after
/// a goal waits until none is left).
/// </summary>
public static class ActionScriptManager
{
    private static readonly Queue<IEnumerator> scripts_ = new Queue<IEnumerator>();

    public static bool hasNext()
    {
        return scripts_.Count > 0;
    }
}
