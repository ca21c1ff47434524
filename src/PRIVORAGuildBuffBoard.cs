/*
 * Lists the society's buffs: each enable fetches them from the server and rebuilds the list, while
 * LoadData takes an array from a caller after refreshing any enclosing PRIVORAGuildInfoBoard. Both
 * paths end in reload, which clears the content and adds one item per buff.
 */
using System.Collections;
using UnityEngine;

public class PRIVORAGuildBuffBoard : MonoBehaviour
{
    [SerializeField]
    protected RectTransform contentTrans_;
    private void OnEnable( )
    {
        StartCoroutine(IELoad( ));
    }

    IEnumerator IELoad()
    {
        var wrapper = new PRIVORAGetSocietyBuffsWrapper();
        yield return StartCoroutine(wrapper.sync());

        if (wrapper.hasServerError)
        {
            yield break;
        }
        wrapper.syncToMemory();

        StartCoroutine(reload(wrapper.society.societyBuffs));
    }

    public void LoadData(PRIVORASocietyBuff[] societyBuffs)
    {
        var gBoard = UIExtend.CCFindInParents<PRIVORAGuildInfoBoard>(transform);
        if (gBoard != null)
        {
            gBoard.RefreshAll();
        }
        StartCoroutine (reload(societyBuffs));
    }

    protected IEnumerator reload(PRIVORASocietyBuff[] societyBuffs)
    {
        // A null array leaves the existing items in place, while an empty array clears them and
        // adds none.
        if (societyBuffs == null)
        {
            yield break;
        }
        contentTrans_.PRIVORARemoveAllChildren();
        for (int i = 0,icnt = societyBuffs.Length; i < icnt; i++)
        {
            var data = societyBuffs[i];
            CMM.current.ui.show<PRIVORAGuildBuffItem>("Prefabs/UI/Guild/"
                , contentTrans_).loadData(data,i,this);
        }
    }
}
