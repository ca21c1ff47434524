/*
 * On start, loads the player's club border and badge into clubBorderTrans_ and plays the victory
 * sound once.
 */
using UnityEngine;

public class WinItem : MonoBehaviour {

    [SerializeField]
    protected Transform clubBorderTrans_;

    void Start () {        
        DFCGM.current.PRIVORAPlayerClub.loadBorder(DFCGM.current.PRIVORAPlayerClub.id, DFCGM.current.PRIVORAPlayerClub.borderId,
            DFCGM.current.PRIVORAPlayerClub.badgeId, clubBorderTrans_,PRIVORAMatchType.None,true, 1f, 1f);
        CMM.current.playSoundEffectBackup1("Audio/gameOverVictory");
    }
}
