/*
 * Writes the string it is given into its assigned Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORATextShow : MonoBehaviour
{
	[SerializeField]
	protected Text text_;

	private void Start()
	{
	}

	public void setText(string msg)
	{
		text_.text = msg;
	}
}
