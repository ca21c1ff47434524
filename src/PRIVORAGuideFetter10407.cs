/*
 * Guide step overlay that registers an empty click handler on its black button and destroys itself
 * on the first frame the GuideFetter10407 guide counts as passed.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PRIVORAGuideFetter10407 : MonoBehaviour
{
    [SerializeField]
    protected Button blackButon;

    public GameObject button_;
    void Awake()
    {
    }

	void Start () 
    {
        blackButon.onClick.AddListener(this.blackButonClick);

	}

    void blackButonClick()
    {
    }
	
	void Update () 
    {
        if (DFCGM.current.PRIVORAPlayerClub.passGuide(PRIVORAGuideStateType.GuideFetter10407))
        {
            UnityEngine.Object.DestroyImmediate(this.gameObject);
        }
    }
}
