///星卡属性加成
public class PRIVORAStarCardProperty : PRIVORATableEnity
{
    [PRIVORATableCol]
    public PRIVORAStarCardPropertyEffectType effectType;   //加成类型
    [PRIVORATableCol]
    public string effectValue;            //技能加成目标
    [PRIVORATableCol]
    public int target;  //影响对象,为空时全部影响，1我方球队，2对手球队
    [PRIVORATableCol]
    public PRIVORAAttributeType attributeType;  //影响属性
    [PRIVORATableCol]
    public float header = 0;  //头球
    [PRIVORATableCol]
    public float shootStrength = 0;  //射门力量
    [PRIVORATableCol]
    public float shoot = 0;  //射门
    [PRIVORATableCol]
    public float passBall = 0;  //短传
    [PRIVORATableCol]
    public float dribbling = 0;  //盘带
    [PRIVORATableCol]
    public float spot = 0;   //定位球
    [PRIVORATableCol]
    public float compete = 0;  //争抢
    [PRIVORATableCol]
    public float tackle = 0;  //铲球
    [PRIVORATableCol]
    public float catchSaves = 0;   //接扑
    [PRIVORATableCol]
    public float kickOff = 0;  //开球
    [PRIVORATableCol]
    public float speed = 0;  //速度
    [PRIVORATableCol]
    public float energy = 0;  //能力

    [PRIVORATableCol]
    public string meno;      //说明

    /// <summary>
    /// Cache for starCardBuffNeedPropertyNeedIds.
    /// </summary>
    int[] starCardNeedPropertyNeedIds_;
    public int[] starCardBuffNeedPropertyNeedIds
    {
        get
        {
            // The cache is rebuilt while it is null or empty, so an empty effectValue is
            // re-checked on every read. A non-empty result is kept.
            if (starCardNeedPropertyNeedIds_ == null || starCardNeedPropertyNeedIds_.Length == 0)
            {
                if (effectValue != "")
                {
                    // effectValue is a ','-separated list of integer ids. A trailing ',' is
                    // ignored: "101,102," and "101,102" both yield [101, 102].
                    string[] tempLocalString = effectValue.Split(',');
                    int tempLen = tempLocalString.Length - 1;
                    if (tempLocalString[tempLen] != "")
                    {
                        tempLen = tempLocalString.Length;
                    }

                    starCardNeedPropertyNeedIds_ = new int[tempLen];
                    for (int i = 0; i < tempLen; i++)
                    {
                        // Each piece goes through int.Parse, so an empty middle piece such as in
                        // "101,,102", or any non-numeric text, throws a FormatException.
                        starCardNeedPropertyNeedIds_[i] = int.Parse(tempLocalString[i]);
                    }
                }
                else
                {
                    // An empty effectValue gives an empty array rather than null, so callers can
                    // loop over the result without a null check.
                    starCardNeedPropertyNeedIds_ = new int[0];
                }
            }
            return starCardNeedPropertyNeedIds_;
        }
    }

    public bool haveValue = true;
}
