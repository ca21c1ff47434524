/*
 * Popup board whose Start and Update are empty, so it has no behaviour.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class StorePopup : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }


}
