/*
 * Turns a cup's starting round and current round, both zero-based, into a localized label read
 * from a 6×6 table whose empty cells are rounds before that start.
 */
using UnityEngine;

public static class PRIVORACupMatchRound
{
    static string[,] cupMatchRound = new string[,] {
                    { "第一轮", "第二轮", "第三轮","第四轮","半决赛","决赛" },
                    { "","第一轮", "第二轮", "第三轮","半决赛","决赛"},
                    { "","","第一轮", "第二轮","半决赛","决赛" },
                    { "","","","第一轮", "半决赛","决赛"},
                    { "","","","","半决赛","决赛"},
                    { "","","","","","决赛"}
                 }
            ;

    public static string GetCupMatchRound(int total, int round)
    {
        //輸入竟然會有負值, 因為 0 - 1 , 乾脆都調整成同一種方式
        if (total > 5 || total < 0 || round > 5 || round < 0)
        {
            return DFCI.MatchCodelocalize("比赛轮次错误");
        }
        return DFCI.MatchCodelocalize(cupMatchRound[total, round]);

    }
}
