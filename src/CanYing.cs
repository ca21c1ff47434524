using UnityEngine;

/// <summary>
/// Afterimage (残影): while this component is on a player, every INTERVAL seconds each skinned mesh
/// under it is baked into a still copy left behind, which is removed after LIFE seconds.
/// </summary>
public class CanYing : MonoBehaviour
{
	private const float INTERVAL = 0.05f;
	private const float LIFE = 0.3f;

	private float timer_;

	private void Update()
	{
		timer_ += Time.deltaTime;
		if (timer_ < INTERVAL)
		{
			return;
		}
		timer_ = 0f;
		foreach (SkinnedMeshRenderer skinned in GetComponentsInChildren<SkinnedMeshRenderer>())
		{
			Destroy(CanYing.createGhost(skinned), LIFE);
		}
	}

	/// <summary>
	/// A still copy of the mesh as it stands now, with the renderer's material.
	/// </summary>
	public static GameObject createGhost(SkinnedMeshRenderer skinned)
	{
		Mesh mesh = new Mesh();
		skinned.BakeMesh(mesh);
		GameObject ghost = new GameObject("CanYing");
		ghost.transform.position = skinned.transform.position;
		ghost.transform.rotation = skinned.transform.rotation;
		ghost.AddComponent<MeshFilter>().sharedMesh = mesh;
		ghost.AddComponent<MeshRenderer>().sharedMaterial = skinned.sharedMaterial;
		return ghost;
	}
}
