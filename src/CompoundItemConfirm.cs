/*
 * Shows one fragment item and lets the player combine its fragments. loadData fills the images and
 * texts from the item and caches item_, costMoney_ and costNum_, so it must run before the button
 * is pressed. A click compares the cached fragment cost with the held count and opens a
 * confirmation board. Its confirm callback starts the compound coroutine, which sends the
 * conversion request, applies it locally, refreshes the held count and shows the received item
 * group.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CompoundItemConfirm : CCMaskBehaviour
{
	[SerializeField]
	protected Image qualityAvatar_;

	[SerializeField]
	protected Image itemAvatar_;

	[SerializeField]
	protected Image debirsAvatar_;

	[SerializeField]
	protected Image fetterImage_;

	[SerializeField]
	protected Text count_;

    [SerializeField]
    protected Text itemNameText_;

    [SerializeField]
    protected Text userHaveNumberText_;

    [SerializeField]
    protected Text memoText_;

    [SerializeField]
    protected Text costMoneyText_;

    [SerializeField]
    protected Text compositeNumberText_;

    [SerializeField]
    private Button compoundBtn_;

    private Item item_;

    /// <summary>
    /// Cached from the ConsumeItemDebris fields in loadData and reused for the confirmation message
    /// and the affordability check.
    /// </summary>
    private int costMoney_;
    private int costNum_;

    // Use this for initialization
    void Start()
    {
        compoundBtn_.onClick.AddListener(compoundBtn_Click);
    }

    public void loadData(Item item)
    {
        item_ = item;
        qualityAvatar_.sprite = CMM.current.ui.createSprite(ClassType.ItemColor, item.qualityId);
        itemAvatar_.sprite = CMM.current.ui.createSprite(item.type, item.resId);

        debirsAvatar_.sprite = CMM.current.ui.createSprite(ClassType.DebrisColor, item.qualityId);
        debirsAvatar_.gameObject.SetActive(true);

        count_.text = "X" + item.number.ToString();

        fetterImage_.gameObject.SetActive(false);

        userHaveNumberText_.text = item.number.ToString();
        itemNameText_.text = item.name;

        memoText_.text = item.memo;

        // The cast throws InvalidCastException unless the item passed in is a ConsumeItemDebris,
        // so this panel only works with fragment items.
        ConsumeItemDebris temItem = (ConsumeItemDebris)item;
        compositeNumberText_.text = "合成该道具需要" + temItem.consumeNumber + "碎片";
        costMoneyText_.text = temItem.consumeMoney.ToString();

        costMoney_ = temItem.consumeMoney;
        costNum_ = temItem.consumeNumber;
    }

    void changeNumber()
    {
        userHaveNumberText_.text = item_.number.ToString();
    }

    void compoundBtn_Click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The held count must be at least the cost: with costNum_ 30, holding 30 passes and
        // holding 29 shows the shortage message instead.
        if (costNum_ <= item_.number)
        {
            var confirmBoard = CMM.current.ui.show<ConfirmBoard>("Prefabs/UI/DynamicReading/", string.Format(l.localize("合成需要花费{0}金币,{1}个{2},\n是否继续?"), costMoney_, costNum_, item_.name), "");
            confirmBoard.OnConfirm = () =>
                {
                    StartCoroutine(compound());
                };
        }
        else
        {
            CMM.current.ui.showSingletonMessage(l.localize("碎片不足"), 1.5f);
        }
    }

    IEnumerator compound()
    {
        ConsumeItemDebrisConversionWrapper wrapper = new ConsumeItemDebrisConversionWrapper();
        wrapper.itemId = item_.id;

        // The coroutine waits for the request to finish; on a server error it stops before
        // anything local is touched.
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
            yield break;

        wrapper.syncToMemory();

        // Runs after syncToMemory so the held-count text reads item_.number as it stands once the
        // result has been applied.
        changeNumber();

        var confirmBoard = CMM.current.ui.show<CommonConfirmBoard>();

        StartCoroutine(confirmBoard.loadData(wrapper.itemGroup));
    }
}
