/*
 * Shows a name in a label whose width grows with the name, and returns the last name set.
 */
using UnityEngine;
using UnityEngine.UI;

public class JoystickDragNextballer : MonoBehaviour
{
    [SerializeField]
    private Text nameText;

    public RectTransform rectTrans { get; private set; }
    private string name_;

    private void Awake()
    {
        rectTrans = transform as RectTransform;
    }

    public void setNameText(string name)
    {
        name_ = name;
        nameText.text = name;
        // Width is 24 plus 13 per character, so a 5-character name gives 89.
        rectTrans.sizeDelta = new Vector2(24+name.Length*13, rectTrans.sizeDelta.y);
    }

    public string getName()
    {
        return name_;
    }
}
