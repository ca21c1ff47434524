/*
 * Reward view for guide 595 that lists one item group and, on its button, claims the rewards and
 * moves to the community scene. Start plays the award sound and builds one CommonConfirmAccessory
 * per group item. The click path stops two looping sound channels and syncs guides 594 and 595,
 * then fetches the young cup reward. If either call fails, isClick is cleared so the player can
 * click again.
 */
using UnityEngine;
using System.Collections;
using GFDataCenter;

public class GuideStep5_95 : MonoBehaviour
{
    [SerializeField]
    protected UnityEngine.UI.Button handPosButton_;

    [SerializeField]
	protected RectTransform context_;

    /// <summary>
    /// Set while a click is being handled, so repeat clicks are ignored until it ends or fails.
    /// </summary>
    private bool isClick;

    protected int guideId = -1;

    // Use this for initialization
    protected void Awake()
    {
		guideId = 595;
        handPosButton_.onClick.AddListener(click);
    }

	void Start ()
	{
		CMM.current.playSoundEffect("Audio/specialAward");
		StartCoroutine(loadData ());
	}

	public IEnumerator loadData()
	{
		// The container is cleared first so that a repeat call does not stack entries.
		UIExtend.CCRemoveAllChildren(context_);
		ItemGroup itemGroup_ = CCEntityFactory.create<ItemGroup>(10000);
		for (int i = 0, n = itemGroup_.groupItems.Length; i < n; i++)
		{
			ItemGroupItem e = itemGroup_.groupItems[i];
			CommonConfirmAccessory ccItem = CMM.current.ui.show<CommonConfirmAccessory>(context_);
			// Waiting for each item's load fills the entries one at a time in group order.
			yield return StartCoroutine(ccItem.loadData(e));
		}
	}

    protected void click()
    {
        if (isClick)
        {
            return;
        }
        isClick = true;

        StartCoroutine(OnHandPosClick());
    }

    protected IEnumerator OnHandPosClick()
    {
		//关闭特殊奖励音乐
		CMM.current.soundEffectBackup4.loop = false;
		CMM.current.soundEffectBackup4.Stop();
		CMM.current.soundEffectBackup3.loop = false;
		CMM.current.soundEffectBackup3.Stop();

		//结束引导前领取奖励
		GuideNotForceWrapper guideWrapper1 = new GuideNotForceWrapper();
		guideWrapper1.guideIds = "594,595";
		yield return StartCoroutine(guideWrapper1.sync());
		if (guideWrapper1.hasServerError)
		{
			isClick = false;
			yield break;
		}
		guideWrapper1.syncToMemory();
		GuideGetYoungCupMatchRewardWrapper wrapper = new GuideGetYoungCupMatchRewardWrapper();
		yield return StartCoroutine(wrapper.sync());
		if (wrapper.hasServerError)
		{
			isClick = false;
			yield break;
		}
		if (wrapper != null)
		{
			wrapper.syncToMemory();
			GM.current.clearDelivery();
		}
        CMM.current.ui.show<LoadingBoard>();
        // The loading board stays on screen for 0.7 s before the scene load starts.
        yield return new WaitForSeconds(0.7f);
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        isClick = false;
        yield return new WaitForEndOfFrame();
    }
}
