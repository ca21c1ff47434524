/*
 * A MonoBehaviour whose Start and Update methods have empty bodies.
 */
using UniLinq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StepUpgradeFX : MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
