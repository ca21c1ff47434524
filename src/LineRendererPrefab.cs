/*
 * When enabled, draws one line segment between each pair of neighbouring back-row ballers on the
 * selected baller's team, with neighbours taken in order of world x from largest to smallest. Each
 * segment is a new GameObject on the 3DCore layer with a two-point LineRenderer and a
 * LineGameObject. The LineGameObject gets both end transforms and the exeTime from this object's
 * CCFXAutoTime. The created renderers are collected in ls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LineRendererPrefab : MonoBehaviour
{
	private void OnEnable()
	{
		// With no game manager or no selected baller, the method only logs a message and creates
		// no lines.
		if (CoreGameManager.current == null)
		{
			Debug.Log("LineRendererPrefab    CoreGameManager.current == null");
		}
		else
		{
			Baller selectedBaller = CoreGameManager.current.selectedBaller;
			if (selectedBaller == null)
			{
				Debug.Log("LineRendererPrefab    selectedBaller == null");
			}
			else
			{
				CCFXAutoTime autoTime = base.gameObject.GetComponent<CCFXAutoTime>();
				autoTime.Init_Start();
				Baller[] backBallers = (from a in selectedBaller.team.ballers
				where a.positionType == CardPostionMini.B
				select a).ToArray<Baller>();
				for (int i = 0; i < backBallers.Length; i++)
				{
					this.trans.Add(backBallers[i].transform);
				}
				Transform[] sortedTrans = (from a in this.trans.ToArray()
				orderby a.transform.position.x descending
				select a).ToArray<Transform>();
				int transCount = sortedTrans.Length;
				for (int j = 0; j < transCount - 1; j++)
				{
					GameObject lineObject = new GameObject
					{
						layer = LayerMask.NameToLayer("3DCore"),
						name = "_line" + j
					};
					lineObject.AddComponent<LineRenderer>();
					LineRenderer lineRenderer = lineObject.GetComponent<LineRenderer>();
					lineRenderer.material = ZalsaRexManager.loadAsset<Material>("Prefabs/Skill_Effect/NewSkill/Materials/Card_bian01");
					lineRenderer.SetVertexCount(2);
					// Both ends take the ballers' x and z but a fixed y of 1.2, so every segment
					// lies flat at the same height whatever the ballers' own heights.
					lineRenderer.SetPosition(0, new Vector3(sortedTrans[j].position.x, 1.2f, sortedTrans[j].position.z));
					lineRenderer.SetPosition(1, new Vector3(sortedTrans[j + 1].position.x, 1.2f, sortedTrans[j + 1].position.z));
					lineRenderer.SetWidth(0.6f, 0.6f);
					lineObject.AddComponent<LineGameObject>();
					LineGameObject lineGameObject = lineObject.GetComponent<LineGameObject>();
					lineGameObject.trans1 = sortedTrans[j];
					lineGameObject.trans2 = sortedTrans[j + 1];
					lineGameObject.exeTime = autoTime.exeTime;
					lineGameObject.Init_Start();
					this.ls.Add(lineRenderer);
				}
			}
		}
	}

	[SerializeField]
	private List<Transform> trans;

	[SerializeField]
	private List<LineRenderer> ls;
}
