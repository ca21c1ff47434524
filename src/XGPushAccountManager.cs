/*
 * Joins channelId, areaId, accountId and club id as a_b_c_d and passes the string to
 * PushAccountToXG. Any exception, such as unloaded player data, is logged, not thrown.
 */
using UnityEngine;
public class XGPushAccountManager
{
    private static void PushAccountToXG(string accountStr)
    {
    }

    public static void GetPushAccountStr()
    {
        try
        {
            PushAccountToXG(string.Format("{0}_{1}_{2}_{3}", CMM.current.gameConfig.channelId, CMM.current.user.areaId, CMM.current.user.accountId, GM.current.playerClub.id));
        }
        catch (System.Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

}
