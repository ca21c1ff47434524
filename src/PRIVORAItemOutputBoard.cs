/*
 * Panel that walks an item's compose tree. comQueue_ holds one breadcrumb slot per tree level.
 * Under it, the compose view is shown for nodes with children and the outputs (drop) view for
 * leaves. loadData prepares the slots from the root. setComQueue shows the path from a chosen node
 * up to the root and records that node's parent. Back then steps one level up, or closes the panel
 * once there is no parent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获得一个道具的显示
/// </summary>
public class PRIVORAItemOutputBoard : PRIVORAMaskBehaviour {

    [SerializeField]
    private Button backBtn_;
    [SerializeField]
    private Button closeBtn_;
    [SerializeField]
    private RectTransform comQueue_;

    [SerializeField]
    private PRIVORAItemCompose itemCompose_;
    [SerializeField]
    private PRIVORAItemOutputs itemOutputs_;

	
    private void Start() {
        backBtn_.onClick.AddListener(backClick);
        closeBtn_.onClick.AddListener(closeClick);
    }
	
    /// <summary>
    /// 加载指定的打造树
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="item">Item.</param>
	public void loadData(PRIVORAItem item) {
        var ct = item.getComTree();
        initComQueue(ct);
        setDisplayBoard(ct);
	}

    private void setDisplayBoard(PRIVORAItemComTree ct) {
        // Only one of the two views is active: a node with children shows the compose view, a leaf
        // shows the outputs view.
        itemCompose_.gameObject.SetActive(ct.children != null);
        itemOutputs_.gameObject.SetActive(ct.children == null);
        if (ct.children != null) {
            itemCompose_.loadData(ct);
            // Any running action is stopped before alpha is reset to 0 and the fade-in starts
            // again. This keeps a fade still running from an earlier selection from overlapping
            // the new one.
            itemCompose_.transform.stopAllAction();
            itemCompose_.transform.PRIVORASetAllAlpha(0);
            itemCompose_.transform.runAction(new CCFadeAllTo(1, 0.1f));
        }
        else {
            itemOutputs_.loadData(ct.getItem());
            itemOutputs_.transform.stopAllAction();
            itemOutputs_.transform.PRIVORASetAllAlpha(0);
            itemOutputs_.transform.runAction(new CCFadeAllTo(1, 0.1f));
        }
    }

    public void setComQueue(PRIVORAItemComTree ct) {
        // Every slot is hidden first, so slots deeper than the chosen node stay hidden after
        // moving back up.
        for (int i = 0; i < comQueue_.childCount; i++) {
            comQueue_.GetChild(i).gameObject.SetActive(false);
        }
        var tc = ct;
        int count = 0;
        while (tc != null) {
            // The slot index is the node's level, so comQueue_ needs at least levelCount children
            // (see initComQueue). Example: for a node at level 2, slots 2, 1 and 0 are shown and
            // only slot 2 is selected. currentParent_ is set to the level-1 node after the first
            // step, so it is null when the chosen node is the root.
            var citem = comQueue_.GetChild(tc.level).PRIVORAGetAnyComponent<PRIVORAItemComposedDisplayItem>();
            citem.gameObject.SetActive(true);
            citem.loadData(tc);
            citem.setNext();
            if (ct == tc) {
                citem.setSelect();
            }
            tc = tc.parent;
            count++;
            if (count == 1) {
                currentParent_ = tc;
            }
        }

        setDisplayBoard(ct);
    }

    /// <summary>
    /// This stays null until setComQueue runs, and setComQueue sets it to null for the root. In
    /// both cases backClick closes the panel instead of stepping up.
    /// </summary>
    private PRIVORAItemComTree currentParent_;

    //初始化附属队列
    private void initComQueue(PRIVORAItemComTree ct) {
        // The first slot found serves as the template and is loaded with the root. levelCount - 1
        // hidden copies of it are then added, giving one slot per level.
        var item = comQueue_.GetComponentInChildren<PRIVORAItemComposedDisplayItem>();
        item.loadData(ct);
        for (int i = 1; i < ct.levelCount; i++) {
            GameObject go = Instantiate(item.gameObject) as GameObject;
            go.transform.SetParent(comQueue_, false);
            go.SetActive(false);
        }
        item.setSelect();
    }
	
    private void backClick () {
        if (currentParent_ != null) {
            setComQueue(currentParent_);
        }
        else {
            transform.PRIVORAClose(true);
        }
    }
    private void closeClick () {
        transform.PRIVORAClose(true);
    }

}
