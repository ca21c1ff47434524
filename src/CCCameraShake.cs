/*
 * Jitters the transform's local position around the point saved on enable while the shake counter
 * stays above zero, then snaps back and waits for a new positive counter.
 */
using UnityEngine;

public class CCCameraShake : MonoBehaviour {
	
	public Transform camTransform;
	public float shake = 3f; //抖动时间
	public float shakeAmount = 0.7f; //抖动幅度
	public float decreaseFactor = 1.0f; //抖动的变化量
	
	Vector3 originalPos;
	
	void Awake(){
		if(camTransform == null){
			camTransform = GetComponent(typeof(Transform)) as Transform;
			
			
		}
	}
	
	void OnEnable(){
		originalPos = camTransform.localPosition;
	}
	
	void Update() {
		if (shake > 0) {
			// A new random offset, up to shakeAmount away, is drawn every frame; with shake 3 and
			// decreaseFactor 1 the effect lasts about three seconds.
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;	
		} else {
			
			shake = 0f;
			camTransform.localPosition = originalPos;
			
		}
	}
}
