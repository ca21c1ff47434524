/*
 * A pass AI that raises the ratio by 0.111 and uses type ActivateExe.
 */
using UnityEngine;
using LitJson;
using IFix;
public class PRIVORADribblingPassAI : PRIVORAPassAI
{
	public PRIVORADribblingPassAI()
    {
		this.ratio += 0.111f;
		this.type = DFCAIType.ActivateExe;
	}
}
