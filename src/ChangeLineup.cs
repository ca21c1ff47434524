/*
 * Lineup-change button. A click in the Normal match state freezes time, hides the pause button and
 * opens a LineupBoard with team A's lineup; the board gets this component so it can call play,
 * which restores the speed saved on disk for this channel, area and account. While the guide
 * effect shows, the first click also syncs a change-baller completion to the server.
 */
using UnityEngine;
using System.Collections;

public class ChangeLineup : CCButtonClickBehaviour
{
    [SerializeField]
    protected GameObject PauseGameButton_;

    [SerializeField]
    private GameObject guide_fx;

    void OnEnable()
    {
        if (guide_fx != null)
        {
            guide_fx.SetActive(false);
        }

        // The guide effect shows only while task 250 is unfinished and isExeZhuXianRenWuFinish250
        // is still false.
        if (!GM.current.playerClub.isZhuXianRenWuFinish(250) && !GM.current.playerClub.isExeZhuXianRenWuFinish250)
        {
            if (guide_fx != null)
            {
                guide_fx.SetActive(true);
            }
        }
    }

    protected override void Awake()
    {
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 8f, transform.localPosition.z);
		}

        base.Awake();
    }

    protected override IEnumerator SyncClick()
    {       
        if (guide_fx != null && guide_fx.activeSelf)
        {
            guide_fx.SetActive(false);
            
            ChangeBallerFinishWrapper changeBaller = new ChangeBallerFinishWrapper();
            yield return StartCoroutine(changeBaller.sync());
            // On a server error the click ends here with the flag unset, but the effect is already
            // hidden.
            if (changeBaller.hasServerError)
            {
                yield break;
            }

            GM.current.playerClub.isExeZhuXianRenWuFinish250 = true;
            changeBaller.syncToMemory();
            changeBaller = null;
        }
        
        if (CoreGameManager.current.matchState != MatchState.Normal)
        {	
			CMM.current.ui.showSingletonMessage ("非正常比赛状态不能进行换人操作！", 1.5f);            
            yield break;
        }
        PauseGameButton_.gameObject.SetActive(false);
        CoreGameManager.current.setTimeScale(0.0f);
        Card[] card = GM.current.playerClub.cards;
        // Tactician matches use a separate card set.
        if (CoreGameManager.currentMatchType == MatchType.Tactician)
        {
            card = GM.current.playerClub.tacticianMyCards;
        }
        var left = CMM.current.ui.showScale<LineupBoard>();
        left.loadData(CoreGameManager.current.teamA.data.lineup, CoreGameManager.current.teamA.data.lineupGuest, card, LineupMatchType.Battle, CoreGameManager.currentMatchType);
        left.setChangeLineup(this);
    }
    
    public void play()
    { 
		UserLocalDiskData gameData = DiskDataFactory.createFromDisk<UserLocalDiskData> (string.Format ("{0}_{1}_{2}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId) + "_UserLocalDiskData");
		// A missing or empty saved speed falls back to GM.current.TIME_SCALE; a saved value that
		// isn't a number makes float.Parse throw.
		if (gameData != null && gameData.timeScaleNumber != "") {
			currentSpeedFactor_ = float.Parse(gameData.timeScaleNumber);
		} else {
			gameData = new UserLocalDiskData ();
			gameData.timeScaleNumber = GM.current.TIME_SCALE.ToString ();
			currentSpeedFactor_ = GM.current.TIME_SCALE;
		}
        CoreGameManager.current.setTimeScale(currentSpeedFactor_);
        // During a celebration the pause button stays hidden; CelebrateMasks shows it again in
        // blackOut.
        if (CoreGameManager.current.matchState != MatchState.Celebrate)
        {
            PauseGameButton_.gameObject.SetActive(true);
        }
    }

    private float currentSpeedFactor_;
}
