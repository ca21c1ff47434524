using UnityEngine;
/// <summary>
/// Has no behaviour. Attaching it changes nothing at run time.
/// </summary>
[IFix.Patch]
public class CCAsyncNetEnityManager : MonoBehaviour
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
