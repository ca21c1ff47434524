/*
 * Covers the screen while a one-key action runs. The button's empty handler swallows clicks, and
 * each frame the board destroys itself once DFCGM.current.PRIVORAPlayerClub.isOneKeyExe becomes
 * false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/*
 * 一键配牌 屏蔽点击标签类
*/

public class PRIVORAOneKeyMaskBoard : MonoBehaviour
{
    [SerializeField]
    protected Button blackButon;

    public GameObject myText;
    // Use this for initialization
    void Start()
    {
        blackButon.onClick.AddListener(blackButonClick);
    }

    private void blackButonClick()
    {

    }

    /// <summary>
    /// Reveals the optional myText object if one is assigned.
    /// </summary>
    public void showText()
    {

        if (myText != null)
        {
            myText.SetActive(true);
        }
    }

    private void Update()
    {
        if (!DFCGM.current.PRIVORAPlayerClub.isOneKeyExe)
        {
            DestroyImmediate(this.gameObject);
        }
    }
}
