/*
 * First-choice screen in the guide flow. A text button and an image button for each of two options
 * record the choice in CoreGameManager.current.isSelcectBassa. Each choice then hides the board
 * and opens GuideStep1_2 with index 0 or 1. The optional skip button marks a fixed list of guide
 * ids on the server and, on success, loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class SelectTeamBoard : MonoBehaviour
{
    [SerializeField]
    protected Button basaButton;
    [SerializeField]
    protected Button huangmaButton;
    [SerializeField]
    protected Button basaImgButton;
    [SerializeField]
    protected Button huangmaImgButton;
    [SerializeField]
    protected Button skipButton;

    void Start()
    {
        basaButton.onClick.AddListener(onBaSaClick);
        huangmaButton.onClick.AddListener(onHuangMaClick);

        basaImgButton.onClick.AddListener(onBaSaClick);
        huangmaImgButton.onClick.AddListener(onHuangMaClick);
        // skipButton may be left unassigned; only then is its listener skipped.
        if (skipButton != null)
        {
            skipButton.onClick.AddListener(onSkipClick);
        }
    }

    //选择疤哥
    void onBaSaClick()
    {
        baseClick();
        CoreGameManager.current.isSelcectBassa = true;

        gameObject.SetActive(false);
        CMM.current.ui.show<GuideStep1_2>().loadData(0);
        GM.current.SendGuideTaskId("第一次加载完成，选择球队");
    }

    //选择黄毛
    void onHuangMaClick()
    {
        baseClick();
        CoreGameManager.current.isSelcectBassa = false;

        // Only this option starts the game in TrainHuangMaTime, and it does so before the board is
        // hidden.
        CoreGameManager.current.GuideStartGame(MatchTimeState.TrainHuangMaTime);

        gameObject.SetActive(false);
        CMM.current.ui.show<GuideStep1_2>().loadData(1);
        GM.current.SendGuideTaskId("第一次加载完成，选择球队");
    }

    /// <summary>
    /// Steps shared by both choices: close the first training camera, play the training sound on a
    /// loop (loop is set before playback starts), and call closeSelectTeamBoard.
    /// </summary>
    void baseClick()
    {
        CoreGameManager.current.cameraListUseForCeremony.closeTrainFirstCamera();

        CMM.current.soundEffectBackup2.loop = true;
        CMM.current.playSoundEffectBackup2("Audio/training");

        GM.current.playerClub.closeSelectTeamBoard();
    }


    //做化繁为简处理，黄毛出场的时候如果点跳过，就直接跳过到main
    void onSkipClick()
    {
        // Start adds this as skipButton's listener.
        StartCoroutine(onSkipClick1());
    }

    protected IEnumerator onSkipClick1()
    {
        GuideNotForceWrapper wrapper = new GuideNotForceWrapper();
        // All ids go as one comma-separated string in a single request.
        wrapper.guideIds = "1,21,22,71,72,73,88,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123";
        yield return StartCoroutine(wrapper.sync());
        // On a server error the coroutine stops and the scene is not changed.
        if (wrapper.hasServerError)
        {
             yield break;
        }else{
            wrapper.syncToMemory();
        }

        //去主场
        CMM.current.LoadSceneLevel(CMSceneLevel.Community);
        yield return new WaitForEndOfFrame();
    }
}
