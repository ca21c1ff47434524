/*
 * Skip button for the pre-match ceremony; clicking it jumps straight to play. Start hides it on
 * the club's first game entry, and Update hides it whenever pvpState is non-empty. click turns off
 * the ceremony camera and the vs panels, turns on the match UI, reapplies the camera switcher, and
 * places the players and ball for kickoff. It then destroys the vs panels and hides itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏开局动画界面按钮。
/// </summary>
public class PRIVORASkipButton : MonoBehaviour
{
    [SerializeField]
    private Button button_;

    [SerializeField]
    private GameObject ceremonyCamera_;

    [SerializeField]
    private GameObject[] UIInfos_;

    [SerializeField]
    private GameObject vsInfo_;
    [SerializeField]
    private GameObject vsBallerList_;
    [SerializeField]
    protected GameObject goldenAwardCount_;
    [SerializeField]
    protected GameObject worldBossExp_;

    private void Start()
    {
        button_.onClick.AddListener(click);

        gameObject.SetActive(true);
        if (DFCGM.current.PRIVORAPlayerClub.isFirstEnterGame())
        {
            gameObject.SetActive(false);
        }
        
    }
    private void Update()
    {
        if (DFCGM.current.PRIVORAPlayerClub.pvpState != "")
        {
            if (this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
        }
    }
    public void click()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Flags the skip on the core game manager before the scene is rearranged.
        PRIVORACoreGameManager.current.clickSkipButton = true;
        ceremonyCamera_.SetActive(false);
        vsInfo_.SetActive(false);
        vsBallerList_.SetActive(false);

        for (int i = 0, ni = UIInfos_.Length; i < ni; i++)
        {
            if (UIInfos_[i] == null)
                continue;

            // Skips null entries, the joystick buttons in auto-play and the condition skip button;
            // every other UI entry is turned on.
            if (PRIVORACoreGameManager.current.playMode == PRIVORAPlayMode.PRIVORAAutoPlay && UIInfos_[i].name == "PRIVORAJoystickButtons")
                continue;
            if(UIInfos_[i].name == "PRIVORAConditionSkipButton")
                continue;
            UIInfos_[i].SetActive(true);
        }

        // The golden award and world boss counters are shown by scaling them to 1 for their own
        // match types.
        if (PRIVORACoreGameManager.currentMatchType==PRIVORAMatchType.GoldenAwards)
        {
            goldenAwardCount_.transform.localScale = new Vector3(1, 1, 1);
        }
        if (PRIVORACoreGameManager.currentMatchType == PRIVORAMatchType.GuildWorldBoss)
        {
            worldBossExp_.transform.localScale = new Vector3(1, 1, 1);
        }

        // The switcher object is enabled only when isCanOpen allows it, but Switch is called
        // either way to reapply the current camera.
        if (PRIVORACoreGameManager.current.switchCameras.isCanOpen())
        {
            PRIVORACoreGameManager.current.switchCameras.gameObject.SetActive(true);
        }

        PRIVORACoreGameManager.current.switchCameras.Switch(PRIVORACoreGameManager.current.switchCameras.currentIndex);

      
        PRIVORACoreGameManager.current.resetBallerPos();
        // Puts the ball at the pitch origin, 0.11 up.
        PRIVORACoreGameManager.current.football.transform.position = new Vector3(0f, 0.11f, 0f);

        DestroyImmediate(vsInfo_);
        DestroyImmediate(vsBallerList_);

        gameObject.SetActive(false);
    }
}
