/*
 * Fills a rule panel on start with the memo text of the RuleMemo entity created with key 5, and
 * makes its close button call OnOrOffBackFx on a GoldenAwardsBoard found among the parent's
 * children.
 */
using UnityEngine;
using UnityEngine.UI;
//竞猜规则
public class GoldenAwardsRule : CCMaskBehaviour
{
    [SerializeField]
    protected Text contentText_;
    [SerializeField]
    protected Button closeButton;
    [SerializeField]
    private GoldenAwardsBoard goldenAwardsBoard;

    void Start()
    {
        closeButton.onClick.AddListener(onClick);  //添加按钮委托
        goldenAwardsBoard = transform.parent.GetComponentInChildren<GoldenAwardsBoard>();
        RuleMemo ruleMemo = CCEntityFactory .create <RuleMemo >(5);
        contentText_.text = ruleMemo.memo;
    }

    void onClick()
    {

        if(goldenAwardsBoard)
        {
            // Passes true together with the board's own current isOpen and FXCount values.
            goldenAwardsBoard.OnOrOffBackFx(true, goldenAwardsBoard.isOpen, goldenAwardsBoard.FXCount);
        }
    }
}
