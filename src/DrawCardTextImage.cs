using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Empty behaviour; its lifecycle hooks do nothing.
/// </summary>
public class DrawCardTextImage : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {

    }
	
	// Update is called once per frame
    private void Update() 
    {
        
    }
}
