/*
 * Accepts a string through OnChange and does nothing with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplaySwitchInfo : MonoBehaviour {
    
    public void OnChange(string current)
    {
    }

}
