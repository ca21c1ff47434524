/*
 * The constructor sets a start position of (-292, 0) and a spacing of 98 along x.
 */
using UnityEngine;

public partial class BenchCardContent : MonoBehaviour
{
    public BenchCardContent()
    {
        startPos = new Vector2(-292f, 0f);
        intervalPos = new Vector2(98f, 0f);
    }

    private Vector2 startPos;
    private Vector2 intervalPos;

    private void Start()
    {
    }
}
