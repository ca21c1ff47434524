/*
 * Each normal-play frame, moves a goalkeeper standing within 36 units of z zero on the side away
 * from its own goal back to z 36.5 on its own side.
 */
using UnityEngine;

public class PRIVORACorrectGKBaller : MonoBehaviour
{
    private Transform trans_;
    private PRIVORAGoalKeeper baller;
    // Start is called before the first frame update
    void Start()
    {
        trans_ = gameObject.GetComponent<Transform>();
        baller = base.GetComponent<PRIVORAGoalKeeper>();
    }

    // Update is called once per frame
    void Update()
    {
        if (PRIVORACoreGameManager.current == null)
        {
            return;
        }
        if (Mathf.Abs(trans_.position.z) < 36 && PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal)
        {
            // At z of zero this is 0/0, which gives NaN, so neither test below passes and the
            // keeper stays where it is.
            var thisball_side_flag = trans_.position.z / Mathf.Abs(trans_.position.z);
            if (baller != null)
            {
                var ball_side_flag = Mathf.Abs(baller.team.goalmouthCenterPoint.z) / baller.team.goalmouthCenterPoint.z;
                if (thisball_side_flag > 0 && ball_side_flag < 0 || thisball_side_flag < 0 && ball_side_flag > 0)
                {
                    // Example: own goal at z -50 and keeper at z 10 give flags of 1 and -1, so z
                    // becomes -36.5.
                    trans_.position = new Vector3(trans_.position.x, trans_.position.y, ball_side_flag * 36.5f);
                    Debug.LogError(baller.data.name + " is right side ");
                }
            }
        }
    }
}
