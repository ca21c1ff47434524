/*
 * Shows a direction marker in front of the selected player during normal play and the listed
 * training modes. Otherwise it hides the marker by zeroing the tint alpha.
 */
using UnityEngine;

public class IngameDirection : MonoBehaviour
{
    const string colorName_ = "_TintColor";
    Color attackColor_;

    void Awake()
    {
        // Reading .material gives this renderer its own material copy. Its starting tint is the
        // colour setEnable restores.
        attackColor_ = GetComponent<Renderer>().material.GetColor(colorName_);
    }

    float deltaOffsetY_ = 0f;

    void LateUpdate()
    {
        // Nothing is shown or hidden until the manager, team A and a last ball holder all exist.
        if (CoreGameManager.current == null
        || CoreGameManager.current.teamA == null
        || CoreGameManager.current.lastHoldingBaller == null)
        {
            return;
        }

        var baller = CoreGameManager.current.selectedBaller;
        if ((CoreGameManager.current.matchState == MatchState.Normal && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainLongPassBall && baller != null)
            )
        {
            setEnable();

            // The marker sits 0.18 units ahead in the player's local frame, keeps its own height
            // and turns only around y to match the player's heading.
            var targetPos = baller.transform.TransformPoint(Vector3.forward * 0.18f);
            targetPos.y = transform.position.y;
            transform.position = targetPos;
            transform.rotation = Quaternion.Euler(new Vector3(0, baller.transform.rotation.eulerAngles.y, 0));

            // Grows by 4 per second and wraps to 0 at 1, a cycle of about a quarter second.
            deltaOffsetY_ += GM.current.deltaTime * 4;
            if (deltaOffsetY_ >= 1)
            {
                deltaOffsetY_ = 0;
            }
            return;
        }

        setDisable();
    }

    void setEnable()
    {
        GetComponent<Renderer>().material.SetColor(colorName_, attackColor_);
    }

    void setDisable()
    {
        if (GetComponent<Renderer>().material.GetColor(colorName_).a != 0)
        {
            GetComponent<Renderer>().material.SetColor(colorName_, new Color(0, 0, 0, 0));
        }
    }


}
