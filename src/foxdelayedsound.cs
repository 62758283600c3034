/*
 * Plays the named sound delay seconds after start, then destroys its own object.
 */
using UnityEngine;

public class foxdelayedsound : MonoBehaviour {

	public string nama;
	public float delay;
	public float volume;

	void Start() {
		fox.coroutine (playsfx, delay);
	}

	void playsfx() {
		fox.playsound (nama, volume, 0f);
		Destroy (gameObject);
	}

}
