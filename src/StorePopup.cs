using Blocks.Board;
using DG.Tweening;
using Synchronize.FlatBuffers;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Start and Update are empty, so the popup only renders what its prefab holds.
/// </summary>
public class StorePopup : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }


}
