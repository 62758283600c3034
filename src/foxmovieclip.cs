/*
 * A Unity component that gives a GameObject display-list style controls over its transform, its
 * optional Rigidbody2D and a tk2d sprite: position, rotation, scale, flip, depth, visibility,
 * alpha, tint and shader. Awake caches references and half sizes, then calls the awaken hook.
 * Start measures bounds, hands loop to fox.emulateupdate through Timing.RunCoroutine (cancelled
 * with the GameObject), and then calls started. Named "acts" are child objects built on first use
 * from one of three registries and reused afterwards, with at most one active at a time. Alpha,
 * tint and shader spread to child foxmovieclip components and are pushed again whenever the act
 * changes.
 */
using AdvancedInspector;
using MovementEffects;
using System.Collections.Generic;
using UnityEngine;

public class foxmovieclip : MonoBehaviour {

	//inspector
	[Inspect]
	[Tab (mytabs.Size)]
	public float wid;
	[Inspect]
	[Tab (mytabs.Size)]
	public float hei;
	[Inspect]
	[Tab (mytabs.Size)]
	public float hwid;
	[Inspect]
	[Tab (mytabs.Size)]
	public float hhei;
	[Inspect]
	[Tab (mytabs.Misc)]
	public int id;
	[Inspect]
	[Tab (mytabs.Misc)]
	public int d;
	[Inspect]
	[Tab (mytabs.Misc)]
	public Rigidbody2D rb;
	[Inspect]
	[Tab (mytabs.Misc)]
	public GameObject a;
	[Inspect]
	[Tab (mytabs.Sprite)]
	public tk2dSprite sprite;
	[Inspect]
	[Tab (mytabs.Sprite)]
	public string sortinglayer;
	[Inspect]
	[Tab (mytabs.Sprite)]
	public int sortingorder;

	//non-inspector
	[HideInInspector]
	public bool udastarted;
	[HideInInspector]
	public Transform tr;
	[HideInInspector]
	public GameObject go;
	[HideInInspector]
	public GameObject actgo;
	[HideInInspector]
	public Bounds bs;

	/// <summary>
	/// Sign of the local scale on each axis, -1 or 1, read from the scale in Awake.
	/// </summary>
	protected float _flipX;
	protected float _flipY;
	protected Color _tint = Color.white;
	protected Shader _shader;

	//inspector
	[Inspect]
	[Tab (mytabs.Size)]
	public float energy = 100;
	[Inspect]
	[Tab (mytabs.Size)]
	public float energymax = 100;

	/// <summary>
	/// Act name to the registry it came from; a key here is what makes the act setter reuse an
	/// object instead of creating one.
	/// </summary>
	protected Dictionary<string, string> acttype = new Dictionary<string, string>();
	protected Dictionary<string, GameObject> actdict = new Dictionary<string, GameObject>();
	protected float _alpha = 1f;
	protected bool _visible = true;
	/// <summary>
	/// Empty means no act is active.
	/// </summary>
	protected string _act = string.Empty;

	public enum mytabs {
		Variables,
		Sprite,
		Size,
		Misc
	};

	void Awake() {
		id = this.GetInstanceID ();
		go = gameObject;
		tr = transform;
		//check if automatically detected references is not yet there
		if (sprite == null) {
			if (getchild ("a") != null) {
				a = getchild ("a").gameObject;
				sprite = a.GetComponent<tk2dSprite> ();
			} else {
				sprite = GetComponent<tk2dSprite> ();
			}
		}
		rb = GetComponent<Rigidbody2D>();
		// Half sizes come from the inspector here only for positive sizes; Start overwrites all
		// four from measured bounds.
		if (wid > 0f) hwid = wid / 2f;
		if (hei > 0f) hhei = hei / 2f;
		_flipX = (tr.localScale.x < 0) ? -1 : 1;
		_flipY = (tr.localScale.y < 0) ? -1 : 1;
		// The starting energy becomes the maximum, replacing any inspector value of energymax.
		energymax = energy;
		awaken ();
	}

