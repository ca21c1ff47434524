using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

/// <summary>
/// Builds coach skill buttons for both teams once the match has players. It waits until each team
/// has ballers, then runs the same per-team pass twice, sharing three working collections that are
/// reset on each pass. Each pass groups coaches by skill type, keeps the lowest skill id per type,
/// and walks coaches in identity order to tag them Normal, Repeat or None before spawning a button
/// per coach. OnShow and OnClose toggle visibility through scale.
/// </summary>
public class PRIVORACoachSkillButtons : MonoBehaviour
{
    public Transform teamAContext;
    public Transform teamBContext;

    // key: normalSkillType, value: minSkillId
    Dictionary<int, int> skillTypeDic;
    /// <summary>
    /// These working collections are rebuilt from scratch on each initTeamData call, so nothing
    /// carries over from team A to team B.
    /// </summary>
    List<PRIVORACoach> coachList;
    List<int> useSkillTypeList;
    /// <summary>
    /// Set only after both teams' buttons are built.
    /// </summary>
    bool isInit_ = false;

    void OnEnable()
    {
        if (!isInit_)
        { StartCoroutine(init());}
    }

    IEnumerator init()
    {
        // Polls every frame until both teams have a non-empty baller array, so coach data is read
        // only after the teams are populated.
        while (PRIVORACoreGameManager.current.teamA.ballers.Length == 0 ||
            PRIVORACoreGameManager.current.teamB.ballers.Length == 0)
        { yield return new WaitForEndOfFrame(); }

        skillTypeDic = new Dictionary<int, int>();
        coachList = new List<PRIVORACoach>();
        useSkillTypeList = new List<int>();
        PRIVORACoach[] coachsA = DFCGM.current.PRIVORAPlayerClub.getCoaches(PRIVORACoreGameManager.current.teamA.data);
        initTeamData(coachsA, teamAContext, PRIVORACoreGameManager.current.teamA);
        PRIVORACoach[] coachsB = DFCGM.current.PRIVORAPlayerClub.getCoaches(PRIVORACoreGameManager.current.teamB.data);
        initTeamData(coachsB, teamBContext, PRIVORACoreGameManager.current.teamB);
        isInit_ = true;
    }

    void initTeamData(PRIVORACoach[] coachs, Transform parent, PRIVORATeam teamData)
    {
        skillTypeDic.Clear();
        coachList.Clear();
        useSkillTypeList.Clear();

        if (coachs != null && coachs.Length != 0)
        {
            for (int i = 0; i < coachs.Length; i++)
            {
                PRIVORACoach coach = coachs[i];
                coach.coachTipTyp = PRIVORACoachTipType.None;
                // Coaches with identity 0 get no button and do not count toward any skill type.
                if (coach.identity == 0)
                {
                    continue;
                }
                coachList.Add(coach);
                // The skill type is the last two decimal digits, so 105 and 305 both map to type
                // 5. The dictionary keeps the smaller id, 105.
                int normalSkillType = coach.skillId% 100;
                if (!skillTypeDic.ContainsKey(normalSkillType))
                {
                    skillTypeDic.Add(normalSkillType, coach.skillId);
                }
                else if (skillTypeDic[normalSkillType] > coach.skillId)
                {
                    skillTypeDic[normalSkillType] = coach.skillId;
                }
            }
        }
        // Buttons are created in ascending identity order, and that order decides which coach
        // claims a type first.
        PRIVORACoach[] showCoachs = coachList.OrderBy(a => a.identity).ToArray();
        for (int j = 0; j < showCoachs.Length; j++)
        {
            PRIVORACoach current = showCoachs[j];
            int normalSkillType = current.skillId % 100;
            if (useSkillTypeList.Contains(normalSkillType))
            {
                current.coachTipTyp = PRIVORACoachTipType.Repeat;
            }
            else
            {
                // Only the coach holding the lowest id of an unclaimed type becomes Normal and
                // claims it. Take identity 1 with skill 305 and identity 2 with skill 105. The
                // first finds type 5 unclaimed but is not its minimum, so it stays None. The
                // second then becomes Normal.
                if (skillTypeDic.ContainsKey(normalSkillType))
                {
                    foreach (var dic in skillTypeDic)
                    {
                        if (current.skillId == dic.Value)
                        {
                            current.coachTipTyp = PRIVORACoachTipType.Normal;
                            useSkillTypeList.Add(dic.Key);
                            break;
                        }
                    }
                }
            }
            // Each listed coach gets its own item, which also receives the team and the full
            // sorted coach array.
            var privoraCoachSkillButtonsItem = CMM.current.ui.show<PRIVORACoachSkillButtonsItem>("Prefabs/PRIVORACoreGame/", parent);
            privoraCoachSkillButtonsItem.loadData(current, teamData, showCoachs);
        }
    }

    public void OnShow()
    {
        // Scale 1 shows the buttons and scale zero hides them, while the GameObject stays active
        // and OnEnable is not triggered again.
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnClose()
    {
        transform.localScale = Vector3.zero;
    }
}
