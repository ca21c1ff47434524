/*
 * Coach club row whose club name is chosen by the current system language.
 */
using UnityEngine;

public class PRIVORACoachClub : PRIVORATableEnity {
    private string footballerClub_;
    [PRIVORATableCol]
    public string footballerClub {
        // English returns enFootballerClub; any other language returns the value last set through
        // footballerClub.
        get {
            if (CMM.current.useSystemLanguage == SystemLanguage.English) {
                return enFootballerClub;
            }else{
                return footballerClub_;
            }
        }
        set
        {
            footballerClub_ = value;
        }
    }

    [PRIVORATableCol]
    public string enFootballerClub;
}
