/*
 * Popup that posts a recruitment message for the player's own guild to the world chat channel. On
 * send, it builds a recruit payload from the typed text, adds a headline with the guild name,
 * sends both, and closes the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildRecruitConfirmBoard : PRIVORAMaskBehaviour
{
    [SerializeField]
    private InputField text_;

    [SerializeField]
    private Button sendBtn_;

    // Use this for initialization
    private void Start()
    {
        sendBtn_.onClick.AddListener(OnSendClick);
    }

    private void OnSendClick()
    {
        string mes = "";
        // Whitespace-only input becomes an empty payload; any other input is sent untrimmed.
        if (text_.text.Trim() != "")
        {
            mes = text_.text;
        }

        PRIVORAChatSocietyRecruitMsg msg = DFCGM.current.chatManager.CreatePRIVORAChatSocietyRecruitMsg(mes);
        string message = string.Format("{0}公会招募!", DFCGM.current.PRIVORAPlayerClub.society.name);
        DFCGM.current.chatManager.SendChatInfo(message, PRIVORAChatChannel.World, PRIVORAChatType.SocietyRecruit, 0, null, msg);
        this.transform.PRIVORAClose();
    }
}
