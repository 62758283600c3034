/*
 * Holds a static reference to the foxcall component on the "__foxcall" object. The static
 * constructor looks it up once, when the class is first used.
 */
using UnityEngine;

static class foxgrid {
	static public foxcall call;

	static foxgrid() {
		GameObject myobj = safeFind ("__foxcall"); call = (foxcall)SafeComponent (myobj, "foxcall");
	}

	static public void getready() {
		Debug.Log(" Screen : "+Screen.width.ToString()+" x "+Screen.height.ToString() + " | CurrentPlatform : " + tk2dSystem.CurrentPlatform + "\n");
	}

	static private GameObject safeFind (string s) {
		GameObject w = GameObject.Find (s);
		if (w == null) BigProblem ("The " + s + " game object is not in this scene.");
		return w;
	}

	static private Component SafeComponent (GameObject g, string s) {
		Component c = g.GetComponent (s);
		if (c == null) BigProblem ("The " + s + " component is not there.");
		return c;
	}

	/// <summary>
	/// Logs twenty errors and calls Debug.Break, which pauses play mode in the editor; execution
	/// then continues.
	/// </summary>
	static private void BigProblem (string error) {
		for (int b = 10; b>0; b--) {
			Debug.LogError(" >>>>>>>>>>>> Cannot proceed... " + error);
		}
		for (int b = 10; b>0; b--) {
			Debug.LogError(" !!! Is it possible you just forgot to launch from scene zero, the main scene.");
		}
		Debug.Break ();
	}
}
