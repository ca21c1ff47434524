/*
 * Closes once needGuide(542) is true. loadData shows the optional card item with the given card
 * data, world position p and size v, then enables its effect.
 */
using UnityEngine;

public class GuideStep5_42 : GuideStepEvents
{
    [SerializeField]
    protected CardBagItem cardBagItem_;

    // Use this for initialization
    void Awake ()
    {
	}

    // Update is called once per frame
    void Update ()
    {
        if (GM.current.playerClub.needGuide(542))
        {
            UIExtend.CCClose(transform, true);
        }
	}

    public void loadData(BagCardUIWrapper bagCardWrapper, Vector3 p, Vector2 v)
    {
        // With no card item linked, the call does nothing.
        if (cardBagItem_ != null)
        {
            cardBagItem_.gameObject.SetActive(true);
            cardBagItem_.loadData(bagCardWrapper);
            //手机分辨率不同改变位置
            cardBagItem_.transform.position = p;
            cardBagItem_.GetComponent<RectTransform>().sizeDelta = v;

            cardBagItem_.enableFX();
        }
    }
}
