using UnityEngine;
using UnityEngine.UI;
using LitJson;



/// <summary>
/// Has no behaviour; both Unity callbacks are empty.
/// </summary>
public class CCBoardController : MonoBehaviour {


    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


}
