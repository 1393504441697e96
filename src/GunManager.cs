/*
 * Enables the gun chosen by SelectedGun, where 0 picks gun1 and any other value picks gun2, sets
 * its damage from that gun's power pref, and forwards UI fire and zoom calls to it.
 */
using UnityEngine;
public class GunManager : MonoBehaviour {

	public GameObject gun1, gun2;
	Gun gun;

	void Start () {
		if (PlayerPrefs.GetInt ("SelectedGun") == 0) {
			gun = gun1.GetComponent<Gun> ();
			gun.damage = PlayerPrefs.GetInt ("Gun1Power");
			gun1.SetActive (true);
			gun2.SetActive (false);
		} else {
			gun = gun2.GetComponent<Gun> ();
			gun.damage = PlayerPrefs.GetInt ("Gun2Power");
			gun1.SetActive (false);
			gun2.SetActive (true);

		}
	}


	public void fire () {
		gun.fire ();
	}

	public void zoom () {
		gun.zoom ();
	}

}
