/*
 * Caches the dot's RectTransform and, as blurObj, the first CCFadeBehaviour child, inactive ones
 * included.
 */
using UnityEngine;

public class RadarBaller : MonoBehaviour
{
    public RectTransform rectTrans;
    public GameObject blurObj;
    void Start()
    {
        rectTrans = GetComponent<RectTransform>();
        blurObj = GetComponentsInChildren<CCFadeBehaviour>(true)[0].gameObject;
    }
}
