/*
 * Plays a sprite-sheet animation by stepping the texture offset over a grid of tiles_x by tiles_y
 * tiles. OnEnable hides the renderer, sets the scale to one tile and the offset to the top-left
 * tile, and starts the stepping coroutine. It shows the renderer again after startLifeTime
 * seconds. The coroutine moves one tile each time its interval passes in real time. After roughly
 * eight seconds of unscaled time it resets that counter, and if the column is back at zero it also
 * pauses for DengDaiTime.
 */
using System.Collections;
using UnityEngine;

public partial class UVAnimActive : MonoBehaviour
{
	private void OnEnable()
	{
		this.Init();
		this.autoDestoy = false;
		base.Invoke("DelayEmit", this.startLifeTime);
	}

	private void DelayEmit()
	{
		base.GetComponent<MeshRenderer>().enabled = true;
	}

	private void Init()
	{
		this.count = 0;
		base.GetComponent<MeshRenderer>().enabled = false;
		bool isPlaying = Application.isPlaying;
		if (isPlaying)
		{
			// In play mode, material gives a per-instance copy so offset changes stay on this
			// object; outside play mode the shared material asset is edited directly.
			this.material_self = base.GetComponent<MeshRenderer>().material;
		}
		else
		{
			this.material_self = base.GetComponent<MeshRenderer>().sharedMaterial;
		}
		// With tiles_x 4 and tiles_y 2, the scale is (0.25, 0.5) and the start y offset is 0.5,
		// the top row, because UV y grows upward.
		this.xValue = 1f / (float)this.tiles_x;
		this.yValue = 1f / (float)this.tiles_y;
		this.xStartValue = 0f;
		this.yStartValue = 1f - this.yValue;
		this.textureOffset = new Vector2(this.xStartValue, this.yStartValue);
		this.material_self.mainTextureScale = new Vector2(this.xValue, this.yValue);
		this.material_self.mainTextureOffset = this.textureOffset;
		this.PlayUIAnim();
	}

	private void PlayUIAnim()
	{
		base.StartCoroutine(this.PlayUIAnimM());
	}

	private IEnumerator PlayUIAnimM()
	{
		for (;;)
		{
			this.countTime += Time.unscaledDeltaTime;
			if (this.countTime < this.second)
			{
				// For example, lifeTime 1 over 8 tiles gives 0.125 s per tile. This check uses
				// realtimeSinceStartup, but the JianGeTime wait after a step follows scaled time.
				this.averageTime = this.lifeTime / (float)(this.tiles_x * this.tiles_y);
				if (this.lastTime + this.averageTime < Time.realtimeSinceStartup)
				{
					this.lastTime = Time.realtimeSinceStartup;
					// y is computed first because it reads x before x wraps. At the last column (1
					// - xValue), y drops one row, or goes back to the top row once it is at 0.
					// With 4 columns, x then runs 0, 0.25, 0.5, 0.75, 0.
					this.textureOffset.y = (Mathf.Approximately(this.textureOffset.x, 1f - this.xValue) ? ((this.textureOffset.y <= 0f) ? this.yStartValue : (this.textureOffset.y - this.yValue)) : this.textureOffset.y);
					this.textureOffset.x = (Mathf.Approximately(this.textureOffset.x, 1f - this.xValue) ? 0f : (this.textureOffset.x + this.xValue));
					this.material_self.mainTextureOffset = this.textureOffset;
					this.count++;
					yield return new WaitForSeconds(this.JianGeTime);
				}
			}
			else
			{
				this.countTime = 0f;
				if (this.textureOffset.x == 0f)
				{
					yield return new WaitForSeconds(this.DengDaiTime);
				}
			}
			yield return null;
		}
	}

	private void Update()
	{
		if (this.autoDestoy && Application.isPlaying)
		{
			base.gameObject.SetActive(false);
		}
	}

	public float startLifeTime;

	public int tiles_x;

	public int tiles_y;

	public float lifeTime = 1f;

	public bool oneShot;

	public float DengDaiTime = 3f;

	public float JianGeTime = 0.05f;

	private bool autoDestoy;

	private float second = 8f;

	private float xValue;

	private float yValue;

	private float xStartValue;

	private float yStartValue;

	private float lastTime;

	private Material material_self;

	private float averageTime;

	private int count;

	private float countTime;

	private Vector2 textureOffset;
}
