using System.Net.Mime;
using UnityEngine;
using UnityEngine.UI;

#region 本地存储硬盘-画质
/// <summary>
/// Graphics settings saved for the device. Only fields marked PRIVORAAsyncResponse go into the saved
/// JSON.
/// </summary>
public class PRIVORAQualitySetData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int targetFrameRate;
    [PRIVORAAsyncResponse]
    public float timeScale;
    [PRIVORAAsyncResponse]
    public int pixelLightCount;
    [PRIVORAAsyncResponse]
    public int shadowsCascades;
    [PRIVORAAsyncResponse]
    public float shadowDistance;
    [PRIVORAAsyncResponse]
    public int blendWeights;
    [PRIVORAAsyncResponse]
    public int vSyncCount;
    [PRIVORAAsyncResponse]
    public float lodBias;
    [PRIVORAAsyncResponse]
    public int maximumLODLevel;
    [PRIVORAAsyncResponse]
    public int particleRaycastBudget;

    /// <summary>
    /// For the is* switches, 0 means enabled and 1 means disabled. This is the opposite of the flag
    /// fields in PRIVORASysDiskData.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int isSkill = 0; //为前面0为开启，1为关闭
    [PRIVORAAsyncResponse]
    public int isAppearance = 0;
    [PRIVORAAsyncResponse]
    public int isUIAnimator = 0;
    [PRIVORAAsyncResponse]
    public int isLight = 0;
    [PRIVORAAsyncResponse]
    public int isSlowCamera = 0;
    [PRIVORAAsyncResponse]
    public int isCelebrateCamera = 0;
    [PRIVORAAsyncResponse]
    public int isYellowCard = 0;    //黄牌画面
    [PRIVORAAsyncResponse]
    public int isWeakGuidance = 0; //弱引导子弹时间摇镜头
    [PRIVORAAsyncResponse]
    public int isFunctionWeakGuidance = 0;//功能引导开关
}
#endregion

#region 本地存储硬盘-系统设置
/// <summary>
/// System settings. Most switches use 1 for on and 0 for off, and default to on for new instances.
/// </summary>
public class PRIVORASysDiskData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int flagOfFullScreen;  //是否开启全屏 1开启全屏  0关闭全屏
    [PRIVORAAsyncResponse]
    public int flagOfBackgroudMusic = 1;  //是否开启背景音乐 1开启背景音乐  0关闭音乐
    /// <summary>
    /// Kept for compatibility with data saved before. The separate sound effect switches now live
    /// in the Backup fields and flagOfsoundEffectBaby.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffect = 1;  //2036已停用，音效改为6个。但此ID被以前版本字段赋予了一个含义 1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffectBackup1 = 1; //第一个音效开关  1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffectBackup2 = 1; //第二个音效开关  1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffectBackup3 = 1; //第三个音效开关  1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffectBackup4 = 1; //第四个音效开关  1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffectBackup5 = 1; //第五个音效开关  1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfsoundEffectBaby = 1; //宝宝解说音效开关  1开启背景音乐  0关闭音乐
    [PRIVORAAsyncResponse]
    public int flagOfcommentary = 1; //是否开启足球场评论 
    /// <summary>
    /// Defaults to 0 (off), unlike most neighbouring flags.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int flagOfTaskDailyArea;  //2032是否开启日常任务  1开启日常任务  0关闭日常任务
    [PRIVORAAsyncResponse]
    public int flagOfTaskDailyGolden; //2031是否开启黄金任务  1开启黄金任务  0关闭黄金任务
    [PRIVORAAsyncResponse]
    public int flagOfEnergy12 = 1; //是否开启推送12点体力 1开启12点体力  0关闭12点体力
    [PRIVORAAsyncResponse]
    public int flagOfEnergy18 = 1; //是否开启18点体力 1开启18点体力  0关闭18点体力
    [PRIVORAAsyncResponse]
    public int flagOfEnergy21 = 1; //是否开启21点体力 1开启21点体力  0关闭21点体力
    [PRIVORAAsyncResponse]
    public int flagOfStore9 = 1; //是否开启9点商店补满 1开启9点商店补满  0关闭9点商店补满
    [PRIVORAAsyncResponse]
    public int flagOfStore21 = 1; //是否开启21点商店补满 1开启9点商店补满  0关闭9点商店补满
    [PRIVORAAsyncResponse]
    public int flagOfEnergyFull = 1; //是否开启体力已满 1开启体力已满  0关闭体力已满
    [PRIVORAAsyncResponse]
    public int flagOfSkillPointFull = 1; //是否开启技能点已满 1开启技能点已满  0关闭技能点已满
    [PRIVORAAsyncResponse]
    public int flagOfOnLineRemind = 1; //是否开启在线多久提醒1开启提醒  0关闭提醒
    [PRIVORAAsyncResponse]
    public int flagOfDrawCard = 1; //是否开启抽卡高级   1开启  0关闭
    [PRIVORAAsyncResponse]
    public int flagOfArenaMatch = 1; //是否开启滚屏动画1开启  0关闭
    [PRIVORAAsyncResponse]
    public int flagOfDefenseArea = 1; //是否开启全场定位线  1开启  0关闭
    [PRIVORAAsyncResponse]
    public int flagOfBossKey = 1; //是否开启暂停真煎  1开启  0关闭
    /// <summary>
    /// Defaults to 0. Its meaning is set by the code that reads it.
    /// </summary>
    [PRIVORAAsyncResponse]
    public int cloudDataRegister;

    /// <summary>
    /// Forces the pitch positioning lines on, whatever value was loaded.
    /// </summary>
    public void initPositioningSet()
    {
        // Calling this after loading replaces the player's stored choice with 1.
        flagOfDefenseArea = 1;//全场定位线功能上线后默认改为开启
    }

}
#endregion

