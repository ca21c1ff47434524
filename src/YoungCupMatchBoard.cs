/*
 * Shows the young cup board for the player's club. Start waits each frame until the player club
 * exists, hides the enter button once the club's cupYoung value is above 2, and runs reload to put
 * the club name and badge into the player slots and pick the current small match. It may also show
 * a guide step. The enter button opens a small match dialog for that match and turns off rendering
 * of seven winner overlays. OpenUIDepeh, which is public, turns them back on.
 */
using System.Collections;

using UniLinq;
using UnityEngine;
using UnityEngine.UI;

public class YoungCupMatchBoard : CCMaskBehaviour
{

    [SerializeField] protected RectTransform contentTrans_;
    [SerializeField] protected GameObject player;
    [SerializeField] protected Image playerSprite;
    [SerializeField] protected GameObject playerFX;
    [SerializeField] protected Text playerText;
    /// <summary>
    /// playerWin, playerWin2 and playerGuanJun, together with the npc win objects below, are the
    /// seven objects that CloseUIDepeh and OpenUIDepeh toggle.
    /// </summary>
    [SerializeField] protected GameObject playerWin;
    [SerializeField] protected Image playerWinSprite;
    [SerializeField] protected GameObject playerWinFX;
    [SerializeField] protected GameObject playerWin2;
    [SerializeField] protected Image playerWin2Sprite;
    [SerializeField] protected GameObject playerWin2FX;
    [SerializeField] protected GameObject npcFCBaLiWin;
    [SerializeField] protected GameObject npcFCBaLiWinFX;
    [SerializeField] protected GameObject npcBaSaBduiWin;
    [SerializeField] protected GameObject npcWeiErGangWin;
    [SerializeField] protected GameObject npcBaSaBDuiWin2;
    [SerializeField] protected GameObject npcBaSaBDuiWin2FX;
    [SerializeField] protected GameObject playerGuanJun;
    [SerializeField] protected Image playerGuanJunSprite;
    [SerializeField] protected Text playerGuanJunText;
    [SerializeField] protected GameObject playerGuanJunFX;

    [SerializeField] protected GameObject first1;
    [SerializeField] protected GameObject first2;
    [SerializeField] protected GameObject first3;
    [SerializeField] protected GameObject first4;
    [SerializeField] protected GameObject Second1;
    [SerializeField] protected GameObject Second2;
    [SerializeField] protected GameObject Second3;
    [SerializeField] protected GameObject Second4;
    [SerializeField] protected GameObject third1;
    [SerializeField] protected Image linefirst1;
    [SerializeField] protected Image linefirst2;
    [SerializeField] protected Image linefirst3;
    [SerializeField] protected Image linefirst4;
    [SerializeField] protected Image linefirst5;
    [SerializeField] protected Image linefirst6;
    [SerializeField] protected Image linefirst7;
    [SerializeField] protected Image linefirst8;
    [SerializeField] protected Image lineSecond1;
    [SerializeField] protected Image lineSecond2;
    [SerializeField] protected Image lineSecond3;
    [SerializeField] protected Image lineSecond4;

    [SerializeField]
    protected GameObject Guide_fx;
    [SerializeField]
    protected GameObject fxnpcFCBaLiWin_;
    [SerializeField]
    protected GameObject fxnpcBaSaBduiWin2_;
    [SerializeField]
    protected GameObject fxnpcBeiAnPuDu_;
    //球队左边的图片
    [SerializeField]
    protected Image leftImage1_;
    [SerializeField]
    protected Image leftImage2_;
    [SerializeField]
    protected Image leftImage3_;
    [SerializeField]
    protected Image leftImage4_;
    //球队左边的名称
    [SerializeField]
    protected Text leftText1_;
    [SerializeField]
    protected Text leftText2_;
    [SerializeField]
    protected Text leftText3_;
    [SerializeField]
    protected Text leftText4_;
    //球队右边的图片
    [SerializeField]
    protected Image rightImage1_;
    [SerializeField]
    protected Image rightImage2_;
    [SerializeField]
    protected Image rightImage3_;
    [SerializeField]
    protected Image rightImage4_;
    //球队右边的名称
    [SerializeField]
    protected Text rightText1_;
    [SerializeField]
    protected Text rightText2_;
    [SerializeField]
    protected Text rightText3_;
    [SerializeField]
    protected Text rightText4_;

