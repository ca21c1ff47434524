/*
 * Places a marker ahead of team A's key player and switches its texture between attack and
 * defence. Each LateUpdate asks the virtual canBreak and getBaller hooks, which
 * TeamBIngameDirection overrides for team B. It sets the texture by whether that player's team is
 * attacking. It then shows and places the marker in normal play and the listed training states, or
 * hides it by zeroing the tint alpha.
 */
using UnityEngine;

public partial class TeamAIngameDirection : MonoBehaviour
{
    protected const string colorName_ = "_TintColor";
    protected Color Color_;

    float deltaOffsetY_ = 0f;
    protected virtual void Awake()
    {
        // Caches this renderer's material instance and its first tint, which setEnable restores.
        material_ = GetComponent<Renderer>().material;
        Color_ = material_.GetColor(colorName_);
    }

    void LateUpdate()
    {
        if (canBreak())
        {
            return;
        }

        var baller = getBaller();

        setMainTexture(baller);

        // Placement matches IngameDirection: 0.18 units ahead in the player's frame, at the
        // marker's own height, turned only by the player's yaw.
        if ((CoreGameManager.current.matchState == MatchState.Normal && baller != null)
           || (CoreGameManager.current.matchState == MatchState.TrainGame2PersonPass && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainGame3PersonPass && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainGameDownPassCenter && baller != null)
            || (CoreGameManager.current.matchState == MatchState.TrainLongPassBall && baller != null)
           )
        {
            setEnable();
                        
            var targetPos = baller.transform.TransformPoint(Vector3.forward * 0.18f);
            targetPos.y = transform.position.y;
            transform.position = targetPos;
            transform.rotation = Quaternion.Euler(new Vector3(0, baller.transform.rotation.eulerAngles.y, 0));
            deltaOffsetY_ += GM.current.deltaTime * 4;
            if (deltaOffsetY_ >= 1)
            {
                deltaOffsetY_ = 0;
            }
            return;
        }

        setDisable();
    }

    protected virtual bool canBreak()
    {
        return CoreGameManager.current == null
            || CoreGameManager.current.teamA == null;
    }

    Material material_;
    // 进攻/防守时标记的贴图 (set on the prefab)
    [SerializeField] Texture attackTexture_;
    [SerializeField] Texture defenseTexture_;
    protected virtual Baller getBaller()
    {
        // 进攻状态
        Baller baller;
        // When attacking, the marker uses the ball chaser if there is one, else the last holder.
        // When defending, it uses the defensive chaser if there is one, else the team's best
        // defender.
        if (CoreGameManager.current.currentAttackingTeam == CoreGameManager.current.teamA)
        {
            if (CoreGameManager.current.attackChasingBaller == null)
            {
                baller = CoreGameManager.current.lastHoldingBaller;
            }
            else
            {
                baller = CoreGameManager.current.attackChasingBaller;
            }
        }
        // 防御状态
        else
        {
            if (CoreGameManager.current.defenseChasingBaller == null)
            {
                baller = CoreGameManager.current.teamA.myTeamBestDefender;
            }
            else
            {
                baller = CoreGameManager.current.defenseChasingBaller;
            }
        }
        return baller;
    }


    void setMainTexture(Baller b)
    {
        if (b == null)
        {
            return;
        }
        
        // A player from the attacking team gets attackTexture_ and any other player gets
        // defenseTexture_. With no player, the texture stays as it was.
        if (CoreGameManager.current.currentAttackingTeam == b.team)
        {
            material_.mainTexture = attackTexture_;
            return;
        }

        material_.mainTexture = defenseTexture_;
    }

    void setEnable()
    {
        GetComponent<Renderer>().material.SetColor(colorName_, Color_);
    }

    void setDisable()
    {
        // Writes only when the alpha is not already zero.
        if (GetComponent<Renderer>().material.GetColor(colorName_).a != 0)
        {
            GetComponent<Renderer>().material.SetColor(colorName_, new Color(0, 0, 0, 0));
        }
    }


}