#region 本地存储硬盘-系统设置-活动开启
/// <summary>
/// Expanded or collapsed state of each activity entry. 1 means expanded and 0 means collapsed, and
/// new instances start expanded.
/// </summary>
public class PRIVORASysDiskActiveData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public PRIVORASysMatchItemInfo[] notifyHotMatchItems;
    [PRIVORAAsyncResponse]
    public int notifyFirstRechargeEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyFirstRechargeEnter648 = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyGrowthFundEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyEveryDayRechargeEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifySevenDayRechargeEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyAccumulatedRechargeEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyAccumulatedCostEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyAccumulatedLevelUpEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyLevelRankRewardEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyTurntableFixedEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyTurntableBestOpenEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyTurntableSequenceChangeEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyTurntableHotspotEnter = 1;    //是否展开 1 展开, 0 收缩
    [PRIVORAAsyncResponse]
    public int notifyLevelRechargeEnter = 1;    //是否展开 1 展开, 0 收缩
}
#endregion

#region 阵容相关：战术、擂台、换人替补、阵型、对手
/// <summary>
/// One-time hint state for the lineup screens. 1 means the hint is still pending, and setting 0
/// marks it as seen.
/// </summary>
public class PRIVORASysDiskLineUpData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int notifyLineupTactics = 1;    //战术 1为可点击, 0为已经点击
    [PRIVORAAsyncResponse]
    public int notifyLineupSkill = 1;    //擂台 1为可点击, 0为已经点击
    [PRIVORAAsyncResponse]
    public int notifyLineupPlacementBallers = 1;    //换人替补  1为可点击, 0为已经点击
    [PRIVORAAsyncResponse]
    public int notifyLineupFormation = 1;    //阵型  1为可点击, 0为已经点击
    [PRIVORAAsyncResponse]
    public int notifyLineupOnKey = 1;    //主队 客队 切换
    [PRIVORAAsyncResponse]
    public int notifyBuyLineupOnKey = 1;    //阵容上下场移除提示 1 需要提示 0 不需要
}
#endregion

#region 本地存储练习赛和防守训练营
/// <summary>
/// Lineup kept only on the device for practice modes.
/// </summary>
public class PRIVORASysDiskPracticeData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public PRIVORALineup privoRaLineup;
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] privoRaLineupItem;
}
#endregion

