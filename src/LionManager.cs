/*
 * Pools lions, each reusing the spawn position at the same index, which must match that lion's
 * spawnindex. spawncounter counts activations, and with levelnum 1 respawns stop once it reaches
 * totallions: 6 lions with a limit of 4 start 4 and respawn 2, while other modes respawn without
 * end.
 */
using UnityEngine;
public class LionManager : MonoBehaviour {
	public static LionManager instance;
	public GameObject[] lions;
	public int totallions;
	int spawncounter;
	public Transform[] spawnposition;
	public int spawnlimit = 4;
	void Start () {
		instance = this;
		if (GameGUI.instance.levelnum == 1) {
			totallions = PlayerPrefs.GetInt ("TotalLions");
		}
		spawnonstart ();
	}

	void spawnonstart () {
		if (totallions < spawnlimit) {
			spawnlimit = totallions;
		}
		for (int i = 0; i < spawnlimit; i++) {

			lions [i].transform.position = spawnposition [i].position;
			lions [i].SetActive (true);
			spawncounter++;
		}
	}

	public void spawn (int _index) {
		if (GameGUI.instance.levelnum == 1) {
			if (spawncounter < totallions) {
				lions [_index].transform.position = spawnposition [_index].position;
				lions [_index].SetActive (true);
				spawncounter++;
			}

		} else {
			lions [_index].transform.position = spawnposition [_index].position;
			lions [_index].SetActive (true);
		}
	}
}
