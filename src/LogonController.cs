/*
 * Exposes a user name InputField to the inspector; no method here reads it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class LogonController : MonoBehaviour
{

    [SerializeField]
    protected InputField userName_;

    // Use this for initialization
    void Start()
    {


    }
    
    public void Logon()
    {

    }
}
