/*
 * Caches this object's RectTransform on Awake and lets callers set the text and colour of one
 * serialized UI Text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class GKName : MonoBehaviour {

    [SerializeField]
    Text radioText;
    public RectTransform rectTrans { get; private set; }

    void Awake() {
        rectTrans = transform as RectTransform;
    }

    public void setText(string txt) {
        radioText.text = txt;
    }

    public void setTextColor(Color color) {
        radioText.color = color;
    }
}
