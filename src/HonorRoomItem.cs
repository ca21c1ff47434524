/*
 * Fills one quality-level row. It lists every honor table entry of that level, in table order, as
 * a HonorRoomItemGroupItem, matching each entry to the club's record by typeId. It sums the owned
 * counts into the row total and scrolls the row's NewScroll to a chosen entry.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HonorRoomItem : MonoBehaviour {

    [SerializeField]
    private Text countText_;
    [SerializeField]
    private Text matchText_;
    [SerializeField]
    private Image cupImage_;
    [SerializeField]
    private RectTransform conter_;
    [SerializeField]
    private DrawUpDown drawUpDown;

    public void onLoad(int level, AsyncHonorRoom[] honorCups, bool canClick,ScrollRect rect)
    {
		cupImage_.sprite = CMM.current.ui.createSprite<HonorLevel>(level);
        UIExtend.CCRemoveAllChildren(conter_);
        int countNumber = 0;

        HonorRoom[] honorRooms = CCEntityFactory.createBySource<HonorRoom>();
        // Keeps only this level's table entries in display order, so index i matches the child's
        // position in the container.
        honorRooms = honorRooms.Where(a=>a.qualityId == level).OrderBy(a=>a.order).ToArray();
        bool haveLv = false;
        int finIndex = 0;
        int crystleIndex = 0;
        bool haveLvUpdate = false;
        for (int i = 0; i < honorRooms.Length; i++) {
            haveLv = false;
            AsyncHonorRoom honorCap = null;
            if (honorCups != null) {
                for (int j = 0; j < honorCups.Length; j++) {
                    if (honorCups[j].typeId == honorRooms[i].id) {
                        // Remembers the first entry in display order that has unclaimed copies;
                        // once haveLvUpdate is set, later matches cannot move it.
                        if(!haveLvUpdate && honorCups[j].receive < honorCups[j].number) {
                            crystleIndex = i;
                            haveLvUpdate = true;
                        }
                        // Index of the last owned entry, used as the scroll target when nothing is
                        // left to claim.
                        finIndex = i;
                        haveLv = true;
                        honorCap = honorCups[j];
                        countNumber += honorCups[j].number;
                        break;
                    }
                }
            }
            var temp = CMM.current.ui.show<HonorRoomItemGroupItem>(this.conter_);
            if (i == honorRooms.Length) {
                temp.onLoad(null,honorCap,canClick, haveLv);
            } else {
                temp.onLoad(honorRooms[i], honorCap, canClick, haveLv);
            }
            
        }
		NewScroll an = base.GetComponentInChildren<NewScroll>();
		// For example, with owned entries at 1, 3 and 5 and unclaimed copies only at 3, the target
		// is 3; with nothing unclaimed it is 5.
		crystleIndex = haveLvUpdate ? crystleIndex : finIndex;
		// The index is added to NewScroll's stored index, and 120 is passed as the view width.
		an.setCurrentSrollValue (crystleIndex, 120);
        this.countText_.text = countNumber.ToString();
    }
}
