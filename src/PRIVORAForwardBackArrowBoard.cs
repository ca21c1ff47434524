using UnityEngine;
using UnityEngine.UI;

///<summary >
///前进后退按钮
///</summary>
public class PRIVORAForwardBackArrowBoard : MonoBehaviour
{
    ///<summary >
    ///后退按钮
    ///</summary>
    [SerializeField] public Button backButton;

    ///<summary >
    ///前进按钮
    ///</summary>
    [SerializeField] public Button forwardButton;

    /// <summary>
    /// Listeners for both arrows are added by whichever board owns this component.
    /// </summary>
    private void Start()
    {
      
    }
}
