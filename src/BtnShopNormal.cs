/*
 * On click, opens one shop board, taking the first match in a fixed priority order. On enable,
 * shows a prompt for the rich or mystic shop when that shop's global flag is set.
 */
using System.Collections;
using UnityEngine;

public class BtnShopNormal : CCButtonClickBehaviour {
    protected override IEnumerator SyncClick() {
        // While needGuide(204) is false, no board opens.
        if (GM.current.playerClub.needGuide(204)) {
            ConstData cd = CCEntityFactory.create<ConstData>(1);
            // The gold shop wins at shopGoldOpenLv or above, then the mystic and rich flags. The
            // arena, society and league levels use strict greater-than, so with shopArenaOpenLv
            // 10, level 10 skips the arena board and falls through.
            if (GM.current.playerClub.level >= cd.shopGoldOpenLv) {
                CMM.current.ui.showScale<ShopGoldenAwardsBoard>();
            }else if (CCGlobalVariable.getShopMystic_) {
                CMM.current.ui.showScale<ShopMysticBoard>();
            }else if (CCGlobalVariable.getShopRich_) {
                CMM.current.ui.showScale<ShopRichBoard>();
            }else if (GM.current.playerClub.level > cd.shopArenaOpenLv){
                CMM.current.ui.showScale<ShopArenaBoard>();
            }else if (GM.current.playerClub.level > cd.shopSocietyOpenLv){
                CMM.current.ui.showScale<ShopSocietyBoard>();
            }else if (GM.current.playerClub.level >cd.shopLeagueOpenLv){
                CMM.current.ui.showScale<ShopLeagueBoard>();
            }else {
                CMM.current.ui.showScale<ShopNormalBoard>();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    private void OnEnable() {
        // Each flag is cleared before its prompt is shown, so with both set, both prompts open,
        // rich first. Clearing here also means SyncClick's flag branches see false afterwards.
        if (CCGlobalVariable.getShopRich_) {
            CCGlobalVariable.getShopRich_ = false;
            CMM.current.ui.showScale<ShopPromptMysticRichBorad>().loadData(ShopBoardType.ShopRichBoard);
        }

        if (CCGlobalVariable.getShopMystic_) {
            CCGlobalVariable.getShopMystic_ = false;
            CMM.current.ui.showScale<ShopPromptMysticRichBorad>().loadData(ShopBoardType.ShopMysticBoard);
        }
    }
}
