/*
 * Picks the target point for a shot or free kick and decides how a free kick ends.
 * freeKickBallByResult takes a PRIVORASaveType, usually from getFreeKickShootResult, which goes
 * through checkFreeKickLanJie to checkFreeKickGKLost and its rate rolls. For a body-block shot it
 * first stores a random defender in backBlockBaller_. It then calls getShootingPoint, which clears
 * the shared shootData and fills it with the save type, the keeper's animation parameters, a side
 * flag, the shooter and the point. The helpers isGKisInShootBallerAttackArea and isZeroAngleShoot
 * rebuild the posts at x = ±4 on z = ±52.5, with the sign taken from the opposing goal center, and
 * many branches draw UnityEngine.Random values.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// 正常球员
/// </summary>
public partial class PRIVORABaller : PRIVORACharacter
{
    #region Free Kick Functions 任意球数学计算
    /// <summary>
    /// 【射门专用】
    /// 根据扑救类型获取射门点，并记录门将对应的动画参数
    /// </summary>
    public Vector3 getShootingPoint(PRIVORASaveType saveType)
    {
        // shootData is reset first, so values from an earlier shot cannot survive into this one.
        // Each branch below then writes param, speedParam, lastShootBaller and isParamLeft for the
        // current save type.
        shootData.clear();
        shootData.saveType = saveType;
        //射门点初始化数值(默认值一）
        Vector3 shootPoint = Vector3.zero;

        //以下是 以_ （门柱[-或+] 0  底线[+]*0.52）三点构建向量 作为边界   
        float parameterA = System.Math.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;
        // The posts sit 4 either side of x = 0 on the goal line. For a goal center at z = +52.5,
        // postLeft is (−4, 0, 52.5) and postRight is (4, 0, 52.5).
        Vector3 postLeft = new Vector3(-4f, 0, 52.5f * parameterA);
        Vector3 postRight = new Vector3(4f, 0, 52.5f * parameterA);

        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        float shootBannerWidth = DFCGM.current.field.GoalmouthLength * 0.5f;
        float shootBannerHeight = DFCGM.current.field.GoalmouthHeight;
        //正常射门
        float shootX = UnityEngine.Random.Range(shootBannerWidth + 1.5f, shootBannerWidth + 3.5f); //射门点 
        float shootY = theOtherTeam.goalmouthCenterPoint.y;
        float shootZ = theOtherTeam.goalmouthCenterPoint.z;
        #region 射门角度
        // These vectors run from the ball to points at x = ±3.8 on the attacked goal line.
        // angLimit is the angle the goalmouth spans as seen from the ball, and the UnSave branch
        // uses it to pick the narrow-angle shot.
        Vector3 dirPostLeft = new Vector3(-3.8f, 0, team.attackForward.z * 52.5f) - ball.transform.position;
        Vector3 mirPostRight = new Vector3(3.8f, 0, team.attackForward.z * 52.5f) - ball.transform.position;
        float angLimit = Vector3.Angle(dirPostLeft.normalized, mirPostRight.normalized);
        // Only the integer part of z goes into the numerator, so z = 30.7 gives 30 / 30.7 ≈ 0.98,
        // and any |z| below 1 gives 0. Its sign follows the half of the field the ball is in.
        float dirAngSymbol = (int)ball.transform.position.z / Mathf.Abs(ball.transform.position.z);
        #endregion
        if (saveType == PRIVORASaveType.GoalIn )
        {//必须穿过门缝入门
            // The integer draw is 1 to 100. Values 1–44 (44%) aim inside the left post, 45–89
            // (45%) inside the right post, and 90–100 (11%) anywhere between the posts.
            int randomAngle = UnityEngine.Random.Range(1, 101);
            if (randomAngle < 45)
            {//钉左门射门
                shootX = UnityEngine.Random.Range((-shootBannerWidth + 0.3f), -1.5f);
            }
            else if (randomAngle < 90)
            {//钉右门射门
                shootX = UnityEngine.Random.Range(1.5f, (shootBannerWidth - 0.3f));
            }
            else
            {//钉两侧进球
                shootX = UnityEngine.Random.Range((-shootBannerWidth + 0.3f), (shootBannerWidth - 0.3f));
            }

            // Height runs from 2.5 ball radii up to 0.3 below the bar. z is set to the goal line
            // in the attack direction, half the field length.
            shootY = UnityEngine.Random.Range(ball.realRadius * 2.5f, shootBannerHeight - 0.3f);
            shootZ = (DFCGM.current.field.Length * 0.5f) * team.attackForward.z;

            #region 射门主奖--悬挂
            // Index into goalAnimatorParamsNormal. In every GoalIn case it picks both param and
            // speedParam, so the two always hold the same entry.
            int zhuShouGKindex = 0;
            // When the keeper stands inside the shooter's view of the goal, angle1 is the gap
            // between the left post and the keeper and angle2 the gap between the right post and
            // the keeper, both seen from the shooter. For either goal direction the shot goes to
            // the wider gap. Only isParamLeft changes with the sign: a shot to the left sets it
            // false when the goal is at positive z and true when it is at negative z.
            if (isGKisInShootBallerAttackArea())
            {//左右对角单主奖悬挂
                Vector3 dirPostLeft1 = postLeft - base.transform.position;
                Vector3 dirPostRight1 = theOtherTeam.GKBaller.transform.position - base.transform.position;
                float angle1 = Vector3.Angle(dirPostLeft1.normalized, dirPostRight1.normalized);
                Vector3 dirPostLeft2 = postRight - base.transform.position;
                Vector3 dirPostRight2 = theOtherTeam.GKBaller.transform.position - base.transform.position;
                float angle2 = Vector3.Angle(dirPostLeft2.normalized, dirPostRight2.normalized);
                if (parameterA > 0)
                {//对面门在我方右侧
                    if (angle1 > angle2)
                    {//主奖向左射门
                        zhuShouGKindex = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        shootX = UnityEngine.Random.Range((-shootBannerWidth + 0.3f), -1.5f);
                        shootData.param = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.speedParam = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {//右射
                        zhuShouGKindex = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        shootX = UnityEngine.Random.Range(1.5f, (shootBannerWidth - 0.3f));
                        shootData.param = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.speedParam = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;

                    }
                }
                else
                {//对面门在我方左侧
                    if (angle1 < angle2)
                    {//主奖右射
                        zhuShouGKindex = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        shootX = UnityEngine.Random.Range(1.5f, (shootBannerWidth - 0.3f));
                        shootData.param = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.speedParam = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;

                    }
                    else
                    {//主奖左射
                        zhuShouGKindex = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                        shootX = UnityEngine.Random.Range((-shootBannerWidth + 0.3f), -1.5f);
                        shootData.param = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.speedParam = goalAnimatorParamsNormal[zhuShouGKindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
            }
            else
            {
                // The keeper is outside the shooter's view of the goal, so the shot goes into the
                // central ±1.5 band. isParamLeft only records which side of the shooter's local
                // frame the keeper is on.
                if (base.transform.InverseTransformPoint(theOtherTeam.GKBaller.transform.position).x < 0)
                {//非对角，主奖左侧朝右射
                    zhuShouGKindex = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                    shootX = UnityEngine.Random.Range(-1.5f, 1.5f);
                    shootData.param = goalAnimatorParamsNormal[zhuShouGKindex];
                    shootData.speedParam = goalAnimatorParamsNormal[zhuShouGKindex];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = true;
                }
                else
                {//主奖右侧左射
                    zhuShouGKindex = UnityEngine.Random.Range(0, goalAnimatorParamsNormal.Length);
                    shootX = UnityEngine.Random.Range(-1.5f, 1.5f);
                    shootData.param = goalAnimatorParamsNormal[zhuShouGKindex];
                    shootData.speedParam = goalAnimatorParamsNormal[zhuShouGKindex];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = false;
                }
            }
            #endregion
            #region 御焰打破绝对防守
            // This is the same test as isLessShoot: a goal angle under 20°, at least 35 deep into
            // the attacking half, and at least 20 out from the center line. Such a shot is sent to
            // the post on the other side from the shooter's x, one unit past the goal line, and
            // uses unSaveAnimatorParamsNormal[0] with isParamLeft true.
            if (isZeroAngleShoot(20f)
                && base.transform.position.z * team.attackForward.z >= 35f
                && System.Math.Abs(base.transform.position.x) >= 20f)
            {//小角度且靠近底线的边路射门
                if (base.transform.position.x > 0)
                {//从正方左侧射门
                    shootX = postLeft.x;
                }
                else
                {
                    shootX = postRight.x;
                }
                // parameterA moves the point one unit further toward or behind the goal line in
                // the goal's own direction, so it ends up past the goal line.
                shootZ += parameterA * 1f;
                bool isLeft = true;
                zhuShouGKindex = 0;
                shootData.param = unSaveAnimatorParamsNormal[zhuShouGKindex];
                shootData.speedParam = unSaveAnimatorParamsNormal[zhuShouGKindex];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = isLeft;
            }
            #endregion
        }
        else if (saveType == PRIVORASaveType.UnSave || saveType == PRIVORASaveType.TimeOut || saveType == PRIVORASaveType.ShooOnDefenderBody)
        {//【传入的“射门必须不能进门”参数】

            #region 打靶准备
            // This point inside the goal is only a baseline. The distance, angle and random
            // branches below replace x and/or y.
            shootX = UnityEngine.Random.Range((-shootBannerWidth + 0.3f), (shootBannerWidth - 0.3f));
            shootY = UnityEngine.Random.Range(ball.realRadius * 2.5f, shootBannerHeight - 0.3f);
            shootZ = (DFCGM.current.field.Length * 0.5f) * team.attackForward.z;
            // At more than 20 from the goal center, a coin flip (integer 0–99 below 50) sends the
            // ball past one post and 1 to 2.5 above the bar.
            if (Vector3.Distance(ball.transform.position, theOtherTeam.goalmouthCenterPoint) > 20)
            {//远距离射门
                if (UnityEngine.Random.Range(0, 100) < 50)
                {//远端打高点大力推左门
                    shootX = UnityEngine.Random.Range(-shootBannerWidth - 1.5f, -shootBannerWidth - 3.5f); //射门点 
                }
                else
                {//远端打高点大力推右门
                    shootX = UnityEngine.Random.Range(shootBannerWidth + 1.5f, shootBannerWidth + 3.5f); //射门点 
                }
                shootY = UnityEngine.Random.Range(shootBannerHeight + 1f, shootBannerHeight + 2.5f);
            }
            else if (angLimit < 20)
            {//射门角度小于20度狙击
                shootX = dirAngSymbol * 4f;
                shootY = UnityEngine.Random.Range(0.11f, 3.5f);
                shootZ = UnityEngine.Random.Range(team.attackForward.z * 55f, team.attackForward.z * 58f);
            }
            else
            {
                // The draw is 0–99. Values below 40 (40%) go past the left post and 40–79 (40%)
                // past the right post. The remaining 20% keep the baseline x and lift y to 2–3.5
                // above the bar.
                int dirRandom = UnityEngine.Random.Range(0, 100);

                if (dirRandom < 40)
                {//钉左门射门
                    shootX = UnityEngine.Random.Range(-shootBannerWidth - 1.5f, -shootBannerWidth - 3.5f); //射门点 
                }
                else if (dirRandom < 80)
                {//钉右门射门
                    shootX = UnityEngine.Random.Range(shootBannerWidth + 1.5f, shootBannerWidth + 3.5f); //射门点 
                }
                else
                {//远端打高点
                    shootY = UnityEngine.Random.Range(shootBannerHeight + 2f, shootBannerHeight + 3.5f);
                }
            }
            #endregion

            #region 御焰武功(绝对防守修正)
            // A shooter with a goal angle under 20° overrides the choice above. The ball goes 1
            // outside the post on the other side from the shooter's x (x = ∓5), at height 3, with
            // z = 51.5 on the goal's side.
            bool zeroAngle = isZeroAngleShoot(20f);
            if (zeroAngle)
            {//自身与两侧门柱夹角小于20度
                if (base.transform.position.x > 0)
                {//从正方左侧射门A
                    shootX = -5f;
                }
                else
                {//从正方左侧射门B
                    shootX = 5f;
                }
                shootZ = 51.5f * parameterA;
                shootY = 3f;//挑高射门
            }
            #endregion

            // A shot on the defender's body aims at the blocking defender chosen by the caller.
            if (saveType == PRIVORASaveType.ShooOnDefenderBody)
            {
                // This replaces every earlier choice with the point where the shot line meets the
                // defender. backBlockBaller_ must already be set, and freeKickBallByResult does
                // that before calling here for this save type.
                Vector3 bodyShootPoint = getShootPointOnBackBody(backBlockBaller_, false);
                shootX = bodyShootPoint.x;
                shootY = bodyShootPoint.y;
                shootZ = bodyShootPoint.z;
            }

            //射门点
            shootPoint = new UnityEngine.Vector3(shootX, shootY, shootZ);

            #region Test Func No
            // The side flag comes from the shot point in the keeper's local frame: x < 0 counts as
            // left.
            Vector3 fakeShootRelativeVec = theOtherTeam.GKBaller.transform.InverseTransformPoint(shootPoint);
            bool isLeft = fakeShootRelativeVec.x < 0 ? true : false;
            // The unSave animation index is random, except that a narrow-angle shot always uses
            // entry 0, matching the x, y and z set for it above.
            int zhuShouGKindex = UnityEngine.Random.Range(0, unSaveAnimatorParamsNormal.Length);
            if (zeroAngle)
            {//自身与两侧门柱夹角小于20度
                zhuShouGKindex = 0;
            }
            shootData.param = unSaveAnimatorParamsNormal[zhuShouGKindex];
            shootData.speedParam = unSaveAnimatorParamsNormal[zhuShouGKindex];
            shootData.lastShootBaller = this;
            shootData.isParamLeft = isLeft;
            #endregion
        }
        else if (saveType == PRIVORASaveType.HasSaved)
        {//球正好射在门将位置且能用手接住(被扑、接住)【GkPackage】
            //GK 左右
            Vector3 bodyPoint = Vector3.zero;
            // bodyindex picks an entry from a save-point table. The same index also reads
            // saveAnimatorParamsNormal or ErrorPostion and their Speed arrays, so each parameter
            // array must be at least as long as its paired point table. The choice between the
            // wider-gap sides follows the same logic as GoalIn.
            int bodyindex = 0;
            if (isGKisInShootBallerAttackArea())
            {//左右对角单主奖悬挂
                Vector3 dirPostLeft1 = postLeft - base.transform.position;
                Vector3 dirPostRight1 = theOtherTeam.GKBaller.transform.position - base.transform.position;
                float angle1 = Vector3.Angle(dirPostLeft1.normalized, dirPostRight1.normalized);
                Vector3 dirPostLeft2 = postRight - base.transform.position;
                Vector3 dirPostRight2 = theOtherTeam.GKBaller.transform.position - base.transform.position;
                float angle2 = Vector3.Angle(dirPostLeft2.normalized, dirPostRight2.normalized);
                if (parameterA > 0)
                {//射门者在左下角
                    if (angle1 > angle2)
                    {//射门者右侧射
                        bodyindex = UnityEngine.Random.Range(0, savePointVectorsNormalRight.Length);
                        bodyPoint = savePointVectorsNormalRight[bodyindex];
                        shootData.param = saveAnimatorParamsNormal[bodyindex];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[bodyindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {//射门者左侧
                        bodyindex = UnityEngine.Random.Range(0, savePointVectorsNormalLeft.Length);
                        bodyPoint = savePointVectorsNormalLeft[bodyindex];
                        shootData.param = saveAnimatorParamsNormal[bodyindex];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[bodyindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
                else
                {//在右下角
                    if (angle1 < angle2)
                    {//左侧射门比右侧射更靠近门的右侧发生，则将对方门将调整为水平朝向以右
                        bodyindex = UnityEngine.Random.Range(0, savePointVectorsNormalRight.Length);
                        bodyPoint = savePointVectorsNormalRight[bodyindex];
                        shootData.param = saveAnimatorParamsNormal[bodyindex];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[bodyindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {//左向右射门，左门柱比右门柱更近的位置发生射门时，自动修正门将至左侧扑
                        bodyindex = UnityEngine.Random.Range(0, savePointVectorsNormalLeft.Length);
                        bodyPoint = savePointVectorsNormalLeft[bodyindex];
                        shootData.param = saveAnimatorParamsNormal[bodyindex];
                        shootData.speedParam = saveAnimatorParamsNormalSpeed[bodyindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
            }
            else
            {
                // With the keeper outside the shooter's view of the goal, the ErrorPostion tables
                // are used. The side comes from the keeper's x in the shooter's local frame.
                if (base.transform.InverseTransformPoint(theOtherTeam.GKBaller.transform.position).x < 0)
                {//门将在射门者的左侧
                    bodyindex = UnityEngine.Random.Range(0, savePointVectorsErrorPostionLeft.Length);
                    bodyPoint = savePointVectorsErrorPostionLeft[bodyindex];
                    shootData.param = saveAnimatorParamsErrorPostion[bodyindex];
                    shootData.speedParam = saveAnimatorParamsErrorPostionSpeed[bodyindex];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = true;
                }
                else
                {//朝左救
                    bodyindex = UnityEngine.Random.Range(0, savePointVectorsErrorPostionRight.Length);
                    bodyPoint = savePointVectorsErrorPostionRight[bodyindex];
                    shootData.param = saveAnimatorParamsErrorPostion[bodyindex];
                    shootData.speedParam = saveAnimatorParamsErrorPostionSpeed[bodyindex];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = false;
                }
            }

            #region 射门点矫正
            // One correction overrides the choice above. It applies when the shooter has a goal
            // angle under 25° and is at least 35 deep, or when the keeper is on the goal line (|z|
            // ≥ 50) between the posts (|x| ≤ 4). It then takes index 0–2 from the NormalRight
            // tables, so those tables need at least three entries.
            if ((isZeroAngleShoot(25f) //射门者与两侧门柱的夹角小于25度
                && base.transform.position.z * team.attackForward.z >= 35f)
                //对方门将靠近门线且在两门柱之间
                || (System.Math.Abs(theOtherTeam.GKBaller.transform.position.z) >= 50f && System.Math.Abs(theOtherTeam.GKBaller.transform.position.x) <= 4f))
            {
                bodyindex = UnityEngine.Random.Range(0, 3);
                bodyPoint = savePointVectorsNormalRight[bodyindex];
                shootData.param = saveAnimatorParamsNormal[bodyindex];
                shootData.speedParam = saveAnimatorParamsNormalSpeed[bodyindex];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = false;
            }
            #endregion
            //需要转动将方向调转
            theOtherTeam.GKBaller.RotateTo(base.transform.position);
            // The keeper is turned toward the shooter first. TransformPoint then reads the
            // keeper's transform as it stands after RotateTo returns and turns the keeper-local
            // body point into world coordinates.
            Vector3 dirInputBody = theOtherTeam.GKBaller.transform.TransformPoint(bodyPoint);
            shootX = dirInputBody.x;
            shootY = dirInputBody.y;
            shootZ = dirInputBody.z;
            // A converted point 52 or more toward the attacked goal line switches to the left-side
            // points.
            if (shootZ * parameterA >= 52f)
            {//扑住并托住后，接受方向在门线上
                bodyindex = UnityEngine.Random.Range(0, 3);
                bodyPoint = savePointVectorsNormalLeft[bodyindex];
                shootData.param = saveAnimatorParamsNormal[bodyindex];
                shootData.speedParam = saveAnimatorParamsNormalSpeed[bodyindex];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = true;
                //需要转动将方向调转
                theOtherTeam.GKBaller.RotateTo(base.transform.position);
                Vector3 dirInputBodyAgain = theOtherTeam.GKBaller.transform.TransformPoint(bodyPoint);
                shootX = dirInputBodyAgain.x;
                shootY = dirInputBodyAgain.y;
                shootZ = dirInputBodyAgain.z;
            }
        }
        else if (saveType == PRIVORASaveType.HasPushed)
        {//球正好射在门将位置且用拳击出(击挡)【GKPackage】
            //GK 左右
            Vector3 pushPoint = Vector3.zero;
            // The push case follows the save case step by step, using the push tables. Its
            // correction needs only the narrow-angle condition, it draws index 0–1, and there is
            // no goal-line recheck afterward.
            int pushindex = 0;
            if (isGKisInShootBallerAttackArea())
            {//左右对角单主奖悬挂
                Vector3 dirPostLeft1 = postLeft - base.transform.position;
                Vector3 dirPostRight1 = theOtherTeam.GKBaller.transform.position - base.transform.position;
                float angle1 = Vector3.Angle(dirPostLeft1.normalized, dirPostRight1.normalized);
                Vector3 dirPostLeft2 = postRight - base.transform.position;
                Vector3 dirPostRight2 = theOtherTeam.GKBaller.transform.position - base.transform.position;
                float angle2 = Vector3.Angle(dirPostLeft2.normalized, dirPostRight2.normalized);
                if (parameterA > 0)
                {//射门者在左下角
                    if (angle1 > angle2)
                    {//射门者右侧射
                        pushindex = UnityEngine.Random.Range(0, pushPointVectorsNormalRight.Length);
                        pushPoint = pushPointVectorsNormalRight[pushindex];
                        shootData.param = pushAnimatorParamsNormal[pushindex];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[pushindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;

                    }
                    else
                    {//射门者左侧
                        pushindex = UnityEngine.Random.Range(0, pushPointVectorsNormalLeft.Length);
                        pushPoint = pushPointVectorsNormalLeft[pushindex];
                        shootData.param = pushAnimatorParamsNormal[pushindex];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[pushindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
                else
                {//在右下角
                    if (angle1 < angle2)
                    {//左侧射门比右侧射更靠近门的右侧发生，则将对方门将调整为水平朝向以右
                        pushindex = UnityEngine.Random.Range(0, pushPointVectorsNormalRight.Length);
                        pushPoint = pushPointVectorsNormalRight[pushindex];
                        shootData.param = pushAnimatorParamsNormal[pushindex];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[pushindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = false;
                    }
                    else
                    {//左向右射门，左门柱比右门柱更近的位置发生射门时，自动修正门将至左侧扑
                        pushindex = UnityEngine.Random.Range(0, pushPointVectorsNormalLeft.Length);
                        pushPoint = pushPointVectorsNormalLeft[pushindex];
                        shootData.param = pushAnimatorParamsNormal[pushindex];
                        shootData.speedParam = pushAnimatorParamsNormalSpeed[pushindex];
                        shootData.lastShootBaller = this;
                        shootData.isParamLeft = true;
                    }
                }
            }
            else
            {
                if (base.transform.InverseTransformPoint(theOtherTeam.GKBaller.transform.position).x < 0)
                {//门将在射门者的左侧
                    pushindex = UnityEngine.Random.Range(0, pushPointVectorsErrorPostionLeft.Length);
                    pushPoint = pushPointVectorsErrorPostionLeft[pushindex];
                    shootData.param = pushAnimatorParamsErrorPostion[pushindex];
                    shootData.speedParam = pushAnimatorParamsErrorPostionSpeed[pushindex];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = true;
                }
                else
                {//朝左救
                    pushindex = UnityEngine.Random.Range(0, pushPointVectorsErrorPostionRight.Length);
                    pushPoint = pushPointVectorsErrorPostionRight[pushindex];
                    shootData.param = pushAnimatorParamsErrorPostion[pushindex];
                    shootData.speedParam = pushAnimatorParamsErrorPostionSpeed[pushindex];
                    shootData.lastShootBaller = this;
                    shootData.isParamLeft = false;
                }
            }

            #region 射门点矫正
            if (isZeroAngleShoot(25f) //射门者与两侧门柱的夹角小于25度
                && base.transform.position.z * team.attackForward.z >= 35f)
            {
                // Random.Range(0, 2) gives 0 or 1, so only the first two NormalRight push entries
                // are used here.
                pushindex = UnityEngine.Random.Range(0, 2);
                pushPoint = pushPointVectorsNormalRight[pushindex];
                shootData.param = pushAnimatorParamsNormal[pushindex];
                shootData.speedParam = pushAnimatorParamsNormalSpeed[pushindex];
                shootData.lastShootBaller = this;
                shootData.isParamLeft = false;

            }
            #endregion
            //需要转动将方向调转
            theOtherTeam.GKBaller.RotateTo(base.transform.position);
            Vector3 dirInputPush = theOtherTeam.GKBaller.transform.TransformPoint(pushPoint);
            shootX = dirInputPush.x;
            shootY = dirInputPush.y;
            shootZ = dirInputPush.z;

        }
        //射门点
        shootPoint = new UnityEngine.Vector3(shootX, shootY, shootZ);

        // The final point is kept in shootData as well as returned, so later code can read the
        // same target.
        shootData.shootPoint = shootPoint;
        return shootPoint;
    }

    /// <summary>
    /// 【射门专用】
    /// 门将是否位于射门者与两侧门柱构成的区域内
    /// </summary>
    bool isGKisInShootBallerAttackArea()
    {
        // The keeper counts as inside when, at each post, the angle between the keeper and the
        // post-to-post line is smaller than the same angle for the shooter. Example with the goal
        // at +52.5: a shooter at (0,0,30) has 79.9° at each post and a keeper at (0,0,50) has 32°,
        // so the result is true.
        bool isWillInput = false;
        float parameterA = System.Math.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;
        #region 以_ （门柱[-或+] 0  底线[+]*0.52）三点构建向量 作为边界   
        Vector3 postLeft = new Vector3(-4f, 0, 52.5f * parameterA);
        Vector3 postRight = new Vector3(4f, 0, 52.5f * parameterA);
        #endregion
        #region  GK在己方left门与射门者组成的前向方向 right门与射门者
        Vector3 keeperFromLeftPost = theOtherTeam.GKBaller.transform.position - postLeft;
        Vector3 lineFromLeftPostForKeeper = postRight - postLeft;

        float angle1 = Vector3.Angle(keeperFromLeftPost.normalized, lineFromLeftPostForKeeper.normalized);
        Vector3 shooterFromLeftPost = base.transform.position - postLeft;
        Vector3 lineFromLeftPostForShooter = postRight - postLeft;
        float angle2 = Vector3.Angle(shooterFromLeftPost.normalized, lineFromLeftPostForShooter.normalized);
        Vector3 keeperFromRightPost = theOtherTeam.GKBaller.transform.position - postRight;
        Vector3 lineFromRightPostForKeeper = postLeft - postRight;
        float angle1l = Vector3.Angle(keeperFromRightPost.normalized, lineFromRightPostForKeeper.normalized);
        Vector3 shooterFromRightPost = base.transform.position - postRight;
        Vector3 lineFromRightPostForShooter = postLeft - postRight;
        float angle2l = Vector3.Angle(shooterFromRightPost.normalized, lineFromRightPostForShooter.normalized);
        #endregion
        if (angle1 < angle2 && angle1l < angle2l)
        {//门将处于射门者与两侧门柱的张角范围内
            isWillInput = true;
        }
        return isWillInput;
    }

    /// <summary>
    /// 【射门专用】
    /// 射门者与两侧门柱构成的夹角是否小于指定角度
    /// </summary>
    bool isZeroAngleShoot(float angleLimit = 20f)
    {
        // The test measures the angle between the directions from this player to the two posts.
        // Example: a player at (25,0,45) facing posts on z = 52.5 sees them at 14.5° and 19.65°
        // from the goal line, about 5° apart, so any limit above that returns true.
        bool isWillZeroInput = false;
        float parameterA = System.Math.Abs(theOtherTeam.goalmouthCenterPoint.z) / theOtherTeam.goalmouthCenterPoint.z;
        #region 以_ （门柱[-或+] 0  底线[+]*0.52）三点构建向量 作为边界   
        Vector3 postLeft = new Vector3(-4f, 0, 52.5f * parameterA);
        Vector3 postRight = new Vector3(4f, 0, 52.5f * parameterA);
        #endregion
        #region  角色在己方left门与射门者组成的前向方向 right门与射门者
        Vector3 toLeftPost = postLeft - base.transform.position;
        Vector3 toRightPost = postRight - base.transform.position;


        if (Vector3.Angle(toLeftPost.normalized, toRightPost.normalized) < angleLimit)
        {//角色对球门张角，小于限制角度
            isWillZeroInput = true;
        }
        #endregion
        return isWillZeroInput;
    }
    /// <summary>
    /// 自身是否小于对方门将的张角扑射不进的一个区域
    /// </summary>
    public bool isLessShoot()
    {
        // Example: an attacker at (25,0,45) heading toward +z sees the goal at about 5° (< 20),
        // has 45 ≥ 35 depth and |x| = 25 ≥ 20, so this returns true. getShootingPoint uses the
        // same test to send a GoalIn shot to the other post.
        bool isWill = false;
        if (isZeroAngleShoot(20f)
                && base.transform.position.z * team.attackForward.z >= 35f
                && System.Math.Abs(base.transform.position.x) >= 20f)
        {
            isWill = true;
        }
        return isWill;
    }
    #endregion
    /// <summary>
    /// 计算射门路线上防守队员位置处的击中点
    /// </summary>
    /// <param name="defenderBaller"></param>
    /// <param name="beingDribbling"></param>
    /// <returns></returns>
    Vector3 getShootPointOnBackBody(PRIVORABaller defenderBaller, bool beingDribbling)
    {
        //射门者到球门中心连线的斜率为 k，取防守队员所在纵坐标处连线上的点
        float k = (defenderBaller.team.goalmouthCenterPoint.z - base.transform.position.z) / (defenderBaller.team.goalmouthCenterPoint.x - base.transform.position.x);

        // k is the slope dz/dx of the line from the shooter to the defender's own goal center.
        // Dividing the z gap by k gives the x offset at the defender's z. Example: shooter
        // (10,0,20), goal (0,0,52.5), so k = −3.25. A defender at z = 30 gives an offset of −3.08
        // and x = 6.92. When the shooter and goal share x, k is infinite and the offset becomes 0.
        float dTime = (defenderBaller.transform.position.z - base.transform.position.z) / k;
        float XCoord = base.transform.position.x + dTime;
        float ZCoord = defenderBaller.transform.position.z;
        // The height comes from the defender's bodyTranform. A dribbling case instead aims at the
        // defender's own position at height 0.25.
        Vector3 shootPoint = new Vector3(XCoord, defenderBaller.bodyTranform.position.y, ZCoord);
        if (beingDribbling)
        {
            shootPoint = defenderBaller.transform.position;
            shootPoint.y = 0.25f;
        }


        return shootPoint;
    }

    float getDefenderMoveSpeed(PRIVORABaller b, Vector3 target, float moveTime)
    {
        // Distance divided by time gives the speed needed to reach target in moveTime. A moveTime
        // of zero gives an infinite or NaN float, not an exception.
        return b.disBetweenTwoPoints(b.transform.position, target) / moveTime;
    }

    void ConsumeEnergy(PRIVORABaller currentBaller, PRIVORABaller GKBaller)
    {
        float x = getGKKickOff(GKBaller);
        float s = currentBaller.dataRevise.shoot;
        float beishu = x;

        // The keeper's energy cost is 0.4·s² / (s + x), where s is the shooter's revised shoot
        // value and x comes from getGKKickOff. Example: s = 80 and x = 20 give 0.4·6400/100 =
        // 25.6.
        float addValue = 0.4f * (s * s) / (s + beishu);

        GKBaller.consumeEnergy(addValue, true);
    }



    bool getRelateAngle(PRIVORABaller b, float angle)
    {
        bool isOK = false;
        //求出以本体为坐标系的，目标的向量
        Vector3 relateToPostion = this.transform.InverseTransformPoint(b.transform.position);
        if (relateToPostion.z > 0 && relateToPostion.z < 3)
        {//在球员前方3米内
            if (Mathf.Atan2(Mathf.Abs(relateToPostion.x), relateToPostion.z) * Mathf.Rad2Deg <= angle)
            {//角度小于某角度
                isOK = true;
            }
        }
        else
        {
            isOK = false;
        }
        return isOK;
    }

    bool inShootAreaXY(Vector3 point)
    {
        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        Vector3 min = Vector3.zero;
        Vector3 max = Vector3.zero;
        // Both branches build the same bounds, so attack direction does not change the result.
        // Bounds are x strictly within half the goalmouth length minus two ball radii, and y above
        // 0 and below half the goal height minus two radii. The point's z is ignored.
        if (team.attackForward.z > 0)
        {
            min = new Vector3(-DFCGM.current.field.GoalmouthLength * 0.5f + ball.realRadius * 2f, 0f, 0f);
            max = new Vector3(DFCGM.current.field.GoalmouthLength * 0.5f - ball.realRadius * 2f, DFCGM.current.field.GoalmouthHeight * 0.5f - ball.realRadius * 2f);
        }
        else
        {
            min = new Vector3(-DFCGM.current.field.GoalmouthLength * 0.5f + ball.realRadius * 2f, 0f, 0f);
            max = new Vector3(DFCGM.current.field.GoalmouthLength * 0.5f - ball.realRadius * 2f, DFCGM.current.field.GoalmouthHeight * 0.5f - ball.realRadius * 2f);
        }

        if (point.x > min.x && point.x < max.x && point.y > min.y && point.y < max.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 只有门将可以防守
    /// </summary>
    public bool isOnlyGKDefense { 
        get { 
            // Reads the backing field isOnlyGKDefense_. Only this class can change it, through the
            // private setter.
            return isOnlyGKDefense_; 
        } 
        private set { 
            isOnlyGKDefense_ = value; 
        } 
    }

    [IFix.Core.IDTag(1)]
    public void RotateToAtOnce(Transform myTransform, Vector3 targetPos)
    {
        ForwardToWithVelocity(new Vector3(-999f, -999f, -999f), 0f, targetPos);
        // The direction to the target starts at this object's position but is expressed in
        // myTransform's frame. Its yaw from local forward is atan2(x, z). Example: a local
        // direction (1,0,0) gives 90°.
        Vector3 relativePos = myTransform.InverseTransformDirection((targetPos - this.transform.position).normalized);
        float angle = Mathf.Atan2(relativePos.x, relativePos.z);
        float absSideways = Mathf.Abs(relativePos.x);
        float absForward = Mathf.Abs(relativePos.z);
        // When both flat components are under 0.01, the target is straight above or below or at
        // the same spot, and the turn is forced to 0.
        if (absSideways >= 0f && absSideways < 0.01f && absForward >= 0f && absForward < 0.01f)
        {
            angle = 0f;
        }
        float turnDegrees = angle * Mathf.Rad2Deg;
        // Transform.Rotate defaults to the object's own space, so the turn is applied about local
        // up.
        myTransform.Rotate(0f, turnDegrees, 0f);
    }

    PRIVORABaller findPassedBaller(PRIVORABaller currentBaller)
    {
        PRIVORABaller input = null;
        // Team members are sorted ascending by holdGrade, and the highest is chosen. If that is
        // the passer, the second highest is taken instead, which needs at least two players.
        // OrderBy is stable, so ties keep team order.
        PRIVORABaller[] sortBaller = currentBaller.team.ballers.OrderBy(a => a.gradeData.holdGrade).ToArray();
        input = sortBaller[sortBaller.Length - 1];
        if (input == currentBaller)
        {
            input = sortBaller[sortBaller.Length - 2];
        }
        return input;
    }


    public PRIVORASaveType getFreeKickShootResult()
    {
        PRIVORASaveType result = PRIVORASaveType.UnSave;
        // freeKickLimitRange returns the maximum distance in slot 0 and the minimum in slot 1.
        float[] limit = freeKickLimitRange(this);
        float maxDis = limit[0];
        float minDis = limit[1];
        float currentDis = Vector3.Distance(transform.position
            , theOtherTeam.goalmouthCenterPoint);
        // shootAngle is stored on the object here, so other code reading it sees this kick's
        // angle.
        shootAngle =getAng();
        if (currentDis < minDis)
        {//距离小于最小距离，角度大于等于100则直接进入拦截判定
            // Closer than the minimum distance, an angle of 100 or more skips the accuracy roll
            // and goes straight to the keeper check.
            if (shootAngle >= 100)
            {
                result = checkFreeKickLanJie();
            }
            else
            {
                // The integer draw 1–100 becomes 0.01–1.00. The shot is on target when the roll is
                // no more than rate, so a rate of 0.7 lets rolls up to 0.70 through, 70% of the
                // time.
                float randomOut = UnityEngine.Random.Range(1, 101) / 100f;
                float rate = shootOutRange(minDis, maxDis, currentDis, shootAngle);
                if (randomOut > rate)
                {//射偏
                    result = PRIVORASaveType.UnSave;
                }
                else
                {
                    result = checkFreeKickLanJie();
                }
            }
        }
        else if (currentDis >= minDis && currentDis <= maxDis)
        {//在射门距离范围内
            float randomOut = UnityEngine.Random.Range(1, 101) / 100f;
            float rate = shootOutRange(minDis, maxDis, currentDis, shootAngle);
            if (randomOut > rate)
            {//射偏
                result = PRIVORASaveType.UnSave;
            }
            else
            {
                result = checkFreeKickLanJie();
            }
        }
        else
        {
            // Beyond the maximum distance the kick always misses.
            result = PRIVORASaveType.UnSave;
        }
        return result;
    }


    PRIVORASaveType checkFreeKickLanJie()
    {
        // Only delegates to the keeper check, so the "lan jie" step adds no separate outcome.
        return checkFreeKickGKLost();
    }

    PRIVORASaveType checkFreeKickGKLost()
    {
        PRIVORASaveType result = PRIVORASaveType.UnSave;

        // The keeper's random rate is reset before this kick's rolls are made.
        theOtherTeam.GKBaller.resetRandomShiZiHouRate();

        bool isInGold = isGKLost();

        float randomKick = getshootRandom() / 100f;
        float gkSaftyRate = getGKFreeKickSavedRate(theOtherTeam.GKBaller);
        float gkPushRate = getGKFreeKickPushedRate(theOtherTeam.GKBaller);

        // The save rate is adjusted using the push rate before any comparison, so the value
        // recorded below is the adjusted one.
        gkSaftyRate = getGKSavedRateWithPushRate(gkSaftyRate, gkPushRate, theOtherTeam.GKBaller);

        addSubmitMatchData(PRIVORACheckType.FreeKick, isInGold, randomKick, gkSaftyRate, gkPushRate);

        // The checks are ordered. isGKLost means a goal regardless of the roll. Otherwise a roll
        // up to the save rate is a catch, and a roll above that but up to the push rate is a
        // punch. Example: save 0.3, push 0.5 and roll 0.4 give HasPushed. If the push rate is no
        // higher than the save rate, HasPushed cannot happen.
        if (isInGold)
        {
            result = PRIVORASaveType.GoalIn;
        }
        else if (randomKick <= gkSaftyRate)
        {
            result = PRIVORASaveType.HasSaved;
        }
        else if (randomKick <= gkPushRate)
        {
            result = PRIVORASaveType.HasPushed;
        }
        else
        {
            result = PRIVORASaveType.GoalIn;
        }
        // Only goals scored by teamA are passed on to saveMatchSaveRate.
        if (result == PRIVORASaveType.GoalIn && team == PRIVORACoreGameManager.current.teamA)
        {
            PRIVORACoreGameManager.current.saveMatchSaveRate(PRIVORACheckShootType.FreeKick, this, theOtherTeam.GKBaller, randomKick, isInGold, gkSaftyRate, gkPushRate, result);
        }
        return result;
    }

    float getGKFreeKickSavedRate(PRIVORABaller GKBaller)
    {
        // The base term is kickOff / shoot / 2 + 0.4. Example: 40 and 80 give 0.65. It then grows
        // with each keeper percentage, shrinks by (1 − shootPer), is divided by (1 + freeKickPer),
        // and the coach bonus is added as kickOff × coach rate. With all percentages 0 the result
        // stays 0.65.
        float kickOff = getGKKickOff(GKBaller) / dataRevise.shoot / 2f + 0.4f;
        float normalSaveRate = GKBaller.data.saveNormalBallPer / 100f;
        float saveFreeKickRate = GKBaller.data.saveFreeKickPer / 100f;
        float saveLevelRate = GKBaller.data.saveBallPer / 100f;
        float coachSaveRate = GKBaller.data.coachSaveBallPer / 100f;
        float shootRate = data.shootPer / 100f;
        float freeKickRate = data.freeKickPer / 100f;
        return kickOff * (1f + normalSaveRate) * (1f + saveFreeKickRate) * (1f + saveLevelRate) * (1f - shootRate) / (1f + freeKickRate) + kickOff * coachSaveRate;
    }

    float getGKFreeKickPushedRate(PRIVORABaller GKBaller)
    {
        // The base here is scaled by 1.8. The same 40 and 80 give 0.45 + 0.4 = 0.85, so with zero
        // percentages, rolls from 0.65 to 0.85 become pushes.
        float kickOff = getGKKickOff(GKBaller) / dataRevise.shoot / 2f * 1.8f + 0.4f;
        float saveLevelRate = GKBaller.data.saveBallPer / 100f;
        float shootRate = data.shootPer / 100f;
        float freeKickRate = data.freeKickPer / 100f;
        return kickOff * (1f + saveLevelRate) * (1f - shootRate) / (1f + freeKickRate);
    }

    /// <summary>
    /// 根据结果执行任意球射门
    /// </summary>
    /// <param name="type"></param>
    public void freeKickBallByResult(PRIVORASaveType type)
    {
        // The order matters. The skill check, sound and statistics run first. The blocking
        // defender is chosen before getShootingPoint, which reads backBlockBaller_ for a body
        // shot.
        checkSkillTaiShanYaDing();//泰山压顶技能检测

        PRIVORAFootball ball = PRIVORACoreGameManager.current.football;
        //射门声音
        if (!isUseOtherSHootAudio)
        {
            // isUseOtherSHootAudio suppresses the default sound for one shot only, because it is
            // cleared as soon as it has been used.
            CMM.current.playSoundEffect("Audio/shoot");
        }
        else
        {
            isUseOtherSHootAudio = false;
        }
        //任意球次数+1
        team.teamStatisticData.freeBallNumber++;

        team.data.addUpShootFactor();

        UnityEngine.Vector3 shootPoint = UnityEngine.Vector3.zero;
        if (type == PRIVORASaveType.ShooOnDefenderBody)
        {//击中防守队员的后身
            PRIVORABaller[] doubleBaller = theOtherTeam.displayFreeKickDefenceFormation();
            // The defender is chosen at random from the returned formation, so that array needs at
            // least one player.
            int rand = UnityEngine.Random.Range(0, doubleBaller.Length);
            backBlockBaller_ = doubleBaller[rand];
        }
        shootPoint = getShootingPoint(type); //射门点 计算点

        // TimeOut still computes the point and fills shootData but launches no ball and no keeper
        // action.
        if (type != PRIVORASaveType.TimeOut)
        {
            kineticShootBall(shootPoint);
            // The ball's velocity is read after kineticShootBall has run, and it is passed to the
            // keeper along with the ball position and target.
            GKAction(type, ball.GetComponent<Rigidbody>().velocity, ball.transform.position, shootPoint, false);
        }
    }

    /// <summary>
    /// 是否到了射门区域
    /// </summary>
    public bool isEnterGoalAreaLine()
    {
        // Only the z distance to the goal center is compared, so sideways position does not
        // matter. A distance exactly equal to GoalAreaWidth still counts as inside.
        if (Mathf.Abs(theOtherTeam.goalmouthCenterPoint.z - transform.position.z) > DFCGM.current.field.GoalAreaWidth)
        {//在射门区域外不能射门
            return false;
        }
        return true;
    }
}
