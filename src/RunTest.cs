/*
 * On start, sends the Baller on this object toward the target at runSpeed, once.
 */
using UnityEngine;

public class RunTest : MonoBehaviour
{
    [SerializeField]
    public Transform target;

    [SerializeField]
    public float runSpeed = 3;

    Baller baller_;



	void Start () 
	{
        baller_ = GetComponent<Baller>();
        baller_.ForwardTo(target.transform.position, runSpeed);
	}

}
