/*
 * Holds a radar dot's RectTransform and its highlight object, which is the first CCFadeBehaviour
 * found among its children, even an inactive one.
 */
using UnityEngine;

public class PRIVORARadarBaller : MonoBehaviour
{
    public RectTransform rectTrans;
    public GameObject blurObj;
    void Start()
    {
        rectTrans = GetComponent<RectTransform>();
        blurObj = GetComponentsInChildren<CCFadeBehaviour>(true)[0].gameObject;
    }
}
