/*
 * Entry panel of the dressing room. It switches the music, shows the club's 3D border and badge,
 * and opens the girl or boy dressing board. Awake hands the back button the track that was playing
 * and starts the dressing-room music. Start builds the border from the club's borderId and
 * badgeId. It also turns the "new clothes" effects on or off from two global flags. The girl
 * button opens the girl board only when secretaryOpenState is true; otherwise it shows the unlock
 * tip.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGengYiShi : PRIVORAMaskBehaviour
{
    [SerializeField]
    private Button goGrilButton_;
    [SerializeField]
    private Button goBoyButton_;
    [SerializeField]
    protected Transform clubBorderTrans_;
    [SerializeField]
    protected GameObject clubBorder_;
    [SerializeField]
    private Image teamLogoBorderDaoYing_;
    [SerializeField]
    private Image teamLogoIconDaoYing_;
    [SerializeField]
    private GameObject viewFX, viewFX1024;
    [SerializeField]
    private GameObject viewBoyFX, viewBoyFX1024;
    [SerializeField]
    protected PRIVORAGuideBoard805Close buttonBack_;
    private void Awake()
    {
        // oldBackgroundMusicName is read before playBackgroudMusic runs, so the back button
        // receives the previous track rather than the dressing-room one.
        buttonBack_.loadData(CMM.current.oldBackgroundMusicName);
        //更衣间音乐——全局
        CMM.current.playBackgroudMusic("Audio/changeRoom");
        goGrilButton_.onClick.AddListener(goGrilClick);
        goBoyButton_.onClick.AddListener(goBoyClick);
    }
    void Start()
    {
        // The border prefab is chosen by the club's borderId, appended directly to the path.
        var clubBorder = PRIVORAGameManager.loadAsset<GameObject>("Prefabs/PRIVORABorder/" + DFCGM.current.PRIVORAPlayerClub.borderId);
        clubBorder_ = Instantiate<GameObject>(clubBorder);
        // Passing false keeps the prefab's local position, rotation and scale under the new parent
        // instead of keeping its world placement.
        clubBorder_.transform.SetParent(clubBorderTrans_.transform, false);
        clubBorder_.layer = LayerMask.NameToLayer("3D");
        // Layers do not propagate to children, so every transform in the border is moved to "3D"
        // one by one.
        foreach (var trans in clubBorder_.GetComponentsInChildren<Transform>())
        {
            trans.gameObject.layer = LayerMask.NameToLayer("3D");
        }
        var PRIVORABorderAvter = clubBorder_.GetComponent<PRIVORABorderAvter>();
        PRIVORABorderAvter.load(DFCGM.current.PRIVORAPlayerClub.badgeId);
        PRIVORABorderAvter.loadWorldRank(-99, -99);
        // The badge sprite is built from the same badgeId that was loaded into the border.
        teamLogoIconDaoYing_.sprite = CMM.current.ui.createSprite<PRIVORAClubAvatar>(DFCGM.current.PRIVORAPlayerClub.badgeId);

        clubBorderTrans_.gameObject.AddComponent<Button>().onClick.AddListener(GetInfo_Click);

        // Because wide is fixed at false, only viewFX and viewBoyFX are switched below; the 1024
        // objects keep the state they have in the prefab.
        bool wide = false;

        // Each effect is shown when its global new-cloth flag is set and hidden otherwise. The
        // activeSelf checks skip SetActive calls that would change nothing.
        if (PRIVORAGlobalVariable.hasNewGirlCloths_)
        {
            if (wide)
            {
                if (viewFX1024.gameObject.activeSelf == false)
                    viewFX1024.gameObject.SetActive(true);
            }
            else
            {
                if (viewFX.gameObject.activeSelf == false)
                    viewFX.gameObject.SetActive(true);
            }
        }
        else
        {
            if (wide)
            {
                if (viewFX1024.gameObject.activeSelf == true)
                    viewFX1024.gameObject.SetActive(false);
            }
            else
            {
                if (viewFX.gameObject.activeSelf == true)
                    viewFX.gameObject.SetActive(false);
            }
        }



        if (PRIVORAGlobalVariable.hasNewBoyCloths_)
        {
            if (wide)
            {
                if (viewBoyFX1024.gameObject.activeSelf == false)
                    viewBoyFX1024.gameObject.SetActive(true);
            }
            else
            {
                if (viewBoyFX.gameObject.activeSelf == false)
                    viewBoyFX.gameObject.SetActive(true);
            }
        }
        else
        {
            if (wide)
            {
                if (viewBoyFX1024.gameObject.activeSelf == true)
                    viewBoyFX1024.gameObject.SetActive(false);
            }
            else
            {
                if (viewBoyFX.gameObject.activeSelf == true)
                    viewBoyFX.gameObject.SetActive(false);
            }
        }
    }
    private void GetInfo_Click()
    {
        StartCoroutine(lineupClickValue());
    }
    IEnumerator lineupClickValue()
    {
        yield break;

    }

    private void goGrilClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // Opening the girl board depends only on secretaryOpenState; the tip panel is where the
        // player unlocks it.
        if (DFCGM.current.PRIVORAPlayerClub.secretaryOpenState == true)
        {
            CMM.current.ui.show<PRIVORADressingRoomGrilBoard>("Prefabs/UI/DressRoom/");
        }
        else
        {
            //解锁女梳妆间
            CMM.current.ui.showPRIVORAScale<PRIVORAGengYinShiGirlTip>("Prefabs/UI/DressRoom/");
        }
    }
    private void goBoyClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton");
        // The boy board opens with no unlock check.
        CMM.current.ui.show<PRIVORADressingRoomBoard>("Prefabs/UI/DressRoom/");
    }

}
