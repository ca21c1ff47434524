using UnityEngine;
using UnityEngine.UI;
#if SharedDLL
using UnityEngine.UI.Extensions;
#endif
using UniLinq;
using Spine.Unity;
using System.ServiceModel;
using System.Net.Http;
#pragma warning disable

public class PRIVORASnatchPointsInfo:PRIVORAAsyncNetEntity {

    [PRIVORAAsyncResponse]public string score;
    [PRIVORAAsyncResponse]public PRIVORAItemGroup reward;
    [PRIVORAAsyncResponse] public int clubId = -99;
    [PRIVORAAsyncResponse] public int rank = -99;
    [PRIVORAAsyncResponse] public string name = string.Empty;
    [PRIVORAAsyncResponse] public int badgeId = -99;
    [PRIVORAAsyncResponse] public int borderId = -99;
    [PRIVORAAsyncResponse] public int level = -99;
    [PRIVORAAsyncResponse] public int vipLevel = -99;
}
