/*
 * Shows and resets the rendering and timing values of a QualitySetData on a panel of three toggle
 * groups and seven input fields, with each value tied to a fixed array position.
 */
using UnityEngine;
using UnityEngine.UI;


public class QualContentPhysics : QualContentBase {

	public override void reLoad(QualitySetData qualitySetData){
		// Cascade counts 0, 2 and 4 select toggles 0, 1 and 2, and blend weights 1, 2 and 4 do the
		// same; any other value leaves that group unchanged. vSyncCount is passed straight through
		// as the index.
		base.reLoad (qualitySetData);
		//阴影
		if (qualitySetData.shadowsCascades == 0) {
			controllers[0].reFresh(0,1);
		}else if (qualitySetData.shadowsCascades == 2) {
			controllers[0].reFresh(1,1);
		}else if (qualitySetData.shadowsCascades == 4) {
			controllers[0].reFresh(2,1);
		}

		if (qualitySetData.blendWeights == 1) {
			controllers[1].reFresh(0,2);
		}else if (qualitySetData.blendWeights == 2) {
			controllers[1].reFresh(1,2);
		}else if (qualitySetData.blendWeights == 4) {
			controllers[1].reFresh(2,2);
		}

		controllers[2].reFresh(qualitySetData.vSyncCount,3);
		inputFields[0].text = qualitySetData.targetFrameRate.ToString();
		inputFields[1].text = qualitySetData.timeScale.ToString();
		inputFields[2].text = qualitySetData.pixelLightCount.ToString();
		inputFields[3].text = qualitySetData.shadowDistance.ToString();
		inputFields[4].text = qualitySetData.lodBias.ToString();
		inputFields[5].text = qualitySetData.maximumLODLevel.ToString();
		inputFields[6].text = qualitySetData.particleRaycastBudget.ToString();
	}

	/// <summary>
	/// Writes the same defaults to the fields and to qualitySetData so the two agree, such as a
	/// target frame rate of 45, a time scale of 1 and an LOD bias of 0.3. Toggle index 0 matches
	/// shadowsCascades 0, blendWeights 1 and vSyncCount 0.
	/// </summary>
	public override void deFault(QualitySetData qualitySetData){
		controllers[0].reFresh(0,1);
		controllers[1].reFresh(0,2);
		controllers[2].reFresh(0,3);
		inputFields[0].text = 45.ToString();
		inputFields[1].text = 1.ToString();
		inputFields[2].text = 1.ToString();
		inputFields[3].text = 1.ToString();
		inputFields[4].text = 0.3f.ToString();
		inputFields[5].text = 0.ToString();
		inputFields[6].text = 0.ToString();
		qualitySetData.targetFrameRate = 45;
		qualitySetData.timeScale = 1;
		qualitySetData.pixelLightCount = 1;
		qualitySetData.shadowsCascades = 0;
		qualitySetData.shadowDistance = 1;
		qualitySetData.blendWeights = 1;
		qualitySetData.vSyncCount = 0;
		qualitySetData.lodBias = 0.3f;
		qualitySetData.maximumLODLevel = 0;
		qualitySetData.particleRaycastBudget = 0;
	}
}
