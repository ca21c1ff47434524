/*
 * Shows the crafting path of an item as a row of queue slots, one per tree level, plus a central
 * view that is either the compose view (the current node has children) or the outputs view (a
 * leaf). loadData builds the slots and picks the view but leaves currentParent_ unset, so until
 * setComQueue runs the back button closes the board. setComQueue lights the path from a node up to
 * the root, selects that node and remembers its parent, which lets back climb one level per press.
 * SetParent should run before a compose node is shown, because the parent board is handed on to
 * the compose view.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 免费战袍产出面板
/// </summary>
public class FreeArmorOutputBoard : CCMaskBehaviour {

    [SerializeField]
    private RectTransform maskTrans_;    //遮罩锚点位置,面板出现时以此为出发点
    [SerializeField]
    private Button backBtn_;            //返回按钮,返回到上一层
    [SerializeField]
    private Button closeBtn_;           //关闭按钮,直接关闭免费战袍产出面板
    [SerializeField]
    private RectTransform comQueue_;    //产出顶部队列
    [SerializeField]
    private Text itemName_;             //道具名字

    [SerializeField]
    private FreeArmorCompose freeArmorCompose_; //中间区域的合成展示面板(单面板)   
    [SerializeField]
    private FreeArmorOutputs freeArmorOutputs_; //中间区域的产出展示展示面板(合成终点)

    /// <summary>
    /// Set only by setComQueue, to the parent of the node passed in; it stays null after loadData
    /// alone or when the node is the root, and in that case back closes the board.
    /// </summary>
    private ItemComTree currentParent_; //当前合成树点的父级

    private BallerInfoBoard ballerInfoBoard_;

    private void Start() {
        backBtn_.onClick.AddListener(backClick);
        closeBtn_.onClick.AddListener(closeClick);
    }

    /// <summary>
    /// 设置父窗口
    /// </summary>
    /// <param name="ballerInfoBoard">父窗口</param>
    public void SetParent(BallerInfoBoard ballerInfoBoard) {
        ballerInfoBoard_ = ballerInfoBoard;
    }

    /// <summary>
    /// 读取数据
    /// </summary>
    /// <param name="item">道具</param>
    public void loadData(Item item) {
        ItemComTree ct = item.getComTree();
        initComQueue(ct);
        setDisplayBoard(ct);
    }

    /// <summary>
    /// 显示面板遮罩
    /// </summary>
    public void showMask() {
        if(maskTrans_!=null)
            maskTrans_.gameObject.SetActive(true);
    }

    /// <summary>
    /// 设置显示面板(根据给予的合成队列中的元素信息)
    /// </summary>
    /// <param name="ct">合成树</param>
    private void setDisplayBoard(ItemComTree ct) {
        // Any non-null children list, even an empty one, chooses the compose view; only a null
        // list is treated as a leaf whose outputs are shown.
        if (ct.children!=null) {//展示合成面板
            if (!freeArmorCompose_.gameObject.activeSelf) {//合成面板处于未显示状态
                freeArmorCompose_.gameObject.SetActive(true);   //显示合成面板
            }
            if (freeArmorOutputs_.gameObject.activeSelf) {//关闭产出面板
                freeArmorOutputs_.gameObject.SetActive(false);
            }
            freeArmorCompose_.SetParent(ballerInfoBoard_);
            freeArmorCompose_.loadData(ct);
            // Stops any fade still running from an earlier selection before forcing alpha to 0, so
            // the new fade-in starts from transparent and is not overridden by the old action.
            freeArmorCompose_.transform.stopAllAction();
            freeArmorCompose_.transform.CCSetAllAlpha(0);
            freeArmorCompose_.transform.runAction(new CCFadeAllTo(1.0f,0.1f));
        }else {//展示产出道具
            if (!freeArmorOutputs_.gameObject.activeSelf) {
                freeArmorOutputs_.gameObject.SetActive(true);
            }
            if (freeArmorCompose_.gameObject.activeSelf) {
                freeArmorCompose_.gameObject.SetActive(false);
            }
            freeArmorOutputs_.loadData(ct.getItem());       //展示产出道具的详情信息
            freeArmorOutputs_.transform.stopAllAction();
            freeArmorOutputs_.transform.CCSetAllAlpha(0);
            freeArmorOutputs_.transform.runAction(new CCFadeAllTo(1.0f, 0.1f));
        }
    }

    /// <summary>
    /// 设置合成队列
    /// </summary>
    /// <param name="ct">合成树</param>
    public void setComQueue(ItemComTree ct) {
        // Hides every slot first, so slots left over from a deeper path shown earlier do not stay
        // visible when a shallower node is chosen.
        for (int i = 0; i < comQueue_.childCount; i++) {    //隐藏多余的合成队列元素
            comQueue_.GetChild(i).gameObject.SetActive(false);
        }
        ItemComTree temp = ct;  //拿取合成树队列
        int n = 0;
        while (temp!=null) {
            // The slot index is the node's level, so child i of comQueue_ must stand for level i
            // and there must be at least levelCount children. For example, a node at level 2 whose
            // parents are at levels 1 and 0 activates slots 2, 1 and 0 in that order.
            FreeArmorComDisplayItem f = comQueue_.GetChild(temp.level).GetAnyComponent<FreeArmorComDisplayItem>();  //拿取对应的合成队列元素(UI)
            f.gameObject.SetActive(true);
            f.loadData(temp);
            f.setNext();    //设置光亮(合成路线)
            // Only the node passed in gets the selected state; its ancestors are shown lit as the
            // route.
            if (ct == temp) {    //相等就为选中状态
                f.setSelect();
            }
            temp = temp.parent;
            n++;
            // After the first step temp already holds ct's parent, so currentParent_ becomes
            // ct.parent, or null when ct is the root.
            if (n == 1) {
                currentParent_ = temp;
            }
        }
        setDisplayBoard(ct);    //设置展示面板
    }

    /// <summary>
    /// 初始化合成树展示
    /// </summary>
    /// <param name="ct">合成树</param>
    private void initComQueue(ItemComTree ct) {
        // The first FreeArmorComDisplayItem found under comQueue_ acts as the template and also
        // stays in place as the first slot.
        FreeArmorComDisplayItem sample = comQueue_.GetComponentInChildren<FreeArmorComDisplayItem>();  //拿取合成树模板
        sample.loadData(ct);    //加载当前合成树的数据
        // The loop starts at 1 because the template already counts as one slot. With levelCount 3
        // it makes two clones, giving three slots, and the clones start hidden until setComQueue
        // shows them.
        for (int i = 1; i < ct.levelCount; i++) {   //拿取合成树的层级数,根据该值赋值合成树模板,并初始化合成元素
            GameObject go = GameObject.Instantiate(sample.gameObject);  //赋值模板
            // Passing false keeps the clone's local layout values rather than its world position
            // when it is reparented under the queue.
            go.transform.SetParent(comQueue_, false);
            go.SetActive(false);
        }
        sample.setSelect();         //设置合成树模板选中状态
    }

    private void backClick() {
        if (currentParent_ != null) {   //合成树的父级存在
            setComQueue(currentParent_);
        }
        else {
            transform.CCClose(true);
        }
    }

    private void closeClick() {
        transform.CCClose(true);
    }
}
