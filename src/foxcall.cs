/*
 * Stays alive across scene loads and offers prefab creation with a g.prefabs cache, object
 * destruction, and callbacks run after a delay in seconds or frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class foxcall : MonoBehaviour {

	void Awake() {
		DontDestroyOnLoad (gameObject);
	}

	/// <summary>
	/// The first call for a name loads the prefab from Resources and caches it. A missing prefab is
	/// logged and not cached, so each later call tries the load again.
	/// </summary>
	public GameObject make(string nama, float xx, float yy, Transform myparent=null, string sortinglayer="all", int sortingorder=0) {
		if (!g.prefabs.ContainsKey(nama)) {
			GameObject preurus = Resources.Load(g.resourcesdir+"prefabs/"+nama) as GameObject;
			if (preurus != null) g.prefabs.Add (nama, preurus);
			else {
				fox.trace("fox.make Error! '"+nama+"' not found!");
				return null;
			}
		}
		if (g.prefabs[nama]!=null) {
			GameObject preurus = Instantiate (g.prefabs [nama]) as GameObject;
			if (myparent!=null) preurus.transform.SetParent (myparent);
			preurus.transform.localPosition = new Vector3 (xx, yy, 0);
			preurus.transform.localRotation = Quaternion.identity;
			preurus.transform.localScale = Vector3.one;
			foxmovieclip myscript = preurus.GetComponent<foxmovieclip>();
			if (myscript!=null) {
				myscript.sortinglayer = sortinglayer;
				myscript.sortingorder = sortingorder;
			}
			return preurus;
		}
		return null;
	}

	public void kill(GameObject go, float delay=0) {
		Destroy (go, delay);
	}

	public void coroutine(mydelegate thefunction, float delay, bool delayInFrames=false) {
		StartCoroutine (myienum (thefunction, delay, delayInFrames));
	}

	/// <summary>
	/// Seconds use real time, ignoring timeScale and g.paused. Frames count down only while
	/// g.paused is 0, so a 3-frame delay with one paused frame takes 4 frames.
	/// </summary>
	public IEnumerator myienum(mydelegate thefunction, float delay, bool delayInFrames) {
		if (!delayInFrames) {
			float endTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < endTime) {
				yield return null;
			}
		} else {
			while (delay > 0) {
				if (g.paused == 0) delay--;
				yield return null;
			}
		}
		thefunction();
	}

}
