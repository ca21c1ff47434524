/*
 * Drives a menu button for the society feature: it shows a lock overlay while the club is below
 * both opening thresholds from ConstData row 1, and raises a red dot when any of four society
 * notify flags is set. On click it fetches the club's society id from the server, then opens one
 * of two boards depending on whether an id is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class BtnSocietyBoard : CCButtonClickBehaviour
{
	[SerializeField] Image redImage;
      	public GameObject suo_;

	void Update()
	{
		// Only switches the dot on; within this class it is cleared again only by OnEnable.
		if (CCGlobalVariable.notifySociety  ||  CCGlobalVariable.notifySocietyLendCard || CCGlobalVariable.notifySocietyMatch ||CCGlobalVariable.notifySocietyWorldBoss)
			redImage.gameObject.SetActive(true);
	}

    void OnEnable()
    {
        redImage.gameObject.SetActive(false);
        ConstData constData = CCEntityFactory.create<ConstData>(1);
        // Locked only while both VIP level and club level are under their thresholds.
        if (GM.current.playerClub.vipLevel < constData.societyOpenVipLv && GM.current.playerClub.level < constData.societyOpenLv)
        {
            suo_.SetActive(true);
        }
        else
        {
            suo_.SetActive(false);
        }
    }

	protected override IEnumerator SyncClick ()
	{
        ConstData constData = CCEntityFactory.create<ConstData>(1);
        if (constData == null)
        {
            CMM.current.ui.showSingletonMessage(l.localize("表数据为空"), 1.5f);
            yield break;
        }
        if (GM.current.playerClub.vipLevel < constData.societyOpenVipLv && GM.current.playerClub.level < constData.societyOpenLv)
        {
            CMM.current.ui.showSingletonMessage(l.localize(string.Format("俱乐部等级达到{0}级或VIP等级达到{1}级后开放此功能！",constData.societyOpenLv, constData.societyOpenVipLv)), 1.5f);
            yield break;
        }

        getClubSocietyIdWrapper societity = new getClubSocietyIdWrapper();
        yield return StartCoroutine(societity.sync());
        if (societity.hasServerError)
            yield break;
        societity.syncToMemory();

        if (GM.current.playerClub.societyId == -1)
            CMM.current.ui.show<GuildBaseInfoBoard>();
        else
            CMM.current.ui.show<GuildInfoBoard>().Show(GuildGoto.GuildInfo);
		yield return new WaitForEndOfFrame ();
	}
}
