using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tip base with an overridable empty Awake and empty OnDestroy.
/// </summary>
public class CCUITip : MonoBehaviour
{
    protected virtual void Awake()
    {
    }

    void OnDestroy()
    {

    }
}
