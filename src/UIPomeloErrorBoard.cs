/*
 * Registers itself as CMM.current.uiPomeloErrorBoard and keeps its parent object alive across
 * scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPomeloErrorBoard : MonoBehaviour
{
    void Awake()
    {
        CMM.current.uiPomeloErrorBoard = this;
    }

    private void Start()
    {
        DontDestroyOnLoad(transform.parent.gameObject);
    }
}
