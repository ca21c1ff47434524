/*
 * Runs a reward popup. loadData adds one accessory row per reward item and, for money, diamond and
 * energy rewards, records that row's effect position and a flag in fixed slots 0, 1 and 2. A click
 * on either confirm button, debounced to half a second, starts OnConfirm. OnConfirm refreshes the
 * task board's daily data, then flies one effect per flagged currency to its top-bar icon in the
 * order money, diamond, energy, and finally destroys the popup. Effects only appear for rows that
 * loadData recorded before the confirm click.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TaskDailyAwardConfirm : CCMaskBehaviour
{
    [SerializeField]
    protected Button confirmButton_;
    [SerializeField]
    protected Button confirmBgButton_;
    [SerializeField]
    protected RectTransform accessoryContentTrans_;

    /// <summary>
    /// Time.time of the last accepted click, used for the debounce.
    /// </summary>
    float tempTime_;

    /// <summary>
    /// Slot 0 is money, 1 is diamond and 2 is energy, matching the switch in loadData and the three
    /// blocks in OnConfirm.
    /// </summary>
    Vector3[] position = new Vector3[3];
    bool[] isFx = new bool[3];
    ZuanshiFx zuanshiFx_;
    TiLiFx tiliFx_;
    JinBiFx jinbiFx_;

    void Awake()
    {
        CMM.current.playSoundEffect("Audio/commonAward");
        confirmButton_.onClick.AddListener(confirmClick);
        confirmBgButton_.onClick.AddListener(confirmClick);
    }

    public IEnumerator loadData(ItemGroup itemGroup,int taskId)
    {
        // Waits for each accessory's own loadData, so rows fill one after another in group order.
        // A repeated currency type overwrites its slot with the later row's position.
        for (int j = 0,len= itemGroup.groupItems.Length; j < len; j++)
        {
            ItemGroupItem itemGroupItem = itemGroup.groupItems[j];
            CommonConfirmAccessory itemAccessory = CMM.current.ui.show<CommonConfirmAccessory>(this.accessoryContentTrans_);
            switch (itemGroupItem.type)
            {
                case ClassType.Money:
                    // The stored value is later applied as the effect's localPosition under this
                    // transform.
                    this.position[0] = itemAccessory.loadFxPodition();
                    this.isFx[0] = true;
                    break;
                case ClassType.Diamond:
                    this.position[1] = itemAccessory.loadFxPodition();
                    this.isFx[1] = true;
                    break;
                case ClassType.Energy:
                    this.position[2] = itemAccessory.loadFxPodition();
                    this.isFx[2] = true;
                    break;
                default:
                    break;
            }
            yield return StartCoroutine(itemAccessory.loadData(itemGroupItem));
        }
    }

    protected void confirmClick()
    {
		// Clicks within 0.5 s of the last accepted one are dropped, so hitting both buttons
		// quickly starts only one OnConfirm.
		if (Time.time - this.tempTime_ < 0.5f)
		{
			return;
		}
		this.tempTime_ = Time.time;
        StartCoroutine(OnConfirm());
    }

    protected IEnumerator OnConfirm()
    {
        // Searches the parent's children for a TaskBoard and, if one is found, refreshes its daily
        // data before the effects play.
        var taskBoard = this.transform.parent.GetComponentInChildren<TaskBoard>();
        if (taskBoard != null)
        {
            taskBoard.getTaskDailyData(true);
        }
        CMM.current.playSoundEffect("Audio/receiveItems");

		{
			if (this.isFx[0])
			{
				CMM.current.playSoundEffect("Audio/getMoney");
				this.jinbiFx_ = CMM.current.ui.show<JinBiFx>(transform);
				this.jinbiFx_.gameObject.transform.localPosition = this.position[0];
				float timeInactive = 1f;
				Vector3 currentPosition = this.jinbiFx_.transform.position;
				Transform moneyTran = GameObject.Find("MoneyBar").transform.Find("Icon");
				if (moneyTran != null)
				{
					Vector3 endPosition = moneyTran.transform.position;
					Vector3 moveImpulse = endPosition - currentPosition;
					float dis = Vector3.Distance(currentPosition, endPosition);
					// Travel time is the distance times 0.06666667, floored at 0.08: a distance of
					// 6 gives 0.4 s, while a distance of 1 gives about 0.067, which is raised to
					// 0.08.
					float divideFactor = 0.06666667f;
					timeInactive = divideFactor * dis;
					timeInactive = Mathf.Max(0.08f,timeInactive);
					// Moves the effect linearly from start to icon, advancing by
					// GM.current.deltaTime and yielding once per fixed update.
					for (float time = 0f; time <= timeInactive; time += GM.current.deltaTime)
					{
						this.jinbiFx_.transform.position = currentPosition + (time / timeInactive) * moveImpulse;
						yield return new WaitForFixedUpdate();
					}
					// The effect is destroyed only when the icon was found and the flight
					// finished.
					GameObject.Destroy(this.jinbiFx_.gameObject);
					moveImpulse = default(Vector3);
				}
				currentPosition = default(Vector3);
			}

			// Runs after the money flight completes, because the coroutine yields inside each
			// block in turn.
			if (this.isFx[1])
			{
				CMM.current.playSoundEffect("Audio/getDiamond");
				this.zuanshiFx_ = CMM.current.ui.show<ZuanshiFx>(transform);
				this.zuanshiFx_.gameObject.transform.localPosition = this.position[1];
				float timeInactive = 1f;
				Vector3 currentPosition = this.zuanshiFx_.transform.position;
				Transform moneyTran = GameObject.Find("DiamondBar").transform.Find("Icon");
				if (moneyTran != null)
				{
					Vector3 endPosition = moneyTran.transform.position;
					Vector3 moveImpulse = endPosition - currentPosition;
					float dis = Vector3.Distance(currentPosition, endPosition);
					float divideFactor = 0.06666667f;
					timeInactive = divideFactor * dis;
					timeInactive = Mathf.Max(0.08f,timeInactive);					
					for (float time = 0f; time <= timeInactive; time += GM.current.deltaTime)
					{
						this.zuanshiFx_.transform.position = currentPosition + (time / timeInactive) * moveImpulse;
						yield return new WaitForFixedUpdate();
					}
					GameObject.Destroy(this.zuanshiFx_.gameObject);
					moveImpulse = default(Vector3);
				}
				currentPosition = default(Vector3);
			}

			// Energy goes last and uses the same distance-based timing.
			if (this.isFx[2])
			{
				CMM.current.playSoundEffect("Audio/getEnergy");
				this.tiliFx_ = CMM.current.ui.show<TiLiFx>(transform);
				this.tiliFx_.gameObject.transform.localPosition = this.position[2];
				float timeInactive = 1f;
				Vector3 currentPosition = this.tiliFx_.transform.position;
				Transform moneyTran = GameObject.Find("EnergyBar").transform.Find("Icon");
				if (moneyTran != null)
				{
					Vector3 endPosition = moneyTran.transform.position;
					Vector3 moveImpulse = endPosition - currentPosition;
					float dis = Vector3.Distance(currentPosition, endPosition);
					float divideFactor = 0.06666667f;
					timeInactive = divideFactor * dis;
					timeInactive = Mathf.Max(0.08f,timeInactive);
					for (float time = 0f; time <= timeInactive; time += GM.current.deltaTime)
					{
						this.tiliFx_.transform.position = currentPosition + (time / timeInactive) * moveImpulse;
						yield return new WaitForFixedUpdate();
					}
					GameObject.Destroy(this.tiliFx_.gameObject);
					moveImpulse = default(Vector3);
				}
				currentPosition = default(Vector3);
			}
		}
		// The popup is removed only after every flagged effect has finished its flight.
		DestroyImmediate(transform.gameObject);
    }
}
