/*
 * Prompt board announcing that the mystic or rich shop has opened. Its button opens that shop's
 * board and destroys the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPromptMysticRichBorad : CCMaskBehaviour{
	[SerializeField]
    protected Text promptText_;
	[SerializeField]
    protected Button gotoButton_;

    /// <summary>
    /// Any other type leaves the text and button unchanged. Each call adds one more listener, so
    /// repeated calls stack handlers.
    /// </summary>
    public void loadData(ShopBoardType type) {
        if (type == ShopBoardType.ShopMysticBoard) {

            promptText_.text = "神秘商店已开启！";
            gotoButton_.onClick.AddListener(shopMysticBoardClick);
        } else if (type == ShopBoardType.ShopRichBoard) {

            promptText_.text = "豪门商店已开启！";
            gotoButton_.onClick.AddListener(shopRichBoardClick);
        }
    }

    protected void shopMysticBoardClick() {
        CMM.current.ui.show<ShopMysticBoard>();
        Destroy(gameObject);
    }

    protected void shopRichBoardClick() {
        CMM.current.ui.show<ShopRichBoard>();
        Destroy(gameObject);
    }
}
