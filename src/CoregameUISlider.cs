/*
 * Holds a progress Text reference and calls setProgressValue once every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoregameUISlider : MonoBehaviour
{
    [SerializeField] protected Text progressValue_;

    private void setProgressValue()
    {
    }


    private void Update()
    {
        setProgressValue();
    }

}
