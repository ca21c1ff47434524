/*
 * Draws a bent connector from a start point to the world position of endTrans_ out of three child
 * RectTransforms: a start segment, a bend and an end segment. DrawEnd stores the end and places
 * the end segment there. DrawStart colours the segments, lays out the start segment and picks a
 * 45-degree or a 90-degree bend, comparing against the endCanvasPos_ and endWorldPos_ left by the
 * previous DrawEnd.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ImageLineExtend;

public partial class ImageLine : MonoBehaviour
{
    [SerializeField]
    RectTransform endTrans_;

    RectTransform line0_;

    RectTransform line1_;

    RectTransform line2_;

    void Awake()
    {
        transform.gameObject.SetActive(false);
        // The children must sit at indices 0 to 2 as RectTransforms, or the as-casts give null.
        line0_ = transform.GetChild(0) as RectTransform;
        line1_ = transform.GetChild(1) as RectTransform;
        line2_ = transform.GetChild(2) as RectTransform;
    }

    private Quaternion Angle45 = Quaternion.Euler(new Vector3(0, 0, -45));
    private Quaternion Angle90 = Quaternion.Euler(new Vector3(0, 0, -90));
    private Quaternion Angle135 = Quaternion.Euler(new Vector3(0, 0, 45));
    private Quaternion Angle90d = Quaternion.Euler(new Vector3(0, 0, 90));

    private const float MaxAngle =  45f;

    private const float MinWidth = 100.0f;

    private Vector2 startWorldPos_;

    private Vector2 endWorldPos_;

    private Vector2 endCanvasPos_;

    void Start()
    {
        DrawEnd(endTrans_.position);
    }

    public void DrawStart(Vector3 worldPos, int leagueId)
    {
        // Grey when the league lies beyond the player's open big career id, e.g. leagueId 4 while
        // id 3 is open.
        if(GM.current.playerClub.getCurrentOpenCareerBigId() < leagueId)
        {
            line0_.gameObject.GetComponent<Image>().color = Color.gray;
            line1_.gameObject.GetComponent<Image>().color = Color.gray;
            line2_.gameObject.GetComponent<Image>().color = Color.gray;
        }
        else
        {
            line0_.gameObject.GetComponent<Image>().color = new Color(220, 255, 0);
            line1_.gameObject.GetComponent<Image>().color = new Color(220, 255, 0);
            line2_.gameObject.GetComponent<Image>().color = new Color(220, 255, 0);
        }
       

        startWorldPos_ = worldPos;

        line0_.setWorldPosRight(worldPos);

        var line1length = 0f;

        // Absolute angle of the start-to-end direction in degrees. It is under 45 only when start
        // lies right of end and |dy| < dx, e.g. an offset of (10, 5) gives about 26.6.
        var angle = Mathf.Abs(Mathf.Atan2((startWorldPos_ - endWorldPos_).y, (startWorldPos_ - endWorldPos_).x) * Mathf.Rad2Deg);

        var heightDifference = Mathf.Abs(line2_.anchoredPosition.y - line0_.anchoredPosition.y);

        line0_.setWidth(MinWidth + line1length);


        var turnPos = new Vector2(line0_.anchoredPosition.x - line0_.rect.width - heightDifference, line2_.anchoredPosition.y);
        var turnPos1 = new Vector2(line0_.anchoredPosition.x - line0_.rect.width, line0_.anchoredPosition.y);

        // If the start segment at MinWidth would already reach left past the end, it collapses to
        // zero width, so the bend begins at the start point.
        if (turnPos1.x < endCanvasPos_.x)
        {
            line0_.setWidth(0 + line1length);
            turnPos = new Vector2(line0_.anchoredPosition.x - line0_.rect.width - heightDifference, line2_.anchoredPosition.y);
            turnPos1 = new Vector2(line0_.anchoredPosition.x - line0_.rect.width, line0_.anchoredPosition.y);
        }


        line1_.anchoredPosition = turnPos1;

        if (angle < MaxAngle && turnPos.x > endCanvasPos_.x)
        {

            line1_.localRotation = startWorldPos_.y > endWorldPos_.y ? Angle135 : Angle45;
            // The diagonal crosses a square of side heightDifference, so its length is
            // heightDifference times root 2, e.g. 30 gives about 42.4.
            line1_.setWidth(Mathf.Sqrt(2 * heightDifference * heightDifference) + line1length);
           
            line2_.setWidth(Mathf.Abs(line2_.anchoredPosition.x - line2_.rect.width - turnPos.x));
        }
        else
        {
            line1_.localRotation = startWorldPos_.y > endWorldPos_.y ? Angle90d : Angle90;
            line1_.setWidth(Mathf.Abs(line2_.anchoredPosition.y - line0_.anchoredPosition.y) + line1length);
            line2_.setWidth(Mathf.Abs(line2_.anchoredPosition.x - line2_.rect.width - line1_.anchoredPosition.x));
        }

        line2_.setWorldPosLeft(endWorldPos_, out endCanvasPos_);
        DrawEnd(endTrans_.position);
    }

    public void DrawEnd(Vector2 worldPos)
    {
        endWorldPos_ = worldPos;
        line2_.setWorldPosLeft(worldPos, out endCanvasPos_);
    }

}
