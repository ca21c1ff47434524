/*
 * Notice list item: loadData writes the given string straight into its title text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORALoginNoticeItemMemo : PRIVORAMaskBehaviour
{
    [SerializeField]
    protected Text titleText_;
    [SerializeField]
    protected LayoutElement layoutElement_;

    public void loadData(string data)
    {
        titleText_.text = data;
    }
}