	public virtual void awaken() {
	}

	void Start() {
		// The cached sizes are measured once here, while width and height measure the bounds again
		// on every read.
		bs = fox.getbounds(tr);
		setsize (bs.size.x, bs.size.y);
		udastarted = true;
		Timing.RunCoroutine (fox.emulateupdate (loop, this).CancelWith(go));
		started ();
	}

	public virtual void started() {
	}

	/// <summary>
	/// Scales by 0.01, e.g. 250 becomes 2.5.
	/// </summary>
	public float uu(float num) {
		return 0.01f*num;
	}

	public void setsize(float ww, float hh) {
		wid = ww;
		hei = hh;
		hwid = wid / 2f;
		hhei = hei / 2f;
	}

	public virtual float width {
		get { return fox.getbounds(tr).size.x; }
	}

	public virtual float height {
		get { return fox.getbounds(tr).size.y; }
	}

	public virtual bool visible {
		get { return _visible; }
		set {
			if (_visible != value) {
				_visible = value;
				go.SetActive (value);
			}
		}
	}

	public virtual int depth {
		get { return sortingorder; }
		// Writes both the cached order and the sprite, so sprite must be set.
		set { sprite.SortingOrder = sortingorder = value; }
	}

	public virtual void loop() {
	}

	public virtual float flipX {
		get { return _flipX; }
		set {
			// For a value of -1 and a scale of 2 the result is -2; the magnitude is kept and only
			// the sign comes from the value.
			if (_flipX != value) {
				_flipX = value;
				tr.localScale = new Vector3 (_flipX * Mathf.Abs (tr.localScale.x), tr.localScale.y, tr.localScale.z);
			}
		}
	}

	public virtual float flipY {
		get { return _flipY; }
		set {
			if (_flipY != value) {
				_flipY = value;
				tr.localScale = new Vector3 (tr.localScale.x, _flipY * Mathf.Abs (tr.localScale.y), tr.localScale.z);
			}
		}
	}

	public virtual Transform getchild(string nama) {
		Transform part = tr.Find (nama);
		if (part != null) {
			return part;
		}
		return null;
	}

	public virtual Transform getsibling(string nama) {
		if (tr.parent != null) {
			Transform part = tr.parent.Find (nama);
			if (part != null) {
				return part;
			}
		} else {
			fox.trace ("getsibling '" + nama + "' failed! Parent not found.");
		}
		return null;
	}

	public virtual string act {
		get { return _act; }
		set {
			// An empty name only deactivates every act; the current name does nothing; an unseen
			// name is built by setupact, a known one is reactivated by switchact.
			if (value != string.Empty) {
				if (!_act.Equals(value)) {
					if (!acttype.ContainsKey(value)) {
						setupact(value);
					} else {
						switchact(value);
					}
				}
			} else {
				disableacts ();
			}
		}
	}

	/// <summary>
	/// Clears only the name and leaves the act object active, so assigning the same name again is
	/// not skipped.
	/// </summary>
	public virtual void resetact() {
		_act = string.Empty;
	}

	public virtual void setupact(string newact) {
		// Registries are checked as clips, then animations, then pictures, and the first match
		// wins. An unknown name is only logged, leaves no act active, and is looked up again on
		// the next attempt because nothing is recorded in acttype.
		disableacts ();
		if (g.foxclips.ContainsKey(newact)) {
			acttype.Add (newact, "foxclip");
			GameObject actobj = fox.attachmovie (newact, 0, 0, tr, sortinglayer, sortingorder);
			actdict.Add (newact, actobj);
			_act = newact;
			actgo = actobj;
		} else if (g.foxani.ContainsKey(newact)) {
			acttype.Add (newact, "foxani");
			GameObject actobj = fox.attachani (newact, 0, 0, tr, sortinglayer, sortingorder);
			actdict.Add (newact, actobj);
			_act = newact;
			actgo = actobj;
		} else if (g.foxpic.ContainsKey (newact)) {
			acttype.Add (newact, "foxpic");
			GameObject actobj = fox.attachpic (newact, 0, 0, tr, sortinglayer, sortingorder, 0, 0);
			actdict.Add (newact, actobj);
			_act = newact;
			actgo = actobj;
		} else {
			fox.trace (name+": setup act failed! "+newact+" not found!");
		}
		reapplytintshaderalpha ();
	}

