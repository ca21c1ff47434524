/*
 * Holds one activity's type and state, filled from a server response; type starts at -99 until a
 * value is received.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

[Serializable]
public class PRIVORAActivityActiveState : PRIVORAAsyncNetEntity
{

    [PRIVORAAsyncResponse]
    public int type = -99;

    [PRIVORAAsyncResponse]
    public int state;
}
