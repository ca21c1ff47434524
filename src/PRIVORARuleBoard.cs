using UnityEngine;
using UnityEngine.UI;
#if SharedDLL
using UnityEngine.UI.Extensions;
#endif
using UniLinq;
using Spine.Unity;
#pragma warning disable

public class PRIVORARuleBoard : PRIVORAMaskBehaviour {

	[SerializeField]
	protected Text TitleText_;
	[SerializeField]
	protected Text contentText_;

	public void load(PRIVORARuleType type) {
        PRIVORARuleMemo rule = PRIVORAEntityFactory.create<PRIVORARuleMemo>((int)type);
        this.contentText_.text = rule.memo;
		this.TitleText_.text = DFCI.DFClocalize("规则说明");
    }

	public void setTitleText(string text)
	{
		this.TitleText_.text = DFCI.DFClocalize(text);
	}
}
