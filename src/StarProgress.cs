/*
 * Shows a star rating by tinting images. Setting value paints the first value images white and the
 * rest black, so with five images and value 3, indexes 0–2 turn white and 3–4 black.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarProgress : MonoBehaviour
{
    [SerializeField]
    private Image[] imgs_;

    private void Awake()
    {
        // An empty inspector array is filled from the Images under this object, including any on
        // the object itself.
        if (imgs_.Length == 0)
        {
            imgs_ = GetComponentsInChildren<Image>();
        }
    }

    private int value_;
    public int value
    {
        get
        {
            return value_;
        }
        set
        {
            value_ = value;
            if(imgs_ != null)
            {
                for (int i = 0; i < imgs_.Length; i++)
                {
                    imgs_[i].color = i < value_ ? Color.white : Color.black;
                }
            }
        }
    }
}
