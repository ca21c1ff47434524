using UnityEngine;

/// <summary>
/// 空组件，没有任何行为。
/// </summary>
public class PRIVORABallerShadowController : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
