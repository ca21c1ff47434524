/*
 * Shows the result of a skip: the star tier, the item rewards and the experience and gold gained.
 * loadData reads the ConditionSkipWrapper left in GM's delivery slot and derives the gains by
 * comparing it with the club data in memory. It then syncs the wrapper into memory, clears the
 * slot and rebuilds any open match board.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConditionSkipRewardBoard : MonoBehaviour
{
    [SerializeField] protected RectTransform contentTrans_;
    [SerializeField] protected Button confirmButton_;
    [SerializeField] protected StarPanel starPanel_;
    [SerializeField] protected Text memoText_;

    private void Start()
    {

        confirmButton_.onClick.AddListener(confirmButton_click);

        CMM.current.playSoundEffectBackup2("Audio/commonAward");
    }

    public void loadData(int energy)
    {
        ConditionSkipWrapper wrapper = GM.current.getDelivery<ConditionSkipWrapper>();

        PlayerClubData playerClub = GM.current.playerClub;

        int newExp = 0;
        int newMoney = 0;

        // Gains are differences between the server's totals and the club's, so they are taken
        // before syncToMemory runs further down.
        newExp = wrapper.exp - playerClub.exp;
        //扫荡勾表示的判断
        if (GM.current.playerClub.mopupItemCount() > 0)
        {
            newMoney = wrapper.money - playerClub.money;
        }
        else
        {
            // With no sweep tickets, the 500 gold fee is added back: club 1000 and server 1300
            // give 300 + 500 = 800 shown.
            newMoney = wrapper.money - playerClub.money + 500;
        }


        UIExtend.CCRemoveAllChildren(contentTrans_);

        starPanel_.setStar(wrapper.matchStar);
        if (wrapper.matchStar == 1)
        {
            memoText_.text = "综合实力大于关卡综合实力<color=red>30%</color>获得一星。";
        }
        else if (wrapper.matchStar == 2)
        {
            memoText_.text = "综合实力大于关卡综合实力<color=red>70%</color>获得二星。";
        }
        else if (wrapper.matchStar == 3)
        {
            memoText_.text = "综合实力大于关卡综合实力<color=red>一倍</color>获得三星";
        }


        var rewardItem = CMM.current.ui.show<SweepRewardItemContent>(contentTrans_);
        StartCoroutine(rewardItem.loadData(wrapper.itemGroup));

        var expGoldUi = CMM.current.ui.show<SweepRewardExpGoldItem>(contentTrans_);
        ClubLevel[] levels = CCEntityFactory.createBySource<ClubLevel>();

        // A level of -99 means the plain exp difference is shown; at the top level (the id of the
        // last ClubLevel), zero exp is shown.
        if (wrapper.level == -99)
        {
            expGoldUi.loadData(newExp, newMoney);
        }
        else if (playerClub.level == levels[levels.Length - 1].id)
        {
            expGoldUi.loadData(0, newMoney);
        }
        else
        {
            // Exp across levels is the new level's totalExp minus the old level's, minus the old
            // exp plus the new exp. For example, level 3 with 50 exp going to level 4 with 20 exp,
            // with totalExp values 300 and 200, gives 100 - 50 + 20 = 70. Levels are indexed by
            // level minus one.
            expGoldUi.loadData((levels[wrapper.level - 1].totalExp - levels[playerClub.level - 1].totalExp) - playerClub.exp + wrapper.exp, newMoney);
        }

        // The level-up board gets the club's pre-sync level and its energy minus this match's
        // cost.
        if (wrapper.level > playerClub.level)
        {
            var instate = CMM.current.ui.show<ClubLevelUpBoard>(transform);
            int curEnergyValue = playerClub.energy - energy;
            instate.loadData(playerClub.level, curEnergyValue);
        }

        if (wrapper != null)
        {
            wrapper.syncToMemory();
            GM.current.clearDelivery();

            // Open match boards under the same parent are destroyed and shown again, so they are
            // built afresh after the sync.
            CareerMatchBoard board = transform.parent.GetComponentInChildren<CareerMatchBoard>();
            if (board != null)
            {
                DestroyImmediate(board.gameObject);
                CMM.current.ui.show<CareerMatchBoard>();
            }
            EliteCarrerMatchBoard board1 = transform.parent.GetComponentInChildren<EliteCarrerMatchBoard>();
            if (board1 != null)
            {
                DestroyImmediate(board1.gameObject);
                CMM.current.ui.show<EliteCarrerMatchBoard>();
            }
        }
    }

    private void confirmButton_click()
    {
        UIExtend.CCClose(transform, true);
    }
}
