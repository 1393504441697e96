/*
 * Enemy on a NavMeshAgent. With levelnum 1 it patrols points at a random speed; otherwise it runs
 * at target, and within 3 units it stops and drains the player's health each second through
 * GameGUI. Gun calls damage, and on death the lion disables itself and LionManager re-enables the
 * same slot, so OnEnable resets health and movement on each reuse.
 */
using UnityEngine;
using UnityEngine.AI;

public class Lion : MonoBehaviour {
	public float totalhealth;
	float health;
	public float speed = 2;
	public AnimationClip deathanim;
	public AnimationClip damageanim;
	public AnimationClip walkanim;
	public AnimationClip runanim;
	public AnimationClip attackanim;
	bool isalive = true;
	Animation animation;
	public Transform[] points;
	int index;
	public Transform target;
	Vector3 destination;
	NavMeshAgent agent;
	public int spawnindex;
	bool isattack;
	void Start () {

	}

	void OnEnable () {
		if (!animation) {
			animation = GetComponent<Animation> ();
		}
		if (!agent) {
			agent = GetComponent<NavMeshAgent> ();
		}
		agent.enabled = true;
		if (GameGUI.instance.levelnum == 1) {
			destination = points [index].position;
			setspeed ();
			health = PlayerPrefs.GetFloat ("TotalHealth");
		} else {
			isattack = false;
			destination = target.position;
			agent.speed = speed;
			// Each spawn in this mode adds 10 health, capped at 240: a lion set to 100 spawns with
			// 110, then 120 and so on.
			totalhealth += 10;
			if (totalhealth > 240) {
				totalhealth = 240;
			}
			health = totalhealth;
			animation.Play (runanim.name);
		}
		isalive = true;


	}

	void Update () {
		if (isalive) {
			if (Vector3.Distance (transform.position, destination) < 3) {
				if (GameGUI.instance.levelnum == 1) {
					changepath ();
				} else {
					if (!isattack) {
						attack ();
					}
				}
			} else {
				if (GameGUI.instance.levelnum == 1) {
					agent.destination = destination;
				} else {
					agent.destination = target.position;
				}
			}
		}
	}

	void attack () {
		isattack = true;
		agent.enabled = false;
		animation.Play (attackanim.name);
		// The first drain comes after 1 s and then every second, but only while the attack clip
		// plays, so a damage clip pauses it until setspeed replays the attack.
		InvokeRepeating ("reduceplayerhealth", 1, 1);
	}

	void reduceplayerhealth () {
		if (animation.IsPlaying (attackanim.name)) {
			GameGUI.instance.reducehealth ();
		}
	}

	void changepath () {
		index++;
		if (index >= points.Length) {
			index = 0;
		}
		destination = points [index].position;
	}

	public void damage (float _damage) {
		if (!isalive) {
			return;
		}
		health -= _damage;
		if (health <= 0) {
			isalive = false;
			// Cancelling the pending setspeed keeps a dying lion from moving again, and the 2 s
			// delay lets the death clip play before reuse.
			CancelInvoke ("setspeed");
			agent.speed = 0;
			animation.Play (deathanim.name);
			Invoke ("spawnlion", 2);
			GameGUI.instance.addscore ();
		} else {
			agent.speed = 0;
			animation.Play (damageanim.name);
			Invoke ("setspeed", damageanim.length);
		}
	}

	void setspeed () {
		if (GameGUI.instance.levelnum == 1) {
			agent.speed = Random.Range (2f, 5f);
			if (agent.speed > 2.5f) {
				animation.Play (runanim.name);
			} else {
				animation.Play (walkanim.name);
			}
		} else {
			if (isattack) {
				animation.Play (attackanim.name);
			} else {
				agent.speed = speed;
				animation.Play (runanim.name);
			}
		}
	}

	void spawnlion () {
		gameObject.SetActive (false);
		// Stops the repeating drain before LionManager may re-enable this object.
		CancelInvoke ();
		LionManager.instance.spawn (spawnindex);
	}

}
