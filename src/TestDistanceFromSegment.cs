using UnityEngine;
public class TestDistanceFromSegment : MonoBehaviour
{
    private Baller baller_;
    void Start()
    {
        // Only the first Baller found under this object is kept.
        baller_ = GetComponentInChildren<Baller>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
