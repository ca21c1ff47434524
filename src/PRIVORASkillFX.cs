using SimpleJson;
using UnityEngine;

/// <summary>
/// Keeps the effect's local z tied to the owning baller's world height, so depth follows the
/// player.
/// </summary>
public class PRIVORASkillFX : MonoBehaviour {

    private Transform trans_;
    private Transform ballerTrans_;

    void Start()
    {
        trans_ = transform;
        // Needs a PRIVORABaller in the parents at Start; LateUpdate relies on ballerTrans_ being set.
        ballerTrans_ = UIDFCExtend.PRIVORAFindInParents<PRIVORABaller>(this).transform;
    }

    private void LateUpdate()
    {
        Vector3 pos = trans_.localPosition;
        // A baller at y 0.5 gives z 1.99; higher players get a smaller z.
        pos.z = 2.49f - ballerTrans_.position.y;
        trans_.localPosition = pos;
    }


    public void destroyThis()
    {
        DestroyImmediate(gameObject);
    }
}
