/*
 * One selectable club entry. Clicking its button turns its selection mask on, reSet turns the mask
 * off, and setLogo replaces the club image.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectTeamItem : MonoBehaviour
{
    [SerializeField]
    private Button button_;

    [SerializeField]
    private Image club_;

    [SerializeField]
    private Image clubBorder_;

    [SerializeField]
    private Image selectMask_;

    public bool isBassa = false;

    void Start()
    {
        button_.onClick.AddListener(onClick);
    }

    void Destroy()
    {
        button_.onClick.RemoveListener(onClick);
    }

    void onClick()
    {
        refresh();
    }

    void refresh()
    {
        // Clicking only switches this item's mask on and never clears other items; reSet is how a
        // mask is turned off again.
        selectMask_.gameObject.SetActive(true);
    }

    //重置选择框
    public void reSet()
    {
        selectMask_.gameObject.SetActive(false);
    }

    public void setLogo(Sprite sprite)
    {
        club_.sprite = sprite;
    }
}
