using UnityEngine;

public partial class UVAnimationFix : MonoBehaviour
{
    /// <summary>
    /// Seconds spread across one full pass of every tile; for example, 1 second on a 4x4 sheet
    /// gives 0.0625 seconds per frame.
    /// </summary>
    public float lifeTime = 1;
    /// <summary>
    /// Seconds of stepping before the loop checks whether it should pause for DengDaiTime.
    /// </summary>
    float second = 8;
    public float startLifeTime;
    public float DengDaiTime = 3;
    public float JianGeTime = 0.05f;
    public int tiles_x;
    public int tiles_y;
    public bool oneShot;
    private float xValue;
    private float yValue;
    private float xStartValue;
    private float yStartValue;
    private float lastTime;
    private Material material_self;
    private float averageTime;
    private Vector2 textureOffset;
    private int count;
    private bool isEmit;
    void OnEnable()
    {
        Init();
        // The renderer stays hidden until DelayEmit runs startLifeTime seconds later.
        Invoke("DelayEmit",startLifeTime);
    }
    void DelayEmit()
    {
        isEmit = true;
        GetComponent<MeshRenderer>().enabled = true;
    }
    void Init()
    {
        isEmit = false;
        count = 0;
        GetComponent<MeshRenderer>().enabled = false;
        if (Application.isPlaying)
        {
            // In play mode this edits a per-renderer material instance; in the editor it edits the
            // shared asset instead.
            material_self = GetComponent<MeshRenderer>().material;
        }
        else
        {
            material_self = GetComponent<MeshRenderer>().sharedMaterial;
        }
        xValue = 1f / tiles_x;
        yValue = 1f / tiles_y;
        xStartValue = 0;
        // Starts at the top row, for example 0.75 when tiles_y is 4, because texture offsets count
        // upward from the bottom.
        yStartValue = 1 - yValue;
        textureOffset = new Vector2(xStartValue, yStartValue);
        material_self.mainTextureScale = new Vector2(xValue, yValue);
        material_self.mainTextureOffset = textureOffset;
    }

    private float countTime;
    private float countDengDaiTime;
    private float countJianGeTime;
    private bool isJianGe;
    private bool isDengDai;
    void  Update()
    {
        if (isEmit)
        {
            if (isDengDai)
            {
                // Unscaled time keeps the animation running when Time.timeScale is zero.
                countDengDaiTime += Time.unscaledDeltaTime;
                if (countDengDaiTime <= DengDaiTime)
                {
                    return;
                }
                countDengDaiTime = 0f;
                isDengDai = false;
            }
            if (isJianGe)
            {
                countJianGeTime += Time.unscaledDeltaTime;
                if (countJianGeTime <= JianGeTime)
                {
                    return;
                }
                countJianGeTime = 0f;
                isJianGe = false;
            }
            countTime += Time.unscaledDeltaTime;
            if (countTime < second)
            {
                averageTime = lifeTime / (tiles_x * tiles_y);              
                // A frame advances only once both this per-frame time and the JianGeTime gap have
                // passed.
                if (lastTime + averageTime < Time.realtimeSinceStartup)
                {
                    lastTime = Time.realtimeSinceStartup;
                    // At the last column the offset moves down one row, and it wraps back to the
                    // top row after the bottom one.
                    textureOffset.y = Mathf.Approximately(textureOffset.x, 1 - xValue) ? (textureOffset.y <= 0 ? yStartValue : textureOffset.y - yValue) : textureOffset.y;
                    textureOffset.x = Mathf.Approximately(textureOffset.x, 1 - xValue) ? 0 : textureOffset.x + xValue;
                    material_self.mainTextureOffset = textureOffset;
                    count++;
                    isJianGe = true;
                }
            }
            else
            {
                countTime = 0f;
                // The pause starts only if the window ends at column 0; otherwise the loop keeps
                // stepping for another window.
                if (textureOffset.x == 0)
                {
                    isDengDai = true;
                }
            }
        }
    }
}
