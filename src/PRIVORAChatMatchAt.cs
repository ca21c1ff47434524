/*
 * Rebuilds a list of name cells: it removes all children of contentRect, then creates one cell per
 * name, each linked to the given board. An empty array leaves the list empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAChatMatchAt : MonoBehaviour {

    [SerializeField]
    private RectTransform contentRect;

	public void loadData(PRIVORAChatMatchBoard privoRaChatMatchBoard, string[] names) {
		UIDFCExtend.PRIVORARemoveAllChildren (contentRect);

		for (int i = 0; i < names.Length; i++) {
			CMM.current.ui.show<PRIVORAChatMatchAtCell> ("Prefabs/UI/Chat/", contentRect).loadData (privoRaChatMatchBoard, names [i]);
		}
	}
}
