using UnityEngine;
/// <summary>
/// Static risk-control entry points. Query and sign calls always return null, so callers must
/// handle a null result.
/// </summary>
public class NTESSecProtect : MonoBehaviour {
    /// <summary>
    /// Values are explicit and not contiguous. SetServerType and SetPassthroghType take them as
    /// plain ints, so the numbers themselves must not change.
    /// </summary>
    public enum NTESRiskQueryType
    {
        NTESRiskQuerySignInfo = 0,
        NTESRiskQueryRootStatus = 2,
        NTESRiskQuerySDKVersion = 7,
        NTESRiskQueryWhiteBox   = 10,
        NTESRiskQueryYiDunCode = 99,
        NTESRiskQueryYiDunID = 100,
    };


    public enum NTESRiskReportType
    {
        NTESRiskReportPlug = 0,
        NTESRiskReportStudio = 1,
    };

    public delegate void actualRiskCallBack(int code, string token);
    /*
     * 取心跳校验结果后调用
     * @param result: 心跳校验丢数据包情况
     */
    public delegate void heartBeatCallBack(string result);
    /// <summary>
    /// One flag is shared by both init methods. Whichever runs first wins, and LogOut never clears
    /// it.
    /// </summary>
    static private bool isInitialized = false;

    /*
     * 使用网易易盾风控产品提供的appId初始化风控SDK
     * @param appID: 网易易盾风控产品提供的appId
     */
    static public void InitWithAppId(string appID)
    {
        // A repeat call only writes a console note and returns, even when it passes a different
        // appID.
        if (isInitialized)
        {
            System.Console.Write("NTESSecProtect is already initialized. ");
            return;
        }
        isInitialized = true;
    }

    /*
     * 使用网易易盾风控产品提供的appId初始化通行证
     * @param appID: 网易易盾风控产品提供的appId
     */
    static public void InitWithPassthroghUrl(string appID, string url)
    {
        if (isInitialized)
        {
            System.Console.Write("NTESSecProtect is already initialized. ");
            return;
        }
        isInitialized = true;
    }

    /*
     * 设置user和role相关信息
     * 如果当前用户没有userName信息，传入nil
     */
    static public void SetRoleInfo(string userId, string userName, string userAccount, string userSever, string gameJson)
    {
    }

    /*
     * 主动设置当前接收的数据类型
     * @param type: NTESRiskQueryType
     */
    static public void SetServerType(int type)
    {
    }

    /*
     * 主动设置当前允许接收的通行证数据类型
     * @param type: NTESRiskQueryType
     */
    static public void SetPassthroghType(int type)
    {
    }

    /*
     * 退出登录时调用
     */
    static public void LogOut()
    {
    }

    /*
     * 获取信息
     * @param queryType: 查询类型 NTESRiskQueryType
     */
    static public string QueryData(NTESRiskQueryType queryType, string data)
    {
        // Always null, whatever the query type or data.
        return null;
    }

    /*
     * 签名业务数据，并获取签名后的数据
     *
     * @param data: 业务数据
     *
     * @return 签名sign
     */
    static public string GetDataSign(string data)
    {
        // Always null, so no signature is ever produced for the data.
        return null;
    }

    /*
     * 举报用户，特殊情况下可通过此方法主动上报危险数据
     * @param userId: 用户id
     * userName: 角色名
     * userAccount: 角色账户
     * userSever: 区服信息
     * report_desc: 自定义描述
     * verification_span: 验证间隔（秒）
     * report_type: NTESRiskReportType 上报类型
     */
    static public void ReportedRoleInfo(string userId, string userName, string userAccount, string userSever, string report_desc,int verification_span, NTESRiskReportType report_type)
    {
    }
}
