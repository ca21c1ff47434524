/*
 * Drives a loading bar. On Start and again in every LateUpdate it sets the bar from
 * CMM.current.loadingProgress against a maximum of 100, so the bar tracks that shared value frame
 * by frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALoadingBoard_100 : MonoBehaviour {

    [SerializeField]
    protected PRIVORALoadingBar loadingBar_;
    public int progress = 99;

    [SerializeField]
    protected Button tempButon;

    float detal;

    // Use this for initialization
    void Start () {
        tempButon.onClick.AddListener(ontempButonclick);
        loadingBar_.loadingSetValueMask(CMM.current.loadingProgress, 100);
    }

    public void setProgress100()
    {
        progress = 100;
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        detal += Time.deltaTime;
        loadingBar_.loadingSetValueMask(CMM.current.loadingProgress, 100);
    }

    private void ontempButonclick()
    {
    }

    void OnDisable()
    {
    }
}
