using UnityEngine;

/// <summary>
/// Base of a component of which the scene holds one: current is the instance that woke last.
/// </summary>
public class PRIVORAMonoSingleton<T> : MonoBehaviour where T : PRIVORAMonoSingleton<T>
{
    public static T current { get; private set; }

    protected virtual void Awake()
    {
        current = (T)this;
    }
}
