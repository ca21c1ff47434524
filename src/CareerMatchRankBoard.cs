/*
 * Shows a ranking list for a career match and rebuilds it whenever its data source changes.
 * loadData starts a coroutine that asks the server for rank data through a wrapper, writes the
 * result into memory and then calls reload. Tab clicks restyle the tab buttons; a tab that also
 * implements ICareerMatchRankData becomes the data source for later reloads. reload runs reloadAll
 * only while the object is active, and reloadAll replaces every row under contentTrans_ with a
 * fresh CareerMatchRankItem.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UniLinq;

public class CareerMatchRankBoard : CCTabs
{
    [SerializeField]
    protected RectTransform contentTrans_;
    [SerializeField]
    protected Text infoText_;
    [SerializeField]
    protected Text noDataText_;

    private ICareerMatchRankData data_ = null;
    /// <summary>
    /// Guards the fetch coroutine so that only one request runs at a time.
    /// </summary>
    private bool b_isClicked = false;
    public void loadData(int careerSmallId, MatchType matchType)
    {
        StartCoroutine(getRankValue(careerSmallId, matchType));
    }

    private IEnumerator getRankValue(int careerSmallId, MatchType matchType)
    {
        // A call made while a request is still running exits at once, so rapid clicks send one
        // request. The flag is cleared on the error path too; otherwise the board could never
        // fetch again.
        if (b_isClicked) { yield break; }
        b_isClicked = true;
        var getCareerRankWrapper = new GetCareerRankWrapper();
        getCareerRankWrapper.matchType = (int)matchType;
        getCareerRankWrapper.careerSmallId = careerSmallId;
        yield return StartCoroutine(getCareerRankWrapper.sync());
        // On a server error the memory sync and the reload are skipped, so the rows already on
        // screen stay as they are.
        if (getCareerRankWrapper.hasServerError)
        {
            b_isClicked = false;
            yield break;
        }
        getCareerRankWrapper.syncToMemory();
        b_isClicked = false;
        yield return new WaitForEndOfFrame();
        reload();
    }

    protected override void OnTabClick(CCTabButton tabBtn)
    {
        if (lastSelectedBtn_ != null)
        {
            lastSelectedBtn_.gameObject.GetComponent<Image>().sprite = unselectedImg;
            lastSelectedBtn_.gameObject.GetComponentInChildren<Text>().color = unselectedColor;
        }

        tabBtn.gameObject.GetComponent<Image>().sprite = selectedImg;
        tabBtn.gameObject.GetComponentInChildren<Text>().color = selectedColor;

        // The list is moved to the end of the sibling order first and the selected tab after it,
        // so the selected tab draws above the list.
        listTrans_.SetAsLastSibling();
        tabBtn.transform.SetAsLastSibling();

        lastSelectedBtn_ = tabBtn;

        scrollBarLastValue = 1f;
        // A tab that does not implement the interface is only restyled, and data_ keeps its
        // previous source.
        if (tabBtn is ICareerMatchRankData)
        {
            data_ = (ICareerMatchRankData)tabBtn;
            reload();
        }
    }
    private float scrollBarLastValue = 1f;
    protected void onDataChanged()
    {
        // Goes three parents up from the content and takes the first Scrollbar, inactive ones
        // included. Indexing [0] throws if none is found.
        var scrollBar = contentTrans_.parent.parent.parent.GetComponentsInChildren<Scrollbar>(true)[0];
        scrollBarLastValue = scrollBar.value;
        reload();
    }

    protected void reload()
    {
        // Unity cannot start a coroutine on an inactive object, so an inactive board skips the
        // rebuild.
        if (gameObject.activeSelf)
        {
            StartCoroutine(reloadAll());
        }
    }

    protected IEnumerator reloadAll()
    {
        contentTrans_.CCRemoveAllChildren();
        // The no-data label is shown by default. It stays visible when the club holds no rank
        // entries, and in that case infoText_ is also left unchanged.
        noDataText_.gameObject.SetActive(true);
        if (GM.current.playerClub.careerRankDatas.Length != 0)
        {
            CareerRankData[] cardDatas = null;
            // With no tab source, only Fast entries are kept: for example, five entries of which
            // two are Fast give two rows, under the fixed default label.
            cardDatas = data_ == null ? GM.current.playerClub.careerRankDatas.Where(a => a.careerTopType == CareerTopType.Fast).ToArray() : data_.getCareerRankDatas();

            string text = data_ == null ? "通关时间" : data_.getTextInfoValue();

            infoText_.text = text;

            if (cardDatas.Length != 0)
            {
                noDataText_.gameObject.SetActive(false);
            }
            for (int i = 0, length = cardDatas.Length; i < length; i++)
            {
                CMM.current.ui.show<CareerMatchRankItem>(contentTrans_).loadData(cardDatas[i]);
            }
        }
        yield return new WaitForEndOfFrame();

    }
}
