/*
 * Picks where a free kick or shot should go and what the opposing goalkeeper should do about it.
 * getFreeKickShootResult rolls an outcome (miss, save, push or goal) from the shooter's distance
 * and angle to goal and from both players' ratings. freeKickBallByResult turns that outcome into a
 * world target through getShootingPoint, kicks the ball and hands the ball's velocity and position
 * to GKAction. getShootingPoint clears and refills the shared shootData record with the target,
 * animator parameters, side flag and shooter, so anything reading shootData must run after it
 * returns. Small predicates compare angles between the shooter, the keeper and the two goal
 * corners to choose a side.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SimpleJson;
using System.Runtime.CompilerServices;
using UniLinq;

/// <summary>
/// 球员
/// </summary>
public partial class Baller
{
    /// <summary>
    /// 获取主观意识射门落点
    /// </summary>
    /// <param name="saveType"></param>
    /// <returns></returns>
    public Vector3 getShootingPoint(SaveType saveType)
    {
        //清空数据栈，置入数据
        shootData.clear();
        // getShootingPoint builds one target point per call and returns it. It also writes that
        // point, the animator parameters, isParamLeft and the shooter into shootData. The clear
        // above keeps values from an earlier shot from leaking into branches that set only some
        // fields.
        shootData.saveType = saveType;

        //射门点,以我方球门正前方为参考点
        Vector3 shootingPoint = Vector3.zero;

        // This is +1 or -1, the sign of the opposing goal centre's z. It mirrors the corner
        // points, so for a goal centre at z = -52.5 the corners sit at z = -52.5.
        float attackForward = Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;

        //扑向球门的左右角
        Vector3 targetLAngPoint = new Vector3(-4, 0, 52.5f * attackForward);
        Vector3 targetRAngPoint = new Vector3(4, 0, 52.5f * attackForward);

        Football football = CoreGameManager.current.football;

        // y1 bounds |x| across the goal mouth and y2 bounds the height. Most ranges below are
        // written as offsets from these two values.
        float y1 = GM.current.field.GoalmouthLength * 0.5f;//球门左右区域边界
        float y2 = GM.current.field.GoalmouthHeight;         //球门上下区域边界

        // These defaults put x 1.5 to 3.5 outside the half-width, at the goal centre's height and
        // z. A SaveType that no branch below handles keeps them.
        float x = UnityEngine.Random.Range(y1 + 1.5f, y1 + 3.5f);
        float y = theOtherTeam.goalmouthCenterPoint.y;
        float z = theOtherTeam.goalmouthCenterPoint.z;


        //射门点需要离球门对角线越大越好//// 球门的左侧点A  右侧点B  射门点 自定义C
        // 自定义的C 分别去计算与球门左侧A点和C点的角度 和与球门右侧B点和C点的角度  角度越大越好
        //// 向量转换法

        Vector3 begLeft = new Vector3(-3.8f, 0.0f, team.attackForward.z * 52.5f) - football.transform.position;
        // These two vectors point from the ball to posts at x = ±3.8 on the attacked end. The
        // angle between them is only read in the miss branch, to detect a tight angle.
        Vector3 begRight = new Vector3(3.8f, 0.0f,team.attackForward.z * 52.5f) - football.transform.position;

        float angle1 = Vector3.Angle(begLeft.normalized, begRight.normalized);
        // This is +1 or -1 from the sign of the ball's z, truncated to int first. The tight-angle
        // miss uses it to set x = ±4.
        float goalmouthLeftAndRight =  (int)football.transform.position.z / Mathf.Abs(football.transform.position.z);

        if (saveType == SaveType.GoalIn)
        {
            // rand3 runs 1 to 100. Values 1–44 (44%) aim at the left half, 45–89 (45%) at the
            // right half and 90–100 (11%) anywhere inside the posts. The keeper checks below
            // overwrite x in every case.
            int rand3 = UnityEngine.Random.Range(1, 101);
            if (rand3 < 45)
            {
                x = UnityEngine.Random.Range(-y1 + 0.3f, -1.5f);
            }
            else if (rand3 < 90)
            {
                x = UnityEngine.Random.Range(1.5f, y1 - 0.3f);
            }
            else
            {
                x = UnityEngine.Random.Range(-y1 + 0.3f, y1 - 0.3f);
            }

            // The height runs from 2.5 ball radii up to 0.3 below the bar, and z is on the goal
            // line along the attack direction. Together they keep a scoring shot inside the frame.
            y = UnityEngine.Random.Range(football.realRadius * 2.5f, y2 - 0.3f);
            z = GM.current.field.Length * 0.5f * team.attackForward.z;

             
            int index2 = 0;//随机出来的动画参数index
            // When the keeper stands between the shooter and the goal, the code compares the angle
            // from the keeper to each corner's line. In both attack directions x lands on the side
            // whose corner line makes the larger angle with the keeper. Only isParamLeft differs:
            // for the same world side it is false when attacking +z and true when attacking -z.
            if (isGKisInShootBallerAttackArea())
            {
                //定义一个角度，守门员与射门点连线夹角  球门一端与球门中心连线 双方对比取大
                Vector3 toLeftCorner = targetLAngPoint - transform.position;
                Vector3 toKeeper = theOtherTeam.GKBaller.transform.position - transform.position;
                float angle1_fangxiang = Vector3.Angle(toLeftCorner.normalized, toKeeper.normalized);//

                Vector3 toRightCorner = targetRAngPoint - transform.position;
                Vector3 toKeeperAgain = theOtherTeam.GKBaller.transform.position - transform.position;
                float angle2_fangxiang = Vector3.Angle(toRightCorner.normalized, toKeeperAgain.normalized);//
                if (attackForward > 0)
                {
                    if (angle1_fangxiang > angle2_fangxiang)
                    {
                        index2 = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        x = UnityEngine.Random.Range(-y1 + 0.3f, -1.5f);
                        shootData.param = goalAnimatorParamsNormal[index2];
                        shootData.speedParam = goalAnimatorParamsNormal[index2];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {
                        index2 = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        x = UnityEngine.Random.Range(1.5f, y1 - 0.3f);
                        shootData.param = goalAnimatorParamsNormal[index2];
                        shootData.speedParam = goalAnimatorParamsNormal[index2];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
                else
                {
                    if (angle1_fangxiang < angle2_fangxiang)
                    {
                        index2 = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        x = UnityEngine.Random.Range(1.5f, y1 - 0.3f);
                        shootData.param = goalAnimatorParamsNormal[index2];
                        shootData.speedParam = goalAnimatorParamsNormal[index2];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {
                        index2 = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        x = UnityEngine.Random.Range(-y1 + 0.3f, -1.5f);
                        shootData.param = goalAnimatorParamsNormal[index2];
                        shootData.speedParam = goalAnimatorParamsNormal[index2];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
            }
            else
            {
                // If the keeper is outside that area, the shot goes near the centre (|x| < 1.5).
                // The flag records whether the keeper is to the shooter's left (local x < 0) or
                // right.
                if (transform.InverseTransformPoint(theOtherTeam.GKBaller.transform.position).x < 0)
                {
                    index2 = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                    x = UnityEngine.Random.Range(-1.5f, 1.5f);
                    shootData.param = goalAnimatorParamsNormal[index2];
                    shootData.speedParam = goalAnimatorParamsNormal[index2];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = true;
                }
                else
                {
                    index2 = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                    x = UnityEngine.Random.Range(-1.5f, 1.5f);
                    shootData.param = goalAnimatorParamsNormal[index2];
                    shootData.speedParam = goalAnimatorParamsNormal[index2];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = false;
                }
            }

            //射手正前方，设置为moutou或者偏出
            if (this.isZeroAngleShoot() && transform.position.z * team.attackForward.z >= 35 && Mathf.Abs(transform.position.x) >= 20)
            {
                // This branch is reached when the goal subtends under 20 degrees, the shooter is
                // at least 35 along the attack direction and at least 20 from the centre line. The
                // point then moves to the far corner's x (-4 for a shooter at x > 0) and 1 unit
                // past the goal line. It always uses entry 0 of the unsaved animator table.
                if (transform.position.x > 0)
                {
                    x = targetLAngPoint.x;
                }
                else
                {
                    x = targetRAngPoint.x;
                }
                z = z + attackForward * 1f;

                bool isParamLeft=true;
                index2 = 0;
               
                shootData.param = unSaveAnimatorParamsNormal[index2];
                shootData.speedParam = unSaveAnimatorParamsNormal[index2];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = isParamLeft;
            }

        }
       
        else if (saveType == SaveType.UnSave || saveType == SaveType.GoalLine || saveType == SaveType.ShooOnDefenderBody)
        {

            // Miss shots start inside the frame and are then pushed out. The ordered checks that
            // follow each overwrite x, y or z: distance, then angle, then zero angle, then the
            // defender body.
            x = UnityEngine.Random.Range(-y1 + 0.3f, y1 - 0.3f);
            y = UnityEngine.Random.Range(football.realRadius * 2.5f, y2 - 0.3f);
            z = GM.current.field.Length * 0.5f * team.attackForward.z;
            // From more than 20 from the goal centre, a miss goes wide of either post with equal
            // odds. It is also raised 1 to 2.5 above the bar, so it is both wide and high.
            if (Vector3.Distance(football.transform.position, theOtherTeam.goalmouthCenterPoint) > 20)
            {
                if (UnityEngine.Random.Range(0, 100) < 50)
                {
                    x = UnityEngine.Random.Range(-y1 - 1.5f, -y1 - 3.5f);
                }
                else
                {
                    x = UnityEngine.Random.Range(y1 + 1.5f, y1 + 3.5f);
                }
                y = UnityEngine.Random.Range(y2 + 1, y2 + 2.5f);
            }
            else
            {
                // A tight angle under 20 degrees sends the ball to x = ±4, low (0.11 to 3.5 high)
                // and 55 to 58 deep, behind the goal line.
                if (angle1 < 20)
                {
                    x = goalmouthLeftAndRight * 4;
                    y = UnityEngine.Random.Range(0.11f, 3.5f);
                    z = UnityEngine.Random.Range(team.attackForward.z * 55f, team.attackForward.z * 58);
                }
                else
                {
                    // rand runs 0 to 99. Values 0–39 go wide left and 40–79 go wide right. Values
                    // 80–99 keep the in-frame x but lift y 2 to 3.5 above the bar.
                    int rand = UnityEngine.Random.Range(0, 100);
                    if (rand < 40)
                    {
                        x = UnityEngine.Random.Range(-y1 - 1.5f, -y1 - 3.5f);
                    }
                    else if (rand < 80)
                    {
                        x = UnityEngine.Random.Range(y1 + 1.5f, y1 + 3.5f);
                    }
                    else
                    {
                        y = UnityEngine.Random.Range(y2 + 2, y2 + 3.5f);
                    }
                }

            }
            //射手正前方，设置为moutou或者偏出
            if (this.isZeroAngleShoot())
            {
                // A zero-angle miss ends at x = ∓5 on the side opposite the shooter, 3 high and at
                // 51.5 along the attack direction. This replaces whatever the distance and angle
                // checks chose.
                if (transform.position.x > 0)
                {
                    x = -5;

                }
                else
                {
                    x = 5;
                }
                z = 51.5f * attackForward;
                y = 3;
            }


            // A shot on the defender's body aims at the blocking defender chosen by the caller.
            if (saveType == SaveType.ShooOnDefenderBody)
            {
                // backBlockBaller_ must already be set when this runs. freeKickBallByResult
                // assigns it before calling getShootingPoint. The false argument keeps the
                // line-intersection point rather than the dribbling shortcut.
                Vector3 bodyPoint = getShootPointOnBackBody(backBlockBaller_, false);
                x = bodyPoint.x;
                y = bodyPoint.y;
                z = bodyPoint.z;
            }

            int index = UnityEngine.Random.Range(0, unSaveAnimatorParamsNormal.Length);

            shootingPoint = new Vector3(x, y, z);
            // The side flag comes from the target's x in the keeper's local frame. A target at
            // local x < 0 gives isParamLeft true.
            Vector3 v = theOtherTeam.GKBaller.transform.InverseTransformPoint(shootingPoint);
            bool isParamLeft = v.x < 0 ? true : false;
            // Zero-angle misses always use entry 0. This matches the forced entry in the scoring
            // branch, so the same animation plays for that case.
            if (this.isZeroAngleShoot())
            {
                index = 0;
            }
            shootData.param = unSaveAnimatorParamsNormal[index];
            shootData.speedParam = unSaveAnimatorParamsNormal[index];
            shootData.lastShootBaller = this;
            shootData.isParamLeft = isParamLeft;
        }
        else if (saveType == SaveType.HasSaved)
        {
            // gkShootPoint holds an offset in the keeper's local space, drawn from the save
            // tables. It becomes a world point only after the keeper is rotated below.
            Vector3 gkShootPoint = Vector3.zero;

            int index1 = 0;//随机出来的动画参数index
            if (this.isGKisInShootBallerAttackArea())
            {
                //定义一个角度，守门员与射门点连线夹角  球门一端与球门中心连线 双方对比取大
                Vector3 toLeftCorner = targetLAngPoint - transform.position;
                Vector3 toKeeper = theOtherTeam.GKBaller.transform.position - transform.position;
                float angle1_fangxiang = Vector3.Angle(toLeftCorner.normalized, toKeeper.normalized);//

                Vector3 toRightCorner = targetRAngPoint - transform.position;
                Vector3 toKeeperAgain = theOtherTeam.GKBaller.transform.position - transform.position;
                float angle2_fangxiang = Vector3.Angle(toRightCorner.normalized, toKeeperAgain.normalized);//
                if (attackForward > 0)
                {
                    if (angle1_fangxiang > angle2_fangxiang)
                    {
                        // The same index reads the point table and both parameter tables. So
                        // saveAnimatorParamsNormal and saveAnimatorParamsNormalSpeed must hold at
                        // least as many entries as whichever point table sets the range.
                        index1 = UnityEngine.Random.Range(0, savePointVectorsNormalRight.Length);
                        gkShootPoint = savePointVectorsNormalRight[index1];
                        shootData.param = saveAnimatorParamsNormal[index1];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {
                        index1 = UnityEngine.Random.Range(0, savePointVectorsNormalLeft.Length);
                        gkShootPoint = savePointVectorsNormalLeft[index1];
                        shootData.param =saveAnimatorParamsNormal[index1];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
                else
                {
                    if (angle1_fangxiang < angle2_fangxiang)
                    {
                        index1 = UnityEngine.Random.Range(0, savePointVectorsNormalRight.Length);
                        gkShootPoint = savePointVectorsNormalRight[index1];
                        shootData.param =saveAnimatorParamsNormal[index1];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {
                        index1 = UnityEngine.Random.Range(0, savePointVectorsNormalLeft.Length);
                        gkShootPoint = savePointVectorsNormalLeft[index1];
                        shootData.param = saveAnimatorParamsNormal[index1];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }

            }
            else
            {
                if (transform.InverseTransformPoint(theOtherTeam.GKBaller.transform.position).x < 0)
                {
                    // An out-of-area keeper uses the ErrorPostion tables on the side matching the
                    // keeper's position relative to the shooter. Here too, one index must be valid
                    // in all three arrays.
                    index1 = UnityEngine.Random.Range(0, savePointVectorsErrorPostionLeft.Length);
                    gkShootPoint = savePointVectorsErrorPostionLeft[index1];
                    shootData.param = saveAnimatorParamsErrorPostion[index1];
                    shootData.speedParam = saveAnimatorParamsErrorPostionSpeed[index1];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = true;
                }
                else
                {
                    index1 = UnityEngine.Random.Range(0, savePointVectorsErrorPostionRight.Length);
                    gkShootPoint = savePointVectorsErrorPostionRight[index1];
                    shootData.param = saveAnimatorParamsErrorPostion[index1];
                    shootData.speedParam = saveAnimatorParamsErrorPostionSpeed[index1];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = false;
                }
            }


            ////射手正前方
            if (this.isZeroAngleShoot(25f) && transform.position.z * team.attackForward.z >= 35)
            {

                // With the wider 25 degree limit and the shooter at least 35 along the attack
                // direction, this forces one of the first three right-side save points (index 0 to
                // 2). Each of those tables needs at least three entries.
                index1 = UnityEngine.Random.Range(0, 3);
                gkShootPoint = savePointVectorsNormalRight[index1];
                shootData.param = saveAnimatorParamsNormal[index1];
                shootData.speedParam = saveAnimatorParamsNormalSpeed[index1];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = false;
            }


            // The local offset is converted with the keeper's transform after RotateTo toward the
            // shooter. The resulting world point therefore depends on the facing RotateTo leaves.
            theOtherTeam.GKBaller.RotateTo(transform.position);//来回旋转   动画可以插值补之问题

            Vector3 point = theOtherTeam.GKBaller.transform.TransformPoint(gkShootPoint);
            x = point.x;
            y = point.y;
            z = point.z;


            //真实的判定点大于52  转换为另一套动画
            if (z * attackForward >= 52)
            {
                // If the world point would lie at or beyond 52 along the attack direction, the
                // save is redone from the first three left-side points with isParamLeft true. For
                // example, z = -52.3 with attackForward -1 gives 52.3 ≥ 52, which triggers this.
                // The point is not checked a second time.
                index1 = UnityEngine.Random.Range(0, 3);
                gkShootPoint = savePointVectorsNormalLeft[index1];
                shootData.param = saveAnimatorParamsNormal[index1];
                shootData.speedParam = saveAnimatorParamsNormalSpeed[index1];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = true;

                theOtherTeam.GKBaller.RotateTo(transform.position);//转过后射门  转换面对射门的方向
                Vector3 point1 = theOtherTeam.GKBaller.transform.TransformPoint(gkShootPoint);
                x = point1.x;
                y = point1.y;
                z = point1.z;
            }

        }
        else if (saveType == SaveType.HasPushed)
        {

            // The pushed branch mirrors the saved branch but reads the push tables. Its forced
            // zero-angle case picks only index 0 or 1, and it has no second depth check after
            // conversion.
            Vector3 gkShootPoint = Vector3.zero;

            int index1 = 0;//随机出来的动画参数index

            if (this.isGKisInShootBallerAttackArea())
            {
                //定义一个角度，守门员与射门点连线夹角  球门一端与球门中心连线 双方对比取大
                Vector3 toLeftCorner = targetLAngPoint - transform.position;
                Vector3 toKeeper = theOtherTeam.GKBaller.transform.position - transform.position;
                float angle1_fangxiang = Vector3.Angle(toLeftCorner.normalized, toKeeper.normalized);//

                Vector3 toRightCorner = targetRAngPoint - transform.position;
                Vector3 toKeeperAgain = theOtherTeam.GKBaller.transform.position - transform.position;
                float angle2_fangxiang = Vector3.Angle(toRightCorner.normalized, toKeeperAgain.normalized);//
                if (attackForward > 0)
                {
                    if (angle1_fangxiang > angle2_fangxiang)
                    {
                        index1 = UnityEngine.Random.Range(0, pushPointVectorsNormalRight.Length);
                        gkShootPoint =pushPointVectorsNormalRight[index1];
                        shootData.param = pushAnimatorParamsNormal[index1];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {
                        index1 = UnityEngine.Random.Range(0, pushPointVectorsNormalLeft.Length);
                        gkShootPoint = pushPointVectorsNormalLeft[index1];
                        shootData.param =pushAnimatorParamsNormal[index1];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
                else
                {
                    if (angle1_fangxiang < angle2_fangxiang)
                    {
                        index1 = UnityEngine.Random.Range(0, pushPointVectorsNormalRight.Length);
                        gkShootPoint =pushPointVectorsNormalRight[index1];
                        shootData.param = pushAnimatorParamsNormal[index1];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {
                        index1 = UnityEngine.Random.Range(0, pushPointVectorsNormalLeft.Length);
                        gkShootPoint = pushPointVectorsNormalLeft[index1];
                        shootData.param =pushAnimatorParamsNormal[index1];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[index1];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }

            }
            else
            {
                if (transform.InverseTransformPoint(theOtherTeam.GKBaller.transform.position).x < 0)
                {
                    index1 = UnityEngine.Random.Range(0, pushPointVectorsErrorPostionLeft.Length);
                    gkShootPoint =pushPointVectorsErrorPostionLeft[index1];

                    shootData.param = pushAnimatorParamsErrorPostion[index1];
                    shootData.speedParam = pushAnimatorParamsErrorPostionSpeed[index1];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = true;
                }
                else
                {
                    index1 = UnityEngine.Random.Range(0, pushPointVectorsErrorPostionRight.Length);
                    gkShootPoint =pushPointVectorsErrorPostionRight[index1];
                    shootData.param = pushAnimatorParamsErrorPostion[index1];
                    shootData.speedParam = pushAnimatorParamsErrorPostionSpeed[index1];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = false;
                }
            }
            ////射手正前方
            if (this.isZeroAngleShoot(25f) && transform.position.z * team.attackForward.z >= 35)
            {

                // Range(0, 2) returns 0 or 1, so pushPointVectorsNormalRight and both push
                // parameter tables need at least two entries.
                index1 = UnityEngine.Random.Range(0, 2);

                gkShootPoint =pushPointVectorsNormalRight[index1];


                shootData.param =pushAnimatorParamsNormal[index1];
                shootData.speedParam = pushAnimatorParamsNormalSpeed[index1];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = false;
            }

            theOtherTeam.GKBaller.RotateTo(transform.position);//来回旋转
            Vector3 point = theOtherTeam.GKBaller.transform.TransformPoint(gkShootPoint);
            x = point.x;
            y = point.y;
            z = point.z;

        }



        // All branches meet here. Any SaveType that none of the branches handles keeps the
        // defaults set near the top.
        shootingPoint = new Vector3(x, y, z);
        shootData.shootPoint = shootingPoint;

        return shootingPoint;
    }

    /// <summary>
    /// 守门员是否处于射门球员与球门两角构成的区域内
    /// </summary>
    /// <returns></returns>
    private bool isGKisInShootBallerAttackArea()
    {
        // At each corner the code measures the angle between the goal line (post to post) and the
        // keeper, and the same angle for the shooter. Both keeper angles must be smaller, which
        // holds inside the triangle of the two corners and the shooter. Vector3.Angle is unsigned
        // and works in 3D, so a point mirrored behind the goal line also passes.
        bool isInArea = false;
        float attackForward = Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;

        Vector3 leftAngPoint = new Vector3(-4, 0, 52.5f * attackForward);
        Vector3 rightAngPoint = new Vector3(4, 0, 52.5f * attackForward);

        //以左角为顶点
        Vector3 gkFromLeft = theOtherTeam.GKBaller.transform.position - leftAngPoint;
        Vector3 leftToRight = rightAngPoint - leftAngPoint;
        float gkAngleLeft = Vector3.Angle(gkFromLeft.normalized, leftToRight.normalized);

        Vector3 shooterFromLeft = transform.position - leftAngPoint;
        Vector3 leftToRight2 = rightAngPoint - leftAngPoint;
        float shooterAngleLeft = Vector3.Angle(shooterFromLeft.normalized, leftToRight2.normalized);

        //以右角为顶点
        Vector3 gkFromRight = theOtherTeam.GKBaller.transform.position - rightAngPoint;
        Vector3 rightToLeft = leftAngPoint - rightAngPoint;
        float gkAngleRight = Vector3.Angle(gkFromRight.normalized, rightToLeft.normalized);

        Vector3 shooterFromRight = transform.position - rightAngPoint;
        Vector3 rightToLeft2 = leftAngPoint - rightAngPoint;
        float shooterAngleRight = Vector3.Angle(shooterFromRight.normalized, rightToLeft2.normalized);

        if (gkAngleLeft < shooterAngleLeft && gkAngleRight < shooterAngleRight)
        {
            isInArea = true;
        }
        return isInArea;
    }

    /// <summary>
    /// 射门球员与球门两角的夹角是否小于限定角度
    /// </summary>
    /// <param name="angleLimit"></param>
    /// <returns></returns>
    private bool isZeroAngleShoot(float angleLimit = 20f)
    {
        // The test is the angle the two corners subtend at the shooter. On the centre line, 20
        // from the goal line, that is 2 × atan(4/20) ≈ 22.6 degrees, so the result is false with
        // the default limit. At 25 it is ≈ 18.2 degrees, which is true.
        bool isZeroAngle = false;
        float attackForward = Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;

        Vector3 leftAngPoint = new Vector3(-4, 0, 52.5f * attackForward);
        Vector3 rightAngPoint = new Vector3(4, 0, 52.5f * attackForward);

        Vector3 toLeft = leftAngPoint - transform.position;
        Vector3 toRight = rightAngPoint - transform.position;
        if (Vector3.Angle(toLeft.normalized, toRight.normalized) < angleLimit)
        {
            isZeroAngle = true;
        }
        return isZeroAngle;
    }

    /// <summary>
    /// 显示的后卫射门点计算辅助方法
    /// </summary>
    /// <returns></returns>
   private  Vector3 getShootPointOnBackBody(Baller defenderBaller, bool beingDribbling)
    {
          //求以球员和球门两点为线形，求线形与面的交点
            float k = (defenderBaller.team.goalmouthCenterPoint.z - transform.position.z) / (defenderBaller.team.goalmouthCenterPoint.x - transform.position.x);
            // k is the z-over-x slope of the line from the shooter to the defender's team goal
            // centre. Dividing the defender's z offset by k gives the x where that line reaches
            // the defender's z. For a shooter at (10, 30) and a goal at (0, 52.5), k = -2.25; a
            // defender at z = 40 gives px ≈ 5.56. If the shooter's x equals the goal's x, k is
            // infinite and px stays at the shooter's x.
            float x1 = (defenderBaller.transform.position.z - transform.position.z) / k;
            float px = transform.position.x + x1;
            float pz = defenderBaller.transform.position.z;
            Vector3 shootPoint =new Vector3(px, defenderBaller.bodyTranform.position.y, pz);

            if(beingDribbling) //如果正在带球，重设射门点
            {
                // A dribbling case skips the intersection and aims straight at the defender's
                // position, 0.25 above the ground.
                shootPoint = defenderBaller.transform.position;
                shootPoint.y = 0.25f;
            }

            return shootPoint;
    }

    /// <summary>
    /// 任意球射门-设置防守球员移动速度
    /// </summary>
    /// <returns></returns>
    private float getDefenderMoveSpeed(Baller defender, Vector3 target, float moveTime)//射门前移动时间
    {
            // The speed is distance over time, so 6 units in 2 seconds gives 3. moveTime must be
            // positive.
            float movSpeed = (defender.disBetweenTwoPoints(defender.transform.position, target)) / moveTime;
            return movSpeed;

    }

    /// <summary>
    /// 获取消耗体力（暂定开球传球的消耗）
    /// </summary>
    /// <param name="GKBaller"></param>
    private void ConsumeEnergy(Baller currentBaller,Baller GKBaller)
    {
        // The drain is applied to GKBaller, not to currentBaller. With a shoot value of 100 and a
        // kick-off value of 50, it is 0.4 × 10000 / 150 ≈ 26.7. The value grows with the shooter's
        // rating and shrinks as the keeper's kick-off value rises.
        float gkPassDamageFactors = getGKKickOff(GKBaller);//获得守门员传球属性修正值
        //体力消耗：40%* (射门修正值^2) /(射门修正值+开球修正值）
        float shootDamageFactors = currentBaller.dataRevise.shoot;//  0-150
        float passDamageFactors = gkPassDamageFactors;//开球属性修正值
        float energyDamage = 0.4f * (shootDamageFactors * shootDamageFactors) / (shootDamageFactors + passDamageFactors);
        GKBaller.consumeEnergy(energyDamage, true);
    }

    /// <summary>
    /// 大锥形角的判定，根据前方物体的角度和当前射门球员角度大小，暂定范围为30度
    /// </summary>
    private bool getRelateAngle(Baller other, float angle)//自己的前面物体和自己想看到的物体之间的角的大小
    {
        bool relateAngle = false;
        float localAngle;
        // Only objects in front of this player and less than 3 away in local z can pass. The angle
        // is measured from the local forward axis using |x|, so left and right count the same. A
        // local offset of (1, 0, 1) gives 45 degrees.
        Vector3 tarLocalPos = transform.InverseTransformPoint(other.transform.position);//目标球员在我方局部的坐标
        if (tarLocalPos.z > 0 && tarLocalPos.z < 3)
        {
            localAngle = Mathf.Atan2(Mathf.Abs(tarLocalPos.x), tarLocalPos.z);//大小总是为正
            if ((localAngle * 180 / Mathf.PI) <= angle)
            {
                relateAngle = true;
            }
        }
        else
        {
            relateAngle = false;
        }
        return relateAngle;
    }

    /// <summary>
    /// 在射门区域内
    /// </summary>
    /// <returns></returns>
    private bool inShootAreaXY(Vector3 point)
    {
        Football football = CoreGameManager.current.football;
        Vector3 shootAreaMin = Vector3.zero;
        Vector3 shootAreaMax = Vector3.zero;
        // Both attack directions use the same world x range across the goal. The height limit is
        // half the goal height.
        if (team.attackForward.z > 0)
        {
            // Only x and y are tested, and the bounds are strict. x must lie within the half-width
            // shrunk by two ball radii on each side. y must lie above 0 and below half the goal
            // height minus two radii.
            shootAreaMin = new Vector3(-GM.current.field.GoalmouthLength * 0.5f + football.realRadius * 2, 0, 0);
            shootAreaMax = new Vector3(GM.current.field.GoalmouthLength * 0.5f - football.realRadius * 2, GM.current.field.GoalmouthHeight * 0.5f - football.realRadius * 2, 0);
        }
        else
        {
            shootAreaMin = new Vector3(-GM.current.field.GoalmouthLength * 0.5f + football.realRadius * 2, 0, 0);
            shootAreaMax = new Vector3(GM.current.field.GoalmouthLength * 0.5f - football.realRadius * 2, GM.current.field.GoalmouthHeight * 0.5f - football.realRadius * 2, 0);
        }
        if ((point.x > shootAreaMin.x && point.x < shootAreaMax.x) && (point.y > shootAreaMin.y && point.y < shootAreaMax.y))
        {
            return true;
        }
        return false;
    }


   /// <summary>
   /// Outside the class this is read-only. Only code in this class writes isOnlyGKDefense_.
   /// </summary>
   public bool isOnlyGKDefense
    {

        get { return isOnlyGKDefense_; }
        private set { isOnlyGKDefense_ = value; }
    }


    /// <summary>
    /// 优先级朝向
    /// </summary>
    /// <param name="myTransform"></param>
    /// <param name="targetPos"></param>
    [IFix.Core.IDTag(1)]
    public void RotateToAtOnce(Transform myTransform, Vector3 targetPos)
    {
            // The yaw is taken from the direction between this transform and the target, expressed
            // in myTransform's frame. It is applied to myTransform about its local up axis. Atan2
            // returns radians, so a local direction of (1, 0, 0) becomes a 90 degree turn. A
            // target almost directly above or below gives near-zero x and z, and the angle is
            // forced to 0 rather than trusting Atan2.
            ForwardToWithVelocity(new Vector3(-999, -999, -999), 0, targetPos);
            Vector3 locolDir = myTransform.InverseTransformDirection((targetPos - transform.position).normalized);
            float angle = Mathf.Atan2(locolDir.x, locolDir.z);
            float absX = Mathf.Abs(locolDir.x);
            float absZ = Mathf.Abs(locolDir.z);
            if (absX >= 0 && absX < 0.01f && absZ >= 0 && absZ < 0.01f)
            {
                angle = 0;
            }
            float yawDegrees = angle * 180 / Mathf.PI;
            myTransform.Rotate(0f, yawDegrees, 0f);
    }



    /// <summary>
    /// 寻找当前球员的生存能力最强的一个球员
    /// </summary>
    /// <returns></returns>
    private Baller findPassedBaller(Baller currentBaller)
    {
      // The sort is ascending by holdGrade, so the last entry has the highest grade. Ties keep the
      // team's list order. When that player is currentBaller, the second highest is taken instead,
      // which needs at least two players.
      Baller[] allBallers= currentBaller.team.ballers.OrderBy(a => a.gradeData.holdGrade).ToArray();
      Baller  bestBaller= allBallers[allBallers.Length - 1];
        if(bestBaller== currentBaller)
        {
            bestBaller = allBallers[allBallers.Length - 2];
        }
      return bestBaller;
    }

    /// <summary>
    /// 根据射门结果执行任意球
    /// </summary>
    /// <returns></returns>
    public SaveType getFreeKickShootResult()
    {
        SaveType shootType = SaveType.UnSave;

        // The returned array must hold two values. saveRange[0] is the outer distance limit and
        // saveRange[1] the inner one; distances beyond the outer limit always miss.
        float[] saveRange = freeKickLimitRange(this);
        float range1 = saveRange[0];//皮球有可能射中的最远射程
        float range2 = saveRange[1];//能超过皮球的射程


        float dis = Vector3.Distance(transform.position, theOtherTeam.goalmouthCenterPoint);//球与球门中心的距离


        // getAng stores its result in the shootAngle field, which the shootOutRange calls below
        // also read. It must therefore run before them.
        shootAngle = getAng();//射门角度  球门的左右边缘 3.7，0，  球员的点  3， 1，11   求得夹角
        // The roll is 0.01 to 1.00 and misses when it exceeds shootOutRange. A value of 0.7
        // therefore misses on 71 to 100, which is 30%. Inside the inner range, an angle of 100 or
        // more skips the roll entirely.
        if (dis < range2) //
        {
            if (shootAngle >= 100)//判定为射门作为进球参考值，超过某角度，缺陷概率为0
            {
                shootType = checkFreeKickLanJie();
            }
            else if (UnityEngine.Random.Range(1, 101) / 100f > shootOutRange(range2, range1, dis, this.shootAngle))
            {
                shootType = SaveType.UnSave;
            }
            else
            {
                shootType = checkFreeKickLanJie();
            }

            //教学赛红方进球
            if (team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.YoungCup)
            {
                shootType = SaveType.GoalIn;
            }

            //引导赛红方进球
            if (team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.Guide)
            {
                if (CoreGameManager.current.guideState == true)
                {
                    shootType = SaveType.GoalIn;
                }
            }
        }
        else if (dis >= range2 && dis <= range1)
        {
            if (UnityEngine.Random.Range(1, 101) / 100f > shootOutRange(range2, range1, dis, this.shootAngle))
            {
                shootType = SaveType.UnSave;
            }
            else
            {
                // In the middle band the same overrides apply only after the on-target roll
                // passes, so a missed roll still misses.
                shootType = checkFreeKickLanJie();
                if (team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.YoungCup)
                {
                    shootType = SaveType.GoalIn;
                }

                if (team == CoreGameManager.current.teamA && CoreGameManager.currentMatchType == MatchType.Guide)
                {
                    if (CoreGameManager.current.guideState == true)
                    {
                        shootType = SaveType.GoalIn;
                    }
                }
            }
        }
        else
        {
            shootType = SaveType.UnSave;
        }

        return shootType;
    }

    /// <summary>
    /// 验证出拦截结果
    /// </summary>
    /// <returns></returns>
    private SaveType checkFreeKickLanJie()//任意球朦胧不失
    {
        return checkFreeKickGKLost();
    }

    /// <summary>
    /// 任意球时check守门员是否失误
    /// </summary>
    /// <returns></returns>
    private SaveType checkFreeKickGKLost()
    {
        // The keeper's random value is reset before isGKLost, and the log call records all four
        // inputs before the outcome is decided. A lost ball is always a goal. Otherwise a rate at
        // or below the saved rate is a save and a rate at or below the pushed rate is a push;
        // anything higher is a goal. With saved 0.50 and pushed 0.51, a rate of 0.505 gives
        // HasPushed. When the pushed rate does not exceed the saved rate, a push cannot occur.
        SaveType saveType = SaveType.UnSave;
        //  2 判定任意球对面守门员的表现
        theOtherTeam.GKBaller.resetRandomShiZiHouRate();//重置湿滑值随机数
        bool lostBall = isGKLost();
        float rate = UnityEngine.Random.Range(0, 1f);
        float GKFreeKickSavedRate = getGKFreeKickSavedRate(theOtherTeam.GKBaller);//可以加入意外失误，概率10%
        float GKFreeKickedPushedRate = getGKFreeKickPushedRate(theOtherTeam.GKBaller);

        //守门员状态日志
        addSubmitMatchData(CheckType.FreeKick, lostBall, rate, GKFreeKickSavedRate, GKFreeKickedPushedRate);

        if (lostBall)
        {
            saveType = SaveType.GoalIn;
        }
        else
        {
            if (rate <= GKFreeKickSavedRate)
            {
                saveType = SaveType.HasSaved;
            }
            else if (rate <= GKFreeKickedPushedRate)
            {
                saveType = SaveType.HasPushed;
            }
            else//进球
            {
                saveType = SaveType.GoalIn;
            }
        }
        return saveType;

    }

    /// <summary>
    /// 根据守门员的基础值计算任意球时守门员对皮球判定的概率-扑未成功
    /// </summary>
    /// <param name="GKBaller"></param>
    /// <returns></returns>
    private float getGKFreeKickSavedRate(Baller GKBaller)//扑球未成功概率计算
    {
        //基础值 =0.4+开球属性修正*0.5 /射门属性修正*2
        //修正值=（1+扑1射门修正）*（1+反应修正）*（1-射门球员的技术修正）*（1-射门球员的任意球倍率）/（1+扑球员的任意球的倍率）
        float gkKickOffDamageFactors = getGKKickOff(GKBaller) / dataRevise.shoot / 2 + 0.4f;
        float gkSaveDamageFactors = GKBaller.data.saveNormalBallPer / 100f;
        float gkFKDamageFactors = (GKBaller.data.saveFreeKickPer / 100f);
        float gkSaveReactionFactors = GKBaller.data.saveBallPer / 100f;
        float cShootDamageFactors = data.shootPer / 100f;
        float cShootFKDamageFactors = data.freeKickPer / 100f;
        float savedRate = (gkKickOffDamageFactors) * (1f + gkSaveDamageFactors) * (1f + gkFKDamageFactors) * (1f + gkSaveReactionFactors) * (1f - cShootDamageFactors) / (1f + cShootFKDamageFactors);
        return savedRate;
    }

    /// <summary>
    /// 根据守门员的基础值计算任意球时守门员对皮球判定的概率-选出去概率
    /// </summary>
    /// <param name="GKBaller"></param>
    /// <returns></returns>
    private float getGKFreeKickPushedRate(Baller GKBaller)//扑球出去的概率计算
    {
        //基础值 =0.4+开球属性修正*0.5 /射门属性修正*2
        //修正值=（1+扑1射门修正）*（1+反应修正）*（1-射门球员的技术修正）*（1-射门球员的任意球倍率）/（1+扑球员的任意球的倍率）
        float gkKickOffDamageFactors = getGKKickOff(GKBaller) / dataRevise.shoot / 2 * 1.8f + 0.4f;
        float gkSaveReactionFactors = GKBaller.data.saveBallPer / 100f;
        float cShootDamageFactors = data.shootPer / 100f;
        float cShootFKDamageFactors = data.freeKickPer / 100f;
        float pushedRate = (gkKickOffDamageFactors) * (1f + gkSaveReactionFactors) * (1f - cShootDamageFactors) / (1f + cShootFKDamageFactors);
        return pushedRate;
    }

    /// <summary>
    /// 根据SaveType讲皮球射出
    /// </summary>
    /// <param name="type"></param>
    public void freeKickBallByResult(SaveType type)
    {
        Football football = CoreGameManager.current.football;

        //用于踢球的声音
        if (isUseOtherSHootAudio == false)//有的随机射门接口不需要这个声音
        {
            CMM.current.soundEffect.volume = 1;
            CMM.current.playSoundEffect("Audio/shoot");
        }
        else
        {
            isUseOtherSHootAudio = false;
        }

        team.teamStatisticData.freeBallNumber++;

        team.data.addUpShootFactor();//计算射门补偿球导致的损耗

        Vector3 shootingPoint = Vector3.zero;

        // The blocking defender is picked before getShootingPoint because the defender-body branch
        // reads backBlockBaller_. The formation array must not be empty.
        if (type == SaveType.ShooOnDefenderBody)
        {
            Baller[] backBaller = theOtherTeam.displayFreeKickDefenceFormation();
            int index = UnityEngine.Random.Range(0, backBaller.Length);
            backBlockBaller_ = backBaller[index];
        }
        shootingPoint = getShootingPoint(type);

        // A GoalLine result still computes and records the target in shootData, but the ball is
        // not kicked and GKAction is not called.
        if (type != SaveType.GoalLine)
        {

            kineticShootBall(shootingPoint);

            // kineticShootBall runs first so the Rigidbody velocity passed to GKAction is the new
            // shot's velocity.
            GKAction(type,football.GetComponent<Rigidbody>().velocity, football.transform.position, shootingPoint, false);
        }

    }

    /// <summary>
    /// 禁区左右边线
    /// </summary>
    /// <returns></returns>
   public bool isEnterGoalAreaLine()
    {
        // Only the z distance to the opposing goal centre is compared with the field's
        // GoalAreaWidth, and x is ignored. A player exactly GoalAreaWidth away still returns true.
        if (Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z - transform.position.z) > GM.current.field.GoalAreaWidth)
            return false;
        return true;
    }
}
