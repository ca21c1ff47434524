/*
 * Each time the board is enabled it fetches match status and decides whether the sign-up panel or
 * the battle panel is active. It then passes the same status to whichever panel is active. It also
 * refreshes the parent info board when one is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PRIVORAGuildLeagueBoard : MonoBehaviour
{
    [SerializeField]
    protected PRIVORAGuildLeagueSignUp guildLeagueSignUp_;
    [SerializeField]
    protected PRIVORAGuildLeagueBattle guildLeagueBattle_;


    private void OnEnable()
    {
       
        Load();
        PRIVORAGuildInfoBoard gb = UIExtend.CCFindInParents<PRIVORAGuildInfoBoard>(this.transform);
        if (gb != null)
        {
            gb.RefreshAll();
        }
    }
    public void Load()
    {
        StartCoroutine(IELoad());
    }
    private void OnDisable()
    {
    }
    IEnumerator IELoad()
    {
        PRIVORAGetSocietyMatchStatusWrapper wrapper = new PRIVORAGetSocietyMatchStatusWrapper();
        yield return StartCoroutine(wrapper.sync());

        // On a server error it falls back to the sign-up panel with its team group hidden, and
        // nothing is loaded.
        if (wrapper.hasServerError)
        {
            guildLeagueSignUp_.gameObject.SetActive(true);
            guildLeagueBattle_.gameObject.SetActive(false);
            guildLeagueSignUp_.HideTeamGroup();
            yield break;
        }

        wrapper.syncToMemory();

        yield return new WaitForEndOfFrame();

        // A league with open 0, or the sign-up stage, shows sign-up. In any other stage,
        // isMatching picks exactly one of the two panels.
        if (wrapper.open == 0)
        {
            guildLeagueSignUp_.gameObject.SetActive(true);
            guildLeagueBattle_.gameObject.SetActive(false);
        }
        else
        {
            if (wrapper.stage == PRIVORAGuildMatchStage.GLSignUp)
            {
                guildLeagueSignUp_.gameObject.SetActive(true);
                guildLeagueBattle_.gameObject.SetActive(false);
            }
            else
            {
                guildLeagueSignUp_.gameObject.SetActive(!wrapper.isMatching());
                guildLeagueBattle_.gameObject.SetActive(wrapper.isMatching());
            }
        }

        // Panels are activated before loading, so the battle panel's OnEnable, which locates the
        // info board, runs before its LoadData.
        if (guildLeagueSignUp_.gameObject.activeSelf)
        {
            guildLeagueSignUp_.LoadData(wrapper);
        }

        if (guildLeagueBattle_.gameObject.activeSelf)
        {
            guildLeagueBattle_.LoadData(wrapper);
        }
    }
}
