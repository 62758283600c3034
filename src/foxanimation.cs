/*
 * Plays a cutout animation built from separate part objects. started looks up the keyframe tables
 * for aniname, and setall creates one child per "zindex" entry, sorts each by which lookup holds
 * its name and gives it a sorting order. Each Update while playing advances one frame, and
 * updateframe copies that frame's position, scale, rotation and alpha into every part. The alpha,
 * tint and depth setters pass their value to every part in zindex order. updateframe and depth
 * read mylist and parts directly, so they need started to have run first.
 */
using AdvancedInspector;
using System.Collections.Generic;
using UnityEngine;

public class foxanimation : foxmovieclip {

	[Inspect]
	[Tab (mytabs.Misc)]
	public int totalframes;
	[Inspect]
	[Tab (mytabs.Misc)]
	public float pivotX;
	[Inspect]
	[Tab (mytabs.Misc)]
	public float pivotY;
	[Inspect]
	[Tab (mytabs.Misc)]
	public string aniname;
	[Inspect]
	[Tab (mytabs.Misc)]
	public bool ignoreTimeScale;

	[Inspect]
	[Tab (mytabs.Variables)]
	public string animationName = string.Empty;
	[Inspect]
	[Tab (mytabs.Variables)]
	public string sorting_layer = "Default";
	[Inspect]
	[Tab (mytabs.Variables)]
	public int sorting_order = 1;
	[Inspect]
	[Tab (mytabs.Variables)]
	public bool playing = true;

	private Dictionary<string, object> parts = new Dictionary<string, object>();
	private Dictionary<string, object> aniparts = new Dictionary<string, object>();
	/// <summary>
	/// 1 for a g.foxclips entry, 2 for a nested g.foxani animation, 3 for a g.foxpic picture and 4
	/// for a prefab made through fox.make.
	/// </summary>
	private Dictionary<string, int> parttype = new Dictionary<string, int>();
	private Dictionary<string, string> partrealname = new Dictionary<string, string>();
	
	private bool looping = true;

	string[] mylist;
	int _currentframe;

	public override void started () {
		parts = new Dictionary<string, object>();
		if (animationName != string.Empty) {
			aniname = animationName;
			sortinglayer = sorting_layer;
			sortingorder = sorting_order;
		}
		aniparts = g.foxani[aniname] as Dictionary<string, object>;
		mylist = aniparts["zindex"] as string[];
		if (g.nonloopingfoxani.Contains(aniname)) looping = false;
		setall ();
	}

	/// <summary>
	/// Advances exactly one frame per Update call, so playback speed follows the frame rate, not
	/// elapsed time.
	/// </summary>
	void Update () {
		if (playing) {
			if (g.paused==0 || ignoreTimeScale) {
				advanceframe (1);
				updateframe ();
			}
		}
	}

	/// <summary>
	/// Only the upper end is checked. With totalframes 10 and frame 9, adding 1 gives 10; that
	/// loops to 0, or when not looping it holds at 9 and stops playback.
	/// </summary>
	public void advanceframe(int num) {
		_currentframe += num;
		if (_currentframe >= totalframes) {
			if (looping) _currentframe = 0;
			else {
				_currentframe = totalframes - 1;
				playing = false;
			}
		}
	}

	public void play() {
		playing = true;
	}

	public void pause() {
		playing = false;
	}

	public void stop() {
		playing = false;
		currentframe = 0;
	}

	public GameObject getpart(string key) {
		return parts [key] as GameObject;
	}

	public int currentframe {
		get { return _currentframe; }
		set { _currentframe = value; }
	}

	/// <summary>
	/// Each part gets the plain value here; the next updateframe replaces a visible part's alpha
	/// with this value times its keyframe alpha.
	/// </summary>
	public override float alpha {
		get { return _alpha; }
		set {
			if (_alpha != value) {
				_alpha = value;
				if (mylist != null) {
					for (int k=0;k<mylist.Length;k++) {
						string rname = mylist [k];
						GameObject myobj = parts [rname] as GameObject;
						myobj.GetComponent<foxmovieclip> ().alpha = value;
					}
				}
			}
		}
	}

	public override Color tint {
		get { return _tint; }
		set {
			if (_tint != value) {
				_tint = value;
				if (mylist != null) {
					for (int k=0;k<mylist.Length;k++) {
						string rname = mylist [k];
						GameObject myobj = parts [rname] as GameObject;
						myobj.GetComponent<foxmovieclip> ().tint = value;
					}
				}
			}
		}
	}

	public void gotoandplay(int num) {
		_currentframe = num;
		if (mylist != null) updateframe ();
		playing = true;
	}

	public void gotoandstop(int num) {
		_currentframe = num;
		if (mylist != null) updateframe ();
		playing = false;
	}

