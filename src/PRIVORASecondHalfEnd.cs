/*
 * Shows the end-of-match result panel, then hands control back to the core game manager. Awake
 * unloads unused assets and hides the board and every result effect. loadData picks the victory,
 * draw or lose effect and sound from the sign of scoreNumber; loadText then reveals the board a
 * second later with a coach line chosen by exeGameResult. topSpeedLoadData makes the same pick but
 * shows no text. Start closes the panel by itself after 2.5 s of CMM.current.deltaTime, and the
 * close button takes the same path: closeSelf runs once, ends the match for the stored match type
 * and destroys the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using LitJson;
using SimpleJson;
using UniLinq;

/// <summary>
/// 下半场结束后显示比赛结果。
/// </summary>
public class PRIVORASecondHalfEnd : MonoBehaviour
{
    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    protected Text nameText_;

    [SerializeField]
    protected Text memoText_;

    public bool openCloseEyes;

    [SerializeField]
    private GameObject board_;

    [SerializeField]
    private GameObject[] resultFx_;

    [SerializeField]
    protected Transform role3D;

    /// <summary>
    /// Set by loadData or topSpeedLoadData and passed to startMatchEnd on close; a close before
    /// either call passes the enum's default value.
    /// </summary>
    private PRIVORAMatchType matchType_;

    private bool isExe;

    private void Awake()
    {
        Resources.UnloadUnusedAssets();
        // Forces a collection of generation 0 only, right after the asset unload.
        GC.Collect(0, GCCollectionMode.Forced);

        closeButton_.onClick.AddListener(closeButtonClick);

        board_.SetActive(false);

        for (int i = 0; i < resultFx_.Length; i++)
        {
            resultFx_[i].SetActive(false);
        }
    }

    private IEnumerator Start()
    {
        float waitTimeV_ = 2.5f;
        // Counts down by CMM.current.deltaTime, checked once per frame end, then closes without
        // waiting for a tap.
        while (waitTimeV_ > 0f)
        {
            waitTimeV_ -= CMM.current.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        closeButtonClick();
    }

    public void loadData( int scoreNumber, PRIVORAMatchType matchType)
    {
        matchType_ = matchType;

        // resultFx_ needs at least three entries: 0 for a win, 1 for a draw, 2 for a loss.
        if (scoreNumber > 0)
        {
            resultFx_[0].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
        }
        else if (scoreNumber == 0)
        {
            resultFx_[1].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverDraw");
        }
        else if (scoreNumber < 0)
        {
            resultFx_[2].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverLose");
        }

        // The effect and sound play at once; the board and coach text follow one second later.
        StartCoroutine(loadText(scoreNumber));
    }

    private IEnumerator loadText(int scoreNumber)
    {
        yield return new WaitForSeconds(1f);
        // Maps the goal difference to a result id for exeGameResult: 3 or more gives 4, 1 or 2
        // gives 3, 0 gives 2 and any loss gives 1. A 2-0 win thus uses id 3.
        board_.SetActive(true);

        //将1,2,3,4,还有其他数量文字的结果
 
            if (scoreNumber >= 3)
            {
                //显示赢的文字
                exeGameResult(4);
            }
            else if (scoreNumber > 0 && scoreNumber < 3)
            {
                //显示赢的文字
                exeGameResult(3);
            }
            else if (scoreNumber == 0)
            {
                // 平局
                exeGameResult(2);
            }
            else if (scoreNumber < 0)
            {
                // 输了
                exeGameResult(1);
            }
    
    }



    public void topSpeedLoadData(int scoreNumber, PRIVORAMatchType matchType, int resultState)
    {
        matchType_ = matchType;
        if (scoreNumber > 0)
        {
            resultFx_[0].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
        }
        else if (scoreNumber == 0)
        {
            resultFx_[1].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverDraw");
        }
        else if (scoreNumber < 0)
        {
            resultFx_[2].gameObject.SetActive(true);
            CMM.current.playSoundEffectBackup1("Audio/gameOverLose");
        }
   
    }



    //显示教练部的文字，顺便来个声音。
    private void exeGameResult(int gameResult)
    {
        // Keeps only the entries whose gameResult matches; at least one must exist, since one of
        // them is picked at random next.
        PRIVORAGameOverRemindList[] tmpPRIVORAGameOverReminds = PRIVORAEntityFactory.createBySource<PRIVORAGameOverRemindList>().Where(a => a.gameResult == gameResult).ToArray();

        PRIVORAGameOverRemindList tmpPRIVORAGameOverRemind = tmpPRIVORAGameOverReminds[UnityEngine.Random.Range(0, tmpPRIVORAGameOverReminds.Length)];

        nameText_.text = tmpPRIVORAGameOverRemind.name;
        memoText_.text = tmpPRIVORAGameOverRemind.memo;
        // A voice clip under Audio/BabyAudio/ is played only when the entry names one.
        if (tmpPRIVORAGameOverRemind.voice != null)
        {
            string path = "Audio/BabyAudio/" + tmpPRIVORAGameOverRemind.voice;
            CMM.current.PlaySoundEffectBaby(path);
        }

        // The 3D assistant model is added only when the club allows it and a jersey is worn;
        // otherwise the panel shows just text and voice.
        if (!DFCGM.current.PRIVORAPlayerClub.CanLoadAssistantJerseyModel)
        {
            return;
        }

        PRIVORAAssistantJerseyFashion _WearAssistantJerseyInfo = DFCGM.current.PRIVORAPlayerClub.GetWearAssistantJersey;
        if (_WearAssistantJerseyInfo == null) { return; }

        string path2 = "Prefabs/PRIVORADressingGirl/" + _WearAssistantJerseyInfo.modelName;

        GameObject instanceobject = GameObject.Instantiate(PRIVORAGameManager.loadAsset<GameObject>(path2));
        instanceobject.transform.SetParent(role3D.transform, false);
        if (instanceobject != null)
        {
            // Hands the worn jersey and the result id to the model's DFCgirlClothChose.
            instanceobject.GetComponent<DFCgirlClothChose>().changeCloth(_WearAssistantJerseyInfo, gameResult);
        }

        role3D.GetComponentInChildren<DFCgirlClothChose>().playGirlFaceAnimation(tmpPRIVORAGameOverRemind.actionTime,tmpPRIVORAGameOverRemind.faceId);

        // Enables only the first Animator under role3D on an object named face.
        Animator[] facenim = role3D.GetComponentsInChildren<Animator>();
        for (int i = 0; i < facenim.Length; i++)
        {
            if (facenim[i].gameObject.name.Equals("face"))
            {
                facenim[i].enabled = true;
                break;
            }
        }
    }

    /// <summary>
    /// Starts at 1 and grows with every close request. Past 15, requests arriving while a close is
    /// running show a too-frequent message.
    /// </summary>
    private int tapCount = 1;

    private void closeButtonClick()
    {

        for (int i = 0; i < resultFx_.Length; i++)
        {
            resultFx_[i].SetActive(false);
        }

        StartCoroutine(closeSelf());
    }

    private IEnumerator closeSelf()
    {
        tapCount++;
        // isExe makes the close run once; an auto-close or tap that arrives during it only bumps
        // tapCount.
        if (isExe)
        {
            if (tapCount > 15)
            {
                CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("操作频繁，请稍后再试！"), 1.5f);
            }
            yield break;
        }

        isExe = true;
        CMM.current.playSoundEffect("Audio/closeBoard");
        yield return new WaitForSeconds(0.1f);

        DFCGM.current.PRIVORAPlayerClub.girlPosion = PRIVORAAssistantMemoPosition.Main;
        // Clearing startGameTime also stops the score board's round countdown.
        DFCGM.current.PRIVORAPlayerClub.startGameTime = false;

        // Each match type ends through its own routine: its settlement, then the result board.
        PRIVORACoreGameManager.current.startMatchEnd(matchType_);

        PRIVORACoreGameManager.current.SetLineupNewTacticsAttack();
        // Restores the time scale and destroys the panel immediately, after the match-end calls
        // above.
        closeNow();
    }

    private void closeNow()
    {
        PRIVORACoreGameManager.current.resetTimeScale();
        isExe = false;
        DestroyImmediate(gameObject);
    }

    private void Update()
    {

    }
}
