/*
 * Reuses CardFetterItem unchanged under its own component type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CardFetterBoardItem : CardFetterItem
{
    
}
