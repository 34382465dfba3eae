/*
 * Each frame casts a ray from the centre of the main camera's view. A "Props"-tagged object hit
 * within 80 units has all its material colours set to translucent black and is remembered as
 * lastHit. Once lastHit is more than 40 units away, its colours are set back to opaque black.
 */
using UnityEngine;

public class CameraRaycastingForObjectChecking : MonoBehaviour
{

	Ray ray;
	RaycastHit cameraHit;
	Material[] hitMaterials;
	Material[] lastHitMaterials;
	float distance;
	GameObject lastHit;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		ray = Camera.main.ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));
		if (Physics.Raycast (ray, out cameraHit)) {
			if (cameraHit.transform.gameObject.tag != "Scene") {
				if (cameraHit.transform.gameObject.tag == "Props") {
					lastHit = cameraHit.transform.gameObject;
					distance = Vector3.Distance (Camera.main.transform.position, cameraHit.point);
					// Fading measures to the hit point, while restoring below measures to the
					// object's pivot, so the two distances can differ for the same object.
					if (distance < 80.0f) {
						if (cameraHit.transform.gameObject.renderer) {
							// Renderer.materials gives this renderer its own material instances,
							// so tinting them leaves other objects that share the material
							// unchanged.
							hitMaterials = cameraHit.transform.gameObject.renderer.materials;
							for (int i = 0; i < hitMaterials.Length; i++) {
								hitMaterials [i].color = new Color (0, 0, 0, 0.2f);
							}
						}
					}
				}
			}
		}
		if (lastHit) {
			distance = Vector3.Distance (Camera.main.transform.position, lastHit.transform.position);
			if (distance > 40.0f && lastHit.renderer) {
				lastHitMaterials = lastHit.renderer.materials;
				for (int i = 0; i < lastHitMaterials.Length; i++) {
					lastHitMaterials [i].color = new Color (0, 0, 0, 1);
				}
			}
		}
	       
	}
}
