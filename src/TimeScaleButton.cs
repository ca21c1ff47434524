/*
 * Lets the player cycle the match speed with a button and keeps the choice per account in local
 * disk data. Start reads the saved speed, or seeds it from GM.current.TIME_SCALE. setImg then
 * shows the matching sprite and records the value in CoreGameManager. Each click in SyncClick
 * advances the speed, saves it, refreshes the sprite and applies it through setTimeScale. In any
 * non-empty PvP state the button hides itself and resets the speed to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TimeScaleButton : CCButtonClickBehaviour 
{	public Image selectedImg;
    public Sprite selected1_4 ;
    public Sprite selected1_3 ;
    public Sprite selected1_2;
    public Sprite selected1_0 ;
    /// <summary>
    /// Speed the button currently shows; clicks cycle it 1.2, 1.3, 1.6, 1.8 and back to 1.2.
    /// </summary>
    private float currentSpeedFactor_ = 1f;

    [SerializeField]
    protected Text text_;

    protected override void Awake()
    {
        // GoldenAwards matches shift the button down 8 local units before the base setup runs.
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8, transform.localPosition.z);
        }

        base.Awake();
    }

	// Use this for initialization
	void Start () 
	{
		// Joins channel, area and account ids with underscores, for example "3_7_1001", so each
		// account keeps its own setting.
		string userKey = string.Format("{0}_{1}_{2}", 
		            CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);

        UserLocalDiskData diskData = DiskDataFactory.createFromDisk<UserLocalDiskData>(userKey + "_UserLocalDiskData");

        // A missing file and an empty timeScaleNumber both fall back to the global TIME_SCALE and
        // write it back.
        if (diskData == null)
        {
            diskData = new UserLocalDiskData();
            diskData.timeScaleNumber = GM.current.TIME_SCALE.ToString();
            currentSpeedFactor_ = GM.current.TIME_SCALE;
            diskData.saveResponse(userKey);
        }
        else if(diskData.timeScaleNumber != "")
        {
            currentSpeedFactor_ = float.Parse(diskData.timeScaleNumber);
        }
        else
        {
            diskData.timeScaleNumber = GM.current.TIME_SCALE.ToString();
            currentSpeedFactor_ = GM.current.TIME_SCALE;
            diskData.saveResponse(userKey);
        }

        setImg();
	}

    void setImg()
    {
        text_.text = "";
        // Uses exact float equality. Only 1.8, 1.6 and 1.3 get their own sprite; 1.2, a default of
        // 1 and any other value show selected1_0.
        if (currentSpeedFactor_ == 1.8f)
        {
            selectedImg.sprite = selected1_4;
        }
        else if (currentSpeedFactor_ == 1.6F)
        {
            selectedImg.sprite = selected1_3;
        }
        else if (currentSpeedFactor_ == 1.3f)
        {
            selectedImg.sprite = selected1_2;
        }
        else
        {
            selectedImg.sprite = selected1_0;
        }

        // Only records the value; here only SyncClick and OnEnable apply a speed through
        // setTimeScale.
        CoreGameManager.current.currentTimeScale = currentSpeedFactor_;
    }

    void OnEnable()
    {
        if (GM.current.playerClub.pvpState != "")
        {
            gameObject.SetActive(false);
            CoreGameManager.current.setTimeScale(1);
            return;
        }
    }

	protected override IEnumerator SyncClick()
	{

        if (GM.current.playerClub.pvpState != "")
            yield break;

        string userKey = string.Format("{0}_{1}_{2}",CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId);
        UserLocalDiskData diskData = DiskDataFactory.createFromDisk<UserLocalDiskData>(userKey + "_UserLocalDiskData");

        // Any speed outside the cycle, such as a default of 1, moves to 1.3 on the first click.
        if (currentSpeedFactor_ == 1.8f)
        {
            currentSpeedFactor_ = 1.2f;
        }
        else if (currentSpeedFactor_ == 1.6f)
        {
            currentSpeedFactor_ = 1.8f;
        }
        else if (currentSpeedFactor_ == 1.3f)
        {
            currentSpeedFactor_ = 1.6f;
        }
        else
        {
            currentSpeedFactor_ = 1.3f;
        }
        if (diskData == null)
        {
            diskData = new UserLocalDiskData();
        }
        diskData.timeScaleNumber = currentSpeedFactor_.ToString();
        diskData.saveResponse(userKey);
        setImg();
        CoreGameManager.current.setTimeScale(currentSpeedFactor_);
        yield return new WaitForEndOfFrame();
    }
}
