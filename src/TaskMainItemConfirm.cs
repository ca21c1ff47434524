/*
 * Shows a reward confirmation panel for a main task, then plays the reward fly-out effects and
 * refreshes the task board. loadData creates one accessory per item in the task's item group. For
 * Money, Diamond and Energy items it also records where the effect should start, in slots 0, 1 and
 * 2 of position and isFx. Either button starts OnConfirm, which plays the effects in IEFX and then
 * getDate, which refreshes a sibling TaskBoard and destroys the panel. IEFX only reads what
 * loadData wrote, so loadData must finish first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
using DG.Tweening;

public class TaskMainItemConfirm : CCMaskBehaviour
{
    /// <summary>
    /// Both buttons are wired to the same debounced confirmClick in Awake.
    /// </summary>
    [SerializeField]
    protected Button confirmButton_ = null;
    [SerializeField]
    protected Button confirmBgButton_ = null;
    [SerializeField]
    protected RectTransform accessoryContentTrans_ = null;

    protected AsyncTaskMain taskMain_ = null;

    /// <summary>
    /// Holds the Time.time of the last accepted click. Ignored clicks do not update it.
    /// </summary>
    float tempTime_ = 0.0f;
    ZuanshiFx zuanshiFx_;
    TiLiFx tiliFx_;
    JinBiFx jinbiFx_;
    /// <summary>
    /// Index 0 is Money, 1 is Diamond and 2 is Energy. If the group has two items of one type, the
    /// last one's position wins.
    /// </summary>
    Vector3[] position = new Vector3[3];
    bool[] isFx = new bool[3];
    private void Awake()
    {
        // The sound plays as soon as the panel is instantiated, before any data is loaded.
        CMM.current.playSoundEffect("Audio/commonAward");
        confirmButton_.onClick.AddListener(confirmClick);
        confirmBgButton_.onClick.AddListener(confirmClick);
    }

    /// <summary>
    /// Each accessory is awaited before the next is created, so items load one at a time and in
    /// array order.
    /// </summary>
    public IEnumerator loadData(AsyncTaskMain taskMain)
    {
        taskMain_ = taskMain;
        for (int i = 0; i < taskMain.taskMainTabs.itemGroup.groupItems.Length; ++i)
        {
            var itemGroupItem = taskMain.taskMainTabs.itemGroup.groupItems[i];
	        var accessory = CMM.current.ui.show<CommonConfirmAccessory>(accessoryContentTrans_);

            ClassType type = itemGroupItem.type;
            if (ClassType.Money == type)
            {
                position[0] = accessory.loadFxPodition();
                isFx[0] = true;
            }
            else if (ClassType.Diamond == type)
            {
                position[1] = accessory.loadFxPodition();
                isFx[1] = true;
            }
            else if (ClassType.Energy == type)
            {
                position[2] = accessory.loadFxPodition();
                isFx[2] = true;

            }
            yield return StartCoroutine(accessory.loadData(itemGroupItem));
        }
    }

    protected void confirmClick()
    {
		// Drops clicks less than 0.5 s after the last accepted one. For example, a click at 3.2 s
		// followed by one at 3.5 s gives 0.3, so the second click is ignored.
		if( Time.time - tempTime_ < 0.5f )
		{
			return ;
		}
		tempTime_ = Time.time;

        StartCoroutine(OnConfirm());
    }
    bool b_isClicked = false;
	protected IEnumerator OnConfirm()
    {
        // A null task means loadData never ran, so the panel is removed at once with no effects
        // and no board refresh.
        if (taskMain_ == null)
        {
            MonoBehaviour.DestroyImmediate(gameObject.transform.gameObject);
            yield break;
        }
        // The 0.5 s debounce is shorter than the effects can run, so this flag blocks a second
        // confirm until getDate resets it.
        if (b_isClicked)
            yield break;
        b_isClicked = true;
        // The guide is shown only for task id 10, and only when needGuide(702) returns false.
        if (taskMain_.taskId == 10 && !GM.current.playerClub.needGuide(702))
        {
            CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 702 });
        }
        CMM.current.playSoundEffect("Audio/receiveItems");
        // Effects finish before the board refresh and the destroy, because destroying the panel
        // first would cut the effects short.
        yield return StartCoroutine(this.IEFX());
        yield return StartCoroutine(getDate());
       
    }
    private IEnumerator getDate()
    {
        {
            // Searches the parent's children, so it finds a TaskBoard sitting next to this panel.
            // The refresh is requested before the panel is destroyed.
            var taskBoard = gameObject.transform.parent.GetComponentInChildren<TaskBoard>();
            if (taskBoard != null)
            {
                taskBoard.getTaskMainData(true);
            }
            b_isClicked = false;
            MonoBehaviour.DestroyImmediate(gameObject.transform.gameObject);
        }
        yield return new WaitForFixedUpdate();
    }
    /// <summary>
    /// The three effects run one after another, not in parallel: money first, then diamond, then
    /// energy.
    /// </summary>
    private IEnumerator IEFX()
    {
        yield return new WaitForFixedUpdate();
        if (isFx[0])
        {
            CMM.current.playSoundEffect("Audio/getMoney");
            jinbiFx_ = CMM.current.ui.show<JinBiFx>();
            // The local position comes from the accessory, and the world position read next
            // becomes the start point.
            jinbiFx_.gameObject.transform.localPosition = position[0];
            float moveTime = 1f;
            Vector3 originPosition = jinbiFx_.transform.position;
            var otherNumText = GameObject.Find("MoneyBar").transform.Find("Icon");
            if (otherNumText != null)
            {
                Vector3 endPosition = otherNumText.transform.position;
                Vector3 dis = endPosition - originPosition;
                float dis2 = Vector3.Distance(originPosition, endPosition);
                // The duration grows with distance at about 15 world units per second. A distance
                // of 15 gives 1.0 s, while 0.9 gives 0.06 s, which is raised to the 0.08 s floor.
                float coe = 0.0666666666666667f;
                moveTime = coe * dis2;
                moveTime = Mathf.Max(0.08f, moveTime);
                float time2 = 0;
                // Moves along a straight line by the fraction time2/moveTime. Time advances by
                // GM.current.deltaTime after each fixed update, so the last placement can fall
                // just short of the end point before the object is destroyed.
                while (time2 <= moveTime)
                {
                    jinbiFx_.transform.position = originPosition + time2 / moveTime * dis;
                    yield return new WaitForFixedUpdate();
                    time2 += GM.current.deltaTime;
                }
                GameObject.Destroy(jinbiFx_.gameObject);
            }
        }
        if (isFx[1])
        {

            // Same flight as the money effect, aimed at the Icon under DiamondBar.
            CMM.current.playSoundEffect("Audio/getDiamond");
            zuanshiFx_ = CMM.current.ui.show<ZuanshiFx>();
            zuanshiFx_.gameObject.transform.localPosition = position[1];
            float moveTime = 1f;
            Vector3 originPosition = zuanshiFx_.transform.position;
            var otherNumText = GameObject.Find("DiamondBar").transform.Find("Icon");
            if (otherNumText != null)
            {
                Vector3 endPosition = otherNumText.transform.position;
                Vector3 dis = endPosition - originPosition;
                float dis2 = Vector3.Distance(originPosition, endPosition);
                float coe = 0.0666666666666667f;
                moveTime = coe * dis2;
                moveTime = Mathf.Max(0.08f, moveTime);
                float time2 = 0;
                while (time2 <= moveTime)
                {
                    zuanshiFx_.transform.position = originPosition + time2 / moveTime * dis;
                    yield return new WaitForFixedUpdate();
                    time2 += GM.current.deltaTime;
                }
                GameObject.Destroy(zuanshiFx_.gameObject);
            }
        }
        if (isFx[2])
        {

            // Same flight again, aimed at the Icon under EnergyBar.
            CMM.current.playSoundEffect("Audio/getEnergy");
            tiliFx_ = CMM.current.ui.show<TiLiFx>();
            tiliFx_.gameObject.transform.localPosition = position[2];
            float moveTime = 1f;
            Vector3 originPosition = tiliFx_.transform.position;
            var otherNumText = GameObject.Find("EnergyBar").transform.Find("Icon");
            if (otherNumText != null)
            {
                Vector3 endPosition = otherNumText.transform.position;
                Vector3 dis = endPosition - originPosition;
                float dis2 = Vector3.Distance(originPosition, endPosition);
                float coe = 0.0666666666666667f;
                moveTime = coe * dis2;
                moveTime = Mathf.Max(0.08f, moveTime);
                float time2 = 0;
                while (time2 <= moveTime)
                {
                    tiliFx_.transform.position = originPosition + time2 / moveTime * dis;
                    yield return new WaitForFixedUpdate();
                    time2 += GM.current.deltaTime;
                }
                GameObject.Destroy(tiliFx_.gameObject);
            }

        }
    }
}
