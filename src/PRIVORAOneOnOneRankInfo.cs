/*
 * Shows a club's one-on-one rank badge by activating only the image whose 0-based index equals
 * GetOneOnOneRank's result.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAOneOnOneRankInfo : MonoBehaviour
{
    [SerializeField]
    protected Image[] ranks_;
    public void LoadRankData(int clubId)
    {
            int rank = DFCGM.current.PRIVORAPlayerClub.GetOneOnOneRank(clubId);
            for (var i = 0; i < ranks_.Length; i++)
            {
                ranks_[i].gameObject.SetActive(i == rank);
            }
    }

}
