using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// No behaviour yet beyond an empty Start.
/// </summary>
public class PRIVORACupBaller : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
  
    }
}
