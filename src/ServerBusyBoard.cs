/*
 * Holds a serialized error log text reference; its Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ServerBusyBoard : MonoBehaviour
{
    [SerializeField]
    protected Text errorLogText_;

    void Start()
    {
        
    }
}
