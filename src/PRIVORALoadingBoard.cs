/*
 * Runs the loading screen. Start may open the champions rank board under uiStay, closes lingering
 * match boards for pending match types, and picks a random progress cap of 80 to 89. LateUpdate
 * advances the shared CMM.current.loadingProgress by one per frame up to that cap and mirrors it
 * on the slider. A random loading memo replaces the caption every two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALoadingBoard : MonoBehaviour 
{
    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected UnityEngine.UI.Slider loadingBar_;

    [SerializeField]
    protected Button tempButon;
    [SerializeField]
    protected PRIVORAChampionsBgSwitch championsBgSwitch_;

    public UnityEngine.UI.Image sourceImg;

    public UnityEngine.UI.Image backgroundShenHe;

    public GameObject logoShenHe;
    void Awake()
    {
        // The debug state swaps the normal image for the alternative background and logo.
        if(CMM.current.getDebugState())
        {
            this.sourceImg.gameObject.SetActive(false);

            this.backgroundShenHe.gameObject.SetActive(true);

            this.logoShenHe.SetActive(true);
        }
    }
	
	void Start () 
    { 
        // The rank board opens only after the player has entered the game, outside debug state,
        // when ShowLoadingRank allows it, and when uiStay holds none yet.
        if (DFCGM.current.PRIVORAPlayerClub != null && DFCGM.current.PRIVORAPlayerClub.enterGame &&
            CMM.current.uiStay != null && !CMM.current.getDebugState() && DFCGM.current.PRIVORAPlayerClub.ShowLoadingRank())
        {
            this.championsBgSwitch_.ShowBg();
                if( CMM.current.uiStay.GetComponentInChildren<PRIVORAChampionsBoard>()==null  )
                {
                    CMM.current.ui.show<PRIVORAChampionsBoard>("Prefabs/UI/Rank/", CMM.current.uiStay.gameObject.transform).LoadData(this.randomAllMoth);
                }
        }

        // Boards are closed only for Society, Cup, CupDoubleRow and Friendly waits, and only if
        // SetOnlyMask was not called before Start.
        if (this.onlyMask == false && DFCGM.current.PRIVORAPlayerClub != null)
        {
            if (DFCGM.current.PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.Society ||
                DFCGM.current.PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.Cup ||
                DFCGM.current.PRIVORAPlayerClub.waitMatchType == PRIVORAGameMatchType.CupDoubleRow || 
                DFCGM.current.PRIVORAPlayerClub.waitMatchType== PRIVORAGameMatchType.Friendly
                )
            {
                PRIVORAMatchFloatingBoard matchFloatingBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchFloatingBoard>();
                if (matchFloatingBoard != null)
                {
                    matchFloatingBoard.transform.PRIVORAClose(true);
                }

                PRIVORAMatchStartNoticeBoard privoRaMatchStartNoticeBoard = CMM.current.uiStay.transform.GetComponentInChildren<PRIVORAMatchStartNoticeBoard>();
                // The start notice stays open while any of the guild, cup, double cup or friendly
                // board flags is set.
                if (privoRaMatchStartNoticeBoard != null && DFCGM.current.PRIVORAPlayerClub.showGuildInfoBoard == false && DFCGM.current.PRIVORAPlayerClub.joinCupMatch == false && DFCGM.current.PRIVORAPlayerClub.joinCupDoubleMatch == false
                     && DFCGM.current.PRIVORAPlayerClub.showFriendlyBoard == false)
                {
                    privoRaMatchStartNoticeBoard.transform.PRIVORAClose(true);
                }

            }
        }


        tempButon.onClick.AddListener(this.ontempButonclick);

        // Resets the shared counter so this screen's bar starts from zero.
        CMM.current.loadingProgress = 0;
        progress = UnityEngine.Random.Range(80, 90);

    }

    int progress = 90;

    private bool onlyMask;

    public void SetOnlyMask()
    {
        onlyMask = true;
    }

    public void loadFirstDate ()
    {
        this.changeText();
    }

  private float totalTime = 2;
 
  private bool randomAllMoth;

    private float tempTime_;
	void LateUpdate ()
    {


        // One percent per rendered frame; it stops once the counter passes progress, e.g. with 86
        // the last value shown is 0.86.
        if (CMM.current.loadingProgress <= progress)
        {
            this.loadingBar_.value = CMM.current.loadingProgress / 100f;
            CMM.current.loadingProgress++;

        }

        tempTime_ += Time.deltaTime;
        // Scaled time, so the caption does not rotate while Time.timeScale is zero.
        if (tempTime_ > totalTime)
        {
            tempTime_ = 0;
            this.changeText();
          
        }

	}

    void changeText ()
    {
      PRIVORALoadingMemo[] datas = PRIVORAEntityFactory.createBySource<PRIVORALoadingMemo>();

        int random = UnityEngine.Random.Range(0, datas.Length);

        PRIVORALoadingMemo data = datas[random];

        text_.text = data.memo;
    }

    void ontempButonclick()
    {
        
    }
}
