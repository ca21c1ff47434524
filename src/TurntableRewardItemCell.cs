/*
 * Reward cell that can show an effect and a collected mark.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurntableRewardItemCell : DisplayItem
{
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected GameObject Image_;
    /// <summary>
    /// The effect shows only for isBast when not yet collected. For example, isBast true and isGet
    /// true shows the mark but no effect.
    /// </summary>
    public void loadFxData(bool isBast = false, bool isGet = false)
    {
        fx_.gameObject.SetActive(isBast && !isGet);
        Image_.gameObject.SetActive(isGet);
    }
}