    /// <summary>
    /// Wired to enterClick in Awake and hidden in Start when cupYoung is above 2, for example at 3.
    /// </summary>
    [SerializeField] protected Button enterButton_;

    /// <summary>
    /// 当前数据
    /// </summary>
    private CupMatchSmall cupMatchSmall_;

    /// <summary>
    /// Awake runs before Start, so the button can be clicked while Start is still waiting for the
    /// club. A click in that window finds cupMatchSmall_ null and falls back to match id 1.
    /// </summary>
    protected void Awake()
    {
        enterButton_.onClick.AddListener(this.enterClick);
    }

    private IEnumerator Start()
    {
        // Polls once per frame; nothing below runs while playerClub is null, and if it never
        // becomes non-null the coroutine keeps waiting.
        while (GM.current.playerClub == null)
        {
            yield return new WaitForEndOfFrame();
        }

        // The button stays visible while cupYoung is 2 or less.
        if (GM.current.playerClub.cupYoung > 2)
        {
            enterButton_.gameObject.SetActive(false);
        }

        // StartCoroutine runs reload's body at once up to its first yield, so the name, badge
        // sprites and cupMatchSmall_ are set before the guide check below.
        StartCoroutine(this.reload());

        // The guide step is shown only when needGuide(2602) returns false.
        if (!GM.current.playerClub.needGuide(2602))
        {
            CMM.current.ui.show<GuideStep2_602>();
        }
    }

    protected IEnumerator reload()
    {
        // Loads every CupMatchSmall from source and keeps the one whose id is cupYoung + 1; for
        // example, cupYoung 1 selects id 2. If no id matches, FirstOrDefault leaves cupMatchSmall_
        // null, which OnEnterClickClick handles.
        CupMatchSmall[] cupMatchSmall = CCEntityFactory.createBySource<CupMatchSmall>();
        cupMatchSmall_ = cupMatchSmall.FirstOrDefault(a => a.id == GM.current.playerClub.cupYoung + 1);

        playerText.text = GM.current.playerClub.name;
        playerGuanJunText.text = GM.current.playerClub.name;

        // One badge lookup feeds four sprites, and each sprite comes from its own createSprite
        // call.
        ClubTeamLogo badge = CCEntityFactory.create<ClubTeamLogo>(GM.current.playerClub.badgeId);
        playerSprite.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
        playerWinSprite.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
        playerWin2Sprite.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);
        playerGuanJunSprite.sprite = CMM.current.ui.createSprite((ClassType)badge.resType, badge.resId);

