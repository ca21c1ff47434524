/*
 * Lets the player pick up to three card skills and post a text request for players with those
 * skills to the double-row team chat. Start wires the buttons and, only when the list is still
 * null, loads the skill entries whose show flag is 1 and spawns one item per skill across frames.
 * Later OnEnable calls only clear the selection and unmark the existing items; the list is not
 * rebuilt. Skill items add or remove themselves in selectItem, and confirClick joins the picked
 * names into the message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class PRIVORAChatMatchCooperationSkill : MonoBehaviour
{
    [SerializeField]
    protected Transform content;
    [SerializeField]
    protected Button okButtons;
    [SerializeField]
    protected Button noBttons;
    [SerializeField]
    protected PRIVORAChatMatchCooperation chatMatchCooperation;

    private PRIVORACardSkill[] privoRaCardSkill;
    /// <summary>
    /// True until Start finishes. Because OnEnable comes before the first Start, this stops it from
    /// resetting items that are not spawned yet.
    /// </summary>
    private bool isStart = true;

    void OnEnable()
    {
        if (!isStart)
        {
            init();
        }
    }

    void Start()
    {
        okButtons.onClick.AddListener(confirClick);
        noBttons.onClick.AddListener(closeClick);
        // The null check loads the skill list and builds the items only once for this component.
        if (privoRaCardSkill == null)
        {
            privoRaCardSkill = PRIVORAEntityFactory.createBySource<PRIVORACardSkill>().Where(a => a.show == 1).ToArray();
            StartCoroutine(loadData());
        }
        isStart = false;
    }

    IEnumerator loadData()
    {
        UIDFCExtend.PRIVORARemoveAllChildren(content);
        for (int i = 0; i < privoRaCardSkill.Length; i++)
        {
            CMM.current.ui.show<PRIVORAChatMatchCooperationSkillItem>("Prefabs/UI/Chat/", content).loadData(privoRaCardSkill[i], this);
            yield return new WaitForEndOfFrame();
        }
    }

    private List<PRIVORACardSkill> selectItem = new List<PRIVORACardSkill>();
    void init()
    {
        selectItem.Clear();
        for (int i = 0; i < content.childCount; i++)
        {
            content.GetChild(i).GetComponent<PRIVORAChatMatchCooperationSkillItem>().setSelectAvtive(false);
        }
    }

    public void addItem(PRIVORACardSkill privoRaCardSkill)
    {
        selectItem.Add(privoRaCardSkill);
    }

    public void removeItem(PRIVORACardSkill privoRaCardSkill)
    {
        selectItem.Remove(privoRaCardSkill);
    }

    /// <summary>
    /// Returns true at three or more picks. PRIVORAChatMatchCooperationSkillItem checks this to
    /// refuse a fourth pick.
    /// </summary>
    public bool isItemLenght()
    {
        return selectItem.Count >= 3;
    }

    void confirClick()
    {
        // Names are joined with "/", so picks "A" and "B" give "A/B". That string sits between the
        // fixed prefix and suffix of the request text.
        string content_ = "";
        if (selectItem.Count > 0)
        {
            for (int i = 0; i < selectItem.Count; i++)
            {
                if (i == selectItem.Count - 1)
                {
                    content_ = content_ + selectItem[i].name;
                }
                else
                {
                    content_ = content_ + selectItem[i].name + "/";
                }
            }
            sendChat("我需要" + content_ + "技能球员");
        }
        else
        {
            CMM.current.ui.showSingletonMessage(DFCI.DFClocalize("至少选择一个技能"), 1.5f);
            return;
        }

    }

    void sendChat(string content_)
    {
        // Sent as plain Text with no attachment, unlike the sell panel's DoubleRow message.
        DFCGM.current.chatManager.SendChatInfo(content_, PRIVORAChatChannel.DoubleRowTeam, PRIVORAChatType.Text, 0, null, null, null, null, null, null);

        chatMatchCooperation.close();
    }

    void closeClick()
    {
        chatMatchCooperation.setActive(false);
    }



}
