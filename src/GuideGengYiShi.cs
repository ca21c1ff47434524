/*
 * Sets up the dressing-room guide scene and, when the guide hand is tapped, builds both guide
 * teams and starts the guided match. Start brightens the ambient light, loops the room sound on
 * backup channel 4, hides the joystick buttons and a sibling success text, and shows one of two
 * backdrops chosen by isSelcectBassa. Each click plays a face clip picked from the babyface
 * counter. OnHandPosClick stops the looping sounds, fills teamDataA and teamDataB, hides this
 * object, and switches the core game into half-auto guide play before queuing commentary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideGengYiShi : GuideMatch
{
    public GameObject BaSaBeiJing;
    public GameObject HuangMaBeiJing;
    public Animator FaceAnimator;
    /// <summary>
    /// Click counter for the face clips; Start sets it to 1, so the first click plays one clip and
    /// every later click plays the other.
    /// </summary>
    int babyface = 0;

    void Start()
    {
        RenderSettings.ambientLight = new Color(0.670588255f, 0.670588255f, 0.670588255f);

        CMM.current.playSoundEffectBackup4("Audio/gengYiShi");
        // The loop flag is set after playback starts and stays on until OnHandPosClick clears it
        // and stops the channel.
        CMM.current.soundEffectBackup4.loop = true;

        CoreGameManager.current.joystickButtons.gameObject.SetActive(false);
        // Looks the child up by name on the parent, so it depends on a sibling called
        // PassSuccesText existing.
        gameObject.transform.parent.Find("PassSuccesText").gameObject.SetActive(false);
        babyface = 1;
        if (CoreGameManager.current.isSelcectBassa)
        {
            BaSaBeiJing.SetActive(true);
            HuangMaBeiJing.SetActive(false);
        }
        else
        {
            BaSaBeiJing.SetActive(false);
            HuangMaBeiJing.SetActive(true);
        }
        
        changeDressing();
    }

    protected override void click()
    {
        base.click();
        // Traced: first click sees 1 and plays face_kaichang2_2, the counter becomes 2, and every
        // later click plays face_kaichang2_3.
        if (babyface == 1)
        {
            FaceAnimator.Play("face_kaichang2_2");
        }
        else
        {
            FaceAnimator.Play("face_kaichang2_3");
        }
        babyface++;

    }



    protected override IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(73);
        CMM.current.soundEffectBackup4.loop = false;
        CMM.current.soundEffectBackup4.Stop();
        CMM.current.soundEffectBackup2.loop = false;
        CMM.current.soundEffectBackup2.Stop();
        CMM.current.backgroudMusic.volume = 1;

        // Defaults match the isSelcectBassa case; the branch below swaps team ids, names and
        // badges together so the other choice gets the mirrored pairing.
        int blueTeamID = 4001;
        int redTeamID = 4002;
        var blueName = "南美明星";
        var redName = "欧洲明星";
        int blueBadge = 159;
        int redBadge = 160;
        if (!CoreGameManager.current.isSelcectBassa)
        {
            blueTeamID = 4004;
            redTeamID = 4003;

            blueName = "欧洲明星";
            redName = "南美明星";

            blueBadge = 160;
            redBadge = 159;
        }

        // The guide lineup supplies the jersey and coach ids; blue points come from that coach,
        // while red gets a fixed 1 further down.
        var blueGuide = CCEntityFactory.create<NPCTeamGuide>(blueTeamID);
        var blueTeam = new TeamData();
        blueTeam.name = blueName;
        blueTeam.badgeId = blueBadge;
        blueTeam.jerseyId = blueGuide.jerseyId;
        blueTeam.borderId = 1;
        var coach2 = CCEntityFactory.create<Coach>(blueGuide.coachId);
        int blueteampoints = coach2.points;
        blueTeam.points = blueteampoints;
        blueTeam.lineup = blueGuide;
        // Computed only after lineup is assigned, because the total is read from that lineup.
        blueTeam.totalAbility = blueTeam.lineup.getTotalAbillity();
        GM.current.playerClub.teamDataA = blueTeam;

        CoreGameManager.currentMatchType = MatchType.Guide;

        var redGuide = CCEntityFactory.create<NPCTeamGuide>(redTeamID);
        var redTeam = new TeamData();
        redTeam.name = redName;
        redTeam.badgeId = redBadge;
        redTeam.jerseyId = redGuide.jerseyId;
        // The jersey properties are read after jerseyId is set; when both share a color type, only
        // the red side moves to its backup jersey, so blue is never changed.
        if (blueTeam.jersey.colorType == redTeam.jersey.colorType)
        {
            redTeam.jerseyId = redTeam.jersey.backupId;
        }

        redTeam.borderId = 1;
        redTeam.points = 1;
        redTeam.lineup = redGuide;
        redTeam.totalAbility = redTeam.lineup.getTotalAbillity();
        GM.current.playerClub.teamDataB = redTeam;

        GM.current.playerClub.closeFirstEnterGame();

        transform.transform.gameObject.SetActive(false);
        CMM.current.ui.show<GuideStep1_1>();

        CoreGameManager.current.guideState = true;
        CoreGameManager.current.playMode = PlayMode.HalfAutoPlay;
        GM.current.showAppearence = true;
        CoreGameManager.current.joystickButtons.resumeNormal();
        CoreGameManager.current.joystickButtons.beginStart();
        CoreGameManager.current.cameraListUseForCeremony.startNewClubCamera();

        // The same selection flag that picked the backdrop and team order picks the match time
        // state.
        if (CoreGameManager.current.isSelcectBassa)
        {
            CoreGameManager.current.GuideStartGame(MatchTimeState.BaSaTime);
        }
        else
        {
            CoreGameManager.current.GuideStartGame(MatchTimeState.HuangMaTime);
        }

        CMM.current.playCommentary("1_start_1_2", 1);
        // Range with int arguments returns 0 to 70; each band of ten picks one clip, e.g. 35 plays
        // 3_start_1_1, while 70 adds nothing after the opening line.
        int rnd = UnityEngine.Random.Range(0, 71);
        if (rnd < 10)
        {
            CMM.current.playCommentary("2_start_1_1", 1);
        }
        else if (rnd < 20)
        {
            CMM.current.playCommentary("2_start_2_2", 1);
        }
        else if (rnd < 30)
        {
            CMM.current.playCommentary("2_start_3_1", 1);
        }
        else if (rnd < 40)
        {
            CMM.current.playCommentary("3_start_1_1", 1);
        }
        else if (rnd < 50)
        {
            CMM.current.playCommentary("3_start_2_2", 1);
        }
        else if (rnd < 60)
        {
            CMM.current.playCommentary("3_start_3_1", 1);
        }
        else if (rnd < 70)
        {
            CMM.current.playCommentary("4_start_1_2", 1);
        }

        yield return new WaitForEndOfFrame();
    }
}
