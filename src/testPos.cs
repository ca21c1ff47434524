/*
 * Registers this object's transform with CoreGameManager.current as testPosTrans on Start.
 */
using UnityEngine;

public class testPos : MonoBehaviour
{

    private void Start()
    {
        CoreGameManager.current.testPosTrans = transform;
    }
}
