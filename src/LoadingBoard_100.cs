/*
 * Shows the shared CMM loading counter on the bar every frame without advancing it, so only code
 * that updates the counter moves the bar. When disabled, it closes every ChampionsBoard found
 * under uiStay.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBoard_100 : MonoBehaviour
{
    [SerializeField]
    protected CCLoadingBar loadingBar_;

    [SerializeField]
    protected Button tempButon;

    public int progress = 99;

    float detal = 0f;

    void Start()
    {
        tempButon.onClick.AddListener(ontempButonclick);
        // Drawing the bar in Start shows the current value before the first LateUpdate.
        loadingBar_.loadingSetValueMask(CMM.current.loadingProgress, 100f);
    }

    public void setProgress100()
    {
        progress = 100;
    }

    void LateUpdate()
    {
        detal += GM.current.deltaTime;
        loadingBar_.loadingSetValueMask(CMM.current.loadingProgress, 100f);
    }

    private void ontempButonclick()
    {
    }

    private void OnDisable()
    {
        if (CMM.current.uiStay != null)
        {
            ChampionsBoard[] cbs = CMM.current.uiStay.GetComponentsInChildren<ChampionsBoard>();
            if (cbs != null)
            {
                for (int i = 0, l = cbs.Length; i < l; i++)
                {
                    cbs[i].transform.CCClose(true);
                }
            }
        }
    }
}
