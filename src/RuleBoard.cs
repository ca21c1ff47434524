/*
 * Looks up the rule memo for the given index and shows its text in the content field.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 各种说明界面
/// </summary>
public class RuleBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Text contentText_;

    void Start()
    {

    }

    public void onload(int index)
    {
        RuleMemo memo = CCEntityFactory.create<RuleMemo>(index);
        contentText_.text = memo.memo;
    }
}
