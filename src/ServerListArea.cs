/*
 * Table entity for a server area whose display name follows the system language set on
 * CMM.current.
 */
using UnityEngine;
public class ServerListArea : CCEnity
{
    private string name_;
    [CCTableCol]
    public string name
    {
        // The getter returns enName when the language is English and name_ otherwise, while the
        // setter always writes name_. Under English, therefore, reading name does not return the
        // value just set.
        get
        {
            switch (CMM.current.useSystemLanguage)
            {
                case global::UnityEngine.SystemLanguage.English:
                    {
                        return enName;
                    }
                default:
                    {
                        return name_;
                    }
            }
        }
        set
        {
            name_ = value;
        }
    }
    [PRIVORATableCol]
	public string enName;
    [CCTableCol]
	public bool isOpen;
    [CCTableCol]
    public int isPRIVORA;

    public ServerListArea()
    {

    }
}
