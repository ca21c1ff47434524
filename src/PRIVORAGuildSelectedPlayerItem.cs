/*
 * Member row for the selected-player list, adding a league name label and a mail button to the
 * base member row. The button is shown only when the viewer's society privilege id is below 3 and
 * the row is not the viewer's own club. The click handler checks the same condition again before
 * opening a mail dialog addressed to this club.
 */
using UnityEngine.UI;


public class PRIVORAGuildSelectedPlayerItem : PRIVORAGuildMemberItem
{
    [UnityEngine.SerializeField]
    protected Button buttonMail_;
    [UnityEngine.SerializeField]
    protected Text leagueText_;

    public  void Start()
    {
        buttonMail_.onClick.AddListener(buttonMail_click);
    }

    public void loadData(PRIVORASocietyClub societyClub)
    {
        // The second argument to the base loader is fixed at 0.
        base.loadData(societyClub,0);
        var isActive = DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3;
        buttonMail_.gameObject.SetActive(isActive && societyClub_.id != DFCGM.current.PRIVORAPlayerClub.id);
        leagueText_.text = societyClub.leagueName;
    }

    private void buttonMail_click()
    {

        // Repeats the visibility test at click time, so a click opens the dialog only if the
        // condition holds then.
        if (DFCGM.current.PRIVORAPlayerClub.societyPrivilegeId < 3 && societyClub_.id != DFCGM.current.PRIVORAPlayerClub.id)
        {
            CMM.current.playSoundEffect("Audio/hitButton");
            PRIVORASysSendMailItem item = CMM.current.ui.showPRIVORAScale<PRIVORASysSendMailItem>("Prefabs/UI/Mail/");

            // The mail item carries only the recipient's badge, border, id and name.
            PRIVORAMailItem mailItem = new PRIVORAMailItem();
            mailItem.badgeId = societyClub_.badgeId;
            mailItem.borderId = societyClub_.borderId;
            mailItem.clubId = societyClub_.id;
            mailItem.clubName = societyClub_.name;
            item.onLoad(mailItem);
        }
    }
}
