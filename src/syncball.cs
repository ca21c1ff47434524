/*
 * Keeps a ball's position and rotation in step between two peers, with the role picked each frame
 * from the pvpState string on GM.current.playerClub. On the server side it snapshots the transform
 * once pvp_gamestart is seen, then every synctime seconds compares the seven components with their
 * stored values and packs the changed ones as ints, after a header of 30 and a bitmask. On the
 * client side setinfo unpacks the same layout and either snaps the ball or sets velocities spx,
 * spy and spz, which Update then uses to extrapolate the position with gravity until setinfotime
 * runs out. The fields px to rw hold the previous tick's values on the sending side and the
 * received targets on the receiving side.
 */
using System.Collections;
using UnityEngine;

//网络同步球
public class syncball : MonoBehaviour
{
    private float timekeep;//计时器
    /// <summary>
    /// Set only once, on the first frame after the game starts, so the baseline snapshot is taken a
    /// single time.
    /// </summary>
    private bool hascheck;//是否同步程序已开始运行标志
    /// <summary>
    /// setinfo resets this to 0.2, and Update counts it down by deltaTime, clearing the speeds once
    /// it reaches zero.
    /// </summary>
    private float setinfotime;//状态下发超时计时，超过200ms没有状态下发则停止推算
    private float px, py, pz;//记录当前位置值
    private float rx, ry, rz, rw;//记录当前角度值
    /// <summary>
    /// Bit i marks component i, in the order position x, y, z and then rotation x, y, z, w, and the
    /// sender and receiver must both use this order.
    /// </summary>
    private int msgflag;//用来标记发送属性
    /// <summary>
    /// setinfo raises this to 0.18 and uses it as the divisor when turning distance into speed.
    /// </summary>
    private float synctime = 0.16f;//发送同步间隔

    void Start()
    {
        hascheck = false;
    }

    void Update()
    {
        //发送端上报状态信息
        if (GM.current.playerClub.pvpState == "runasserver")
        {

            if (GM.current.playerClub.pvp_gamestart)//判断游戏是否开始标志
            {
                if (!hascheck)
                {
                    hascheck = true;//如果游戏开始了则记录时间点开始计时上传数据包
                    timekeep = Time.time;
                    px = transform.position.x;
                    py = transform.position.y;
                    pz = transform.position.z;
                    rx = transform.rotation.x;
                    ry = transform.rotation.y;
                    rz = transform.rotation.z;
                    rw = transform.rotation.w;
                }
            }
            if (!hascheck)
                return;//如果游戏不开始则不再运行

            if ((Time.time - timekeep) >= synctime)//离上次上传状态信息够时
            {//数据更新周期完成
                // Resetting to the current time rather than adding synctime lets each interval run
                // over by up to one frame.
                timekeep = Time.time;//重置时间计时器
                msgflag = 0;//置标志位为初始值
                int offbit = 0;
                ArrayList list = new ArrayList();

                //更新坐标
                bool bresult = isfloatchange(px, transform.position.x);
                // The stored value follows the transform on every tick, so each comparison is made
                // against the previous tick rather than the last value sent.
                px = transform.position.x;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    // Scaled by 100 and truncated toward zero, so 1.237 becomes 123, and the
                    // receiver divides by 100 again.
                    list.Add((int)(px * 100));
                }
                offbit++;
                bresult = isfloatchange(py, transform.position.y);
                py = transform.position.y;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    list.Add((int)(py * 100));
                }
                offbit++;
                bresult = isfloatchange(pz, transform.position.z);
                pz = transform.position.z;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    list.Add((int)(pz * 100));
                }
                offbit++;