	/// <summary>
	/// A zero keyframe alpha hides the part and leaves its transform alone. If both scales are also
	/// under 0.05, the part is reset so it starts fresh when it reappears: a clip goes to frame 1,
	/// and a nested animation rewinds to 0 and plays. Alpha 0 with scales 0.01 and 0.02 resets the
	/// part; alpha 0 with scale 0.5 only hides it.
	/// </summary>
	public void updateframe() {
		for (int k=0;k<mylist.Length;k++) {
			string rname = mylist [k];
			GameObject myobj = parts [rname] as GameObject;
			Dictionary<string, object> objframe = aniparts[rname] as Dictionary<string, object>;
			float[] xx = objframe["x"] as float[];
			float[] yy = objframe["y"] as float[];
			float[] xs = objframe["xska"] as float[];
			float[] ys = objframe["yska"] as float[];
			float[] ro = objframe["ro"] as float[];
			float[] al = objframe ["alpha"] as float[];
			if (al[_currentframe] == 0) {
				myobj.GetComponent<foxmovieclip>().alpha = 0;
				if (Mathf.Abs(xs[_currentframe]) < 0.05f && Mathf.Abs(ys[_currentframe]) < 0.05f) {
					switch (parttype[rname]) {
					case 1:
						myobj.GetComponent<foxclip> ().currentframe = 1;
						break;
					case 2:
						myobj.GetComponent<foxanimation> ().currentframe = 0;
						myobj.GetComponent<foxanimation> ().playing = true;
						break;
					}
				}
			} else {
				myobj.transform.localPosition = new Vector2(xx [_currentframe], yy [_currentframe]);
				myobj.transform.localScale = new Vector3(xs [_currentframe], ys [_currentframe], 1);
				myobj.transform.localEulerAngles = new Vector3(0, 0, ro [_currentframe]);
				// With this alpha at 0.5 and a keyframe alpha of 0.8, the part gets 0.4.
				myobj.GetComponent<foxmovieclip> ().alpha = _alpha * al [_currentframe];
			}
		}
	}

	/// <summary>
	/// Hands out consecutive sorting orders from the new value, as setall does. A nested animation
	/// takes g.foxanidepth slots for its real name, and any other part takes one. Value 10 over a
	/// picture, a nested animation of depth 3 and a clip gives 10, 11 and 14.
	/// </summary>
	public override int depth {
		get { return base.depth; }
		set {
			sortingorder = value;
			int ido = sortingorder;
			for (int k=0;k<mylist.Length;k++) {
				string rname = mylist [k];
				GameObject myobj = parts [rname] as GameObject;
				myobj.GetComponent<foxmovieclip> ().depth = ido;
				if (parttype [rname] == 2) {
					ido += g.foxanidepth [partrealname [rname]];
				} else {
					ido++;
				}
			}
		}
	}

	/// <summary>
	/// Strips "copy" plus up to four characters after it, trying the shortest tail first, if at
	/// least one character comes before it: "xcopy2" gives "x", "armcopy12" gives "arm", and "copy"
	/// is unchanged.
	/// </summary>
	string cekduplicate(string pname) {
		if (pname.Length > 4 && pname.Substring (pname.Length - 4, 4) == "copy") return pname.Substring (0, pname.Length - 4);
		if (pname.Length > 5 && pname.Substring (pname.Length - 5, 4) == "copy") return pname.Substring (0, pname.Length - 5);
		if (pname.Length > 6 && pname.Substring (pname.Length - 6, 4) == "copy") return pname.Substring (0, pname.Length - 6);
		if (pname.Length > 7 && pname.Substring (pname.Length - 7, 4) == "copy") return pname.Substring (0, pname.Length - 7);
		if (pname.Length > 8 && pname.Substring (pname.Length - 8, 4) == "copy") return pname.Substring (0, pname.Length - 8);
		return pname;
	}

	/// <summary>
	/// The source is chosen in the order g.foxclips, g.foxani, g.foxpic, then a prefab. If fox.make
	/// returns null, the error is logged and a "whitesquare" picture is attached in its place.
	/// </summary>
	void setall() {
		string namaobj;
		string objraw;
		int ido = sortingorder;
		GameObject myobj;
		for (int k=0;k<mylist.Length;k++) {
			objraw = namaobj = mylist [k];
			Dictionary<string, object> objframe = aniparts [objraw] as Dictionary<string, object>;
			namaobj = cekduplicate (namaobj);
			partrealname [objraw] = namaobj;
			if (g.foxclips.ContainsKey (namaobj)) {
				parttype.Add (objraw, 1);
				myobj = fox.attachmovie (namaobj, 0, 0, tr, sortinglayer, ido);
				ido++;
			} else 	if (g.foxani.ContainsKey (namaobj)) {
				parttype.Add (objraw, 2);
				myobj = fox.attachani (namaobj, 0, 0, tr, sortinglayer, ido, false);
				ido += g.foxanidepth [namaobj];
			} else if (g.foxpic.ContainsKey (namaobj)) {
				parttype.Add (objraw, 3);
				myobj = fox.attachpic (namaobj, 0, 0, tr, sortinglayer, ido, (float)objframe["pivotx"], (float)objframe["pivoty"]);
				ido++;
			} else {
				myobj = fox.make(namaobj, 0, 0, tr, "all", 0);
				if (myobj != null) {
					parttype.Add (objraw, 4);
					foxmovieclip myscript = myobj.GetComponent<foxmovieclip>();
					myscript.sortinglayer = sortinglayer;
					myscript.sortingorder = ido;
					ido++;
				} else {
					fox.trace("Error! Foxani "+name+" : part '"+namaobj+"' not found!");
					myobj = fox.attachpic("whitesquare", 0, 0, tr, sortinglayer, ido, (float)objframe["pivotx"], (float)objframe["pivoty"]);
					ido++;
				}
			}
			parts.Add (objraw, myobj);
			if (totalframes == 0) totalframes = (int)objframe ["totalframes"];
		}
		fox.sortinggroup (go, sortinglayer, sortingorder);
		updateframe ();
	}

}
