/*
 * Adds no members; all behaviour comes from CommonConfirmBoard.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SnowBallWarAwardBoard :CommonConfirmBoard
{
}