        yield return new WaitForEndOfFrame();
    }

    protected void enterClick()
    {
        StartCoroutine(this.OnEnterClickClick());
    }

    protected IEnumerator OnEnterClickClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The dialog is shown before cupMatchSmall_ is checked. If reload has not run yet or found
        // no match, match id 1 is loaded instead.
        var dlg = CMM.current.ui.showScale<YoungCupSmallMatchBoard>();
        if (cupMatchSmall_ == null)
        {
            cupMatchSmall_ = CCEntityFactory.create<CupMatchSmall>(1);
        }
        // The board itself is passed along with the match, so the dialog receives a reference back
        // to it.
        dlg.loadData(cupMatchSmall_, this);

        // The overlays are turned off after the dialog has its data, just before the coroutine
        // yields.
        this.CloseUIDepeh();
        yield return new WaitForEndOfFrame();
    }




    /// <summary>
    /// For each of the seven objects, an active one has its Canvas disabled and an inactive one has
    /// its UIDepth disabled. Each branch calls GetComponent for its own type, so every object needs
    /// both components.
    /// </summary>
    protected void CloseUIDepeh()
    {
        if (playerWin.gameObject.activeSelf) playerWin.GetComponent<Canvas>().enabled = false;
        else playerWin.GetComponent<UIDepth>().enabled = false;
        if (playerWin2.gameObject.activeSelf) playerWin2.GetComponent<Canvas>().enabled = false;
        else playerWin2.GetComponent<UIDepth>().enabled = false;
        if (npcFCBaLiWin.gameObject.activeSelf) npcFCBaLiWin.GetComponent<Canvas>().enabled = false;
        else npcFCBaLiWin.GetComponent<UIDepth>().enabled = false;
        if (npcBaSaBduiWin.gameObject.activeSelf) npcBaSaBduiWin.GetComponent<Canvas>().enabled = false;
        else npcBaSaBduiWin.GetComponent<UIDepth>().enabled = false;
        if (playerGuanJun.gameObject.activeSelf) playerGuanJun.GetComponent<Canvas>().enabled = false;
        else playerGuanJun.GetComponent<UIDepth>().enabled = false;
        if (npcBaSaBDuiWin2.gameObject.activeSelf) npcBaSaBDuiWin2.GetComponent<Canvas>().enabled = false;
        else npcBaSaBDuiWin2.GetComponent<UIDepth>().enabled = false;
        if (npcWeiErGangWin.gameObject.activeSelf) npcWeiErGangWin.GetComponent<Canvas>().enabled = false;
        else npcWeiErGangWin.GetComponent<UIDepth>().enabled = false;
    }

    /// <summary>
    /// Reverses CloseUIDepeh object by object. An active object whose UIDepth is still enabled gets
    /// its Canvas enabled again. In every other case, including an active object whose UIDepth was
    /// turned off, UIDepth is enabled and the Canvas is left as it is.
    /// </summary>
    public void OpenUIDepeh()
    {
        if (playerWin.gameObject.activeSelf && playerWin.GetComponent<UIDepth>().enabled) playerWin.GetComponent<Canvas>().enabled = true;
        else playerWin.GetComponent<UIDepth>().enabled = true;
        if (playerWin2.gameObject.activeSelf && playerWin2.GetComponent<UIDepth>().enabled) playerWin2.GetComponent<Canvas>().enabled = true;
        else playerWin2.GetComponent<UIDepth>().enabled = true;
        if (npcFCBaLiWin.gameObject.activeSelf && npcFCBaLiWin.GetComponent<UIDepth>().enabled) npcFCBaLiWin.GetComponent<Canvas>().enabled = true;
        else npcFCBaLiWin.GetComponent<UIDepth>().enabled = true;
        if (npcBaSaBduiWin.gameObject.activeSelf && npcBaSaBduiWin.GetComponent<UIDepth>().enabled) npcBaSaBduiWin.GetComponent<Canvas>().enabled = true;
        else npcBaSaBduiWin.GetComponent<UIDepth>().enabled = true;
        if (playerGuanJun.gameObject.activeSelf && playerGuanJun.GetComponent<UIDepth>().enabled) playerGuanJun.GetComponent<Canvas>().enabled = true;
        else playerGuanJun.GetComponent<UIDepth>().enabled = true;
        if (npcBaSaBDuiWin2.gameObject.activeSelf && npcBaSaBDuiWin2.GetComponent<UIDepth>().enabled) npcBaSaBDuiWin2.GetComponent<Canvas>().enabled = true;
        else npcBaSaBDuiWin2.GetComponent<UIDepth>().enabled = true;
        if (npcWeiErGangWin.gameObject.activeSelf && npcWeiErGangWin.GetComponent<UIDepth>().enabled) npcWeiErGangWin.GetComponent<Canvas>().enabled = true;
        else npcWeiErGangWin.GetComponent<UIDepth>().enabled = true;
    }
}
