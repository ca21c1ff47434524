using Blocks.Board;
using DG.Tweening;
using Synchronize.FlatBuffers;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// Adds no members of its own; all behaviour comes from CommonConfirmBoard.
/// </summary>
public class SnowBallWarAwardBoard :CommonConfirmBoard
{
}
