/*
 * Lists the player's cards that can be lent to the guild in a recycled scroll view. load sets the
 * position label and stores the filter, and reloadAll picks eligible cards from
 * GM.current.playerClub.cards. reload then removes already-lent ids and hands the count to
 * UIWarpContent, which calls onInitializeItem to fill each row from cards_. Board and Index are
 * public so each GuildCardBagItem can copy them in its Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GuildCardBagBoard : MonoBehaviour
{
	[SerializeField]
    private RectTransform content_;
	[SerializeField]
    private Text text_;
    private UIWarpContent warpContent;

    private Card[] cards_;
    private ICardBagData data_;
    public int Board = 0;   //选中的列表
    public int Index = -1;
    private int position = 0;   //选中的位置类型
    private int cardFIFAAbility_ = 0;  //选中大于等于该评级以上的球员 
    /// <summary>
    /// Maps position ids 0 to 4 to a label; any other id yields an empty string.
    /// </summary>
    private string setMatch(int id) {
        string setText = "";
        if (id==0) {
            setText= "任意球员";
        }else if (id == 1)
        {
            setText = "前锋球员";
        }else if(id==2){
            setText = "中场球员";
        }
        else if (id == 3)
        {
            setText = "后卫球员";
        }
        else if (id == 4)
        {
            setText = "门将球员";
        }
        return setText;
    }

    public void load(int QYposition,int cardFIFAAbility) {
        text_.text = setMatch(QYposition);
        this.position = QYposition;
        this.cardFIFAAbility_ = cardFIFAAbility;
        reloadAll();
    }

    void reloadAll() {
        var exchInfo = CCEntityFactory.create<CardLendSocietySum>(1); //兑换比例

        // The list is filled only for position 0 when record 1 exists; otherwise it is left as it
        // was.
        if (position==0 && exchInfo!=null)
        {
            // The ability threshold is the record's qualityId. The id filter drops ids from
            // rentIdAdds to sysRentIdAdds inclusive: with 1000 and 2000, ids 500 and 2500 stay and
            // 1500 goes. Results are sorted by highest FIFAAbility first.
            var cards = GM.current.playerClub.cards.Where(a=> GM.current.playerClub.getCardFIFAAbility(a) >= exchInfo.qualityId
            ).Where(a => a.id < GM.current.playerClub.rentIdAdds|| a.id > GM.current.playerClub.sysRentIdAdds).OrderByDescending(a => a.FIFAAbility).ToArray();
            reload(cards);
        }
    }

    public Card[] GetLastCards(Card[] cards, int[] lendIds)
    {
        var cardLength = cards.Length;
        System.Collections.Generic.List<Card> ls = new System.Collections.Generic.List<Card>();
        for (int i = 0; i < cardLength; i++)
        {
            // A null or empty lendIds keeps every card, and order is preserved. Example: ids
            // [3,5,7] with lendIds [5] give [3,7].
            if (lendIds == null || lendIds.Length == 0 || !lendIds.Contains(cards[i].id))
            {
                ls.Add(cards[i]);
            }
        }
        return ls.ToArray();
    }

    private void reload(Card[] cards) {
        cards_ = GetLastCards(cards, GM.current.playerClub.lendedCardIs);
        warpContent = gameObject.transform.GetComponentInChildren<UIWarpContent>();
        // The callback is assigned before Init so that rows created by Init are filled.
        warpContent.onInitializeItem = onInitializeItem;
        warpContent.Init(cards_.Length);
    }

    private void onInitializeItem(GameObject go,int dataIndex)
    {
        var guildCardBagItem = go.transform.GetComponent<GuildCardBagItem>();
        // The wrapper receives the whole array plus the index into it.
        var bagCardWrapper = new BagCardUIWrapper(cards_, dataIndex);
        guildCardBagItem.loadData(bagCardWrapper);
    }	
}
