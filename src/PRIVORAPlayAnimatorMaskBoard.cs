/*
 * Covers the screen during an animation; the button's empty handler absorbs clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/*
 * 点炮中 屏蔽点击标签类
*/

public class PRIVORAPlayAnimatorMaskBoard : MonoBehaviour
{
    [SerializeField]
    protected Button blackButon;
    // Use this for initialization
    void Start()
    {
        blackButon.onClick.AddListener(blackButonClick);
    }

    private void blackButonClick()
    {

    }
}
