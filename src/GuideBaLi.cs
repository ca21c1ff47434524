/*
 * Runs a non-forced guide scene with two dialogue boxes. Start hides both boxes, saves and
 * replaces the ambient light, loops a sound on the fourth backup channel and loads guide ids 10002
 * to 10012. Each refreshId shows the current step's text in one of the two boxes, starts its face
 * animation and advances currentIndex. OnHandPosClick reports guide ids 10001 to 10012 to the
 * server and, only if that succeeds, stops the looping sound, clears LockNoForceGuide, closes the
 * board and restores the saved light.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using GFDataCenter;

public class GuideBaLi : GuideChangJing
{
    [SerializeField]
    protected Text contextLuoBen_;
    private Color oldColor;
    void Start()
    {
        contextLuoBen_.transform.parent.gameObject.SetActive(false);
        context_.transform.parent.gameObject.SetActive(false);

        // The previous ambient colour is kept so OnHandPosClick can put it back when the scene
        // closes.
        oldColor = RenderSettings.ambientLight;
        RenderSettings.ambientLight = new Color(200 / 255f, 227 / 255f, 226 / 255f);
        CMM.current.playSoundEffectBackup4("Audio/baLi");
        CMM.current.soundEffectBackup4.loop = true;
        changeDressing();
        loadData(new int[] { 10002, 10003, 10004, 10005, 10006, 10007, 10008, 10009, 10010, 10011, 10012 });
    }
    protected override void refreshId()
    {
        if (currentIndex != -1)
        {
            var currentState = guideStates_.FirstOrDefault(a => a.id == guideIds_[currentIndex]);
            //这些样式走空白位置
            if (currentState.id == 10002 || currentState.id == 10004 || currentState.id == 10006 || currentState.id == 10009 || currentState.id == 10012)
            {
                // The listed ids use the plain context_ box and every other id uses
                // contextLuoBen_, so only one of the two boxes is visible at a time.
                contextLuoBen_.transform.parent.gameObject.SetActive(false);
                context_.transform.parent.gameObject.SetActive(true);
                context_.text = currentState.context;
            }
            else
            {
                contextLuoBen_.transform.parent.gameObject.SetActive(true);
                context_.transform.parent.gameObject.SetActive(false);
                contextLuoBen_.text = currentState.context;
            }

            if (name_ != null)
            {
                name_.text = currentState.name;
            }
            var baby = babyFace_.FirstOrDefault(a => a.id == currentState.faceId);
            StartCoroutine(exeAnimator(currentState.actionId, currentState.actionTime, currentState.waitTime, baby, ""));
            // Advancing after the animation starts means the next call shows the following id in
            // guideIds_.
            currentIndex++;
        }
    }

    protected override IEnumerator OnHandPosClick()
    {
        {
            GuideNotForceWrapper guideNotForceWrapper = new GuideNotForceWrapper();
            // The list also holds 10001, which is not among the ids that Start passes to loadData.
            guideNotForceWrapper.guideIds = "10001,10002,10003,10004,10005,10006,10007,10008,10009,10010,10011,10012";
            yield return StartCoroutine(guideNotForceWrapper.sync());
            if (guideNotForceWrapper.hasServerError)
            {
                // On a server error nothing below runs, so the board stays open and the sound
                // keeps looping.
                yield break;
            }
            guideNotForceWrapper.syncToMemory();
        }
        CMM.current.soundEffectBackup4.loop = false;
        CMM.current.soundEffectBackup4.Stop();
        CMM.current.backgroudMusic.volume = 1.0f;

        GM.current.playerClub.LockNoForceGuide = false;//解锁

        transform.CCClose();
        RenderSettings.ambientLight = oldColor;

        yield return new WaitForEndOfFrame();
    }
}
