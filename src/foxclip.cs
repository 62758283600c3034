/*
 * Wraps a tk2dSpriteAnimator that plays the clip named like this object from the g.foxclips
 * library. Update pauses it while g.paused is 1 and calls play once g.paused returns to 0.
 * playafterpause records that the pause came from g.paused, so a clip paused by its own calls is
 * not restarted.
 */
using UnityEngine;

public class foxclip : foxmovieclip
{
	public int totalframes;
	public float pivotX;
	public float pivotY;
	public bool playing;
	public bool playafterpause;
	public tk2dSpriteAnimator animator;
	public float ska = 1f;
	
	public override void started() {
		playing = true;
		playafterpause = false;
		setall ();
	}

	void Update() {
		if (g.paused==1 && playing) {
			pause ();
			playafterpause = true;
		}
		if (g.paused==0 && !playing && playafterpause) {
			play ();
			playafterpause = false;
		}
	}

	public void play() {
		playing = true;
		animator.Play ();
	}

	public void pause() {
		playing = false;
		animator.Pause ();
	}

	public void resume() {
		playing = true;
		animator.Resume ();
	}

	public void stop() {
		playing = false;
		animator.Stop ();
	}

	public float fps {
		get { return animator.ClipFps; }
		set { animator.ClipFps = value; }
	}

	/// <summary>
	/// Returns -1 before an animator is set up.
	/// </summary>
	public int currentframe {
		get {
			if (animator != null) {
				return animator.CurrentFrame;
			}
			return -1;
		}
		set {
			if (animator != null) animator.SetFrame(value);
		}
	}

	public void gotoandplay(int num) {
		animator.PlayFromFrame (num);
		playing = true;
	}

	public void gotoandstop(int num) {
		animator.SetFrame (num);
		animator.Stop ();
		playing = false;
	}
	
	/// <summary>
	/// Reuses an existing tk2dSpriteAnimator or adds one, then reads totalframes from the clip just
	/// started.
	/// </summary>
	void setall() {
		animator = a.GetComponent<tk2dSpriteAnimator> ();
		if (animator == null) animator = a.AddComponent<tk2dSpriteAnimator>();
		animator.Library = g.foxclips [name] as tk2dSpriteAnimation;
		animator.Play (name);
		MeshRenderer renda = a.GetComponent<MeshRenderer> ();
		renda.sortingLayerName = sortinglayer;
		sprite.SortingOrder = sortingorder;
		totalframes = animator.CurrentClip.frames.Length;
	}
}
