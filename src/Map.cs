/*
 * Level-select map: entries 0 through Map1State are unlocked, so state 0 unlocks the first entry.
 * The static index tracks the selected entry, and only that entry's Animator is enabled.
 */
using UnityEngine;

public class Map : MonoBehaviour {
	public static int index = 0;
	public GameObject[] lockmap;
	public GameObject[] unlockmap;
	void OnEnable () {
		checkmap ();
	}


	void checkmap () {
		int i = PlayerPrefs.GetInt ("Map1State");
		index = i;
		for (int j = 0; j <= i; j++) {
			lockmap [j].SetActive (false);
			unlockmap [j].SetActive (true);
		}
		unlockmap [index].GetComponent<Animator> ().enabled = true;
	}

	public void levelpressed (int _index) {
		unlockmap [index].GetComponent<Animator> ().enabled = false;
		index = _index;
		unlockmap [index].GetComponent<Animator> ().enabled = true;
	}

}
