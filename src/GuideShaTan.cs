/*
 * Beach guide scene: Start stores and tints the ambient light, loops the beach sound, and loads
 * guide steps 141 to 145. Tapping marks steps 140 to 145 as not forced through a server sync,
 * stops the sound, closes the scene, restores the light and opens the lost-match guide board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GFDataCenter;

public class GuideShaTan : GuideChangJing
{
    Color oldColor;
    void Start()
    {

        oldColor = RenderSettings.ambientLight;
        RenderSettings.ambientLight = new Color(0.470588237f, 0.509803951f, 0.588235319f);
        CMM.current.playSoundEffectBackup4("Audio/shaTan");
        CMM.current.soundEffectBackup4.loop = true;

        changeDressing();

        loadData(new int[] { 141, 142, 143, 144, 145 });
    }

    protected override IEnumerator OnHandPosClick()
    {
        // 当前引导设置为不可强引导
        GuideNotForceWrapper gfw = new GuideNotForceWrapper();
        gfw.guideIds = "140,141,142,143,144,145";
        yield return StartCoroutine(gfw.sync());

        // On a server error nothing below runs, so the sound keeps looping and the scene stays
        // open.
        if (gfw.hasServerError) yield break;

        gfw.syncToMemory();

        // 关闭音效
        CMM.current.soundEffectBackup4.loop = false;
        CMM.current.soundEffectBackup4.Stop();

        CMM.current.backgroudMusic.volume = 1;

        UIExtend.CCClose(this.transform);

        // The saved light is put back only after the scene is closed.
        RenderSettings.ambientLight = oldColor;
        // 输球引导
        CMM.current.ui.show<GameLoseGuideBoard>();
        yield return new WaitForEndOfFrame();
    }
}
