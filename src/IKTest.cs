/*
 * Starts a shoot animation after two seconds. While the PokeShoot state plays outside a
 * transition, it matches the chosen avatar body part to the position of trans.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class IKTest : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        // animator_ is set before the first yield, so it is ready when Update first runs.
        animator_ = GetComponent<Animator>();
        yield return new WaitForSeconds(2);
        animator_.SetFloat("ShootAmount", 12);
        yield return new WaitForSeconds(0.5f);
    }

    // Update is called once per frame
    void Update () {

        if (CoreGameManager.current.football == false) return;

        if (animator_.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.PokeShoot"))
        {
            if (animator_.IsInTransition(0))
                return;

            Debug.Log("Matching:" + trans.position);
            // The weight mask keeps the position fully and gives rotation zero weight, and
            // matching runs between the normalized times matchTargetStart_ and matchTargetStop_.
            animator_.MatchTarget(
                trans.position,
                trans.rotation,
                avatarTarget,
                new MatchTargetWeightMask(new Vector3(1, 1, 1), 0f),
                matchTargetStart_,
                matchTargetStop_
                );

        }
    }

    [Range(0,1)]
    public float matchTargetStart_;
    [Range(0, 1)]
    public float matchTargetStop_ = 0.9f;
    public AvatarTarget avatarTarget = AvatarTarget.RightFoot;

    Animator animator_;
    public Transform trans;
}
