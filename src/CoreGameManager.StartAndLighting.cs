/*
 * Loads team data a frame after start and switches every player model between real-time shadows
 * with richer shaders and a cheaper shadow mesh, following the global light setting.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Rendering;

public partial class CoreGameManager : MonoBehaviour, ICCFixedUpdateDispatcher
{
	private IEnumerator Start()
	{
		yield return null;
		// The match data is ready once every object has woken; GameStart waits for this.
		yield return StartCoroutine(loadTeamAData(null));
	}

	/// <summary>
	/// Rerun after GM.current.showLight changes so the shadow mesh and renderers match it.
	/// </summary>
	public void settingLight()
	{
		if (GM.current.showLight)
		{
			// 800 admits costlier shader LODs than the 300 below, pairing real shadows with richer
			// shaders.
			Shader.globalMaximumLOD = 800;
			// The shadow mesh closes because the skinned meshes now cast their own shadows.
			ballerShadowDirectionController.closeShadowMesh();
			// teamB is indexed with teamA's length, so it needs at least as many ballers.
			for (int i = 0; i < teamA.ballers.Length; i++)
			{
				teamA.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.On;
				teamA.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.On;
				teamB.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.On;
				teamB.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.On;
			}
			// Without a referee, only the players change.
			if (refereeBaller != null)
			{
				refereeBaller.bodySkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.On;
				refereeBaller.headSkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.On;
			}
		}
		else
		{
			Shader.globalMaximumLOD = 300;
			ballerShadowDirectionController.openShadowMesh();
			for (int i = 0; i < teamA.ballers.Length; i++)
			{
				teamA.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
				teamA.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
				teamB.ballers[i].bodySkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
				teamB.ballers[i].headSkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
			}
			if (refereeBaller != null)
			{
				refereeBaller.bodySkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
				refereeBaller.headSkinnedMeshRenderer.shadowCastingMode = ShadowCastingMode.Off;
			}
		}
	}

	private void repeateCheckIfAutoPlay()
	{
		_ = current.playMode;
	}
}
