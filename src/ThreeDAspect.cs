/*
 * Doubles the aspect ratio of the cameras on the first two children at start, so both children are
 * expected to carry a Camera.
 */
using UnityEngine;

public class ThreeDAspect : MonoBehaviour
{
    protected virtual void Start()
    {
        Transform leftChild = transform.GetChild(0);
        Transform rightChild = transform.GetChild(1);
        Camera leftCamera = leftChild.GetComponent<Camera>();
        leftCamera.aspect *= 2;
        Camera rightCamera = rightChild.GetComponent<Camera>();
        rightCamera.aspect *= 2;
    }
}
