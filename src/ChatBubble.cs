/*
 * Wraps a bubble whose child Text is found in Awake; flip turns the bubble 180° about Y and the
 * text back again, keeping it readable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatBubble : MonoBehaviour {
    private Text text_;

    void Awake() {
        text_ = GetComponentInChildren<Text>();
    }

    public string text
    {
        get { return text_.text; }
        set { text_.text = value; }
    }

    public void flip() {
        transform.localRotation = Quaternion.Euler(0, 180, 0);
        text_.transform.localRotation = Quaternion.Euler(0, 180, 0);
    }
}
