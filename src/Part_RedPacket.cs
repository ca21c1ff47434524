/*
 * Drives a red-packet button and a mail button in the club chat area, using shared state on
 * GM.current.playerClub. When enabled and the club belongs to a society (societyId not -1), it
 * requests that society's red packets once and shows the button if any packet can be claimed. Each
 * frame, Update shows the button again when ShowRedPackTip is set. It also shows the mail dot when
 * the global notifyMail flag is raised, then clears that flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Part_RedPacket : MonoBehaviour {
	[SerializeField]
	protected Button BtnRedPack_;
	[SerializeField]
	protected Button BtnMail_;
	[SerializeField]
	protected Image redMailImg;

	/// <summary>
	/// Sets the shared red-pack flags on the player club and resets its stored red-pack IDs before
	/// OnEnable starts any load.
	/// </summary>
	void Awake() {
		BtnRedPack_.onClick.AddListener(OnRedPackClick);//领取红包
		BtnMail_.onClick.AddListener(OnMailClick);//邮箱
		GM.current.playerClub.ShowRedPackList = true;
		GM.current.playerClub.ResetRedPackIDs();
	}

	//防止红包大厅关闭后还会出现领取红包图标
	public void ResetRedPackTip() {
		GM.current.playerClub.ShowRedPackTip = false;
		BtnRedPack_.gameObject.SetActive(false);
	}
	IEnumerator Load() {
		// A server error below returns before HadLoadRedPack is set, so the next OnEnable requests
		// again.
		if (GM.current.playerClub.HadLoadRedPack) //加载过，不再请求
			yield break;

		FindRedPackBySocietyIdWrapper w = new FindRedPackBySocietyIdWrapper();
		w.clubId = GM.current.playerClub.id;
		w.societyId = GM.current.playerClub.societyId;
		yield return StartCoroutine(w.sync());

		if (w.hasServerError) {
			yield break;
		}

		w.syncToMemory();
		// Visibility is worked out after syncToMemory, so canRecive reads the synced
		// playerClub.redPacks.
		BtnRedPack_.gameObject.SetActive(canRecive);
		GM.current.playerClub.HadLoadRedPack = true;
	}

	/// <summary>
	/// True as soon as one packet has both state and clubState equal to 0; null or empty redPacks
	/// gives false.
	/// </summary>
	public bool canRecive {
		get {
			if (GM.current.playerClub.redPacks != null && GM.current.playerClub.redPacks.Length > 0) {
				for (int i = 0, max = GM.current.playerClub.redPacks.Length; i < max; i++) {
					var t = GM.current.playerClub.redPacks[i];
					if (t.state == 0 && t.clubState == 0) {
						return true;
					}
				}
			}
			return false;
		}
	}

	void OnRedPackClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		// Relies on this object sitting two levels below the transform that holds the
		// ChatPanelSwitch.
		this.transform.parent.parent.GetComponentInChildren<ChatPanelSwitch>().OnRedPack();
	}

	void OnEnable() {
		if (GM.current.playerClub.societyId != -1) {
			StartCoroutine(Load());
		} else {
			BtnRedPack_.gameObject.SetActive(false);
		}
	}

	void Update() {
		// Only ever turns the button on; ResetRedPackTip and OnEnable are what hide it.
		if (GM.current.playerClub.ShowRedPackTip&&!BtnRedPack_.gameObject.activeSelf) {
			BtnRedPack_.gameObject.SetActive(true);
		}
		if (CCGlobalVariable.notifyMail) {
			redMailImg.gameObject.SetActive(true);
			// Clearing the global flag means each notification shows the dot once.
			CCGlobalVariable.notifyMail = false;
		}
	}

	void OnMailClick() {
		if (!GM.current.playerClub.needGuide(204))
			return;
		redMailImg.gameObject.SetActive(false);
		CMM.current.ui.showScale<SysMailBoard>() ;
	}
}
