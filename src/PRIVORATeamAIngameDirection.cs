/*
 * Shows a marker under one teamA baller: the one chasing or holding the ball when teamA attacks,
 * otherwise a defender. It swaps the marker texture by whether that baller's team is attacking.
 * Each LateUpdate chooses the baller, sets the texture, then places the marker 0.18 units ahead of
 * the baller and turns it by yaw only. This happens in Normal play and four passing drills; in any
 * other state the tint is set fully transparent. canBreak and getBaller are virtual, so a subclass
 * can change when the update is skipped and which baller is marked.
 */
using UnityEngine;

public partial class PRIVORATeamAIngameDirection : MonoBehaviour
{
    protected const string colorName_ = "_TintColor";
    protected Color Color_;
    private float deltaOffsetY_ = 0;
    private Material material_;
    [SerializeField]
    private Texture attackTexture_;
    [SerializeField]
    private Texture defenseTexture_;
    protected virtual void Awake()
    {
        // The material and its starting tint are cached once; setEnable restores this tint to show
        // the marker.
        material_ = this.GetComponent<Renderer>().material;
        Color_ = material_.GetColor(colorName_);
    }
    void LateUpdate()
    {
        if (canBreak())
            return;

        var baller = getBaller();

        // The texture is set before the state check, so it can change even while the marker stays
        // hidden; a null baller leaves it unchanged.
        setMainTexture(baller);
        if ((PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.Normal && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame2PersonPass && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGame3PersonPass && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainGameDownPassCenter && baller != null) ||
            (PRIVORACoreGameManager.current.matchState == PRIVORAMatchState.TrainLongPassBall && baller != null)
        )
        {
            setEnable();
            var position = baller.transform.TransformPoint(Vector3.forward * 0.18f);
            // The marker keeps its own height and takes only the baller's yaw.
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

    protected virtual bool canBreak()
    {
        // Unlike the plain marker, this check does not need a last holder, since getBaller has
        // fallbacks.
        return (PRIVORACoreGameManager.current == null || PRIVORACoreGameManager.current.teamA == null);
    }

    protected virtual PRIVORABaller getBaller()
    {
        PRIVORABaller baller;
        // When teamA attacks, the attacking chaser wins over the last holder; otherwise the
        // defensive chaser wins over teamA's best defender. The result can still be null if the
        // chosen fallback is null.
        if (PRIVORACoreGameManager.current.currentAttackingTeam == PRIVORACoreGameManager.current.teamA)
        {
            if (PRIVORACoreGameManager.current.attackChasingBaller == null)
            {
                baller = PRIVORACoreGameManager.current.lastHoldingBaller;
            }
            else
            {
                baller = PRIVORACoreGameManager.current.attackChasingBaller;
            }
        }
        else
        {
            if (PRIVORACoreGameManager.current.defenseChasingBaller == null)
            {
                baller = PRIVORACoreGameManager.current.teamA.myTeamBestDefender;
            }
            else
            {
                baller = PRIVORACoreGameManager.current.defenseChasingBaller;
            }
        }

        return baller;
    }

    void setMainTexture(PRIVORABaller b)
    {
        if (b == null)
            return;

        // Compares the marked baller's team with the attacking team, so a defending teamA player
        // gets the defence texture.
        if (PRIVORACoreGameManager.current.currentAttackingTeam == b.team)
        {
            material_.mainTexture = attackTexture_;
        }
        else
            material_.mainTexture = defenseTexture_;
    }

    void setEnable()
    {
        this.GetComponent<Renderer>().material.SetColor(colorName_, Color_);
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
