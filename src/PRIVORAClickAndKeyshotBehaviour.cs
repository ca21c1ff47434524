/*
 * Lets a keyboard key, or an optional second key, fire the button's onClick and so the inherited
 * Click, then blocks repeats for a fixed number of frames while playing the button's pressed
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public abstract class PRIVORAClickAndKeyshotBehaviour : PRIVORAButtonClickBehaviour
{
    [SerializeField]
    protected KeyCode keyCode;
    [SerializeField]
    protected KeyCode keyCode2;

    private bool keyPressed_ = false;
    private float elapsedTime_;

    private IEnumerator exeAnimation()
    {
        btn_.animator.SetBool(btn_.animationTriggers.pressedTrigger, true);
        yield return new WaitForSeconds(0.1f);
        btn_.animator.SetBool(btn_.animationTriggers.normalTrigger, true);
    }

    protected virtual void Update()
    {
        if (!keyPressed_)
        {
            if (Input.GetKey(keyCode) || (keyCode2 != KeyCode.None && Input.GetKey(keyCode2)))
            {
                keyPressed_ = true;
                btn_.onClick.Invoke();
                if (btn_.animator != null)
                    StartCoroutine(exeAnimation());
            }   
        }

        if (keyPressed_)
        {
            // The step is fixed per frame, not per second: from the press frame 0.04 accumulates
            // to 0.52 on the thirteenth Update, which ends the lockout and lets a held key fire
            // again.
            elapsedTime_ += 40f / 1000f;

            if (elapsedTime_ > 0.5f)
            {
                elapsedTime_ = 0.0f;
                keyPressed_ = false;
            }
        }
    }

}
