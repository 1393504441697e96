/*
 * Fires and zooms one weapon, driven by the F and Z keys or by GunManager. fire plays the shot,
 * casts a 100-unit ray from the camera and damages any Lion it hits, then schedules reloadgun.
 * firetime, extended by both fire and reloadgun, gates the next shot.
 */
using UnityEngine;

public class Gun : MonoBehaviour {
	[Header ("Fire")]
	public AnimationClip fireanim;
	public float fireanimspeed = 1f;
	Animation animation;
	float firetime;
	public AudioClip firesound;
	public float damage = 10f;
	public Camera camera;
	AudioSource audiosource;

	[Header ("Reload")]
	public AnimationClip reloadanim;
	public AudioClip reloadsound;

	[Header ("Zoom")]
	public GameObject zoomimage;
	bool iszoom;

	void Start () {
		animation = GetComponent<Animation> ();
		animation [fireanim.name].speed = fireanimspeed;
		audiosource = GetComponent<AudioSource> ();
		print ("Power " + damage);
	}

	void Update () {
		if (Input.GetKeyDown (KeyCode.F)) {
			fire ();
		}

		if (Input.GetKeyDown (KeyCode.Z)) {
			zoom ();
		}
	}

	public void fire () {
		if (Time.time > firetime) {
			animation.Play (fireanim.name);
			audiosource.PlayOneShot (firesound);
			// With a 0.5 s fire clip and a 1 s reload, a shot at time 10 sets firetime to 10.6,
			// and reloadgun at 10.5 pushes it to 11.6.
			firetime = Time.time + fireanim.length + 0.1f;
			Invoke ("reloadgun", fireanim.length);
			RaycastHit hit;
			if (Physics.Raycast (camera.transform.position, camera.transform.forward, out hit, 100)) {
				if (hit.collider.tag == "Lion") {
					Lion lion = hit.collider.gameObject.GetComponent<Lion> ();
					lion.damage (damage);
				}
			}
		}
	}

	void reloadgun () {
		audiosource.PlayOneShot (reloadsound);
		animation.Play (reloadanim.name);
		firetime += reloadanim.length;
	}

	public void zoom () {
		iszoom = !iszoom;
		if (iszoom) {
			zoomimage.SetActive (true);
			camera.fieldOfView = 40;
		} else {
			zoomimage.SetActive (false);
			camera.fieldOfView = 60;
		}
	}

}
