/*
 * Shows the reward-claim confirmation for a daily task. loadData adds one accessory per reward
 * item and records where any money, diamond and energy items sit. A click on either button runs
 * OnConfirm, with clicks throttled. OnConfirm flies an effect from each recorded currency toward
 * its top bar icon, one after another. It then asks the TaskBoard to refresh award data and
 * destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

// 奖励领取 确认

public class TaskDailyAwardItemConfirm : CCMaskBehaviour {

	[SerializeField]
	protected Button confirmButton_;

	[SerializeField]
	protected Button confirmBgButton_;

	[SerializeField]
	protected RectTransform accessoryContentTrans_;

	protected AsyncTaskDaily taskDaily_;

	private float tempTime_;

	ZuanshiFx zuanshiFx_;

	TiLiFx tiliFx_;

    JinBiFx jinbiFx_;

    /// <summary>
    /// Start positions of the currency effects, indexed 0 money, 1 diamond, 2 energy; filled by
    /// loadData.
    /// </summary>
    private Vector3[] position = new Vector3[] { new Vector3(), new Vector3(), new Vector3() };
    

    /// <summary>
    /// Same indexing as position; set true once an item of that currency was shown, so IEFX plays
    /// its flight.
    /// </summary>
    private bool[] isFx = new bool[] { false, false, false };

    /// <summary>
    /// Set while a confirm is running so a second click cannot restart the effects and refresh.
    /// </summary>
    private bool b_isClicked;

    /// <summary>
    /// Plays the award sound as soon as the panel wakes; the button and the background button both
    /// confirm.
    /// </summary>
    private void Awake()
	{
		CMM.current.playSoundEffect("Audio/commonAward");
		confirmButton_.onClick.AddListener(confirmClick);
		confirmBgButton_.onClick.AddListener(confirmClick);
	}

	// 每日任务
	public IEnumerator loadData( AsyncTaskDaily taskDaily )
	{
		taskDaily_ = taskDaily;

		for( int i = 0, len = taskDaily.taskDailyTabs.itemGroup.groupItems.Length; i < len; i++)
		{
			ItemGroupItem itemGroupItem = taskDaily.taskDailyTabs.itemGroup.groupItems[i];
			CommonConfirmAccessory commonConfirmAccessory = CMM.current.ui.show<CommonConfirmAccessory>( accessoryContentTrans_ );
			ClassType thisType = itemGroupItem.type;
			#region

			
			// If two items share a currency, the later position overwrites the earlier one and
			// only one flight plays for it.
			if (thisType == ClassType.Money)
			{
				position[0] = commonConfirmAccessory.loadFxPodition();
				isFx[0] = true;
			}
			else if(thisType == ClassType.Diamond)
			{
				position[1] = commonConfirmAccessory.loadFxPodition();
				isFx[1] = true;
			}
			else if(thisType == ClassType.Energy)
			{
				position[2] = commonConfirmAccessory.loadFxPodition();
				isFx[2] = true;
			}
			
			#endregion
			// Waits for each accessory to finish loading before creating the next, so loadData
			// ends only when all are loaded.
			yield return StartCoroutine(commonConfirmAccessory.loadData(itemGroupItem));
		}
	}

	protected  void confirmClick()
	{
		// Ignores clicks within 0.5 s of the last accepted one, e.g. clicks at 3.0 s and 3.3 s
		// start only one confirm.
		if( Time.time - tempTime_ < 0.5f )
		{
			return;
		}
		tempTime_ = Time.time;
		StartCoroutine(OnConfirm());

	}
	
	protected IEnumerator OnConfirm()
	{
		// Without loaded data there is nothing to animate or refresh, so the panel just closes.
		if (taskDaily_ == null)
		{
			DestroyImmediate(transform.gameObject);
		    yield break;
		}	

        if (b_isClicked) yield break;
        b_isClicked = true;
        
        // Effects finish first, so the board is refreshed only after every flight has landed.
        yield return StartCoroutine(IEFX());
        yield return StartCoroutine(getDate());

	}



    #region get唯一接口

    private IEnumerator getDate()
    {
	    //updata
	    TaskBoard taskBoard = transform.parent.GetComponentInChildren<TaskBoard>();
	    if (taskBoard != null)
	    { 
		    // Refreshes the task board's award data; if no TaskBoard is found under the parent,
		    // the panel still closes.
		    taskBoard.getTaskDailyAwardData(true);
	    }

	    b_isClicked = false;
	    DestroyImmediate(transform.gameObject); 
	    yield return new WaitForFixedUpdate();
    }

    #endregion

    private IEnumerator IEFX()
    {
	    yield return  new WaitForFixedUpdate();
	    CMM.current.playSoundEffect("Audio/receiveItems");

        if (isFx[0])
        {
	        CMM.current.playSoundEffect("Audio/getMoney");
            jinbiFx_ = CMM.current.ui.show<JinBiFx>(transform);
            jinbiFx_.gameObject.transform.localPosition = position[0];

            var moveEnd = 1f;
            var startPos = jinbiFx_.transform.position;
            var moveDir = GameObject.Find("MoneyBar").transform.Find("Icon").transform.position - startPos;

            var tempDis = Vector3.Distance(startPos,GameObject.Find("MoneyBar").transform.Find("Icon").transform.position);

            // Flight time is distance divided by 15, floored at 0.08 s: a distance of 3 takes 0.2
            // s, while 0.6 would give 0.04 s and is raised to 0.08.
            var tempTime = 1 / 15f;
            moveEnd = tempTime * tempDis;
            moveEnd = Mathf.Max(0.08f,moveEnd);
            
            // Moves the effect in a straight line from its start toward the icon each frame,
            // stepping by GM.current.deltaTime, then destroys it.
            for (float moveTime = 0; moveTime <= moveEnd; moveTime += GM.current.deltaTime)
            {
                jinbiFx_.transform.position = startPos + moveTime / moveEnd * moveDir;
                yield return new WaitForEndOfFrame();
            }

            Destroy(jinbiFx_.gameObject);
            startPos = new Vector3();
            moveDir = new Vector3();
        }
        // Diamond flight uses the same timing as money, toward the DiamondBar icon, and starts
        // after the money flight ends.
        if (isFx[1])
        {
	        CMM.current.playSoundEffect("Audio/getDiamond");
            zuanshiFx_ = CMM.current.ui.show<ZuanshiFx>(transform);
            zuanshiFx_.gameObject.transform.localPosition = position[1];
            
            var moveEnd = 1f;
            var startPos = zuanshiFx_.transform.position;
            var moveDir = GameObject.Find("DiamondBar").transform.Find("Icon").transform.position - startPos;

            var tempDis = Vector3.Distance(startPos,GameObject.Find("DiamondBar").transform.Find("Icon").transform.position);

            var tempTime = 1 / 15f;
            moveEnd = tempTime * tempDis;
            moveEnd = Mathf.Max(0.08f,moveEnd);
				        
			
            for (float moveTime = 0; moveTime <= moveEnd; moveTime += GM.current.deltaTime)
            {
                zuanshiFx_.transform.position = startPos + moveTime / moveEnd * moveDir;
                yield return new WaitForEndOfFrame();
            }

            Destroy(zuanshiFx_.gameObject);
            startPos = new Vector3();
            moveDir = new Vector3();
        }
        // Energy flight comes last, toward the EnergyBar icon.
        if (isFx[2])
        {
	        CMM.current.playSoundEffect("Audio/getEnergy");
            tiliFx_ = CMM.current.ui.show<TiLiFx>(transform);
            tiliFx_.gameObject.transform.localPosition = position[2];
            
            var moveEnd = 1f;
            var startPos = tiliFx_.transform.position;
            var moveDir = GameObject.Find("EnergyBar").transform.Find("Icon").transform.position - startPos;

            var tempDis = Vector3.Distance(startPos,GameObject.Find("EnergyBar").transform.Find("Icon").transform.position);

            var tempTime = 1 / 15f;
            moveEnd = tempTime * tempDis;
            moveEnd = Mathf.Max(0.08f,moveEnd);
            
            for (float moveTime = 0; moveTime <= moveEnd; moveTime += GM.current.deltaTime)
            {
                tiliFx_.transform.position = startPos + moveTime / moveEnd * moveDir;
                yield return new WaitForEndOfFrame();
            }

            Destroy(tiliFx_.gameObject);
            startPos = new Vector3();
            moveDir = new Vector3();
        }
        
        
        
    }
}
