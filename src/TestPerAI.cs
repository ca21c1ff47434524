/*
 * Each Start activates one child and shows its name, then advances a static index kept across
 * scene loads, wrapping to 0 at childCount; with 14 children the order is 11, 12, 13, 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestPerAI : MonoBehaviour
{
    static int currentIndex = 11;

    [SerializeField]
    private Text text_;
    // Use this for initialization
    void Start()
    {
        var length = transform.childCount;

        var player = transform.GetChild(currentIndex);
        player.gameObject.SetActive(true);
        text_.text = player.gameObject.name;
        currentIndex++;
        if (currentIndex >= length)
        {
            currentIndex = 0;
        }

    }
}
