/*
 * Passes a world-space rectangle to the particle material as _MinX, _MinY, _MaxX and _MaxY, for
 * clipping particles shown inside a scroll view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PRIVORASetParticlesSystems : MonoBehaviour
{




    private ParticleSystem particleSystem;
    public bool isBorder = false;
    void Awake()
    {
        // Takes the first ParticleSystem on this object or its children. Every other method
        // depends on it being found.
        particleSystem = GetComponentInChildren<ParticleSystem>();
    }


    /// <summary>
    /// 加载数据(左下角<minX,minY> 右上脚<maxX,maxY>)
    /// </summary>
    public void loadData(float minX = 0f, float minY = 0f, float maxX = 0f, float maxY = 0f)
    {
        // sharedMaterial is the material asset shared by all renderers that use it, so these
        // values apply to every one of them.
        particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinX", minX);
        particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MinY", minY);
        particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxX", maxX);
        particleSystem.GetComponent<Renderer>().sharedMaterial.SetFloat("_MaxY", maxY);
    }

    /// <summary>
    /// The getters read back whatever loadData last wrote to the shared material.
    /// </summary>
    public float getMinX()
    {
        return particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MinX");
    }

    public float getMinY()
    {
        return particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MinY");
    }

    public float getMaxX()
    {
        return particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MaxX");
    }

    public float getMaxY()
    {
        return particleSystem.GetComponent<Renderer>().sharedMaterial.GetFloat("_MaxY");
    }

    /// <summary>
    /// 是否是挡板模下粒子设置
    /// </summary>
    public void SetParticle(bool isMask = true)
    {
        //挡板模式下粒子显示为裁剪模式
        float minX = -50f;
        // Defaults of ±50 are used when isMask is false, no ScrollRect ancestor exists, or it
        // holds no Mask.
        float minY = -50f;
        float maxX = 50f;
        float maxY = 50f;
        Vector3[] corners = new Vector3[4];
        ScrollRect parent = UIDFCExtend.PRIVORAFindInParents<ScrollRect>(this.transform);
        if (parent && isMask)
        {
            // Takes the first Mask on the ScrollRect's object or its descendants.
            Mask mask = parent.gameObject.GetComponentInChildren<Mask>();
            if (mask != null)
            {
                (mask.transform as RectTransform).GetWorldCorners(corners);
                // GetWorldCorners fills bottom-left, top-left, top-right, bottom-right in world
                // space, so indices 0 and 2 give the rectangle's extremes.
                minX = corners[0].x;// 左下角
                minY = corners[0].y;
                maxX = corners[2].x;// 右上角
                maxY = corners[2].y;
            }
        } loadData(minX, minY, maxX, maxY);
    }
}
