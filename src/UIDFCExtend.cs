/*
 * Static extension methods for UI panels and scene objects. They play open and close animations by
 * composing CC action objects (sequence, spawn, ease, call), set alpha or colour on every child,
 * remove children, look up components and widen capsule bounds. Each slide-in records the current
 * local position, offsets the panel by 500 units, then moves it back, so the panel must be at its
 * resting place when called. Close methods destroy the GameObject immediately, either at once or
 * from a callback placed after the closing animation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DarkTonic.MasterAudio;

//处理界面显示、关闭相关动画
public static class UIDFCExtend {

	/// <summary>
	/// Moving to last sibling makes the panel draw above its siblings in a uGUI canvas. It starts
	/// at half scale and runs a back-out eased scale action, which overshoots before settling.
	/// </summary>
	public static void PRIVORAShow(this Transform trans,bool setLast = true)
    {
        trans.gameObject.SetActive(true);
        if(setLast)
            trans.transform.SetAsLastSibling();
        trans.transform.localScale = Vector3.one*0.5f;
        trans.runAction(new CCEaseBackOut(new CCScaleTo(1,0.2f)));
    }

    //左侧界面动画
    public static void PRIVORAPlayLeftAnimator(this Transform trans)
    {
        var pos = trans.transform.localPosition;
        var v3= new Vector3(pos.x,pos.y,pos.z);

        //起始位置
        trans.transform.localPosition += new Vector3(-500,0,0);

        //先亮掉
        var fadeAll0= new CCFadeAllTo(0,0);
        var fadeAll = new CCFadeAllTo(1, 1);
        var restore = new CCEaseExponentialOut(new CCMoveTo(v3, 1));
        var spawn = new CCSpawn(restore, fadeAll);
        // The instant fade to zero runs first, so the panel is invisible at the offset position.
        // CCSpawn then runs the eased move back and the fade-in together.
        var sequence = new CCSequence(fadeAll0, spawn);

        trans.transform.runAction(sequence);
    }

    //右侧界面动画
    public static void PRIVORAPlayRightAnimator(this Transform trans)
    {
        var pos = trans.transform.localPosition;
        var v3 = new Vector3(pos.x, pos.y, pos.z);

        //起始位置
        trans.transform.localPosition += new Vector3(500, 0, 0);

        //先亮掉
        var fadeAll0 = new CCFadeAllTo(0, 0);
        var fadeAll = new CCFadeAllTo(1, 1);
        var restore = new CCEaseExponentialOut(new CCMoveTo(v3, 1));
        var spawn = new CCSpawn(restore, fadeAll);
        var sequence = new CCSequence(fadeAll0, spawn);

        trans.transform.runAction(sequence);
    }
    //左侧界面动画
    public static void PRIVORAPlayLeftAnimatorNotFadeAll(this Transform trans)
    {
        // Slides only; alpha is left as it is, so the panel is visible during the whole move.
        var pos = trans.transform.localPosition;
        var v3 = new Vector3(pos.x, pos.y, pos.z);

        //起始位置
        trans.transform.localPosition += new Vector3(-500, 0, 0);

        var restore = new CCEaseExponentialOut(new CCMoveTo(v3, 1));
        trans.transform.runAction(restore);
    }

    //右侧界面动画
    public static void PRIVORAPlayRightAnimatorNotFadeAll(this Transform trans)
    {
        var pos = trans.transform.localPosition;
        var v3 = new Vector3(pos.x, pos.y, pos.z);

        //起始位置
        trans.transform.localPosition += new Vector3(500, 0, 0);

        var restore = new CCEaseExponentialOut(new CCMoveTo(v3, 1));
        trans.transform.runAction(restore);
    }
    //延时显示
    public static void PRIVORAPlayContentAnimator(this Transform trans,int index = -1)
    {
        // Staggers list items. index −1 (default) gives no delay, index 0 gives 0.1, and index 3
        // gives 0.1 + 0.1×3 = 0.4 before the fade-in starts.
        float delay = 0;
        if(index != -1)
        {
            //延时0.1
            delay = 0.1f + 0.1f*index;
        }

        //先亮掉
        var fadeAll0 = new CCFadeAllTo(0, 0);
        var fadeOut = new CCDelayTime(delay);
        var fadeIn = new CCFadeAllTo(1, 0.5f);
        var sequence = new CCSequence(fadeAll0,fadeOut, fadeIn);

        trans.transform.runAction(sequence);
    }

    //上侧界面动画
    public static void PRIVORAPlayUpAnimator(this Transform trans)
    {
        var pos = trans.transform.localPosition;
        var v3 = new Vector3(pos.x, pos.y, pos.z);

        //起始位置
        trans.transform.localPosition += new Vector3(0, 500, 0);

        //先亮掉
        var fadeAll0 = new CCFadeAllTo(0, 0);
        var fadeAll = new CCFadeAllTo(1, 1);
        var restore = new CCEaseExponentialOut(new CCMoveTo(v3, 1));
        var spawn = new CCSpawn(restore, fadeAll);
        var sequence = new CCSequence(fadeAll0, spawn);

        trans.transform.runAction(sequence);
    }

    //下侧界面动画
    public static void PRIVORAPlayDownAnimator(this Transform trans)
    {
        var pos = trans.transform.localPosition;
        var v3 = new Vector3(pos.x, pos.y, pos.z);

        //起始位置
        trans.transform.localPosition += new Vector3(0, -500, 0);

        //先亮掉
        var fadeAll0 = new CCFadeAllTo(0, 0);
        var fadeAll = new CCFadeAllTo(1, 1);
        var restore = new CCEaseExponentialOut(new CCMoveTo(v3, 1));
        var spawn = new CCSpawn(restore, fadeAll);
        var sequence = new CCSequence(fadeAll0, spawn);

        trans.transform.runAction(sequence);
    }

    /// <summary>
    /// DestroyImmediate removes the object before this method returns, so callers must not use
    /// trans afterwards.
    /// </summary>
    public static void PRIVORAClose(this Transform trans,bool isPlaySound = true)
    {
        //播放关闭音效
        if (isPlaySound)
        {
            CMM.current.playSoundEffect("Audio/closeBoard");
        }

        GameObject.DestroyImmediate(trans.gameObject);
    }

    //普通关闭动画
    public static void PRIVORAMagicalClose(this Transform trans,Vector3 targetPos,bool isPlaySound = true)
    {
        //播放关闭音效
        if (isPlaySound)
        {
            CMM.current.playSoundEffect("Audio/closeBoard");
        }

        var scale = new CCScaleTo(0f, 0.2f);
        var transToParent = new CCMoveTo(targetPos, 0.2f);
        var parallelAction = new CCSpawn(scale, transToParent);
        // Destruction is wrapped in a call action so it runs only after the shrink-and-move spawn
        // finishes; destroying earlier would cut the animation off.
        var removeMe = new CCCallFunc(() => GameObject.DestroyImmediate(trans.gameObject));
        var str = new CCSequence(parallelAction, removeMe);
        trans.runActions(str);
    }

    public static void PRIVORACloseAnimating(this Transform trans)
    {
        
        // The removal is passed after the eased shrink toward zero scale.
        trans.runActions(new CCEaseSineOut(new CCScaleTo(0, 0.1f)),
            new CCCallFunc(() => GameObject.DestroyImmediate(trans.gameObject)));
        
    }



    //设置3d模型的透明度
    public static void PRIVORASet3DAlpha(this Transform trans,float alpha)
    {
        // Renderer.materials hands back per-renderer material instances, so the alpha change stays
        // on this object's renderers.
        var rs = trans.GetComponentsInChildren<Renderer>();
        foreach (var r in rs)
        {
            foreach (var m in r.materials)
            {
                m.color = new Color(m.color.r, m.color.g, m.color.b, alpha);
            }
        }
    }

    public static void PRIVORASetAllAlpha(this Transform trans,float alpha)
    {
        // GetComponentsInChildren includes trans itself but skips inactive children, which keep
        // their alpha.
        CanvasRenderer[] crs = trans.GetComponentsInChildren<CanvasRenderer>();

        foreach (var e in crs)
        {
            e.SetAlpha(alpha);
        }
    }

    //设置按钮的激活状态
    public static void PRIVORASetButtonEnable(this Button btn,bool enable)
    {
        // A disabled button is shown at half alpha and also made non-interactable, so the look and
        // the input state change together.
        if (enable)
        {
            btn.transform.PRIVORASetAllAlpha(1);
            btn.interactable = true;
        }
        else
        {
            btn.transform.PRIVORASetAllAlpha(0.5f);
            btn.interactable = false;
        }
    }

    //set所有子节点的颜色
    public static void PRIVORASetAllColor(this Transform trans,Color color)
    {
        // Only Image components are recoloured; text and other graphics keep their colour.
        var images = trans.GetComponentsInChildren<Image>();
        foreach (var e in images)
        {
            e.color = color;
        }
    }

    public static void PRIVORAStopFXAndRemoveItAfter(this Transform trans,float duration)
    {
        for (var i = 0; i < trans.childCount; ++i)
        {
            trans.GetChild(i);
        }
    }

    //清除所有子节点
    public static void PRIVORARemoveAllChildren(this Transform trans)
    {        
        // Counting down keeps indices valid even if a child leaves the hierarchy mid-loop. Destroy
        // is deferred to the end of the frame, so the children still exist until then.
        for (var i = trans.childCount - 1; i >= 0; --i)
        {
            var child = trans.GetChild(i);
            if (null != child)
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    //清除所有子节点
    public static void PRIVORARemoveAllChildrenImmediate(this Transform trans)
    {
        // DestroyImmediate detaches each child at once, which is why the loop must run from the
        // last index down.
        for (var i = trans.childCount - 1; i >= 0; --i)
        {
            var child = trans.GetChild(i);
            if (null != child)
            {
                GameObject.DestroyImmediate(child.gameObject);
            }
        }
    }

    public static void PRIVORARemoveAllChildrenToObjectPool<T>(this Transform trans) where T : Component
    {
    }

    // 获取第一个component
    public static T PRIVORAGetAnyComponent<T>(this Component trans) where T : Component
    {
        // Passing true also searches inactive objects. The search includes trans itself, so its
        // own component wins, and null is returned when none is found.
        var c = trans.GetComponentsInChildren<T>(true);
        return c.Length > 0 ? c[0] : null;
    }

    // 获取指定名字的节点下对应类型的component
    public static T PRIVORAGetComponentInChildren<T>(this Component trans,string name) where T : Component
    {
        // Inactive objects are skipped here. The name match is exact and case-sensitive, and the
        // first match in search order is returned.
        var ccs = trans.GetComponentsInChildren<T>();
        for (int i = 0; i < ccs.Length; i++)
        {
            if (ccs[i].gameObject.name.Equals(name))
            {
                return ccs[i];
            }
        }
        return null;
    }

    //找父节点上的东西
    public static T PRIVORAFindInParents<T>(this Component go) where T : Component
    {
        // trans itself is checked before the walk up through parents; null comes back if no
        // ancestor has T.
        if (go == null)
            return null;

        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        var t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }
        return comp;
    }

    //取碰撞体的bounds
    public static Bounds PRIVORABounds (this Collider collider)
    {
        // For a capsule the size is rebuilt from radius and height, with height always on Y;
        // radius 0.5 and height 2 give a size of (1, 2, 1) around the world-space centre. Every
        // other collider returns its world-space bounds unchanged.
        if (collider is CapsuleCollider)
        {
            var cc = collider as CapsuleCollider;
            return new Bounds(collider.bounds.center, new Vector3(cc.radius * 2, cc.height, cc.radius * 2));
        }
        else
        {
            return collider.bounds;
        }
    }

}
