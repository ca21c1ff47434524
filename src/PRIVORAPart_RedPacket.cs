/*
 * Red packet entry on the chat panel. canRecive reports whether the club has any red pack with
 * both state and clubState equal to 0, and it is false when the list is null or empty. The button
 * plays a sound and forwards to the ChatPanelSwitch found under this object's grandparent.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 红包界面，发送红包
/// </summary>
public class PRIVORAPart_RedPacket : MonoBehaviour
{
    [SerializeField]
    protected Button BtnRedPack_;

    public bool canRecive
    {
        get
        {
            if (DFCGM.current.PRIVORAPlayerClub.redPacks != null && DFCGM.current.PRIVORAPlayerClub.redPacks.Length > 0)
            {
                for (int i = 0, count = DFCGM.current.PRIVORAPlayerClub.redPacks.Length; i < count; i++)
                {
                    if ((DFCGM.current.PRIVORAPlayerClub.redPacks[i].state == 0) && (DFCGM.current.PRIVORAPlayerClub.redPacks[i].clubState == 0))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    private void Awake()
    {
        BtnRedPack_.onClick.AddListener(OnRedPackClick);
    }

    private void OnRedPackClick()
    {
        CMM.current.playSoundEffect("Audio/hitButton"); 
        //红包按钮
        transform.parent.parent.GetComponentInChildren<ChatPanelSwitch>().OnRedPack();
    }

}
