/*
 * Runs a subclass's SyncClick coroutine when the Button on the same GameObject is clicked and
 * CanClick allows it, playing a success or error sound through CMM.current first; an empty sound
 * path skips the sound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public abstract class PRIVORAButtonClickBehaviour : MonoBehaviour
{
    protected Button btn_;

    protected abstract IEnumerator SyncClick();

    protected virtual void Awake()
    {
        // A Button must be on this GameObject, or btn_ stays null and the next line throws.
        btn_ = GetComponent<Button>();
        btn_.onClick.AddListener(Click);
    }
    /// <summary>
    /// 获取成功音效
    /// </summary>
    /// <returns></returns>
    protected virtual string getMusic()
    {
        return "Audio/hitButton";
    }
    /// <summary>
    /// 获取错误音效
    /// </summary>
    /// <returns></returns>
    protected virtual string getErrorMusic()
    {
        return "Audio/waringEffect";
    }

    protected virtual bool CanClick()
    {
        return true;
    }

    protected void Click()
    {
        if (CanClick())
        {
            if (getMusic() != "")
            {
                CMM.current.playSoundEffect(getMusic());
            }
            // Every accepted click starts its own coroutine, so fast repeated clicks can run
            // overlapping SyncClick instances.
            StartCoroutine(SyncClick());
        }
        else
        {
            if (getErrorMusic() != "")
            {
                CMM.current.playSoundEffect(getErrorMusic());
            }
            
        }
        
    }
}
