/*
 * Passes pointer down and pointer up on this object to the assigned exp board. The board's
 * one-key-up handlers are used when isOnekeyUp is set, and its plain press handlers otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 战袍的长按按钮
/// </summary>
public class FreeArmorPressLongButton : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
    /// <summary>
    /// Must be assigned before any pointer event reaches this object.
    /// </summary>
    public BallerFreeArmorExpBoard ballerFreeArmorExpBoard_;
    public Boolean isOnekeyUp = false;

    //按下
    public void OnPointerDown(PointerEventData eventData) {
        if (isOnekeyUp) {
            ballerFreeArmorExpBoard_.OnOneKeyUpDown();
        }
        else {
            ballerFreeArmorExpBoard_.OnPointerDown();
        }
    }

    //抬起
    public void OnPointerUp(PointerEventData eventData) {
        if (isOnekeyUp) {
            ballerFreeArmorExpBoard_.OnKeyClickUp(eventData);
        }
        else {
            ballerFreeArmorExpBoard_.OnPointerUp(eventData);
        }
    }
}
