/*
 * Shows the golden-award reward panel during a golden-award match. Start reads the club's lineup
 * bonus rate and same-country count and sets the per-goal multiplier. Update then polls both
 * teams' scores. reload turns team A's lead into a live reward total and triggers a delayed coin
 * effect when A is ahead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GoldedAwardsMatchProgress : MonoBehaviour {

    [SerializeField]
    protected Text progressText_;
    [SerializeField]
    protected GameObject fx_;
    [SerializeField]
    protected Text rateValueText_;
    [SerializeField]
    protected GameObject title_;

    int oldTeamAScore_;
    int oldTeamBScore_;
    float plusRate_;
    GoldenRote goldenRote_;

    void Start() {
        // Outside golden-award matches the whole panel is hidden, which also stops Update from
        // polling scores.
        if (CoreGameManager.currentMatchType == MatchType.GoldenAwards) {
            if (!title_.gameObject.activeSelf) {
                title_.gameObject.SetActive(true);
            }
            goldenRote_ = CCEntityFactory.create<GoldenRote>(GM.current.playerClub.goldenAwardsRoteId);
            rateValueText_.text = string.Format(l.localize("阵容实力+{0}%"), (goldenRote_.rateValue - 1) * 100);
            // A rate of exactly 1 means no lineup bonus, so the text and title are cleared; a rate
            // of 1.5 would read +50%.
            if (goldenRote_.rateValue - 1 == 0) {
                rateValueText_.text = "";
                if (title_.gameObject.activeSelf) {
                    title_.gameObject.SetActive(false);
                }
            }

            gameObject.SetActive(true);
            int sameCountryCount = GM.current.playerClub.goldenAwardsSameCountryCount;
            // Any count other than 1, 2 or 3 leaves plusRate_ at 0, so the total shows only the
            // stored award number.
            if (sameCountryCount == 1) {
                plusRate_ = GM.current.playerClub.goldenAwardsTeam.moneyFactor1;
            } else if (sameCountryCount == 2) {
                plusRate_ = GM.current.playerClub.goldenAwardsTeam.moneyFactor2;
            } else if (sameCountryCount == 3) {
                plusRate_ = GM.current.playerClub.goldenAwardsTeam.moneyFactor3;
            }
            reload();
            fx_.gameObject.SetActive(false);
        } else {
            gameObject.SetActive(false);
        }
    }

    void Update() {
        if (CoreGameManager.current.teamA != null) {
            // Only a team A score change hides the effect, so the effect can replay when the lead
            // grows; a team B goal just recomputes the total.
            if (oldTeamAScore_ != CoreGameManager.current.teamA.score) {
                fx_.gameObject.SetActive(false);
                oldTeamAScore_ = CoreGameManager.current.teamA.score;
                reload();
            }
            if (oldTeamBScore_ != CoreGameManager.current.teamB.score) {
                oldTeamBScore_ = CoreGameManager.current.teamB.score;
                reload();
            }
        }

    }

    void reload() {
        // A draw or deficit counts as a lead of zero, so no bonus is added and no effect starts.
        int result = oldTeamAScore_ - oldTeamBScore_;
        if (result <= 0) {
            result = 0;
        } else {
            if (!fx_.activeSelf) {
                StartCoroutine(waitTime());
            }
        }
        int goldenTotal = 0;
        if (CCGlobalVariable.notifyDoubleGoldenAwards) {
            if (goldenRote_ != null) {
                // Doubling applies to the lead bonus only, not to the stored base: base 100, lead
                // 2, plusRate_ 1.5 and rote 2 give 100 + 6 * 2 = 112, or 106 undoubled, and the
                // int cast truncates.
                goldenTotal = (int)(GM.current.playerClub.goldenAwardsNumber + (result * plusRate_ * goldenRote_.rote) * 2);
            } else {
                goldenTotal = (int)(GM.current.playerClub.goldenAwardsNumber + (result * plusRate_ ) * 2);
            }

        } else {
            if (goldenRote_ != null) {
                goldenTotal = (int)(GM.current.playerClub.goldenAwardsNumber + (result * plusRate_ * goldenRote_.rote));
            } else {
                goldenTotal = (int)(GM.current.playerClub.goldenAwardsNumber + (result * plusRate_));
            }
        }

        progressText_.text = goldenTotal + "";
    }

    IEnumerator waitTime() {
        // The effect and gold-count sound come half a second after the lead is first seen.
        yield return new WaitForSeconds(0.5f);
        fx_.gameObject.SetActive(true);
        CMM.current.playSoundEffect("Audio/goldCount");
    }
}
