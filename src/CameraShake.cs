/*
 * Jitters the object's position and rotation around a saved pose, then snaps back to that pose
 * once the intensity decays to zero or below. Shake saves the current pose and sets intensity 0.02
 * with a decay of 0.002 per frame, so a shake lasts about ten frames. Calls made while a shake is
 * running are ignored, because shaking stays true until Update restores the pose.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	public Vector3 originPosition;
	public Quaternion originRotation;
	public float shakeDecay;
	public float shakeIntensity;
	
	private bool shaking = false;
	void Start () {
	
	}
	
	
	void Update () {
		if(shakeIntensity > 0){
			transform.position = originPosition + Random.insideUnitSphere * shakeIntensity;
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range(-shakeIntensity,shakeIntensity)*.2f,
				originRotation.y + Random.Range(-shakeIntensity,shakeIntensity)*.2f,
				originRotation.z + Random.Range(-shakeIntensity,shakeIntensity)*.2f,
				originRotation.w + Random.Range(-shakeIntensity,shakeIntensity)*.2f);
			shakeIntensity -= shakeDecay;
		}
		if(shakeIntensity <= 0){
			transform.position = originPosition;
			transform.rotation = originRotation;
			shaking = false;
		}
	}
	
	public void Shake(){
		if(!shaking){
			shaking = true;
			originPosition = transform.position;
			originRotation = transform.rotation;
			shakeIntensity = .02f;
			shakeDecay = 0.002f;
		}
	}
}