	public virtual void switchact(string newact) {
		if (newact == string.Empty || !actdict.ContainsKey (newact)) {
			fox.trace ("Switchact error! Act "+newact+" not found!");
			return;
		}
		disableacts ();
		GameObject actobj = actdict [newact];
		actobj.SetActive (true);
		actgo = actobj;
		foxclip myclip = actgo.GetComponent<foxclip>();
		// A clip restarts from frame 1, an animation from frame 0.
		if (myclip != null) myclip.gotoandplay (1);
		foxanimation myani = actgo.GetComponent<foxanimation>();
		if (myani != null) myani.gotoandplay (0);
		_act = newact;
		reapplytintshaderalpha ();
	}

	/// <summary>
	/// Each setter does nothing when the value is unchanged, so the cached value is first replaced
	/// (random tint, the tk2d shader, alpha 1) and then set back, which pushes the real value onto
	/// the newly active act. When the stored alpha is already 1 the alpha setter does nothing.
	/// </summary>
	void reapplytintshaderalpha() {
		//tint will be reapplied soon
		Color lastTint = _tint;
		_tint = new Color (fox.randomf (1f), fox.randomf (1f), fox.randomf (1f));
		tint = lastTint;
		//shader will be reapplied soon
		Shader lastShader = _shader;
		_shader = Shader.Find ("tk2d/BlendVertexColor");
		shader = lastShader;
		float lastAlpha = _alpha;
		_alpha = 1f;
		alpha = lastAlpha;
	}

	public virtual void disableacts() {
		// Deactivates every act ever created, not just the current one.
		var enumerator = actdict.GetEnumerator();
		while(enumerator.MoveNext()) {
			GameObject actobj = enumerator.Current.Value;
			actobj.SetActive (false);
		}
		actgo = null;
		_act = string.Empty;
	}

	public virtual void move(float xs, float ys) {
		// With a rigidbody the move goes through MovePosition; without one, Translate works in
		// local space, so the offset follows the object's rotation.
		if(rb) {
			rb.MovePosition(rb.position + new Vector2(xs, ys));
		} else {
			if (xs != 0) tr.Translate (Vector3.right * xs);
			if (ys != 0) tr.Translate (Vector3.up * ys);
		}
	}

	public virtual void setwpos(float nx, float ny) {
		tr.position = new Vector3 (nx, ny, tr.position.z);
	}

	public virtual float wx {
		get { return tr.position.x; }
		set { tr.position = new Vector3 (value, tr.position.y, tr.position.z); }
	}

	public virtual float wy {
		get { return tr.position.y; }
		set { tr.position = new Vector3 (tr.position.x, value, tr.position.z); }
	}

	public virtual float wr {
		get { return tr.eulerAngles.z; }
		// Setting rotation also zeroes x and y rotation.
		set { tr.eulerAngles = new Vector3 (0, 0, value); }
	}

	public virtual void setpos(float nx, float ny) {
		tr.localPosition = new Vector3 (nx, ny, tr.localPosition.z);
	}

	public virtual float x {
		get { return tr.localPosition.x; }
		set { tr.localPosition = new Vector3 (value, tr.localPosition.y, tr.localPosition.z); }
	}

	public virtual float y {
		get { return tr.localPosition.y; }
		set { tr.localPosition = new Vector3 (tr.localPosition.x, value, tr.localPosition.z); }
	}

