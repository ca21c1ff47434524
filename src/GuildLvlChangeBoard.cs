/*
 * Lets a guild officer set a chosen member's rank to vice leader or back to ordinary member.
 * loadData stores the member and fills the prompt, and the boss toggle picks the direction. The
 * save button runs a coroutine that sends the matching request, writes the result to memory,
 * refreshes the parent GuildInfoBoard and closes the board. A failed or redundant request leaves
 * the board open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuildLvlChangeBoard : CCMaskBehaviour
{
    [SerializeField]
    protected ToggleGroupController controller;

    [SerializeField]
    protected Toggle toggleBoss_;

    [SerializeField]
    protected Toggle toggleMember_;

    [SerializeField]
    protected Button saveButton_;

    [SerializeField]
    protected Button closeButton_;

    [SerializeField]
    protected Text nameText_;

    private SocietyClub selGuilMember_;
    /// <summary>
    /// True means promote. It starts true and changes only through onDataChanged.
    /// </summary>
    private bool isBoss = true;
    public GuildInfoBoard guildInfoBoard_;

    void Awake()
    {
        // Only the boss toggle is wired, so isBoss turns false only when the boss toggle itself
        // reports being switched off.
        toggleBoss_.onValueChanged.AddListener((changed) => onDataChanged(changed));
        saveButton_.onClick.AddListener(() => OnChangeLvlClick());
        closeButton_.onClick.AddListener(() => onClose());
    }

    public void loadData(SocietyClub selGuilMember)
    {
        this.selGuilMember_ = selGuilMember;
        // The member's name is wrapped in a rich-text red color tag inside the prompt.
        nameText_.text = "任命<color=red>" + selGuilMember_.name + "</color>为";
    }

    private void onClose()
    {
        UIExtend.CCClose(transform, true);
    }

    public virtual void onDataChanged(bool changed)
    {
        isBoss = changed;
    }

    private void OnChangeLvlClick()
    {
        StartCoroutine(OnChangeLv());
    }

    private IEnumerator OnChangeLv()
    {
        // Without a prior loadData the member is null, and the coroutine only waits one frame.
        if (selGuilMember_ != null)
        {
            if (isBoss)
            {
                // A request that would not change the rank is skipped with a short message, and
                // the board stays open.
                if (selGuilMember_.societyPrivilegeId == SocietyPrivilege.ViceLeader)
                {
                    CMM.current.ui.showSingletonMessage("已经是副会长了", 1.5f);
                    yield break;
                }

                UpToViceMasterWrapper changeWrapper = new UpToViceMasterWrapper();
                changeWrapper.playerId = selGuilMember_.id;
                yield return StartCoroutine(changeWrapper.sync());

                // On server error nothing is written to memory and the board stays open.
                if (changeWrapper.hasServerError)
                {
                    yield break;
                }
                changeWrapper.syncToMemory();
            }
            else
            {
                if (selGuilMember_.societyPrivilegeId == SocietyPrivilege.Normal)
                {
                    CMM.current.ui.showSingletonMessage("已经是会员了", 1.5f);
                    yield break;
                }

                DownToNormalWrapper downWrapper = new DownToNormalWrapper();
                downWrapper.playerId = selGuilMember_.id;
                yield return StartCoroutine(downWrapper.sync());

                if (downWrapper.hasServerError)
                {
                    yield break;
                }
                downWrapper.syncToMemory();                
            }
            // The parent info board is looked up once and cached, since the serialized field may
            // be unset.
            if (guildInfoBoard_ == null)
            {
                guildInfoBoard_ = transform.CCFindInParents<GuildInfoBoard>();
            }
            guildInfoBoard_.RefreshAll();
            UIExtend.CCClose(transform, true);


        }
        yield return new WaitForEndOfFrame();
    }
}
