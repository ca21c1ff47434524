/*
 * Shows a timed red-packet activity that moves through three states: 0 is before the start, 1 is
 * running and 2 is ended. Load fetches the activity info, picks the countdown label for the state
 * and restarts the button pulse. It then rebuilds up to 15 record rows and starts a countdown to
 * redPackBeginDate. Update counts down once a second and calls Load again at zero, so the board
 * picks up the next state. The get button checks state and gotState before asking the server to
 * open a packet, which reloads the board and shows the reward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RedPacketActiveInfoBoard : CCMaskBehaviour {
	[SerializeField]
	protected Button CloseButton_;
	[SerializeField]
	protected Button RuleButton_;
	[SerializeField]
	protected Button GetPacketButton_;
	[SerializeField]
	protected Button DetailButton_;
	[SerializeField]
	protected Text TimeText_;
	[SerializeField]
	protected GameObject tipText_;
	[SerializeField]
	protected Button OpenButton_;
	
	void Start () {
        OpenButton_.gameObject.SetActive(false);
        CloseButton_.onClick.AddListener(OnCloseClick);
        RuleButton_.onClick.AddListener(OnRuleClick);
        GetPacketButton_.onClick.AddListener(OnGetPacketClick);
        DetailButton_.onClick.AddListener(OnDetailClick);
        OpenButton_.onClick.AddListener(OnGetPacketClick);
        StartCoroutine(Load());
    }

    /// <summary>
    /// isChange flips the pulse scale. gotState is only refreshed when state is 1, and
    /// OnGetPacketClick treats 1 as already claimed.
    /// </summary>
    bool isChange;
    int gotState;
	int state;
    string str;
    IEnumerator reloadIEnumerator;
    /// <summary>
    /// In state 2 it swaps the get button for OpenButton_ and ends. Otherwise it alternates the
    /// button scale between 0.8 and 1 every 0.5 s for as long as the button exists, so only one run
    /// may be active at a time.
    /// </summary>
    IEnumerator changeScale() {
        if(state == 2) {
            OpenButton_.gameObject.SetActive(true);
            GetPacketButton_.gameObject.SetActive(false);
            yield break;
        }
        isChange = false;
        while (GetPacketButton_ != null) {
            yield return new WaitForSeconds(0.5f);
            isChange = !isChange;
            if (isChange) {
                GetPacketButton_.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
            } else {
                GetPacketButton_.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
    }

	[SerializeField]
	protected RectTransform contentTrans_;

	IEnumerator Load() {
		GetRedPackActivityInfoWrapper w = new GetRedPackActivityInfoWrapper();
		yield return StartCoroutine(w.sync());
		if (w.hasServerError) {
			yield break;
		}
		w.syncToMemory();
        TimeText_.text = "";
		state = w.state;
		if (w.state == 0) {  // 红包开始 
			str = "距离本场抢红包开始";
		}else if (w.state == 1) { //红包结束
			gotState = w.gotState;
			str = "距离本场抢红包结束";
		} else if(w.state == 2) {
			str = "本场抢红包结束";			
		}
		// Stopping the earlier run keeps a reload from leaving two pulse loops fighting over the
		// scale.
		if(reloadIEnumerator != null) {
			StopCoroutine(reloadIEnumerator);
		}
        reloadIEnumerator = changeScale();
        StartCoroutine(reloadIEnumerator);

		// The countdown target is redPackBeginDate in every state. The server time is a single
		// snapshot, and after it the count runs on local frame time.
		daoqi = w.redPackBeginDate;
		serverCurrentTime = GM.current.playerClub.serverCurrentTime;
		UIExtend.CCRemoveAllChildren(contentTrans_);

		if (w.redPackOpenRecords != null) {
            // Caps the list at 15 rows and adds one row per frame; a null record array shows
            // tipText_ instead.
            int max = w.redPackOpenRecords.Length > 15 ? 15 : w.redPackOpenRecords.Length;
			for (int i = 0; i < max; i++) {
				var record = w.redPackOpenRecords[i];
				CMM.current.ui.show<RedPacketRankItem>(contentTrans_)
					.loadData(record);
                yield return null;
			}
        } else {
            tipText_.SetActive(true);
        }

		DaoJiShi();
	}

	DateTime daoqi;
	DateTime serverCurrentTime;
	int hh, mm, ss;
	bool timeStart;
	/// <summary>
	/// Splits the gap between daoqi and the server time into hours, minutes and seconds, folding
	/// days into hours: 1 day 2 h 3 min 4 s shows as 26:03:04. State 2 shows only the label, and a
	/// target that is not in the future hides the timer text.
	/// </summary>
	private void DaoJiShi() {
        TimeText_.gameObject.SetActive(true);
        if (state == 2) {
            TimeText_.text = str;
            return;
        }

        if (daoqi > serverCurrentTime) {
			var ts1 = daoqi - serverCurrentTime;
			hh = ts1.Days * 24 + ts1.Hours;
			mm = ts1.Minutes;
			ss = ts1.Seconds;
			timeStart = true;
			TimeText_.text = "(" + str
				+ hh.ToString().PadLeft(2, '0') + ":"
				+ mm.ToString().PadLeft(2, '0') + ":"
				+ ss.ToString().PadLeft(2, '0') + ")";
		} else {
			TimeText_.gameObject.SetActive(false);
		}
	}

	private float elapsedAskTime_;
	void Update() {
		if (timeStart) {
			elapsedAskTime_ += Time.deltaTime;
			// Ticks once elapsed time passes one second; the accumulator is reset to 0, so
			// leftover fractions of a second are dropped.
			if (elapsedAskTime_ > 1f) {
				elapsedAskTime_ = 0;
				// Borrows from the higher unit, so 01:00:00 becomes 00:59:59. At 00:00:00 the
				// timer stops and Load fetches the next state and target.
				if (ss <= 0) {
					if (mm <= 0) {
						if (hh <= 0) {
							timeStart = false;
							StartCoroutine(Load());
						} else {
							hh--;
							mm = 59;
							ss = 59;
						}
					} else {
						mm--;
						ss = 59;
					}
				} else
					ss--;
				// On the stopping tick the text is left for the reload to replace.
				if (timeStart)
					TimeText_.text = "(" + str
						+ hh.ToString().PadLeft(2, '0') + ":"
						+ mm.ToString().PadLeft(2, '0') + ":"
						+ ss.ToString().PadLeft(2, '0') + ")";
			}
		}
	}
	void OnCloseClick() {
		CMM.current.playSoundEffect("Audio/hitButton");
		this.transform.CCClose(true);
	}
    void OnRuleClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
        LeagueRule leagueRule = CMM.current.ui.show<LeagueRule>();
        leagueRule.load(RuleType.RedPocketActive);
        leagueRule.setTitleText("新春红包规则");
    }
    void OnGetPacketClick() {
        CMM.current.playSoundEffect("Audio/hitButton");
		// Only state 1 with gotState other than 1 sends an open request; states 0 and 2 show a
		// message instead.
		switch(state) {
			case 0: CMM.current.ui.showSingletonMessage(string.Format(l.localize("本场抢红包暂未开始")), 1.5f);break;
			case 1:
				if(gotState == 1) {
					CMM.current.ui.showSingletonMessage(string.Format(l.localize("本场抢红包已领取")), 1.5f);
					break;
				}
				StartCoroutine(IEOnGetPacketClick());
				break;
			case 2: CMM.current.ui.showSingletonMessage(string.Format(l.localize("本场抢红包结束")), 1.5f);break;
		}	
    }
    /// <summary>
    /// After a successful open, Load refreshes state and gotState while the confirm board shows the
    /// items from itemGroupStr.
    /// </summary>
    IEnumerator IEOnGetPacketClick() {
		OpenRedPackActivityWrapper w = new OpenRedPackActivityWrapper();
        yield return StartCoroutine(w.sync());
        if (w.hasServerError) {
            yield break;
        }
        w.syncToMemory();
		StartCoroutine(Load());

        RedPocketActiveCommonConfirmBoard redPacket = CMM.current.ui.show<RedPocketActiveCommonConfirmBoard>();
        StartCoroutine(redPacket.loadData(w.itemGroupStr));
    }
	void OnDetailClick() {
		CMM.current.ui.show<RedPacketActiveRankBoard>();
	}
}
