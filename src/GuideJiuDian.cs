/*
 * Hotel guide scene: Start saves and brightens the ambient light, loads guide steps 5101 to 5104,
 * and starts a looping sound after six seconds. Tapping marks steps 5100 to 5104 as not forced
 * through a server sync, restores the light, and fades the linked step's left board before closing
 * both and, when guide 5105 is no longer needed, opening the community speak guide.
 */
using System.Collections;
using GFDataCenter;

public class GuideJiuDian : GuideChangJing
{
    private UnityEngine.Color oldColor;
    public GuideStep5_100 guideStep5_100;

    private IEnumerator Start()
    {
        // Saved before the change so OnHandPosClick can put the scene light back.
        oldColor = UnityEngine.RenderSettings.ambientLight;
        UnityEngine.RenderSettings.ambientLight = new UnityEngine.Color(0.8156863f, 0.8156863f, 0.8156863f);
        changeDressing();
        loadData(new int[] { 5101, 5102, 5103, 5104 });
        yield return new UnityEngine.WaitForSeconds(6);
        CMM.current.soundEffectBackup4.loop = true;
        CMM.current.playSoundEffectBackup4("Audio/jiuDian");
    }

    protected override IEnumerator OnHandPosClick()
    {
        // 当前引导设置为不可强引导
        GuideNotForceWrapper gfw = new GuideNotForceWrapper();
        gfw.guideIds = "5100,5101,5102,5103,5104";
        yield return StartCoroutine(gfw.sync());

        // On a server error the coroutine stops here, leaving the light, sound and boards as they
        // are.
        if (gfw.hasServerError) yield break;

        gfw.syncToMemory();

        UnityEngine.RenderSettings.ambientLight = this.oldColor;

        guideStep5_100.canvasGroup_.blocksRaycasts = true;
        // Everything in the callback runs only once the fade action in the sequence completes.
        guideStep5_100.leftBoard.transform.runAction(new CCSequence(new CCFiniteTimeAction[] { new CCFadeTo(1, 2.0F), new CCCallFunc(() =>
        {
            CMM.current.soundEffectBackup4.loop = false;
            CMM.current.soundEffectBackup4.Stop();
            UIExtend.CCClose(transform);
            UIExtend.CCClose(guideStep5_100.transform);
            // The follow-up board and festival music start only when the club no longer needs
            // guide 5105.
            if (!GM.current.playerClub.needGuide(5105))
            {
                // 赛后引导
                CMM.current.ui.show<GuideCommunitySpeak>().loadData(new int[] { 5105, 5107 });
                CMM.current.backgroudMusic.volume = 1;
                CMM.current.playBackgroudMusicFestival();
            }
        }) }));
        yield return new UnityEngine.WaitForEndOfFrame();
    }
}
