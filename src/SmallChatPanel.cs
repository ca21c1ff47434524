/*
 * Unity component holding a chat content rect reference and doing nothing else.
 */
using UnityEngine;

public class SmallChatPanel : MonoBehaviour
{
    [SerializeField]
    private RectTransform chatContent_;

    void Start()
    {
    }
}
