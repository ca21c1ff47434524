/*
 * A pass behaviour with a slightly raised ratio, triggered by activation.
 */
using UnityEngine;

public class DribblingPassAI : PassAI
{
    public DribblingPassAI()
    {
        //这是球员带球传球，可改动优先级
        ratio = ratio + 0.111f;
        type = AIType.ActivateExe;
    }
}
