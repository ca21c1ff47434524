/*
 * Name label whose width follows its text length; it keeps the name for getName.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAJoystickDragNextballer : MonoBehaviour {
    public RectTransform rectTrans { get; private set; }

    [SerializeField] private Text nameText;

    private string name_;

    private void Awake()
    {
        rectTrans = transform as RectTransform;
    }

    public void setNameText(string name)
    {
        name_ = name;
        nameText.text = name;
        // The width is 24 plus 13 per character, so a 5-character name gives 89.
        rectTrans.sizeDelta = new Vector2(24f + name.Length * 13f, rectTrans.sizeDelta.y);
    }

    public string getName()
    {
        return name_;
    }
}
