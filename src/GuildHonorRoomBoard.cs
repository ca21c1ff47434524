using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The honor room of a guild, opened from the guild's own or another guild's page.
/// </summary>
public class GuildHonorRoomBoard : CCMaskBehaviour
{
    [SerializeField]
    protected Button closeButton_;

    private int societyId_;
    private int clubId_;

    void Start()
    {
        closeButton_.onClick.AddListener(closeClick);
    }

    /// <summary>
    /// clubId is -99 when the guild is not looked at through one of its clubs.
    /// </summary>
    public void onLoad(int societyId, int clubId)
    {
        societyId_ = societyId;
        clubId_ = clubId;
    }

    private void closeClick()
    {
        transform.CCClose(true);
    }
}
