/*
 * Toggles a reward cell's markers: the effect shows only for a best item not yet got, the image
 * only once got.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PRIVORATurntableRewardItemCell : PRIVORADisplayItem
{
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject Image_;

    public void loadFxData(bool isBast=false, bool isGet=false)
    {
        fx_.gameObject.SetActive(isBast && !isGet);
        Image_.gameObject.SetActive(isGet);
    }
}
