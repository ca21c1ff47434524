  /*
   * Card color columns: resource id, Unity Color, rich-text color string, memo, extra.
   */
  using UnityEngine;

  public class CardColor : CCTableEnity {

	[CCTableCol]
	public int resId;
	[CCTableCol]
	public Color rgbColor;
	[CCTableCol]
	public string richTextColor;
	[CCTableCol]
	public string memo;
	[CCTableCol]
	public int extra;

}
