/*
 * Shows an item count and, on click, opens the common item tip for the type and id last given to
 * LoadData.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORAGuildTaskTopItem : MonoBehaviour
{
	[SerializeField]
	protected Text num_;

	[SerializeField]
	protected Button btnClick_;

	private PRIVORAClassType classType_;

	private int itemId_;

	private void Start()
	{
		btnClick_.onClick.AddListener(SocietyCountClick);
	}

	private void SocietyCountClick()
	{
		CMM.current.playSoundEffect("Audio/hitButton");
		CMM.current.ui.showPRIVORAScale<PRIVORACommonTip>("Prefabs/Common/").loadData(classType_, itemId_);
	}

	/// <summary>
	/// Only stores values; the tip reads them when clicked.
	/// </summary>
	public void LoadData(PRIVORAClassType classType, int itemId, int count)
	{
		classType_ = classType;
		itemId_ = itemId;
		num_.text = count.ToString();
	}
}
