/*
 * Plays the reward-collection animation for an item group. loadData stores the group and starts
 * IEloadData. For each entry, IEloadData spawns a flying PRIVORAAwardAnimationItem under awardPos,
 * picks the on-screen target object by the entry's type, switches that target on, launches the
 * flight and plays a matching sound. Entries are released one frame apart. After the last one the
 * board waits 1.5 seconds and closes itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAAwardAnimationBoard : MonoBehaviour {
    [SerializeField]
    protected GameObject moneyObj;

    [SerializeField]
    protected GameObject diamondObj;

    [SerializeField]
    protected GameObject energyObj;

    [SerializeField]
    protected GameObject itemFragmentObj;

    [SerializeField]
    protected GameObject clubObj;

    [SerializeField]
    protected GameObject levelObj;

    [SerializeField]
    protected RectTransform awardPos;

    /// <summary>
    /// Group last passed to loadData; the coroutine receives the group as an argument instead of
    /// reading this field.
    /// </summary>
    protected PRIVORAItemGroup itemGroup_;

    public void loadData(PRIVORAItemGroup itemGroup)
    {
        itemGroup_ = itemGroup;


        StartCoroutine(IEloadData(itemGroup_));
    }

    public IEnumerator IEloadData(PRIVORAItemGroup itemGroup)
    {
        // An empty groupItems array skips straight to the 1.5 second wait and the close; a null
        // one throws here.
        for (int i = 0, imax = itemGroup.groupItems.Length; i < imax; i++)
        {
            PRIVORAItemGroupItem item = itemGroup.groupItems[i];

            PRIVORAAwardAnimationItem groupItem = CMM.current.ui.show<PRIVORAAwardAnimationItem>("Prefabs/UI/Currency/", awardPos);
            groupItem.loadData(item, true);

            var type = item.type;

            if (type == PRIVORAClassType.Money)
            {
                moneyObj.SetActive(true);
                groupItem.loadAnimation(moneyObj);

                CMM.current.playSoundEffect("Audio/Qualify/getMoney");
            }
            else if (type == PRIVORAClassType.Diamond)
            {
                diamondObj.SetActive(true);
                groupItem.loadAnimation(diamondObj);

                CMM.current.playSoundEffect("Audio/Qualify/getDiamond");
            }
            else if (type == PRIVORAClassType.Energy)
            {
                energyObj.SetActive(true);
                groupItem.loadAnimation(energyObj);

                CMM.current.playSoundEffect("Audio/Qualify/getEnergy");
            }
            else if (type == PRIVORAClassType.ClubExp)
            {
				clubObj.SetActive(true);
				groupItem.loadAnimation(levelObj);

				// currentClubLevel caches the last level shown. Updating it right after the effect
				// means only the first ClubExp entry that sees a new level plays clubLevelUp, here
				// or on a later board.
				if (DFCGM.current.currentClubLevel != DFCGM.current.PRIVORAPlayerClub.level) {
					CMM.current.ui.showEffect("Prefabs/Effect/Community/", "clubLevelUp", transform);
					DFCGM.current.currentClubLevel = DFCGM.current.PRIVORAPlayerClub.level;
				}

				CMM.current.playSoundEffect("Audio/Qualify/getExp");
            }
            else
            {
                itemFragmentObj.SetActive(true);
                groupItem.loadAnimation(itemFragmentObj);

                CMM.current.playSoundEffect("Audio/Qualify/getItem");
            }

            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(1.5F);
        close();
    }

    void close()
    {
        UIDFCExtend.PRIVORAClose(transform, true);
    }
}
