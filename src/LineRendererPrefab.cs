using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LineRendererPrefab : MonoBehaviour
{
	private void OnEnable()
	{
		bool flag = CoreGameManager.current == null;
		if (flag)
		{
			Debug.Log("LineRendererPrefab    CoreGameManager.current == null");
		}
		else
		{
			Baller selectedBaller = CoreGameManager.current.selectedBaller;
			bool flag2 = selectedBaller == null;
			if (flag2)
			{
				Debug.Log("LineRendererPrefab    selectedBaller == null");
			}
			else
			{
				CCFXAutoTime component = base.gameObject.GetComponent<CCFXAutoTime>();
				component.Init_Start();
				// Only team-mates of the selected baller whose position is B are linked, and the
				// selected baller counts too when it is B.
				Baller[] array = (from a in selectedBaller.team.ballers
				where a.positionType == CardPostionMini.B
				select a).ToArray<Baller>();
				for (int i = 0; i < array.Length; i++)
				{
					this.trans.Add(array[i].transform);
				}
				// Sorting by world x, largest first, makes each line join neighbours, so 4 ballers
				// give 3 lines, _line0 to _line2, and fewer than 2 give none.
				Transform[] array2 = (from a in this.trans.ToArray()
				orderby a.transform.position.x descending
				select a).ToArray<Transform>();
				int num = array2.Length;
				for (int j = 0; j < num - 1; j++)
				{
					GameObject gameObject = new GameObject
					{
						layer = LayerMask.NameToLayer("3DCore"),
						name = "_line" + j
					};
					gameObject.AddComponent<LineRenderer>();
					LineRenderer component2 = gameObject.GetComponent<LineRenderer>();
					component2.material = ZalsaRexManager.loadAsset<Material>("Prefabs/Skill_Effect/NewSkill/Materials/Card_bian01");
					component2.SetVertexCount(2);
					// Both ends sit at a fixed height of 1.2, whatever the ballers' own heights.
					component2.SetPosition(0, new Vector3(array2[j].position.x, 1.2f, array2[j].position.z));
					component2.SetPosition(1, new Vector3(array2[j + 1].position.x, 1.2f, array2[j + 1].position.z));
					component2.SetWidth(0.6f, 0.6f);
					gameObject.AddComponent<LineGameObject>();
					LineGameObject component3 = gameObject.GetComponent<LineGameObject>();
					component3.trans1 = array2[j];
					component3.trans2 = array2[j + 1];
					// exeTime is read from CCFXAutoTime after its Init_Start has run.
					component3.exeTime = component.exeTime;
					component3.Init_Start();
					this.ls.Add(component2);
				}
			}
		}
	}

	[SerializeField]
	private List<Transform> trans;

	[SerializeField]
	private List<LineRenderer> ls;
}
