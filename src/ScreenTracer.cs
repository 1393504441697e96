/*
 * Hides the current screen, shows the given one and makes it current.
 */
using UnityEngine;

public class ScreenTracer : MonoBehaviour {
	public GameObject currentscreen;

	public void nextscreen (GameObject screen) {
		currentscreen.SetActive (false);
		screen.SetActive (true);
		currentscreen = screen;
	}
}
