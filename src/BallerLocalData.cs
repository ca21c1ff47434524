/*
 * Serializable table row for a baller's local data: name, club and country with their jersey
 * numbers, star type, face id and maximum forward velocity.
 */
using UnityEngine;
using System;

[Serializable]
public class BallerLocalData : CCTableEnity{
    public BallerLocalData():base(){}

    [CCTableCol] public string name;

    [ToEditor(0)]
    [CCTableCol] public int clubId;
    [ToEditor(1)]
    [CCTableCol] public int clubJerseyNumber;

    [ToEditor(2)]
    [CCTableCol] public int countryId;
    [ToEditor(3)]
    [CCTableCol] public int countryJerseyNumber;
    /// <summary>
    /// Unity's Range attribute only limits Inspector editing; it does not clamp values loaded from
    /// the table.
    /// </summary>
    [ToEditor(4)]
    [Range(1,5)]
    [CCTableCol] public int starType;
    [ToEditor(5)]
    [CCTableCol] public int commonFaceId;

    [CCTableCol]
    [Range(0,99)]
    public int maxForwardVelecity;
}
