/*
 * Drives a shrinking-circle highlight on a guide mask. Start converts the target image's corners
 * to canvas-local space and sets the material's _Center to the target's center. It sets _Silder to
 * the distance from that center to the farthest canvas corner. Update then shrinks _Silder each
 * frame until it reaches the target's half-diagonal. EventPermeate is pointed at the target.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(EventPermeate))]
public class PRIVORAGuideUnScaleTime : MonoBehaviour
{
    public float velocity = 0.3f;
    public UnityEngine.UI.Image target;

    Material material;
    Vector3[] corners = new Vector3[4];
    float diameter;
    float current;
    float yVelocity;
    private bool  isOK= true;

    void Start()
    {
        this.gameObject.GetComponent<EventPermeate>().target = target.gameObject;
        Canvas canvas = GameObject.Find("PRIVORACanvas").GetComponent<Canvas>();
        target.rectTransform.GetWorldCorners(corners);
        // Half the target's diagonal in canvas space; the shrink stops at or just below this
        // radius.
        diameter = Vector2.Distance(WordToCanvasPos(canvas, corners[0]), WordToCanvasPos(canvas, corners[2])) / 2;
        float x = corners[0].x + (corners[3].x - corners[0].x) / 2; //左下角 + ?(右下角-左下角)
        float y = corners[0].y + (corners[1].y - corners[0].y) / 2; //右下角 + ?(右上角-右下角)
        Vector3 center = new Vector3(x, y, 0);
        Vector2 pos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, center, canvas.GetComponent<Camera>(), out pos);

        center = new Vector4(pos.x, pos.y, 0, 0); //直接用屏幕位置会有问题，算出世界位置
        material = GetComponent<Image>().material;
        material.SetVector("_Center", center); //设置圆圈中心点

        (canvas.transform as RectTransform).GetWorldCorners(corners);
        for (int i = 0; i < corners.Length; i++)
        {
            current = Mathf.Max(Vector3.Distance(WordToCanvasPos(canvas, corners[i]), center), current);
        }
        material.SetFloat("_Silder", current); //设置最大滑竿，为外框的最大值
    }


    void Update()
    {
        if (isOK == true)
        {
            // Each frame removes a velocity fraction of the remaining radius, e.g. 1000 with
            // velocity 0.3 becomes 700, then 490, so the duration depends on frame count, not
            // time.
            current -= current * velocity;
            if (current > diameter)
            {
                material.SetFloat("_Silder", current);
            }
            else
            {
                material.SetFloat("_Silder", current);
                isOK = false;
            }
        }
    }



    Vector2 WordToCanvasPos(Canvas canvas, Vector3 world)
    {
        Vector2 pos = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, world, canvas.GetComponent<Camera>(), out pos);
        return pos;
    }

}