	public virtual float r {
		get { return tr.localEulerAngles.z; }
		set { tr.localEulerAngles = new Vector3 (0, 0, value); }
	}

	public virtual float scaleX {
		get { return tr.localScale.x; }
		set { tr.localScale = new Vector3 (value, tr.localScale.y, tr.localScale.z); }
	}

	public virtual float scaleY {
		get { return tr.localScale.y; }
		set { tr.localScale = new Vector3 (tr.localScale.x, value, tr.localScale.z); }
	}

	public virtual void setro(float value) {
		tr.localEulerAngles = new Vector3 (0, 0, value);
	}

	public virtual void setscale(float sx, float sy) {
		tr.localScale = new Vector3 (sx, sy, tr.localScale.z);
	}

	public virtual float alpha {
		get { return _alpha; }
		set {
			if (_alpha != value) {
				_alpha = value;
				// Only the sprite's alpha changes, and its colour is kept.
				if (sprite != null) {
					Color myalpha = sprite.color;
					myalpha.a = value;
					sprite.color = myalpha;
				}
				// GetComponentsInChildren includes this component, and recursion stops because
				// _alpha already equals value. Inactive children are skipped, which is why every
				// act in actdict, inactive ones included, is set as well.
				Component[] aniphys = GetComponentsInChildren<foxmovieclip> ();
				foreach (var anic in aniphys) {
					foxmovieclip myscript = anic as foxmovieclip;
					myscript.alpha = value;
				}
				var enumerator = actdict.GetEnumerator();
				while(enumerator.MoveNext()) {
					GameObject actobj = enumerator.Current.Value;
					foxmovieclip myscript = actobj.GetComponent<foxmovieclip>();
					myscript.alpha = value;
				}
			}
		}
	}

	public virtual Color tint {
		get { return _tint; }
		set {
			if (_tint != value) {
				_tint = value;
				if (sprite != null) {
					// The tint's alpha is multiplied by the sprite's current alpha, so a set alpha
					// survives: tint alpha 1 and sprite alpha 0.5 give 0.5.
					sprite.color = new Color (value.r, value.g, value.b, value.a * sprite.color.a);
				}
				Component[] aniphys = GetComponentsInChildren<foxmovieclip> ();
				foreach (var anic in aniphys) {
					foxmovieclip myscript = anic as foxmovieclip;
					myscript.tint = value;
				}
			}
		}
	}

	public virtual Shader shader {
		get { return _shader; }
		set {
			if (_shader != value) {
				_shader = value;
				if (sprite != null) fox.switchshader (sprite, value);
				// Children receive the same shader, and the equality check stops this component
				// from repeating itself.
				Component[] aniphys = GetComponentsInChildren<foxmovieclip> ();
				foreach (var anic in aniphys) {
					foxmovieclip myscript = anic as foxmovieclip;
					myscript.shader = value;
				}
			}
		}
	}

	/// <summary>
	/// The velocity setters use rb directly, so they need a Rigidbody2D.
	/// </summary>
	public virtual void setvx(float vx) {
		rb.velocity = new Vector2 (vx, rb.velocity.y);
	}

	public virtual void setvy(float vy) {
		rb.velocity = new Vector2 (rb.velocity.x, vy);
	}

	public virtual void setvel(float vx, float vy) {
		rb.velocity = new Vector2 (vx, vy);
	}

	public virtual void rotate(float speed) {
		if(rb) {
			// Adds speed in degrees per call.
			rb.rotation += speed;
		} else {
			tr.Rotate (Vector3.forward * speed);
		}
	}

	public virtual void removed() {
	}

	public virtual void cekdie() {
		// Zero or negative energy destroys the GameObject, and OnDestroy then runs the removed
		// hook.
		if (energy <= 0) die ();
	}

	void OnDestroy() {
		removed ();
	}

	public virtual void die() {
		Destroy (go);
	}

}