#region 本地存储AI闯塔赛
/// <summary>
/// activityId records which tower activity this lineup belongs to.
/// </summary>
public class PRIVORASysDiskTowerData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int activityId;
    [PRIVORAAsyncResponse]
    public PRIVORALineup privoRaLineup;
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] privoRaLineupItem;
}
#endregion

#region 本地存实时自定义调试
/// <summary>
/// Holds a PRIVORAQualifyStartTeam even though the field is named privoRaLineup.
/// </summary>
public class PRIVORASysDiskPracticeCustomData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public PRIVORAQualifyStartTeam privoRaLineup;
    [PRIVORAAsyncResponse]
    public PRIVORALineupItem[] privoRaLineupItem;
}
#endregion

#region 本地存实时对战聊天是否开启
/// <summary>
/// Local switch for in-match chat. Its default is 0.
/// </summary>
public class PRIVORAChatMatchisOpen : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int isChatMatchOpen;
}
#endregion

#region 本地存实时对战语音是否开启
/// <summary>
/// Local microphone and speaker switches for in-match voice. Both default to 0.
/// </summary>
public class DFCGMEManagerIsOpen : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int isOpenMic;
    [PRIVORAAsyncResponse]
    public int isOpenSpeaker;
}
#endregion

#region 本地存储小七提示
/// <summary>
/// Pending suggestion ids. They are changed to -1 once the player closes or postpones the
/// suggestion.
/// </summary>
public class PRIVORASuggestData : PRIVORADiskDataBase//小七建议 如果有提示会存储，点击完关闭或者再说一会将更改为-1
{
    [PRIVORAAsyncResponse]
    public int suggestId;  //用来判断专属疑问建议
    [PRIVORAAsyncResponse]
    public int chatId;     //用来判断聊天建议
}
#endregion

#region 本地存储防守训练营和闯塔赛末尾推节点不在和后端存储
/// <summary>
/// Notice and pre-match guide state that is kept only on the device.
/// </summary>
public class PRIVORALineUpOtherData : PRIVORADiskDataBase//防守训练营和闯塔赛末尾推节点
{
    [PRIVORAAsyncResponse]
    public int noticeClose;//公告关闭。<8关闭
    [PRIVORAAsyncResponse]
    public int strategyPop;//赛前攻略弹出。1为弹出，0不弹出
}
#endregion

#region 本地存储七日登录的上一次登录时间，过了0点领取红点或之后，修改lastDay即可
/// <summary>
/// Day of the last shown login reward. Compare it with the current day to decide whether to show
/// the red dot again.
/// </summary>
public class PRIVORASevenDayData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int lastShowDay;//上一次登陆时间
}
#endregion

#region 本地存储活动广告页点击时间
/// <summary>
/// Time of the last shown ad page, stored as a string. Its format is set by the code that writes
/// it.
/// </summary>
public class PRIVORAActivityAdsData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public string lastShowTime;//上一次显示时间
}
#endregion

#region 本地存储城市俱乐部通知的时间戳
public class PRIVORACityData : PRIVORADiskDataBase//城市俱乐部通知的时间戳
{
    [PRIVORAAsyncResponse]
    public string lastShowTime;//上一次显示时间
}
#endregion

#region 本地存储球帮主通知的时间戳
public class PRIVORAOneOnOneData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public string lastShowTime;//上一次显示时间
}
#endregion

#region 本地存储社团加群的标记
/// <summary>
/// Flag for the society group join entry. Its default is 0.
/// </summary>
public class DFCQQGroupData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public int FirstClick;
}
#endregion

#region 本地存储社团红点的点击时间
/// <summary>
/// Last click time for each society red dot, stored as strings.
/// </summary>
public class PRIVORASocietyRedPointData : PRIVORADiskDataBase
{
    [PRIVORAAsyncResponse]
    public string lastRentClickTime;//社团出租成员的最后点击时间
    [PRIVORAAsyncResponse]
    public string lastTaskClickTime;//社团任务的最后点击时间
    [PRIVORAAsyncResponse]
    public string lastBuffClickTime;//社团历史增益的最后点击时间
}
#endregion
