/*
 * Shows a direction marker under the selected baller during normal play and four passing drills,
 * and hides it otherwise. It runs in LateUpdate, so it reads the baller's pose after that frame's
 * movement. The marker sits 0.18 units ahead of the baller and turns only by yaw. It is shown by
 * restoring the tint colour captured in Awake and hidden by setting that tint fully transparent.
 */
using UnityEngine;

public class PRIVORAIngameDirection : MonoBehaviour
{
    private const string colorName_ = "_TintColor";
    private Color attackColor_;
    private float deltaOffsetY_ = 0;
    private void Awake()
    {
        attackColor_ = this.GetComponent<Renderer>().material.GetColor(colorName_);
    }
    void LateUpdate()
    {
        // Nothing is changed until the manager, teamA and a last holder exist, so the marker keeps
        // its previous visibility.
        if (PRIVORACoreGameManager.current == null
        || PRIVORACoreGameManager.current.teamA == null
        || PRIVORACoreGameManager.current.lastHoldingBaller == null)
            return;
        var baller = PRIVORACoreGameManager.current.selectedBaller;
        if ((PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && baller != null)
        )
        {
            setEnable();
            var position = baller.transform.TransformPoint(Vector3.forward * 0.18f);
            // Keeps the marker's own height, so it stays at ground level whatever the baller's
            // height.
            position.y = this.transform.position.y;
            this.transform.position = position;
            this.transform.rotation = Quaternion.Euler(0, baller.transform.rotation.eulerAngles.y, 0);
            // Advances four units per second and wraps at 1, so it cycles every 0.25 s.
            deltaOffsetY_ = deltaOffsetY_ + CMM.current.deltaTime * 4;
            if (deltaOffsetY_ >= 1)
            {
                deltaOffsetY_ = 0;
            }
        }
        else
        {
            setDisable();
        }
    }

    void setEnable()
    {
        this.GetComponent<Renderer>().material.SetColor(colorName_, attackColor_);
    }
    void setDisable()
    {
        // The colour is written only when it is not already transparent.
        if (this.GetComponent<Renderer>().material.GetColor(colorName_).a != 0)
        {
            this.GetComponent<Renderer>().material.SetColor(colorName_, new Color(0, 0, 0, 0));
        }
    }
}
