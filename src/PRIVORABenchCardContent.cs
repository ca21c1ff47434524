/*
 * Holds a start position of (-292, 0) and a step of (98, 0), both set in the constructor; Start is
 * empty.
 */
using SimpleJson;

using LitJson;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class PRIVORABenchCardContent : MonoBehaviour
{
    private Vector2 startPos;
    private Vector2 intervalPos;

    public PRIVORABenchCardContent()
    {
        startPos = new Vector2(-292, 0);
        intervalPos = new Vector2(98f, 0f);
    }
    
    void Start()
    {

    }
}
