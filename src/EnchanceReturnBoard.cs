/*
 * Shows which items came back from a card step upgrade. It reads the delivered
 * CardStepsUpgradeWrapper and compares each wrapper item with the club's inventory to get a
 * returned count. It adds one EnchanceReturnItem row per item, and only after all counts are
 * computed does it sync the wrapper, clear the delivery and notify the club's listeners. The
 * confirm button destroys the board.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class EnchanceReturnBoard : MonoBehaviour {
    [SerializeField]
    protected RectTransform ContentTrans_;
    [SerializeField]
    protected Button confirmButton_;
    void Start () {
        confirmButton_.onClick.AddListener(OnConfirmClick);
    }

    private void OnDestroy()
    {
        // Removes the listener added in Start.
        confirmButton_.onClick.RemoveListener(OnConfirmClick);
    }

    public void loadData()
    {
        StartCoroutine(load());
    }

    protected IEnumerator load()
    {
        // Clears old rows so that calling loadData again does not duplicate entries.
        ContentTrans_.CCRemoveAllChildren();

        PlayerClubData playerClub_ = GM.current.playerClub;

        // The wrapper is used without a null check; only its items array is checked.
        CardStepsUpgradeWrapper wrapper = GM.current.getDelivery<CardStepsUpgradeWrapper>();

        if (wrapper.items != null)
        {
            for (int i = 0; i < wrapper.items.Length; i++) {
                Item wrapperItem = wrapper.items[i];

                // Matches the first club item with the same id. Counts are read here, before
                // syncToMemory runs below.
                Item playerClubItem = playerClub_.items.FirstOrDefault(a => a.id == wrapperItem.id);

                int returnedCount = 0;

                // No club item gives the full wrapper number. If the wrapper number exceeds the
                // club's, the difference is shown: wrapper 10 and club 4 give 6. A negative club
                // number gives the full wrapper number. Otherwise the full number is shown, so
                // wrapper 3 and club 7 give 3.
                if (playerClubItem == null)
                {
                    returnedCount = wrapperItem.number;
                }
                else if (wrapperItem.number > playerClubItem.number)
                {
                    //防中间状态 例如更新过道具数量 但是wrapper没有更新
                    if (playerClubItem.number < 0)
                    {
                        returnedCount = wrapperItem.number;
                    }
                    else
                    {
                        returnedCount = wrapperItem.number - playerClubItem.number;
                    }
                }
                else
                {
                    returnedCount = wrapperItem.number;
                }

                EnchanceReturnItem itemSource = CMM.current.ui.show<EnchanceReturnItem>(ContentTrans_);

                var consumeItem = CCEntityFactory.create<ConsumeItem>(wrapperItem.id);

                itemSource.loadData(consumeItem, returnedCount);
            }
        }

        // These three calls come after the loop, so every row uses the pre-sync inventory.
        // Clearing the delivery afterwards stops this wrapper from being read again.
        wrapper.syncToMemory();

        GM.current.clearDelivery();
        //更新item的count
        GM.current.playerClub.invokeEventListeners();

        yield return new WaitForEndOfFrame();
    }

    private void OnConfirmClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        Destroy(gameObject);
    }
}
