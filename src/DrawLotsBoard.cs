/*
 * Runs the lucky draw page. Start wires the button, fetches the ActiveType.DrawLots info, keeps
 * its draw item id and shows the time window and the item count. Each tap runs draw, which sends
 * one DrawLotsWrapper request and recounts the draw item from the club's cached items. It then
 * loads the won items into a RechargeGiftItemConfirm.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

/// <summary>
/// The lucky draw activity page: shows the draw window and how many draw items the club holds, and
/// draws once per tap (DrawLotsWrapper), showing what was won.
/// </summary>
public class DrawLotsBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text time_;
    [SerializeField]
    protected Text itemNumber_;
    [SerializeField]
    protected Button drawButton_;

    private int drawLotsItemId_;
    private bool isExe;

    IEnumerator Start()
    {
        drawButton_.onClick.AddListener(drawClick);
        DrawLotsInfoWrapper info = new DrawLotsInfoWrapper();
        info.activityId = (int)ActiveType.DrawLots;
        yield return StartCoroutine(info.sync());
        // On a server error the time and count keep their prefab text, though the button is
        // already wired to draw.
        if (info.hasServerError)
        {
            yield break;
        }
        info.syncToMemory();
        drawLotsItemId_ = info.drawLotsItemId;
        time_.text = string.Format("{0} ~ {1}", info.startTime, info.endTime);
        showItemNumber();
    }

    private void showItemNumber()
    {
        Item item = GM.current.playerClub.items == null ? null
            : GM.current.playerClub.items.FirstOrDefault(a => a.type == ClassType.ConsumeItem && a.id == drawLotsItemId_);
        // No cached items, no matching consume item or a negative number all show 0; a count of 5
        // shows 5.
        itemNumber_.text = (item == null || item.number < 0 ? 0 : item.number).ToString();
    }

    private void drawClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        StartCoroutine(draw());
    }

    private IEnumerator draw()
    {
        if (isExe)
        {
            yield break;
        }
        isExe = true;
        DrawLotsWrapper wrapper = new DrawLotsWrapper();
        yield return StartCoroutine(wrapper.sync());
        if (wrapper.hasServerError)
        {
            isExe = false;
            yield break;
        }
        wrapper.syncToMemory();
        showItemNumber();
        RechargeGiftItemConfirm confirm = CMM.current.ui.show<RechargeGiftItemConfirm>();
        yield return StartCoroutine(confirm.onLoadData(wrapper.itemGroupStr));
        // isExe clears only after the confirm has loaded, so taps until then are ignored; a failed
        // draw clears it at once.
        isExe = false;
    }
}
