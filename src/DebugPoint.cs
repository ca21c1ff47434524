using UnityEngine;

/// <summary>
/// Has no behaviour; only the component's Transform is useful.
/// </summary>
public class DebugPoint : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
