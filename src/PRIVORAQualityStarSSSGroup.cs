/*
 * Shows a star count badge only when the qualify score reaches the score table's integralDown
 * threshold and the star count is above zero, and passes a height to the star placer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAQualityStarSSSGroup : MonoBehaviour {

	[SerializeField]
	private Image starImages_;

	[SerializeField]
	private Text number_;

	[SerializeField]
	private PRIVORAPutStar putStar;

	void Start () {
	
	}

	public void loadStars(int qualifySocre = 0, int star = 4, int rank = 0)
	{
		int integralDown = PRIVORAEntityFactory.create<PRIVORAQualifyScore>(25).integralDown;

		if (qualifySocre >= integralDown && star > 0)
		{
			starImages_.gameObject.SetActive(true);
			number_.text = star.ToString();
			
			if (rank > 0) {
				// Rank 1 gives height 4 and rank 4 gives 1; a rank of 0 or below skips the placer.
				int height = 5 - rank;
				putStar?.init(height);
			}
		}
		else
		{
			number_.text = "";
			starImages_.gameObject.SetActive(false);
		}
	}

}
