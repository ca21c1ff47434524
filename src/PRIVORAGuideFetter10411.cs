/*
 * Guide step overlay that, after two unscaled seconds, hides its mask and shows the pointer and
 * effect objects, and destroys itself once the GuideFetter10411 guide is passed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PRIVORAGuideFetter10411 : MonoBehaviour
{
    public GameObject maskObj;

    public GameObject zhiyin;

    public GameObject FXObj;

    public GameObject button_;
    void Awake()
    {
    }

    private float detal = 2;

    void Start()
    {
        detal = 2;
    }

    void Update()
    {
        // Unscaled time keeps the countdown running even while Time.timeScale is zero.
        detal -= Time.unscaledDeltaTime;

        if (this.detal < 0 && maskObj.activeSelf)
        {
            maskObj.SetActive(false);

            zhiyin.SetActive(true);

            FXObj.SetActive(true);
        }

        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10411))
        {
            UnityEngine.Object.DestroyImmediate(this.gameObject);
        }
    }
}
