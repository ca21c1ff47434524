/*
 * Alternate loading screen that swaps its artwork for the debug-state background and logo on
 * Awake, and closes ranking boards when disabled.
 */
using UnityEngine;

public class PRIVORALoadingBoard100 : MonoBehaviour 
{

    public UnityEngine.UI.Image sourceImg;
    public UnityEngine.UI.Image backgroundShenHe;

    public GameObject logoShenHe;

    void Awake()
    {
        if (CMM.current.getDebugState())
        {
            this.sourceImg.gameObject.SetActive(false);

            this.backgroundShenHe.gameObject.SetActive(true);

            this.logoShenHe.SetActive(true);
        }
    }

    /// <summary>
    /// Closes every ranking board under uiStay when this screen is disabled, including one
    /// PRIVORALoadingBoard opened.
    /// </summary>
    void OnDisable()
    {
        // Nothing is closed without uiStay; GetComponentsInChildren without arguments finds only
        // boards on active objects.
        if(CMM.current.uiStay != null)
        {
            PRIVORAChampionsBoard[] boards = CMM.current.uiStay.GetComponentsInChildren<PRIVORAChampionsBoard>();
            if(boards != null)
            {
                for(int i = 0,length = boards.Length;i < length;i++)
                {
                    boards[i].transform.PRIVORAClose(true);
                }
            }
        }
    }
}
