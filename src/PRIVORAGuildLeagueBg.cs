/*
 * Sets the foreground to the first sprite in the prepare stage and to the second sprite in any
 * other stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildLeagueBg : MonoBehaviour
{
    [SerializeField]
    protected Image fg_;
    [SerializeField]
    protected Sprite[] fgSprites_;

    public void Show(PRIVORAGuildMatchStage stage)
    {
        fg_.sprite = stage == PRIVORAGuildMatchStage.GLPrepare ? fgSprites_[0] : fgSprites_[1];
    }
}
