/*
 * Runs a one-shot particle effect: a short light flash, an optional sound pitched lower with
 * distance from the camera, and self-destruction once the particles stop and any sound has
 * finished.
 */
using UnityEngine;
using System.Collections;

public class Particle_Control_CS : MonoBehaviour {
	
	float Distance;
	bool Flag_Playing;
	
	void Awake (){
		if(audio){
			audio.playOnAwake = false;
			audio.loop = false;
			Flag_Playing = true;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		if(light) StartCoroutine("Flash");
		if(audio) StartCoroutine("Play_Audio");
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!audio){
			if(particleSystem.isStopped){
				Destroy(gameObject);
			}
		}else{
			if(particleSystem.isStopped && !Flag_Playing){
				Destroy(gameObject);
			}
		}
	}
	
	IEnumerator Flash(){ // light effect
		light.enabled = true;
		yield return new WaitForSeconds(0.08f);
		light.enabled = false;
	}
	
	IEnumerator Play_Audio(){
		
		Distance = Vector3.Distance(transform.position, Camera.main.transform.position);

		// Mathf.Lerp clamps its factor, so pitch runs from 1 at the camera to 0.1 at maxDistance
		// or beyond. At a quarter of maxDistance, the square root gives 0.5 and the pitch is 0.55.
		audio.pitch = Mathf.Lerp(1f,0.1f, Mathf.Sqrt(Distance/audio.maxDistance));
		
		audio.Play();
		
		yield return new WaitForSeconds(audio.clip.length);
		Flag_Playing = false;
	}
}
