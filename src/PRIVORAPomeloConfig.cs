/*
 * Serializable table row holding a host name and port number.
 */
using System;
using UnityEngine;
using LitJson;

[Serializable]
public class PRIVORAPomeloConfig
{
    [PRIVORATableCol]
    public string                       host;
    [PRIVORATableCol]
    public int                          port;
}
