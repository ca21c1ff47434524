/*
 * Runs the end-of-first-match guide scene. It plays the victory sound, dresses the character and
 * reveals the dialogue after two seconds. On the closing tap it reports a fixed set of guide ids,
 * then loads the Community scene.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using GFDataCenter;

public class GuideFirstMatchEnd : GuideChangJing {
       public GameObject WinFX;
       void Start()
       {
              CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
              changeDressing();
              transform.runAction(new CCSequence(new CCDelayTime(2.0f), new CCCallFunc(() => {
                     context_.transform.parent.gameObject.SetActive(true);
                     babydress.gameObject.SetActive(true);
                     })));
       }

       public void startWinFX()
       {
              if (WinFX != null)
              {
                     WinFX.gameObject.SetActive(true);
              }
       }

       protected override IEnumerator OnHandPosClick()
       {
              // Guide 123 is closed locally before the sync, so it stays closed even if the sync
              // fails.
              GM.current.playerClub.closeGuide(123);
              GuideNotForceWrapper wrapper = new GuideNotForceWrapper();
              wrapper.guideIds = "1,21,22,71,72,73,88,102,103,104,105,106,107,108,109,110,111,112,113,114,115,116,117,118,119,120,121,122,123";
              yield return StartCoroutine(wrapper.sync());
              if (wrapper.hasServerError)
              {
                     yield break;
              }
              // A server error returns above with the effect and character still shown. Otherwise
              // stopAllAction cancels the delayed reveal if it is still pending, and the loading
              // board is shown 0.7 seconds before the Community scene load begins.
              WinFX.gameObject.SetActive(false);
              babydress.gameObject.SetActive(false);
              wrapper.syncToMemory();
              transform.stopAllAction();
              CMM.current.ui.show<LoadingBoard>();
              yield return new WaitForSeconds(0.7f);
              CMM.current.LoadSceneLevel(CMSceneLevel.Community);
              yield break;

       }
}
