/*
 * Keeps a skill effect's local depth tied to its parent baller's height each frame, using z = 2.49
 * minus the baller's world y, and can destroy itself on request.
 */
using UnityEngine;

public class SkillFX : MonoBehaviour {

    private Transform trans_;
    private Transform ballerTrans_;
    
	void Start () 
    {
        trans_ = transform;
        ballerTrans_ = UIExtend.CCFindInParents<Baller>(this).transform;
    }

    void LateUpdate()
    {
        Vector3 lp = trans_.localPosition;
        lp.z = 2.49f - ballerTrans_.position.y;
        trans_.localPosition = lp;
    }

    public void destroyThis()
    {
        DestroyImmediate(gameObject);
    }
}
