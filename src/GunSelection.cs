/*
 * Shop card for one gun, refreshed from PlayerPrefs each time it is enabled: it shows the locked
 * or unlocked view, a power bar with the upgrade price, and whether the gun is equipped. Buying
 * and upgrading spend Coins and redraw the card, and short funds open lowcoinpanel through
 * screentracer. Two cards share SelectedGun, and equippressed re-enables the other card so that it
 * redraws too.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {

	[Header ("Lock/Unlock")]
	public string gunlockpref = "Gun1";
	public int gunlockinitialval;
	public GameObject lockgun, unlockgun;
	public int unlockprice;

	[Header ("Upgrade")]
	public string gunpowerpref = "Gun1Power";
	public int initialpowerval = 10;
	public int minusval = 1;
	int powerindex;
	public GameObject[] powerdull;
	public GameObject[] powerfill;
	public GameObject updatebtn, priceobj;
	public int[] updateprice;
	public Text updatepricetext;

	[Header ("Equip")]
	public GameObject equipbtn;
	public GameObject tickicon;
	public GameObject othergun;
	public int selectedgunindex;

	[Header ("Others")]
	public Text coinstext;
	public GameObject lowcoinpanel;
	public ScreenTracer screentracer;
	void OnEnable () {
		checkgun ();
	}

	void checkgun () {
		// Seeds the lock pref once, so gunlockinitialval decides whether a new player starts with
		// this gun; a value of 0 means locked.
		if (!PlayerPrefs.HasKey (gunlockpref)) {
			PlayerPrefs.SetInt (gunlockpref, gunlockinitialval);
		}
		if (PlayerPrefs.GetInt (gunlockpref) == 0) {
			lockgun.SetActive (true);
			unlockgun.SetActive (false);
		} else {
			lockgun.SetActive (false);
			unlockgun.SetActive (true);
			checkpower ();
			checkselectedgun ();
		}
	}

	public void buygun () {
		if (PlayerPrefs.GetInt ("Coins") >= unlockprice) {
			PlayerPrefs.SetInt (gunlockpref, 1);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - unlockprice);
			coinstext.text = PlayerPrefs.GetInt ("Coins").ToString ();
			checkgun ();
			Firebase.Analytics.FirebaseAnalytics.LogEvent ("Gun2Unlock", "unlock", 1);
		} else {
			screentracer.nextscreen (lowcoinpanel);
		}
	}

	void checkpower () {
		if (!PlayerPrefs.HasKey (gunpowerpref)) {
			PlayerPrefs.SetInt (gunpowerpref, initialpowerval);
		}

		// With power 10 and minusval 1, powerindex is 0 and no segment fills, while power 20 gives
		// 1. Segments are only ever turned on, since power only grows here, and updateprice needs
		// an entry for every index below powerfill.Length.
		powerindex = PlayerPrefs.GetInt (gunpowerpref) / 10;
		powerindex = powerindex - minusval;
		for (int i = 0; i < powerindex; i++) {
			powerdull [i].SetActive (false);
			powerfill [i].SetActive (true);
		}
		if (powerindex == powerfill.Length) {
			updatebtn.SetActive (false);
			priceobj.SetActive (false);
		} else {
			updatepricetext.text = updateprice [powerindex].ToString ();
		}
	}

	public void gunupdatepressed () {
		// The price comes from the current powerindex before checkpower recomputes it, and the
		// event then uses the new index. An upgrade from 10 to 20 therefore charges updateprice[0]
		// and logs Gun1update_2.
		if (PlayerPrefs.GetInt ("Coins") >= updateprice [powerindex]) {
			PlayerPrefs.SetInt (gunpowerpref, PlayerPrefs.GetInt (gunpowerpref) + 10);
			PlayerPrefs.SetInt ("Coins", PlayerPrefs.GetInt ("Coins") - updateprice [powerindex]);
			coinstext.text = PlayerPrefs.GetInt ("Coins").ToString ();
			PlayerPrefs.SetInt ("ShowUpdate", 0);
			checkpower ();
			if (gunpowerpref == "Gun1Power") {
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("Gun1update_" + (powerindex + 1), "update", 1);
			} else {
				Firebase.Analytics.FirebaseAnalytics.LogEvent ("Gun2update_" + (powerindex + 1), "update", 1);
			}
		} else {
			screentracer.nextscreen (lowcoinpanel);
		}
	}

	void checkselectedgun () {
		if (PlayerPrefs.GetInt ("SelectedGun") == selectedgunindex) {
			equipbtn.SetActive (false);
			tickicon.SetActive (true);
		} else {
			equipbtn.SetActive (true);
			tickicon.SetActive (false);
		}
	}

	public void equippressed () {
		if (PlayerPrefs.GetInt ("SelectedGun") == 0) {
			PlayerPrefs.SetInt ("SelectedGun", 1);
		} else {
			PlayerPrefs.SetInt ("SelectedGun", 0);
		}
		checkselectedgun ();
		// Toggling othergun off and on re-runs its OnEnable, so the other card's tick and equip
		// button follow the new SelectedGun.
		othergun.SetActive (false);
		othergun.SetActive (true);

	}
}
