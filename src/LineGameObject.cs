using UnityEngine;

/// <summary>
/// A line drawn between two ballers for exeTime seconds (CCFXAutoTime); it follows them while they
/// move, at the fixed height it was drawn at.
/// </summary>
public class LineGameObject : CCFXAutoTime
{
    public Transform trans1;
    public Transform trans2;

    private LineRenderer line_;

    void Update()
    {
        if (line_ == null)
        {
            line_ = GetComponent<LineRenderer>();
        }
        if (trans1 == null || trans2 == null)
        {
            return;
        }
        line_.SetPosition(0, new Vector3(trans1.position.x, 1.2f, trans1.position.z));
        line_.SetPosition(1, new Vector3(trans2.position.x, 1.2f, trans2.position.z));
    }
}
