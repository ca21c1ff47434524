using UnityEngine;

/// <summary>
/// Empty behaviour; both Unity callbacks do nothing, so attaching it has no effect.
/// </summary>
public class RightToMain : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
