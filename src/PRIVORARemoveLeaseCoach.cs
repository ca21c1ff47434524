/*
 * Its only response field is `coachId`, which keeps -99 unless set.
 */
using IFix;
using IFix.Core;

// 请求服务器解雇出租教练时用到的对象
public class PRIVORARemoveLeaseCoach : PRIVORAAsyncNetEntity
{
    [PRIVORAAsyncResponse]
    public int coachId = -99;

}
