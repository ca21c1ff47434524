/*
 * Shows the reward panel for a big award earned by star count, and plays the claim sequence.
 * loadData must run first. It stores the item group and award item, picks which button is visible,
 * and builds one accessory per reward item. For each currency type it also records whether an
 * effect is needed and where that effect starts. Pressing confirm claims the award, then flies
 * coin, diamond and energy effects in that order toward their bar icons, each flight finishing
 * before the next begins. Afterwards it opens a confirm board for the same item group and destroys
 * this panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 普通大奖的奖励说明面板
/// </summary>
public class EliteStarAwardBoard : MonoBehaviour
{
    /// <summary>大奖名称</summary>
    [SerializeField]
    protected Text titleText_;
    /// <summary>确认领取</summary>
    [SerializeField]
    protected Button confirmButton_;
    /// <summary>取消</summary>
    [SerializeField]
    protected Button cancelButton_;

    /// <summary>
    /// Parent under which loadData creates one accessory per reward item.
    /// </summary>
    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    private EliteCareerBigAwardItem awardItem_;

    private ItemGroup itemGroup_;

    private ZuanshiFx zuanshiFx_;

    private TiLiFx tiliFx_;

    private JinBiFx jinbiFx_;

    /// <summary>
    /// Effect start positions indexed 0 for money, 1 for diamond and 2 for energy; isFx uses the
    /// same indices and marks which entries loadData filled.
    /// </summary>
    private Vector3[] position = new Vector3[3];
    
    private bool[] isFx = new bool[3];
    
    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        confirmButton_.onClick.AddListener(confirmClick);
        cancelButton_.onClick.AddListener(cancelClick);
    }

    /// <summary>
    /// 加载领取数据
    /// </summary>
	public IEnumerator loadData(ItemGroup itemGroup, bool canGet, int needStar, int starGot, EliteCareerBigAwardItem awardItem)
    {
        itemGroup_ = itemGroup;
        awardItem_ = awardItem;
        titleText_.text = string.Format(l.localize("在当前大关获得超过{0}（含）星时，即可获得奖励！"), needStar);
        // Exactly one of the two buttons is shown: confirm when the award can be claimed, cancel
        // otherwise.
        if(canGet)
        {
            confirmButton_.gameObject.SetActive(true);
            cancelButton_.gameObject.SetActive(false);
        }
        else
        {
            confirmButton_.gameObject.SetActive(false);
            cancelButton_.gameObject.SetActive(true);
        }

        for (int index = 0; index < itemGroup.groupItems.Length; index++)
        {
            ItemGroupItem itemGroupItem = itemGroup.groupItems[index];
            CommonConfirmAccessory accessory = CMM.current.ui.show<CommonConfirmAccessory>(accessoryContentTrans_);
            // Only money, diamond and energy items get a flying effect; other types just show
            // their accessory. If two items share a type, the later item's position overwrites the
            // earlier one.
            switch(itemGroupItem.type){
                case ClassType.Money:
                    position[0] = accessory.loadFxPodition();
                    isFx[0] = true;
                    break;
                case ClassType.Diamond:
                    position[1] = accessory.loadFxPodition();
                    isFx[1] = true;
                    break;
                case ClassType.Energy:
                    position[2] = accessory.loadFxPodition();
                    isFx[2] = true;
                    break;
            }
            // Waiting here loads the accessories one after another, so this coroutine ends only
            // after every item has loaded.
            yield return StartCoroutine(accessory.loadData(itemGroupItem));
        }
    }

    /// <summary>
    /// 取消
    /// </summary>
    private void cancelClick()
    {
        UIExtend.CCClose(transform, true);
    }

    /// <summary>
    /// 确认领取
    /// </summary>
    private void confirmClick()
    {
        StartCoroutine(onConfirmClick());
    }

    /// <summary>
    /// 确认领取
    /// </summary>
    protected IEnumerator onConfirmClick()
    {   
        // The award is taken before any effect plays, so the claim comes first and the animations
        // follow.
        awardItem_.takeAward();

        CMM.current.playSoundEffect("Audio/commonAward");
        
        if(isFx[0])
        {
            CMM.current.playSoundEffect("Audio/getMoney");

            jinbiFx_ = CMM.current.ui.show<JinBiFx>();

            jinbiFx_.gameObject.transform.localPosition = position[0];

            float motionTime = 1;

            Vector3 fxPosition = jinbiFx_.transform.position;

            Transform moneyTrans = GameObject.Find("MoneyBar").transform.Find("Icon");

            if (moneyTrans!= null)
            {
                Vector3 movePosition = moneyTrans.transform.position;

                Vector3 moveDirection = movePosition - fxPosition;

                float distance = Vector3.Distance(fxPosition, movePosition);

                // Flight time grows with distance at 0.2/6 per unit and is floored at 0.08: a
                // distance of 30 gives 1.0, while a distance of 1 gives about 0.033, which becomes
                // 0.08.
                float time = 0.2f / 6 * distance;

                motionTime = Mathf.Max(0.08f, time);

                float currentTime = 0;

                // Moves the effect in a straight line from its start toward the icon, in
                // proportion to elapsed over total time. Elapsed time is checked before it is
                // advanced, so the last step may stop short of the icon before the effect is
                // destroyed.
                while (currentTime <= motionTime)
                {
                    jinbiFx_.transform.position = fxPosition + currentTime / motionTime * moveDirection;

                    yield return new WaitForFixedUpdate();

                    currentTime += GM.current.deltaTime;
                }

                Destroy(jinbiFx_.gameObject);
            }
        }

        // Same flight as the coin effect, this time toward the diamond bar icon; it starts only
        // after the coin flight has ended.
        if(isFx[1])
        {
            CMM.current.playSoundEffect("Audio/getDiamond");
            
            zuanshiFx_ = CMM.current.ui.show<ZuanshiFx>();

            zuanshiFx_.gameObject.transform.localPosition = position[1];

            float motionTime = 1;

            Vector3 fxPosition = zuanshiFx_.transform.position;

            Transform moneyTrans = GameObject.Find("DiamondBar").transform.Find("Icon");

            if (moneyTrans != null)
            {
                Vector3 movePosition = moneyTrans.transform.position;

                Vector3 moveDirection = movePosition - fxPosition;

                float distance = Vector3.Distance(fxPosition, movePosition);

                float time = 0.2f / 6 * distance;

                motionTime = Mathf.Max(0.08f, time);

                float currentTime = 0;

                while (currentTime <= motionTime)
                {
                    zuanshiFx_.transform.position = fxPosition + currentTime / motionTime * moveDirection;

                    yield return new WaitForFixedUpdate();

                    currentTime += GM.current.deltaTime;
                }

                Destroy(zuanshiFx_.gameObject);
            }
        }

        // Same flight again toward the energy bar icon; it runs last, after both earlier flights.
        if(isFx[2])
        {
            CMM.current.playSoundEffect("Audio/getEnergy");

            tiliFx_ = CMM.current.ui.show<TiLiFx>();

            tiliFx_.gameObject.transform.localPosition = position[2];

            float motionTime = 1;

            Vector3 fxPosition = tiliFx_.transform.position;

            Transform moneyTrans = GameObject.Find("EnergyBar").transform.Find("Icon");

            if (moneyTrans != null)
            {
                Vector3 movePosition = moneyTrans.transform.position;

                Vector3 moveDirection = movePosition - fxPosition;

                float distance = Vector3.Distance(fxPosition, movePosition);

                float time = 0.2f / 6 * distance;

                motionTime = Mathf.Max(0.08f, time);

                float currentTime = 0;

                while (currentTime <= motionTime)
                {
                    tiliFx_.transform.position = fxPosition + currentTime / motionTime * moveDirection;

                    yield return new WaitForFixedUpdate();

                    currentTime += GM.current.deltaTime;
                }

                Destroy(tiliFx_.gameObject);
            }
        }

		CommonConfirmBoard board = CMM.current.ui.show<CommonConfirmBoard>();
		// The coroutine is started on the new board rather than on this panel, because the next
		// line destroys this object and Unity stops the coroutines owned by a destroyed object.
		board.StartCoroutine(board.loadData(itemGroup_));
		DestroyImmediate(transform.gameObject);
    }
}
