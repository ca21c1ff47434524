using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DisableAllCamera : MonoBehaviour
{

    // Use this for initialization
    IEnumerator Start()
    {
        // Waits until the camera switcher exists, since it may be created after this script
        // starts; disabling it earlier would throw.
        while (CoreGameManager.current.switchCameras == null)
            yield return new WaitForEndOfFrame();
        CoreGameManager.current.switchCameras.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
