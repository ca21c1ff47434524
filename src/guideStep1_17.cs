/*
 * Match-guide step 117 places a second hand marker at a screen position. When pressed, it closes
 * guide 117, clears guideLock, closes itself and resets the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideStep1_17 : GuideMatch
{
    [SerializeField]
    protected GameObject handPosButton2_;
    void Start()
    {
        changeDressing();
        loadData(new int[]{117});
    }

    protected override IEnumerator OnHandPosClick()
    {
        GM.current.playerClub.closeGuide(117);
        CoreGameManager.current.guideLock = false;
        UIExtend.CCClose(transform, true);
        CoreGameManager.current.resetTimeScale();
        yield return new WaitForEndOfFrame();
    }

    public void loadPos(Vector3 v,string name)
    {
        RectTransform rect = transform as RectTransform;
        // Height grows by 13 for each name character over a base of 48, so a 4-character name
        // gives 48 + 52 = 100.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, 48 + name.Length * 13);
            // Converts the screen point v into a world position relative to this rect, after the
            // resize, and moves the marker there.
            Vector3 r = CMM.current.ui.getWoldPosFromScreen((Vector2)v, rect);
            handPosButton2_.transform.position = r;
    }
}
