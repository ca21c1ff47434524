/*
 * Shows a jersey icon and name for a consumable item. loadData stores the item id, and the Start
 * coroutine then asks the server for the jersey, builds it from the reply and fades the image and
 * text in. loadData has to be called before Start runs, since Start reads itemId_ only once and
 * otherwise sends the default 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 限制球衣批ICON
/// </summary>
public class JerseyBoard : CCMaskBehaviour
{
    [SerializeField] protected Image image_;
    [SerializeField] protected Text text_;
    private int itemId_;

    private float fadeMin = 0;
    private float fadeMax = 1;
    private float duration = 1;
    IEnumerator Start()
    {
        // The image stays hidden until the reply arrives; on a server error it is never shown.
        image_.gameObject.SetActive(false);
        JerseyWrapper talentResetWrapper = new JerseyWrapper();
        talentResetWrapper.goodsType = 14;
        talentResetWrapper.itemId = itemId_;
        yield return StartCoroutine(talentResetWrapper.sync());
        if (talentResetWrapper.hasServerError)
            yield break;
        talentResetWrapper.syncToMemory();
        CardJersey cardJersey= CCEntityFactory.create<CardJersey>(talentResetWrapper.cloth);
        image_.sprite = CMM.current.ui.createSprite<CardJersey>(cardJersey.resId);
        text_.text = cardJersey.name;
        image_.gameObject.SetActive(true);
        // With duration 1, each sequence drops to fadeMin in 0 seconds, then fades up to fadeMax
        // over 0.6 seconds.
        image_.transform.runAction(new CCSequence(new CCFadeAllTo(fadeMin, duration * 0 / 6), new CCFadeAllTo(fadeMax, duration * 6 / 10)));
        text_.transform.runAction(new CCSequence(new CCFadeAllTo(fadeMin, duration * 0 / 6), new CCFadeAllTo(fadeMax, duration * 6 / 10)));
    }
    public void loadData(ConsumeItem item)
    {
        itemId_ = item.id;
    }
}
