/*
 * Instantiates the WinItem prefab whose path ends in the given index under content, puts it first
 * among its siblings, and destroys the whole board five seconds later.
 */
using UnityEngine;

public class PRIVORAWinBoard : PRIVORAMaskBehaviour {


    [SerializeField]
    private RectTransform content;

    public void loadData(int index)
    {
        //加载预制物
        GameObject winItem = Instantiate(CMMBaseManager.loadAsset<GameObject>("Prefabs/Effect/ResultBoard/WinItem" + index), content);
        winItem.transform.SetAsFirstSibling();

        StartCoroutine(closeBoard());
    }

    System.Collections.IEnumerator closeBoard()
    {        
        yield return new WaitForSeconds(5);
        Destroy(this.gameObject);
    }
}
