/*
 * Shows a world rank as text and turns on at most one matching crown image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldRankInfo : MonoBehaviour
{
    [SerializeField]
    protected Image[]   crowns_;

    [SerializeField]
    protected Text  rankNumberText_;

    public void load(int worldRank)
    {
        rankNumberText_.text = worldRank.ToString();

        // Ranks above four share the fourth crown, and ranks below one show no crown.
        var rank = worldRank < 4 ? worldRank : 4;
        for (int ii = 0, end = crowns_.Length; ii < end ; ++ii) {

            crowns_[ii].gameObject.SetActive(ii + 1 == rank);
        }
    }
}
