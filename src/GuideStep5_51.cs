/*
 * Guide step 551 shows the text of its GuideState record and tells the player club to close the
 * young cup guide. Once that guide reports closed, it restores the time scale from OldTimeScale
 * and closes itself.
 */
using UnityEngine;

using System.Linq;
using UnityEngine.UI;

public class GuideStep5_51 : GuideStepEvents
{
    private int guideId = 551;

    public Text conetext;
    private GuideState[] guideStates_;

    /// <summary>
    /// Restored on close; it stays 0 if nothing assigns it.
    /// </summary>
    public float OldTimeScale = 0;

    void Awake()
    {
        guideStates_ = CCEntityFactory.createBySource<GuideState>();
    }

    // Use this for initialization
    void Start()
    {
        GuideState tmpState = guideStates_.Where(a => a.id == guideId).FirstOrDefault();

        if (conetext != null)
            conetext.text = tmpState.context;

        GM.current.playerClub.closeYongCupGuide();
    }

    // Update is called once per frame
    void Update()
    {
        if (GM.current.playerClub.isCloseYongCupGuideView())
        {
            CoreGameManager.current.setTimeScale(OldTimeScale);
            UIExtend.CCClose(transform, true);
        }    
    }
}
