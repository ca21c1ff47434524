/*
 * After half a second, adds one item per frame for each substitution whose new card id isn't yet
 * in replacedCardIds. It records the id there so it is never listed twice. After 2.5 more seconds
 * it hides the items, shows any pending yellow card and waits for it, then closes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChangeTeamBallerBoard : MonoBehaviour
{
	List<ChangeTeamBallerItem> list_ = new List<ChangeTeamBallerItem>();

	[SerializeField]
	protected RectTransform contentTrans_;

	void Start()
	{
		StartCoroutine(loadData());
	}


    IEnumerator loadData()
    {
		list_.Clear();
		yield return new WaitForSeconds(0.5f);

		int count = GM.current.playerClub.nowCardIds.Count;
		for (int i = 0; i < count; ++i) {
			// originalCardIds is read at the same index, so it needs at least as many entries as
			// nowCardIds.
			int originalCardId = GM.current.playerClub.originalCardIds[i];
			int nowCardId = GM.current.playerClub.nowCardIds[i];
			if (GM.current.playerClub.replacedCardIds.IndexOf(nowCardId) < 0) {
				GM.current.playerClub.replacedCardIds.Add(nowCardId);
                ChangeTeamBallerItem item = CMM.current.ui.show<ChangeTeamBallerItem>((Transform)contentTrans_);
				item.loadData(originalCardId, nowCardId);
				list_.Add(item);
			}
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(2.5f);
		for (int i = 0; i < list_.Count; i++) {
			list_[i].gameObject.SetActive(false);
		}

		// The flag is cleared first, so the yellow card is tried at most once even if the baller
		// check fails.
		if (CoreGameManager.current.isYellowCardNeedShow) {
			CoreGameManager.current.isYellowCardNeedShow = false;
			if (CoreGameManager.current.foulBaller != null && CoreGameManager.current.foulBaller.team.isHasYellowCardAndNotShow(CoreGameManager.current.foulBaller)) {	//新增通用的黄牌显示函数 特殊的界面替换换人面板
				CoreGameManager.current.foulBaller.team.closeYellowShow(CoreGameManager.current.foulBaller);
				YellowCardSecond yellowCardSecond = CMM.current.ui.show<YellowCardSecond>();
				yellowCardSecond.loadData(CoreGameManager.current.foulBaller);
				yield return StartCoroutine(yellowCardSecond.closeSelf());
			}
		}
        UIExtend.CCClose(this.transform, true);
    }
}
