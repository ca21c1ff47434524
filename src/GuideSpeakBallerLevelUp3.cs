/*
 * Overlay for guide 1603 that shows a bag card item at a given position and size, and closes
 * itself in any frame where the club reports guide 1603 as needed.
 */
using UnityEngine;

public class GuideSpeakBallerLevelUp3 : GuideStepEvents
{
    [SerializeField]
    protected CardBagItem cardBagItem_;

    private void Awake()
    {
    }

    void Update()
    {
        if (GM.current.playerClub.needGuide(1603))
        {
            UIExtend.CCClose(transform);
        }
    }

    // 引导相关
    public void loadData(BagCardUIWrapper bagCardWrapper, Vector3 p, Vector2 v)
    {
        // Without an assigned cardBagItem_ the call does nothing; otherwise the item is shown,
        // filled, placed at p, sized to v, and its effect enabled.
        if (cardBagItem_ != null)
        {
            cardBagItem_.gameObject.SetActive(true);
            cardBagItem_.loadData(bagCardWrapper);
            cardBagItem_.transform.position = p;
            cardBagItem_.GetComponent<RectTransform>().sizeDelta = v;
            cardBagItem_.enableFX();
        }
    }
}
