/*
 * Runs cocos2d-style actions on Unity transforms and adds a few helpers built on them. The static
 * constructor of TransformExtend creates one hidden, persistent GameObject carrying
 * CCActionManager and registers it as the shared manager. The extension methods start actions
 * through startWithTarget and look up or remove them in that manager by transform and tag. Each
 * frame the manager walks its list in reverse with unscaled time and drops finished actions and
 * those whose transform is gone. CCBezier evaluates cubic curves and can look a point up by x
 * through a cached sample table. The MonoBehaviours start fade, rotate or scale actions in Start,
 * and one traces a followed transform with a LineRenderer.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;

//Shared `Transform` additions API.
public static class TransformExtend
{

    static TransformExtend()
    {
        var node = new GameObject("_" + typeof(CCActionManager));
        var am = node.AddComponent<CCActionManager>();
        // HideAndDontSave keeps the manager object out of the hierarchy and out of saved scenes.
        node.hideFlags = HideFlags.HideAndDontSave;
        // A static constructor runs once, so this single registration never hits the throw in
        // setSharedActionManager.
        CCActionManager.setSharedActionManager(am);
        Object.DontDestroyOnLoad(node);
    }



    /// <summary>
    /// Only the first component found is changed, checked in the order Renderer, GUITexture,
    /// CanvasRenderer; UI elements are hidden by alpha 0 rather than by disabling them.
    /// </summary>
    internal static void setTransformVisible(this Transform trans, bool isVisible )
    {
        if (trans.gameObject.GetComponent<Renderer>() != null)
        {
            trans.gameObject.GetComponent<Renderer>().enabled = isVisible;
        }
        else if (trans.gameObject.GetComponent<GUITexture>() != null)
        {
            trans.gameObject.GetComponent<GUITexture>().enabled = isVisible;
        }
        else  if ( trans.GetComponent<CanvasRenderer>() != null )
        {
            trans.GetComponent<CanvasRenderer>().SetAlpha( isVisible ? 1 : 0 );
        }
    }

    //transform action.

    public static void runAction( this Transform trans, CCAction action )
    {
        action.startWithTarget( trans );
    }

    /// <summary>
    /// Wrapping the actions in a CCSequence makes them run one after another instead of all at
    /// once.
    /// </summary>
    public static void runActions( this Transform trans, params CCFiniteTimeAction[] actions )
    {
        runAction( trans, new CCSequence( actions ) );
    }

    public static void callByDelay( this Transform trans, CCVoidFunc fn, float delayTime )
    {
        CCFiniteTimeAction[] actions = {new CCDelayTime(delayTime), new CCCallFunc(fn)};
        var seq = new CCSequence( actions );

        runAction( trans, seq );
    }

    /// <summary>
    /// Returns null when no action on this transform has the tag.
    /// </summary>
    public static CCAction getActionByTag( this Transform trans, int tag )
    {
        return CCActionManager.sharedActionManager.getActionByTag( trans, tag );
    }

    /// <summary>
    /// Only the first action with the tag, in list order, is removed.
    /// </summary>
    public static void stopActionByTag( this Transform trans, int tag )
    {
        var act = CCActionManager.sharedActionManager.getActionByTag(trans, tag);
        if (act != null)
        {
            CCActionManager.sharedActionManager.RemoveAction( act );
        }
    }

    public static void stopAction( this Transform trans, CCAction action )
    {
        CCActionManager.sharedActionManager.RemoveAction( action );
    }


    public static void stopAllAction( this Transform trans )
    {
        // ToArray gives a separate array, so the removals below change the list without disturbing
        // this loop.
        var acts = CCActionManager.sharedActionManager.getActionsByTransform( trans );
        foreach ( var act in acts )
        {
            CCActionManager.sharedActionManager.RemoveAction( act );
        }
    }

    
    public static int numberOfRunningActions( this Transform trans )
    {
        // The count includes actions on inactive objects and finished actions not yet removed by
        // Update.
        return CCActionManager.sharedActionManager.getActionsByTransform(trans).Length;
    }
}

/// <summary>
/// Action manager cocos2d actions.
/// </summary>
public class CCActionManager : MonoBehaviour
{
   
    /// <summary>
    /// Shared by every transform; lookups by transform or tag scan the whole list.
    /// </summary>
    protected List<CCAction> actionList_;   //Using single list may slow, but simple.


    public CCActionManager()
    {
        
    }

    static CCActionManager _actionManager;

    public static CCActionManager sharedActionManager
    {
        get
        {
            return _actionManager;
        }
    }

    /// <summary>
    /// Only the first assignment is allowed; any later call throws.
    /// </summary>
    internal static void setSharedActionManager(CCActionManager am)
    {
        if (_actionManager == null)
        {
            _actionManager = am;
        }
        else
        {
            throw new UnityException("CCActionManager::setSharedActionManager set shared action manager times > 0");
        }
    }

    private void Awake()
    {
        actionList_ = new List<CCAction>();
    }

	void Update()
	{
        if (actionList_ == null)
        {
            actionList_ = new List<CCAction>();
        }

        if (actionList_.Count == 0)
        {
            return;
        }

        //update, order by REVERSE.
        for (var pos = actionList_.Count - 1; pos >= 0; pos--)
        {
            // An action's update may remove other actions and shrink the list; the rest of this
            // frame's pass is then skipped.
            if (pos >= actionList_.Count)                   //May be actions removed at this moment.
            {
                return;
            }

            var action = actionList_[pos];

            if (action != null && action.originalTransform != null)
            {
                // Actions on inactive objects stay in the list but are not advanced, so they
                // resume when reactivated.
                if (action.originalTransform.gameObject.activeSelf)           //Only active actions are executed.
                {
                    // Unscaled time keeps actions running while Time.timeScale is 0.
                    action.update(Time.unscaledDeltaTime);
                }

                if (action.readyForDeleting)
                {
                    // Remove deletes the first equal entry in the list, not necessarily the one at
                    // pos.
                    actionList_.Remove(action);
                }
            }
            else                                            //Exception or wrong operation who destroy the transform while running actions.        
            {
                // A null action or a destroyed transform (Unity's == null) is dropped without
                // being updated.
                actionList_.RemoveAt(pos);
            }
        }
	}

    public void AddAction( CCAction action )
    {
        actionList_.Add(action);
    }

    public void RemoveAction( CCAction action )
    {
        actionList_.Remove(action);
    }

    public bool containAction( CCAction action )
    {
        return actionList_.Exists( a => a == action );
    }

    public CCAction getActionByTag( Transform trans, int tag )
    {
        return actionList_.FirstOrDefault(a => a.originalTransform == trans && a.tag == tag);
    }

    public CCAction[] getActionsByTransform( Transform trans )
    {
        return actionList_.Where(a => a.originalTransform == trans).ToArray();
    }
}



[System.Serializable]
public class CCBezier
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;

    /// <summary>
    /// Builds an easing-style curve whose ends are fixed at (0,0) and (1,0); the Vector2 arguments
    /// become Vector3 with z = 0.
    /// </summary>
    public static Vector3 GetPoint( Vector2 p1, Vector2 p2, float t )
    {
        return GetPoint(Vector3.zero, p1, p2, Vector2.right, t);
    }

    public static Vector3 GetPointY( Vector2 p1, Vector2 p2, float x )
    {
        return GetPointY(Vector3.zero, p1, p2, Vector2.right, x, 0.001f);
    }

    /// <summary>
    /// The outer key is the curve at full precision plus the sample step; the inner key is the
    /// curve text plus an x value rounded to two decimals.
    /// </summary>
    private static Dictionary<string, Dictionary<string, Vector3>> cache_ = new Dictionary<string, Dictionary<string, Vector3>>();
    static public Vector3 GetPointY(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float x, float sample = 0.001f)
    {
        x = Mathf.Clamp01(x);

        string key1 = string.Format("{0}{1}{2}{3}{4}", p0.ToString("R"), p1.ToString("R"), p2.ToString("R"), p3.ToString("R"), sample);
        // With {4:f2} the lookup lands in 0.01-wide buckets, so x = 0.123 and x = 0.118 both use
        // the bucket "0.12".
        string key2 = string.Format("{0}{1}{2}{3}{4:f2}", p0, p1, p2, p3, x);

        Vector3 ret = Vector3.zero;
        if(!cache_.ContainsKey(key1))
        {
            var dict = new Dictionary<string, Vector3>();
            // The curve is sampled in steps of sample; the first sample whose x rounds into a
            // bucket fills it and later ones are ignored.
            for(float f = 0.0f; f <= 1.0f; f += sample)
            {
                ret = GetPoint(p0, p1, p2, p3, f);
                string key = string.Format("{0}{1}{2}{3}{4:f2}", p0, p1, p2, p3, ret.x);
                if(!dict.ContainsKey(key))
                {
                    dict.Add(key, ret);
                }
            }

            cache_.Add(key1, dict);
        }

        if(cache_[key1].ContainsKey(key2))
        {
            ret = cache_[key1][key2];
        }
        else
        {
            // Missing buckets are searched toward the middle: x = 0.8 tries 0.79, 0.78, and so on,
            // while x = 0.2 tries 0.21, 0.22, until a bucket is found or tx leaves [0, 1].
            float xDelta = x > 0.5f ? -0.01f : 0.01f; 

            float tx = x + xDelta;
            key2 = string.Format("{0}{1}{2}{3}{4:f2}", p0, p1, p2, p3, tx);
            while(!cache_[key1].ContainsKey(key2) && tx >= 0.0f && tx <= 1.0f)
            {
                tx += xDelta;
                key2 = string.Format("{0}{1}{2}{3}{4:f2}", p0, p1, p2, p3, tx);
            }

            if(cache_[key1].ContainsKey(key2))
            {
                ret = cache_[key1][key2];
            }
            else
            {
                // If no bucket is found, the curve is evaluated with t set to x.
                ret = GetPoint(p0, p1, p2, p3, x);
                Debug.LogWarning(string.Format("CCBezier::GetPointY: key:{0} not found", key2));
            }
        }

        return ret;
    }

    /// <summary>
    /// Uses the Bernstein form; at t = 0.5 the weights are 1/8, 3/8, 3/8 and 1/8, and they always
    /// sum to 1.
    /// </summary>
    static public Vector3 GetPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float OneMinusT = 1f - t;
        return
            OneMinusT * OneMinusT * OneMinusT * p0 +
            3f * OneMinusT * OneMinusT * t * p1 +
            3f * OneMinusT * t * t * p2 +
            t * t * t * p3;
    }

    /// <summary>
    /// Gives the tangent (velocity) of the same curve at t, with t clamped to [0, 1] as in
    /// GetPoint.
    /// </summary>
    public static Vector3 GetFirstDerivative(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        t = Mathf.Clamp01(t);
        float OneMinusT = 1f - t;
        return
            3f * OneMinusT * OneMinusT * (p1 - p0) +
            6f * OneMinusT * t * (p2 - p1) +
            3f * t * t * (p3 - p2);
    }


    //instance
    public CCBezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
    {
        this.p0 = p0;
        this.p1 = p1;
        this.p2 = p2;
        this.p3 = p3;
    }

    public Vector3 getPoint( float t )
    {
        return GetPoint(p0, p1, p2, p3, t);
    }
}

/// <summary>
/// Cc fade behaviour. 
/// Add to the MonoBehaviour to do fade in and fade out in loop without coding
/// </summary>
public class CCFadeBehaviour : MonoBehaviour
{
    public float fadeMin = 0.0f;
    public float fadeMax = 1.0f;
    
    public float duration = 1.0f;

    void Start()
    {
        // Each repeat takes duration seconds: half fading to fadeMin, half back to fadeMax.
        var action = new CCSequence( 
                            new CCFadeAllTo( fadeMin, duration * 0.5f ),
                            new CCFadeAllTo( fadeMax, duration * 0.5f ) );
        var rpt = new CCRepeatForever( action );
        transform.runAction(rpt);
    }
}

public class CCFadeOnceBehaviour : MonoBehaviour
{
    public float fadeMin = 0.0f;
    public float fadeMax = 1.0f;

    public float duration = 1.0f;

    void Start()
    {
        // The zero-length first step sets fadeMin at once, then the alpha rises to fadeMax and
        // falls back, once in total.
        var action = new CCSequence( 
                            new CCFadeAllTo( fadeMin, 0.0f),
                            new CCFadeAllTo( fadeMax, duration * 0.5f ),
                            new CCFadeAllTo( fadeMin, duration * 0.5f ) );
                                
        transform.runAction(action);
    }
}


/// <summary>
/// Cc rotate behaviour.
/// Add to the MonoBehaviour to do rotate in loop without coding
/// </summary>
public class CCRotateBehaviour : MonoBehaviour
{
    public bool cw = true;              //Clockwise

    public float duration = 1.0f;

    void Start()
    {
        // Clockwise passes -360 and counter-clockwise passes +360, with the rotation repeated
        // forever.
        var action = new CCRotateTo( (cw) ? -360f : 360f, duration );
        var rpt = new CCRepeatForever( action );
        transform.runAction(rpt);
    }
}

/// <summary>
/// Cc scale behaviour.
/// Add to the MonoBehaviour to do scale in and scale out in loop without coding
/// </summary>
public class CCScaleBehaviour : MonoBehaviour
{
    public float scaleMin = 0.0f;
    public float scaleMax = 1.0f;

    public float duration = 1.0f;

    void Start()
    {
        // Scales down to scaleMin and back up to scaleMax, each half taking duration * 0.5,
        // repeated forever.
        var action = new CCSequence( 
            new CCScaleTo( scaleMin, duration * 0.5f ),
            new CCScaleTo( scaleMax, duration * 0.5f ) );

        var rpt = new CCRepeatForever( action );
        transform.runAction(rpt);
    }
}


//Test Only.
public class AngleTest : MonoBehaviour
{
    public GameObject Aboj;

    public GameObject Bobj;

    
    Vector3 oldVector;
    // Use this for initialization
    void Start()
    {
     
    }

    void OnGUI()
    {
        if( GUI.Button( new Rect(200, 50, 500, 50), "Test what") )
        {
            // v1 works out to (0, 0, 52.5), the direction from the fixed point (0, 0, -52.5) to
            // the origin; the log shows its angle to Bobj as seen from that same point.
            var v1 = new Vector3( 0, 0, 0 ) - new Vector3( 0, 0, -52.5f );

            var v2 = Bobj.transform.position - new Vector3( 0, 0, -52.5f );

            Debug.Log( Vector3.Angle( v1.normalized, v2.normalized ) );
        }
    }
}

public class CCDrawLineFollow : MonoBehaviour
{
    public Transform follow;

    [SerializeField]
    LineRenderer lr_;

    bool isFollow_ = false;

    int followCount_ = 0;

    /// <summary>
    /// When false, LateUpdate does nothing and updateLine must be called from outside.
    /// </summary>
    public bool usingSelfUpdate = true;

    public void clear()
    {
        isFollow_ = false;
        followCount_ = 0;
        // Setting the vertex count to zero erases the drawn trail.
        lr_.SetVertexCount( 0 );
    }

    public void startFollow()
    {
        clear();
        isFollow_ = true;
        // Records a first vertex at once if the followed transform is not already at this object's
        // position.
        updateLine();
    }

    public void stopFollow()
    {
        isFollow_ = false;
    }

    void LateUpdate()
    {
        if( usingSelfUpdate)
        {
            updateLine();
        }
    }

    /// <summary>
    /// Adds one vertex each time the followed transform moves: if it moves in three frames the line
    /// gets three new points.
    /// </summary>
    public void updateLine()
    {
        if (isFollow_ && transform.position != follow.transform.position)
        {
            lr_.SetVertexCount(++followCount_);

            // Snapping this object onto the target makes the comparison above detect only movement
            // since the last recorded point.
            transform.position = follow.transform.position;

            lr_.SetPosition(followCount_ - 1, follow.transform.position);
        }
    }
}
