/*
 * Blinks the text and icon by counting frames: with t at 5 they stay visible for 40 frames, are
 * hidden for 10, and then the cycle restarts.
 */
using UnityEngine;
using UnityEngine.UI;


public class JoystickDragNextballerFX : MonoBehaviour
{

    [SerializeField]
    protected Text text_;
    [SerializeField]
    protected Image icon_;

    private int i = 0;
    private int t = 5;

    void Start()
    {
    }

    void Update()
    {


        if (i <= 8 * t)
        {
            text_.gameObject.SetActive(true);
            icon_.gameObject.SetActive(true);
            i += 1;
        }
        // When i reaches 41 this runs in the same frame as the first branch.
        if (i <= 10 * t && i > 8 * t)
        {
            text_.gameObject.SetActive(false);
            icon_.gameObject.SetActive(false);
            i += 1;
        }
        if (i > 10 * t)
        {
            i = 0;
        }

    }
}
