/*
 * Resolves which players a skill buff targets and resyncs the caster's hp cap. It also manages
 * visual effects on players, on the ball and in a shared object pool. canPass looks for a teammate
 * worth passing to, and on some random rolls it narrows the candidates through
 * getNoneOffLineBallers. isBallerOffLine separately tests whether a player is past the opponents'
 * deepest outfield player. getBuffBallersList, noneOffLineBallers and canPassBallers are member
 * lists cleared at the start of each call, so callers get fresh arrays but must not read the lists
 * between calls; registered fixed-update sources are stepped from LateUpdate, and the AI helpers
 * flag a player's named AI as ready to run.
 */
using UnityEngine;
using System.Collections;
using System; 

using System.Collections.Generic;

using System.Linq;
using IFix;

public partial class PRIVORACoreGameManager : MonoBehaviour, IDFCFixedUpdateDispatcher
{
    /// <summary>
    /// Turns buffWrapper.target into players: 0 is the caster, 1 is the ball holder, and other
    /// values are read as four digits ABCC, where A is 1 for the caster's team or 2 for the
    /// opponents, B is the kind of selection and CC its detail. For example, 1203 gives first 1,
    /// second 2 and third 3, which adds every teammate whose positionType is M. Codes with no
    /// matching branch add nothing, some of them with an error log; cardSkill is only used in those
    /// logs.
    /// </summary>
    private PRIVORABaller[] getBuffBallers(PRIVORABaller currentBaller, PRIVORABaller nextBaller, DFCBUFFWrapper buffWrapper, PRIVORACardSkill cardSkill)
    {
        // The nextBaller argument is replaced here by current.receivingBaller, so every "next
        // player" target follows the manager's receiving player whatever the caller passed.
        nextBaller = current.receivingBaller;
        PRIVORABaller lastHoldingBaller = current.lastHoldingBaller;
        this.getBuffBallersList.Clear();
        if (buffWrapper.target == 0)
        {
            this.getBuffBallersList.Add(currentBaller);
        }
        else if (buffWrapper.target == 1)
        {
            if (this.possessingBaller != null)
            {
                // Also records the holder in tempLastPossessingBaller before adding it.
                this.tempLastPossessingBaller = this.possessingBaller;
                this.getBuffBallersList.Add(this.tempLastPossessingBaller);
            }
            else
            {
                // With no holder, this reads the manager's own lastHoldingBaller field rather than
                // the local copy taken from current above.
                this.getBuffBallersList.Add(this.lastHoldingBaller);
            }
        }
        else
        {
            // Out-of-range codes are only logged and decoding still continues, so 12345 gives
            // first 12 and ends in the final error branch.
            if (buffWrapper.target < 1000 || buffWrapper.target > 9999)
            {
                Debug.LogError(string.Format("PRIVORACoreGameManager::getBuffBallers: buff({0}) in PRIVORASkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
            }

            // second is the hundreds digit and third is the last two digits, so third runs from 0
            // to 99; for example, 1312 gives first 1, second 3 and third 12.
            int first = buffWrapper.target / 1000;
            int second = (buffWrapper.target % 1000) / 100;
            int third = (buffWrapper.target % 1000) % 100;
            if (first == 1)
            {
                if (second == 1)
                {
                    if (third == 1)
                    {
                        if (nextBaller != null)
                        {
                            this.getBuffBallersList.Add(nextBaller);
                        }
                    }
                    else if (third == 2)
                    {
                        if (lastHoldingBaller != null)
                        {

                            // Takes the second entry of the list findNearbyBallers builds around
                            // the last holder, so that list needs at least two entries or the
                            // index throws.
                            List<PRIVORABaller> holdBallers = currentBaller.team.findNearbyBallers(lastHoldingBaller.transform.position);
                            this.getBuffBallersList.Add(holdBallers[1]);
                        }
                    }
                    else if (third == 3)
                    {
                        // Detail 3 adds the whole team, goalkeeper included; 4 leaves out
                        // positionType GK; 5 also leaves out anyone whose skillId1 is 1156.
                        this.getBuffBallersList.AddRange(currentBaller.team.ballers);
                    }
                    else if (third == 4)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                         where a.positionType != PRIVORACardPostionMini.GK
                                                         select a);
                    }
                    else if (third == 5)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                         where a.positionType != PRIVORACardPostionMini.GK && a.data.skillId1 != 1156
                                                         select a);
                    }
                    else if (third == 6 && currentBaller.team.myTeamBestDefender != null)
                    {
                        // Reached only when myTeamBestDefender is set; with third 6 and no best
                        // defender the chain falls to the third == 7 test, which fails, so nothing
                        // is added.
                        this.getBuffBallersList.Add(currentBaller.team.myTeamBestDefender);
                    }
                    else if (third == 7)
                    {
                        // Code 1117 adds the caster first and then every teammate with
                        // positionType ST, so a striker caster listed in team.ballers appears
                        // twice.
                        this.getBuffBallersList.Add(currentBaller);
                        this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                         where a.positionType == PRIVORACardPostionMini.ST
                                                         select a);
                    }
                }
                else if (second == 2)
                {
                    if (third == 1)
                    {
                        // Selection 2 uses the coarse positionType: detail 1 is the goalkeeper, 2
                        // is B, 3 is M and 4 is ST, and any other detail only logs.
                        this.getBuffBallersList.Add(currentBaller.team.GKBaller);
                    }
                    else if (third == 2)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                         where a.positionType == PRIVORACardPostionMini.B
                                                         select a);
                    }
                    else if (third == 3)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                         where a.positionType == PRIVORACardPostionMini.M
                                                         select a);
                    }
                    else if (third == 4)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                         where a.positionType == PRIVORACardPostionMini.ST
                                                         select a);
                    }
                    else
                    {
                        Debug.LogError(string.Format("PRIVORACoreGameManager::getBuffBallers: buff({0}) in PRIVORASkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
                    }
                }
                else if (second == 3)
                {
                    // Selection 3 compares footballerPosition1, cast to int, with third; values
                    // outside 1 to 12 are logged but the filter still runs.
                    if (third < 1 || third > 12)
                    {
                        Debug.LogError(string.Format("PRIVORACoreGameManager::getBuffBallers: buff({0}) in PRIVORASkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
                    }
                    this.getBuffBallersList.AddRange(from a in currentBaller.team.ballers
                                                     where (int)a.data.footballerPosition1 == third
                                                     select a);
                }
                else if (second == 4)
                {
                    // Selection 4 passes third squared to findNearbyBallers around the caster, so
                    // 1405 passes 25.
                    this.getBuffBallersList.AddRange(currentBaller.team.findNearbyBallers(currentBaller.transform.position, 0, third * third));
                }
            }
            else if (first == 2)
            {
                if (second == 1)
                {
                    if (third == 1)
                    {
                        // Tries in order the ball holder if on the other team, then the last
                        // holder if on the other team, then the receiving player whatever its
                        // team.
                        if (this.possessingBaller != null && this.possessingBaller.team == currentBaller.theOtherTeam)
                        {
                            this.getBuffBallersList.Add(this.possessingBaller);
                        }
                        else if (lastHoldingBaller != null && lastHoldingBaller.team == currentBaller.theOtherTeam)
                        {
                            this.getBuffBallersList.Add(lastHoldingBaller);
                        }
                        else if (nextBaller != null)
                        {
                            this.getBuffBallersList.Add(nextBaller);
                        }
                    }
                    else if (third == 2)
                    {
                        if (lastHoldingBaller != null)
                        {
                            // Same second-entry rule as the own-team case, but over the opposing
                            // team's nearby list.
                            List<PRIVORABaller> holdBallers = currentBaller.theOtherTeam.findNearbyBallers(lastHoldingBaller.transform.position);
                            this.getBuffBallersList.Add(holdBallers[1]);
                        }
                    }
                    else if (third == 3)
                    {
                        // Codes 2113 to 2116 mirror 1113 to 1116 on theOtherTeam; 2117 matches no
                        // branch and adds nothing.
                        this.getBuffBallersList.AddRange(currentBaller.theOtherTeam.ballers);
                    }
                    else if (third == 4)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.theOtherTeam.ballers
                                                         where a.positionType != PRIVORACardPostionMini.GK
                                                         select a);
                    }
                    else if (third == 5)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.theOtherTeam.ballers
                                                         where a.positionType != PRIVORACardPostionMini.GK && a.data.skillId1 != 1156
                                                         select a);
                    }
                    else if (third == 6 && currentBaller.theOtherTeam.myTeamBestDefender != null)
                    {
                        this.getBuffBallersList.Add(currentBaller.theOtherTeam.myTeamBestDefender);
                    }
                }
                else if (second == 2)
                {
                    if (third == 1)
                    {
                        this.getBuffBallersList.Add(currentBaller.theOtherTeam.GKBaller);
                    }
                    else if (third == 2)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.theOtherTeam.ballers
                                                         where a.positionType == PRIVORACardPostionMini.B
                                                         select a);
                    }
                    else if (third == 3)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.theOtherTeam.ballers
                                                         where a.positionType == PRIVORACardPostionMini.M
                                                         select a);
                    }
                    else if (third == 4)
                    {
                        this.getBuffBallersList.AddRange(from a in currentBaller.theOtherTeam.ballers
                                                         where a.positionType == PRIVORACardPostionMini.ST
                                                         select a);
                    }
                    else
                    {
                        Debug.LogError(string.Format("PRIVORACoreGameManager::getBuffBallers: buff({0}) in PRIVORASkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
                    }
                }
                else if (second == 3)
                {
                    if (third < 1 || third > 12)
                    {
                        Debug.LogError(string.Format("PRIVORACoreGameManager::getBuffBallers: buff({0}) in PRIVORASkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
                    }
                    this.getBuffBallersList.AddRange(from a in currentBaller.theOtherTeam.ballers
                                                     where (int)a.data.footballerPosition1 == third
                                                     select a);
                }
                else if (second == 4)
                {
                    // Mirrors selection 4 on the opposing team, still centred on the caster's
                    // position.
                    this.getBuffBallersList.AddRange(currentBaller.theOtherTeam.findNearbyBallers(currentBaller.transform.position, 0, third * third));
                }
            }
            else
            {
                Debug.LogError(string.Format("PRIVORACoreGameManager::getBuffBallers: buff({0}) in PRIVORASkillData({1})'s value error!", buffWrapper.buff.id, cardSkill.id));
            }
        }

        // Runs for every target code. When the caster's cap differs from data.energy, hp rises by
        // any increase in the cap and is then clamped to the new cap. For example, cap 100, energy
        // 120 and hp 80 give hp 100 and cap 120, while cap 100, energy 90 and hp 95 give hp 90;
        // lastHpValue keeps the hp from before the change.
        if (currentBaller.hpMaxValue != currentBaller.data.energy)
        {
            currentBaller.lastHpValue = currentBaller.hpValue;
            currentBaller.hpValue = currentBaller.hpValue + Mathf.Max(currentBaller.data.energy - currentBaller.hpMaxValue, 0);
            currentBaller.hpMaxValue = currentBaller.data.energy;
            currentBaller.hpValue = Mathf.Min(currentBaller.hpMaxValue, currentBaller.hpValue);
        }

        // ToArray copies the shared list, so the result stays valid after the next call clears it.
        return this.getBuffBallersList.ToArray();
    }

    /// <summary>
    /// Each key maps to an ArrayList of objects; a new key starts its own list, and nothing
    /// prevents the same object being added twice.
    /// </summary>
    public void AddGameObject(string key, GameObject pooledObject)
    {
        if (gameObjectPool.ContainsKey(key))
        {
            this.gameObjectPool[key].Add(pooledObject);
        }
        else
        {
            gameObjectPool[key] = new ArrayList { pooledObject };
        }
    }

    /// <summary>
    /// This only deactivates pooled objects; nothing is removed from the pool. Destroyed entries
    /// fail the null check. Objects that carry DFCFXAutoTime or PRIVORAOtherTeamShootScoreFlyingText
    /// are left as they are.
    /// </summary>
    public void clearGameObject()
    {
        foreach (KeyValuePair<string, ArrayList> currGameObject in this.gameObjectPool)
        {
            foreach (GameObject currObject in currGameObject.Value)
            {
                if (currObject != null)
                {
                    var fxtimer = currObject.gameObject.GetComponent<DFCFXAutoTime>();
                    if (fxtimer || currObject.gameObject.GetComponent<PRIVORAOtherTeamShootScoreFlyingText>())
                        continue;
                    if (currObject.gameObject.activeSelf)
                    {
                        currObject.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public GameObject showSkillEffect(Transform parent, int fxId)
    {
        // The prefab path is the fixed folder with fxId as its last part, so fxId 12 loads
        // ".../PRIVORASkill/12".
        var sfxRoot = "Prefabs/PRIVORACoreGame/PRIVORASkillEffect/PRIVORASkill/" + fxId;
        // Each call instantiates a new copy, and the returned object is not registered in
        // gameObjectPool.
        GameObject skillFx = GameObject.Instantiate(PRIVORAGameManager.loadAsset<GameObject>(sfxRoot));
        // Passing false keeps the prefab's local position, rotation and scale relative to parent
        // instead of its world placement.
        skillFx.transform.SetParent(parent, false);
        DFCFXAutoTime fxAutotime = skillFx.transform.PRIVORAGetAnyComponent<DFCFXAutoTime>();
        if (fxAutotime != null)
        {
            // Elapsed time is zeroed before Init_Start is called on the new instance.
            fxAutotime.currentElapsedTime = 0f;
            fxAutotime.Init_Start();
        }
        return skillFx;
    }
    public void removeSkillEffect(Transform parent)
    {
        var buffSkillTag = "Buff_Skill_Tag";
        // max is captured once, so the extra check below stops GetChild being called with an index
        // past a child count that has since dropped.
        for (int i = 0, max = parent.childCount; i < max; i++)
        {
            if (i < parent.childCount)
            {
                var child = parent.GetChild(i);
                // Only children tagged Buff_Skill_Tag are hidden; they stay under parent and can
                // be shown again.
                if (child != null && child.CompareTag(buffSkillTag))
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Toggles every direct child of the ball whose name equals name exactly; deeper descendants
    /// are not searched, and no match changes nothing.
    /// </summary>
    public void showOrHideBallFx(bool enbale, string name)
    {

        PRIVORAFootball footBall = PRIVORACoreGameManager.current.football;
        for (int i = 0, max = footBall.transform.childCount; i < max; i++)
        {
            Transform trans = footBall.transform.GetChild(i);
            if (trans != null && trans.name.Equals(name))
            {
                trans.gameObject.SetActive(enbale);
            }
        }
    }

    public void hideBallAllFx()
    {
        // Hides every direct child of the ball whatever its tag or name.
        PRIVORAFootball footBall = PRIVORACoreGameManager.current.football;
        for (int i = 0, max = footBall.transform.childCount; i < max; i++)
        {
            Transform trans = footBall.transform.GetChild(i);
            if (trans != null)
            {
                trans.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each enable adds a new CanYing, so enabling twice leaves two; disabling destroys only the
    /// first one that GetComponent returns.
    /// </summary>
    public void showOrHideMessiFx(Transform trans, bool enbale)
    {
        if (enbale == true)
        {
            trans.gameObject.AddComponent<CanYing>();
        }

        else
        {
            Destroy(trans.gameObject.GetComponent<CanYing>());
        }
    }
    /// <summary>
    /// 萧非夏专属特效
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="enbale"></param>
    public void showOrHideXiaoFeiXiaFx(Transform trans, bool enbale)
    {
        // Follows the same rule as the CanYing toggle: repeated enables stack components, and a
        // disable removes one.
        if (enbale == true)
        {
            trans.gameObject.AddComponent<XiaoFeiXiaCanYing>();
        }

        else
        {
            Destroy(trans.gameObject.GetComponent<XiaoFeiXiaCanYing>());
        }
    }
    /// <summary>
    /// ball技能特效
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="enbale"></param>
    /// <param name="name"></param>
    public void showOrHideBallerFx(Transform trans, bool enbale, string name)
    {
        // Like the ball toggle, but it searches the direct children of trans.
        for (int i = 0, max = trans.childCount; i < max; i++)
        {
            Transform child = trans.GetChild(i);
            if (child != null && child.name.Equals(name))
            {
                child.gameObject.SetActive(enbale);
            }
        }
    }

    public void hideBallerAllFx(Transform trans)
    {
        // Unlike hideBallAllFx, this hides only the children tagged Buff_Skill_Tag.
        var buff_skill_tag = "Buff_Skill_Tag";
        for (int i = 0, max = trans.childCount; i < max; i++)
        {
            Transform child = trans.GetChild(i);
            if (child != null && child.CompareTag(buff_skill_tag))
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public void showOrHideEffect(GameObject gameobject, bool enable)
    {
        // Unity's bool check treats a destroyed object as false, so it is skipped; every direct
        // child is set to enable, but the object itself is left unchanged.
        if (gameobject)
        {
            for (int i = 0, max = gameobject.transform.childCount; i < max; i++)
            {
                gameobject.transform.GetChild(i).gameObject.SetActive(enable);
            }
        }
    }

    public void ballFlyDelayTime(string ballSkillName, float time=0.2f, float duration=0.5f)
    {
        StartCoroutine(delayTime(ballSkillName, time, duration));
    }

    private IEnumerator delayTime(string ballSkillName, float time = 0.2f, float duration = 0.5f)
    {
        yield return 0;
    }
   

    /// <summary>
    /// Positions are multiplied by the team's attackForward.z, so a larger value is further forward
    /// for that team. The surviving players are sorted ascending by gradeData.holdGrade, and
    /// canPass takes the last one as its choice.
    /// </summary>
    public PRIVORABaller[] getNoneOffLineBallers(PRIVORABaller[] ballers, PRIVORABaller ignoreBaller)
    {
        this.noneOffLineBallers.Clear();
        PRIVORABaller[] otherTeamBallers = ignoreBaller.theOtherTeam.ballers;
        foreach (var baller in ballers)
        {
            // ignoreBaller is the passer, and here goalkeepers are identified by
            // scopeOfActivities.
            if (baller == ignoreBaller || baller.scopeOfActivities.cardPosition == PRIVORACardPostion.GK)
            {
                continue;
            }

            // needJudge is true when the player's projected position is above zero and ahead of
            // the ball along his attack direction.
            bool needJudge = (baller.transform.position.z * baller.team.attackForward.z) > 0f && (baller.transform.position.z * baller.team.attackForward.z) > (current.football.transform.position.z * baller.team.attackForward.z) ? true : false;
            int holdNuum = 0;
            if (needJudge)
            {
                for (int i = 0, max = otherTeamBallers.Length; i < max; i++)
                {
                    var otherBaller = otherTeamBallers[i];
                    // Here opposing goalkeepers are identified by formationPosInfo rather than by
                    // scopeOfActivities.
                    if (otherBaller.formationPosInfo.cardPosition == PRIVORACardPostion.GK)
                    {
                        continue;
                    }
                    // Counts opponents whose projection is below the player's, that is, behind him
                    // along his team's attack direction.
                    if ((otherBaller.transform.position.z * baller.team.attackForward.z) < (baller.transform.position.z * baller.team.attackForward.z))
                    {
                        holdNuum++;
                    }

                }
            }
            // A player who needs judging is dropped once ten or more non-goalkeeper opponents are
            // behind him.
            if (!needJudge || holdNuum < 10)
            {
                // A player is also dropped when the passer is at least 25 units further forward:
                // passer 30 and player 4 differ by 26, so he is excluded, while 20 and 4 differ by
                // 16, so he stays.
                if (!((ignoreBaller.transform.position.z * ignoreBaller.team.attackForward.z) > (baller.transform.position.z * baller.team.attackForward.z) && ((ignoreBaller.transform.position.z * ignoreBaller.team.attackForward.z) - (baller.transform.position.z * baller.team.attackForward.z)) >= 25f))
                {
                    this.noneOffLineBallers.Add(baller);
                }
            }

        }
        return this.noneOffLineBallers.OrderBy(a => a.gradeData.holdGrade).ToArray();
    }

    public bool isBallerOffLine(PRIVORABaller b)
    {
        if (b == null) return false;
        IEnumerable<PRIVORABaller> otherTeamBallers = from a in b.theOtherTeam.ballers
                                                  where a.positionType != PRIVORACardPostionMini.GK
                                                  select a;
        // Opposing outfielders are sorted by z distance to their team's goalmouth centre;
        // holdBallers[0] is the closest, and an empty list makes that index throw.
        PRIVORABaller[] holdBallers = otherTeamBallers.OrderBy(a => Mathf.Abs(a.team.goalmouthCenterPoint.z - a.transform.position.z)).ToArray();
        float minDis = Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z - b.transform.position.z);
        float holdMinDis = Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z - holdBallers[0].transform.position.z);
        // goalSide and ballerSide are the signs, +1 or -1, of the z values, telling which side of
        // z = 0 the goal and the player lie on.
        int goalSide = (int)(b.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z));

        float ballDis = Mathf.Abs(b.theOtherTeam.goalmouthCenterPoint.z - football.transform.position.z);
        int ballerSide = (int)(b.transform.position.z / Mathf.Abs(b.transform.position.z));
        // For example, with the goal at z 50, the player at 45, the deepest outfielder at 42 and
        // the ball at 30, the distances are 5, 8 and 20 and both signs match, so the result is
        // true.
        if (goalSide == ballerSide && minDis < holdMinDis && minDis < ballDis)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scales direction by length, rotates it in the XZ plane by angle degrees, drops y and adds
    /// initPoint. For example, direction (0,0,1), angle 90 and length 2 give x = -2 and z = 0, so
    /// the result is initPoint + (-2, 0, 0).
    /// </summary>
    public Vector3 generatePointByDirection(Vector3 initPoint, Vector3 direction, float angle, float length)
    {

        var currentAngle = angle * Mathf.Deg2Rad;
        direction *= length;

        float x = direction.x * Mathf.Cos(currentAngle) - direction.z * Mathf.Sin(currentAngle);
        float z = direction.x * Mathf.Sin(currentAngle) + direction.z * Mathf.Cos(currentAngle);

        Vector3 result = new Vector3(x, 0f, z);
        return initPoint + result;
    }

    /// <summary>
    /// Returns true only when the baller holds the ball, isn't receiving and may pass. He must also
    /// not be the teammate nearest the attacked goal, have no opponent close ahead of him, and have
    /// a chosen teammate more than 4 units away.
    /// </summary>
    public bool canPass(PRIVORABaller currentBaller)
    {
        var baller = currentBaller;
        if (current.possessingBaller != baller)
            return false;
        if (baller == current.receivingBaller)
            return false;
        if (!baller.isCanPass)
            return false;
        // The reference point lies on the opponents' side at z equal to half the field length,
        // with the sign taken from their goal.
        var goalSide = currentBaller.theOtherTeam.goalmouthCenterPoint.z / Mathf.Abs(currentBaller.theOtherTeam.goalmouthCenterPoint.z);

        float dis = float.MaxValue;
        PRIVORABaller nearBaller = null;
        for (int i = 0; i < baller.team.ballers.Length; i++)
        {
            var teammate = baller.team.ballers[i];
            var goalCenterDis = currentBaller.disBetweenTwoPoints(teammate.transform.position, new Vector3(0, 0, goalSide * DFCGM.current.field.Length * 0.5f));
            if (goalCenterDis < dis)
            {
                dis = goalCenterDis;
                nearBaller = teammate;
            }
        }
        // The loop includes the passer himself, so when he is his team's closest player to that
        // point no pass is offered.
        if (nearBaller != null && nearBaller == currentBaller)
        {
            return false;
        }
        bool isHaveBallerOnPass = false;
        // The loop starts at index 1, so the opponent at index 0 is never tested. Atan2(x, z) in
        // the passer's local space is the angle off his facing; local (3,0,3) gives 45 degrees,
        // inside the 60-degree cone, and any such opponent under 5 units away blocks the pass.
        for (int i = 1; i < baller.theOtherTeam.ballers.Length; i++)
        {
            var opponent = baller.theOtherTeam.ballers[i];
            var opponentDis = currentBaller.disBetweenTwoPoints(currentBaller.transform.position, opponent.transform.position);
            Vector3 localPos = currentBaller.transform.InverseTransformPoint(opponent.transform.position);
            float angle = Mathf.Atan2(localPos.x, localPos.z) * Mathf.Rad2Deg;
            if (Mathf.Abs(angle) <= 60.0f)
            {
                if (opponentDis < 5)
                {
                    isHaveBallerOnPass = true;
                    nearBaller = opponent;
                    break;
                }
            }
        }
        if (isHaveBallerOnPass)
        {
            return false;
        }

        PRIVORABaller[] ballers = baller.team.ballers;
        // Candidates are narrowed through getNoneOffLineBallers only when this roll is 5 or more;
        // otherwise the whole team is considered.
        if (PRIVORAMath.Randaom1_101() >= 5)
        {
            ballers = current.getNoneOffLineBallers(baller.team.ballers, baller);
        }
        // One roll serves every candidate: above 30, teammates not ahead of the passer along the
        // attack axis are skipped, and at 30 or below they stay eligible.
        var lucky = PRIVORAMath.Randaom1_101();
        this.canPassBallers.Clear();
        foreach (var candidate in ballers)
        {
            if (candidate.scopeOfActivities.cardPosition == PRIVORACardPostion.GK)
            {
                continue;
            }
            // Skips candidates that are waiting on an animation or whose hardTime is above zero.
            if (candidate.needWaitAnimationFinish)
            {
                continue;
            }
            if (candidate.hardTime > 0)
                continue;
            if (candidate == baller)
            {
                continue;
            }
            if (candidate.transform.position.z * baller.team.attackForward.z <= baller.transform.position.z * baller.team.attackForward.z && lucky > 30)
            {
                continue;
            }
            this.canPassBallers.Add(candidate);
        }
        // The ascending sort puts the highest holdGrade last; with no candidates ballerOnPass
        // stays the passer, and the result is false.
        var sortBallers = this.canPassBallers.OrderBy(a => a.gradeData.holdGrade).ToArray();
        PRIVORABaller ballerOnPass = baller;
        if (sortBallers.Length > 0)
        {
            ballerOnPass = sortBallers[sortBallers.Length - 1];
        }
        bool isCanPass = false;
        // Even a chosen teammate is rejected if he is 4 units or less from the passer.
        if (ballerOnPass != baller && Vector3.Distance(baller.transform.position, ballerOnPass.transform.position) > 4.0f)
        {
            isCanPass = true;
        }
        return isCanPass;
    }

    /// <summary>
    /// Registered sources are stepped from LateUpdate once per frame, in registration order.
    /// </summary>
    public void AddFixedUpdateSource(IDFCFixedUpdateSource source)
    {
        fixedUpdateList_.Add(source);
    }

    public void RemoveFixedUpdateSource(IDFCFixedUpdateSource source)
    {
        fixedUpdateList_.Remove(source);
    }
    private void LateUpdate()
    {
        if (fixedUpdateList_.Count == 0)
            return;

        // Count is re-read on each pass, so a source added during an update also runs in this
        // frame.
        for (int i = 0; i < fixedUpdateList_.Count; i++)
        {
            fixedUpdateList_[i].CCFixedUpdate();
        }
    }

    /// <summary>
    /// Resets the ball controller's AI and then swaps the teamA and teamB references on current; a
    /// second call restores the original order.
    /// </summary>
    public void resetAI()
    {
        football.GetComponent<PRIVORAFootballController>().resetAI();
        PRIVORATeam oldTeamA = current.teamA;
        current.teamA = current.teamB;
        current.teamB = oldTeamA;
    }

    private void initpvpballerpos()
    {

    }

    /// <summary>
    /// Flags the AI that getPriorityAI finds for className as ReadyForExecuting; an AI already
    /// Executing is left alone, and if none is found nothing changes.
    /// </summary>
    public void exeActionAI(PRIVORABaller baller, string className)
    {
        if (!baller)
        {
            Debug.LogWarning("baller 为空");
            return;
        }
        DFCAI<PRIVORABaller> targetAI = baller.getPriorityAI(className);
        if (targetAI != null)
        {
            if (targetAI.executeState != DFCAIExecuteState.Executing)
            {
                targetAI.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }

    /// <summary>
    /// Works like exeActionAI but first reads skills[0], which must exist. If the running AI's full
    /// type name equals the className of that skill's current behaviour, it returns without
    /// flagging anything.
    /// </summary>
    public void exeActionAIWithoutSkill(PRIVORABaller baller, string className)
    {
        if (!baller)
        {
            Debug.LogWarning("baller 为空");
            return;
        }

        var skillData = baller.data.skills[0];
        if (baller.currentExeAI && baller.currentExeAI && skillData != null && skillData.currentExeBehavior != null  && skillData.currentExeBehavior.behavior != null
            && baller.currentExeAI.GetType().FullName.ToString().Equals(skillData.currentExeBehavior.behavior.className))
        {
            return;
        }

        DFCAI<PRIVORABaller> targetAI = baller.getPriorityAI(className);
        if (targetAI != null)
        {
            if (targetAI.executeState != DFCAIExecuteState.Executing)
            {
                targetAI.executeState = DFCAIExecuteState.ReadyForExecuting;
            }
        }
    }
}
