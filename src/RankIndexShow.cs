/*
 * Shows crown rank − 1 alone, so rank 2 shows crowns_[1]; the number text appears only above 3,
 * and rank 0 shows neither.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankIndexShow : MonoBehaviour
{   

    [SerializeField] protected UnityEngine.UI.Image[] crowns_;
    [SerializeField] protected Text rankNumberText_;

    public void loadData(int rank)
    {
        rankNumberText_.gameObject.SetActive (rank > 3);
        rankNumberText_.text = rank.ToString ();

        for (int i = 0, l = crowns_.Length; i < l; ++i) {
            crowns_ [i].gameObject.SetActive (i + 1 == rank);
        }
    }
}
