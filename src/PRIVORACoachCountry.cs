/*
 * Coach country row whose country name switches by language.
 */
using UnityEngine;

public class PRIVORACoachCountry : PRIVORATableEnity {
    private string country_;
    [PRIVORATableCol]
    public string country {
        // Under English the getter returns enCountry, otherwise the stored country_ value.
        get {
            if (CMM.current.useSystemLanguage == SystemLanguage.English) {
                return enCountry;
            }else{
                return country_;
            }
        }
        set
        {
            country_ = value;
        }
    }

    [PRIVORATableCol]
    public string enCountry;
}