                bresult = isfloatchange(rx, transform.rotation.x);
                rx = transform.rotation.x;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    list.Add((int)(rx * 100));
                }
                offbit++;
                bresult = isfloatchange(ry, transform.rotation.y);
                ry = transform.rotation.y;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    list.Add((int)(ry * 100));
                }
                offbit++;
                bresult = isfloatchange(rz, transform.rotation.z);
                rz = transform.rotation.z;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    list.Add((int)(rz * 100));
                }
                offbit++;
                bresult = isfloatchange(rw, transform.rotation.w);
                rw = transform.rotation.w;
                if (bresult)
                {
                    msgflag += 1 << offbit;
                    list.Add((int)(rw * 100));
                }
                offbit++;

                int len = list.Count;
                if (len > 0)//有数据需要下发才上报pvp数据
                {
                    // The layout is header, mask and then the present values in bit order, so its
                    // length is 2 plus the number of set bits.
                    int[] sendmsg = new int[len + 2];
                    sendmsg[0] = 30;
                    sendmsg[1] = msgflag;

                    for (int i = 0; i < len; i++)
                    {
                        sendmsg[2 + i] = (int)list[i];
                    }
                }
            }
        }

        //接收端处理信息
        if (GM.current.playerClub.pvpState == "runasclient") // pvp客户端响应服务端发送来的数据
        {
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            setinfotime -= Time.deltaTime;
            if (setinfotime <= 0)
            {
                spx = 0;
                spy = 0;
                spz = 0;
            }

            if (spx != 0 || spy != 0 || spz != 0)
            {
                px = transform.position.x;
                py = transform.position.y;
                pz = transform.position.z;
                px += spx * Time.deltaTime;
                // One constant-acceleration step with g = 9, giving y += v*dt - 4.5*dt², after
                // which the vertical speed loses 9*dt and the height is floored at 0.1.
                py += spy * Time.deltaTime - 4.5f * Time.deltaTime * Time.deltaTime;
                spy -= 9 * Time.deltaTime;
                if (py <= 0.1f)
                {
                    py = 0.1f;
                }
                pz += spz * Time.deltaTime;
                transform.position = new Vector3(px, py, pz);
            }

        }
    }
    /// <summary>
    /// Compares the values in steps of 0.02, truncated toward zero. For example, 0.51 and 0.53
    /// become 25 and 26, which counts as a change, while 0.50 and 0.519 both become 25, which does
    /// not.
    /// </summary>
    bool isfloatchange(float a, float b)
    {
        int a1 = (int)(a * 50);
        int b1 = (int)(b * 50);
        if (a1 == b1)
            return false;

        return true;
    }
    private float spx, spy, spz;//速度value
    public void setinfo(int[] l)//同步数据接收处理函数
    {

        // Any message whose first int is not 30 is ignored.
        if (l[0] != 30)
            return;
        if (!GetComponent<Rigidbody>().useGravity)
            GetComponent<Rigidbody>().useGravity = true;

        msgflag = l[1];
        synctime = 0.18f;

        int offbit = 0;
        int index = 2;//位置数据从第二个int数值开始
        spx = 0;
        spy = 0;
        spy = 0;
        float oldx = transform.position.x;
        float oldy = transform.position.y;
        float oldz = transform.position.z;

        // A component whose bit is clear keeps its stored value, and index moves on only for
        // values that are present.
        if ((msgflag & (1 << offbit)) != 0)
        {
            px = (float)l[index] / 100;
            index++;
        }
        offbit++;
        if ((msgflag & (1 << offbit)) != 0)
        {
            py = (float)l[index] / 100;
            index++;
        }
        offbit++;
        if ((msgflag & (1 << offbit)) != 0)
        {
            pz = (float)l[index] / 100;
            index++;
        }
        offbit++;
        if ((msgflag & (1 << offbit)) != 0)
        {
            rx = (float)l[index] / 100;
            index++;
        }
        offbit++;
        if ((msgflag & (1 << offbit)) != 0)
        {
            ry = (float)l[index] / 100;
            index++;
        }
        offbit++;
        if ((msgflag & (1 << offbit)) != 0)
        {
            rz = (float)l[index] / 100;
            index++;
        }
        offbit++;
        if ((msgflag & (1 << offbit)) != 0)
        {
            rw = (float)l[index] / 100;
            index++;
        }
        offbit++;

        Vector3 lengthx = new Vector3(oldx - px, oldy - py, oldz - pz);
        // When the target is 10 or more units away, the ball jumps straight there and
        // extrapolation stops.
        if (lengthx.magnitude >= 10)
        {
            transform.position = new Vector3(px, py, pz);
            spx = 0;
            spy = 0;
            spz = 0;
        }
        else
        {
            // Otherwise the speed is set to cover the gap in one synctime.
            spx = (px - oldx) / synctime;
            // Adds 0.18 to the vertical gap, so a level target with synctime 0.18 gives spy = 1.0,
            // which Update's fall then reduces.
            spy = (py - oldy + 0.18f) / synctime;
            spz = (pz - oldz) / synctime;
        }
        // The rotation is applied at once and is not extrapolated.
        transform.rotation = new Quaternion(rx, ry, rz, rw);
        // This starts the 0.2-second window in which Update keeps extrapolating the position.
        setinfotime = 0.2f;
    }
}
