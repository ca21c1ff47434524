/*
 * Serializable data holder pairing a level id with a start value.
 */
using System;

[Serializable]
public class PRIVORACurrentLevel
{
    public int id;
    public int start;
}
