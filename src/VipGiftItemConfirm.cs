/*
 * Reward confirmation popup: onLoadData stores an item group and adds one CommonConfirmAccessory
 * per item under accessoryContentTrans_, waiting for each to load before adding the next. Either
 * confirm button waits until playerClub exists, then, for each card item whose id matches a
 * SignBaller row's cardId, opens a GuideShowContextSpeak with that card and a localized message.
 * It finally plays a sound and destroys the popup. The reward sound plays in Awake, as soon as the
 * popup is created.
 */
using UnityEngine;
using UnityEngine.UI;

public class VipGiftItemConfirm : CCMaskBehaviour
{

    [SerializeField]
    protected Button confirmButton_;

    [SerializeField]
    protected Button confirmBgButton_;

    [SerializeField]
    protected RectTransform accessoryContentTrans_;


    private ItemGroup itemGroup_;
    private int taskId_;
    private int active_;


    void Awake()
    {
        CMM.current.playSoundEffect("Audio/specialAward");
        confirmButton_.onClick.AddListener(confirmClick);
        confirmBgButton_.onClick.AddListener(confirmClick);
    }

	public System.Collections.IEnumerator onLoadData(ItemGroup itemGroup)
	{
        itemGroup_ = itemGroup;
        for (int i = 0, length = itemGroup.groupItems.Length; i < length; i++)
        {
            var groupItem = itemGroup.groupItems[i];
            var accBoard = CMM.current.ui.show<CommonConfirmAccessory>(accessoryContentTrans_);
            yield return StartCoroutine(accBoard.loadData(groupItem));
        }
    }

    void confirmClick()
    {
        StartCoroutine(OnConfirm());
    }

    protected System.Collections.IEnumerator OnConfirm()
    {
        // Polls once per frame end; while playerClub stays null the popup remains open.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        // If onLoadData never ran, the card check is skipped and the popup closes at once.
        if (itemGroup_ != null)
        {
            //判断是否需要提示签约
            var signBallers = CCEntityFactory.createBySource<SignBaller>();
            for (int i = 0, length = itemGroup_.groupItems.Length; i < length; i++)
            {
                var groupItem = itemGroup_.groupItems[i];
                // Only card items can match a SignBaller row; other item types are skipped.
                if (groupItem.type == ClassType.Card)
                {
                    var card = CCEntityFactory.create<Card>(groupItem.id);
                    // Every matching SignBaller row opens its own speaker, so duplicate cardId
                    // rows open more than one.
                    for (int j = 0, length2 = signBallers.Length; j < length2; j++)
                    {
                        if (card.id == signBallers[j].cardId)
                        {
                            var guideSpeak = CMM.current.ui.show<GuideShowContextSpeak>();
                            guideSpeak.setSignBoardCard(card);
                            guideSpeak.showMessage(string.Format(l.localize("哇，我们竟然能签下<color=red>{0}</color>！等一下要进行签约仪式，您一定要帅帅的出席喔。"), card.name), 117);
                        }
                    }
                }
            }
        }
        CMM.current.playSoundEffect("Audio/receiveItems");
        DestroyImmediate(transform.gameObject);
    }

}
