/*
 * Extension methods for showing and closing boards with scale actions and sounds, fading or
 * tinting whole hierarchies, clearing children, and finding components by name or up the parent
 * chain. Most of them walk GetComponentsInChildren results or a Transform's children and act on
 * each one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public static class UIExtend
{
    #region action
    /// <summary>
    /// Activates the object, optionally moves it last among its siblings so it draws above them,
    /// and starts it at half scale before the eased scale action runs.
    /// </summary>
    public static void CCShow(this Transform trans, bool setLast = true)
    {
        trans.gameObject.SetActive(true);

        if (setLast)
            trans.transform.SetAsLastSibling();

        trans.transform.localScale = Vector3.one * 0.5f;

        trans.runAction(
            new CCEaseSineOut(
                new CCScaleTo(1f, 0.1f)
            )
        );
    }

    /// <summary>
    /// Shows or hides the game object that holds the component.
    /// </summary>
    public static void CCSetActive(this Component comp, bool active)
    {
        comp.gameObject.SetActive(active);
    }

    public static void CCClose(this Transform trans, bool isPlaySound = true)
    {
        if(isPlaySound)
            CMM.current.playSoundEffect("Audio/closeBoard");

        // Any playing soundEffectBaby clip is stopped whether or not the close sound plays.
        if (CMM.current.soundEffectBaby.isPlaying)
        {
            CMM.current.soundEffectBaby.Stop();
        }

        // DestroyImmediate removes the object at once, so callers must not touch trans after this
        // call.
        UnityEngine.GameObject.DestroyImmediate(trans.gameObject);
    }

    public static void CCCloseAnimating(this Transform trans)
    {
        trans.runActions(new CCEaseSineOut(new CCScaleTo(0f, 0.1f)),
            new CCCallFunc(() => {
                GameObject.DestroyImmediate(trans.gameObject);
            })
        );
    }
    #endregion

    /// <summary>
    /// Keeps each material's RGB and replaces only its alpha, on every active Renderer in the
    /// hierarchy, trans included.
    /// </summary>
    public static void CCSet3DAlpha(this Transform trans, float alpha) {
        var datas = trans.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < datas.Length; i++)
        {
            for (int j = 0; j < datas[i].materials.Length; j++)
            {
                datas[i].materials[j].color = new Color(datas[i].materials[j].color.r, datas[i].materials[j].color.g, datas[i].materials[j].color.b, alpha);
            }
        }
    }
    
    public static void CCSetAllAlpha(this Transform trans, float alpha)
    {
        // Inactive children are skipped, since GetComponentsInChildren is called without
        // includeInactive.
        var datas = trans.GetComponentsInChildren<CanvasRenderer>();
        for (int i = 0; i < datas.Length; i++)
        {
            datas[i].SetAlpha(alpha);
        }
    }

    public static void CCSetButtonEnable(this Button btn, bool enable)
    {
        if (enable)
        {
            CCSetAllAlpha(btn.transform, 1);
            btn.interactable = true;
        }
        else
        {
            // A disabled button is drawn at half alpha and ignores clicks.
            CCSetAllAlpha(btn.transform, 0.5f);
            btn.interactable = false;
        }
    }

    public static void CCSetAllColor(this Transform trans, Color color)
    {
        var datas = trans.GetComponentsInChildren<Image>();
        for (int i = 0; i < datas.Length; i++)
        {
            datas[i].color = color;
        }
    }
    /// <summary>
    /// Only direct children carrying CCFX are affected: their ParticleSystem, if any, stops and the
    /// child is destroyed duration seconds later.
    /// </summary>
    public static void CCStopFXAndRemoveItAfter(this Transform trans, float duration)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform t = trans.GetChild(i);
            if (t.GetComponent<CCFX>() != null)
            {
                if (t.GetComponent<ParticleSystem>() != null)
                {
                    t.GetComponent<ParticleSystem>().Stop();
                }
                GameObject.Destroy(t.gameObject, duration);
            }
        }
    }

    /// <summary>
    /// 移除全部的子物体
    /// </summary>
    /// <param name="trans">Trans.</param>
    public static void CCRemoveAllChildren(this Transform trans)
    {
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            Transform t = trans.GetChild(i);
            if (null != t)
            {
                GameObject.Destroy(t.gameObject);
            }
        }
    }

    /// <summary>
    /// 移除全部的子物体
    /// </summary>
    /// <param name="trans">Trans.</param>
    public static void CCRemoveAllChildrenImmediate(this Transform trans)
    {
        // Walking from the last index down keeps the remaining indexes valid while
        // DestroyImmediate removes each child at once.
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            Transform t = trans.GetChild(i);
            if (null != t)
            {
                GameObject.DestroyImmediate(t.gameObject);
            }
        }
    }

    /// <summary>
    /// 移除全部的子物体
    /// </summary>
    /// <param name="trans">Trans.</param>
    public static void CCRemoveAllChildrenToObjectPool<T>(this Transform trans) where T: Component
    {
        for (int i = trans.childCount - 1; i >= 0; i--)
        {
            // Children without a T component are left in place; the rest go to
            // GM.current.objectPool.
            T t = trans.GetChild(i).GetComponent(Type.GetType(typeof(T).FullName)) as T;
            if (null != t)
            {
                GM.current.objectPool.push(t);
            }
        }
    }

    public static T GetAnyComponent<T>(this Component trans) where T : Component
    {
        // Includes inactive objects and returns the first match, or null when there is none.
        T[] r = trans.GetComponentsInChildren<T>(true);
        if (r.Length > 0)
        {
            return r[0];
        }
        return ((T)null);
    }

    public static T GetComponentInChildren<T>(this Component trans, string name) where T : Component
    {
        // Searches active components only and returns the first whose object name equals name
        // exactly, else null.
        T[] comp = trans.GetComponentsInChildren<T>();
        for (int i = 0; i < comp.Length; i++)
        {
            if(comp[i].gameObject.name.Equals(name))
            {
                return comp[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Checks the object itself, then each parent up to the root, stopping at the first T found; a
    /// null component gives null.
    /// </summary>
    public static T CCFindInParents<T>(this Component go) where T : Component
    {
        if (go == null) return (T)null;

        var comp = go.GetComponent<T>();

        if (comp != null)
            return comp;

        Transform t = go.transform.parent;
        while (t != null && comp == null)
        {
            comp = t.gameObject.GetComponent<T>();
            t = t.parent;
        }
        return comp;
    }

    public static Bounds ccBounds(this Collider collider)
    {
        if(collider is CapsuleCollider)
        {
            CapsuleCollider c = collider as CapsuleCollider;
            // For a capsule, the size uses radius and height as given, with height always on Y;
            // other colliders return their own bounds.
            return new Bounds(collider.bounds.center, new Vector3(c.radius * 2, c.height, c.radius * 2));
        }
        return collider.bounds;
    }
}
