/*
 * Jitters a transform, by default this object's own, around the local position it had when the
 * component was enabled, then snaps it back once the shake timer runs out.
 */
using UnityEngine; using IFix.Core;


/** 
 *@file
 *@brief 摄像头抖动模拟
*/
public class PRIVORACameraShake : MonoBehaviour
{
    /**
     *@file
     *@brief transform指向渲染UI的摄像机transform
    */
    public Transform camTransform;
    /**
     *@file
     *@brief 震动的持续时间
    */
    public float shake = 3f;
    /**
     *@file
     *@brief 震动的强度
    */
    public float shakeAmount = 0.7f;
    /**
     *@file
     *@brief 震动衰减系数
    */
    public float decreaseFactor = 1.0f;
    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            // With the defaults 3 and 1.0 the shake lasts about three seconds of scaled time, and
            // setting shake above zero again restarts it.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }

}
