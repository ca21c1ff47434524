/*
 * Detects a long press. OnPointerDown starts grow, which adds each frame's time until the pointer
 * is released or sixty seconds accumulate. It then asks the UI to create the sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// long press behaviour
/// </summary>
public class CCPointer :MonoBehaviour,IPointerDownHandler,IPointerUpHandler{
	private bool isUp = true;
    
    private float timeDetal;
	public void OnPointerDown(PointerEventData eventData)
	{
        isUp = false;
        timeDetal = 0;
		StartCoroutine(grow());
	}

	

	public void OnPointerUp(PointerEventData eventData)
	{
        timeDetal = 0;
        isUp = true;
	}

	private IEnumerator grow(){
        while (!isUp)
        {
            this.timeDetal += Time.deltaTime;
            if (this.timeDetal >= 60)
            {
                CMM.current.ui.createSpriteByWWW();
                // Setting isUp ends the loop, so the action fires once per press.
                isUp = true;
            }
            else {
                yield return new WaitForEndOfFrame();
            }
            
        }
        
	}

}
