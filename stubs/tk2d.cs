// A plain stand-in for the tk2d renderer (2D Toolkit): sprites drawn as a blank 1x1 placeholder, sliced sprites,
// the sprite animator stepping its clip's frames with time, UI items that a host or test clicks, and the camera.
using System;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour, imesh
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public string spriteName = "";
	public int SortingOrder { get => GetComponent<MeshRenderer>().sortingOrder; set => GetComponent<MeshRenderer>().sortingOrder = value; }
	/// <summary>
	/// Only records the name. tk2d also swaps the sprite's mesh from its collection.
	/// </summary>
	public void SetSprite(string name) => spriteName = name;
	Vector2 imesh.meshsize => size;
	internal virtual Vector2 size => new Vector2(scale.x, scale.y);
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	// in pixels, a hundred to a unit
	public Vector2 dimensions = new Vector2(100, 100);
	internal override Vector2 size => new Vector2(dimensions.x * scale.x, dimensions.y * scale.y) * 0.01f;
}

public class tk2dSpriteAnimationFrame
{
	public string spriteName;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public tk2dSpriteAnimationClip GetClipByName(string name) => clips.FirstOrDefault(c => c.name == name);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public tk2dSpriteAnimationClip CurrentClip;
	bool playing, paused;
	float clock;
	float fps;

	public float ClipFps { get => fps; set => fps = value; }
	public int CurrentFrame => CurrentClip == null || CurrentClip.frames.Length == 0 ? 0 : (int)(clock * fps) % CurrentClip.frames.Length;
	public bool Playing => playing && !paused;

	public void Play(string name)
	{
		CurrentClip = Library?.GetClipByName(name);
		fps = CurrentClip?.fps ?? 0;
		PlayFromFrame(0);
	}
	public void Play()
	{
		playing = true;
		paused = false;
	}
	public void PlayFromFrame(int frame)
	{
		SetFrame(frame);
		Play();
	}
	public void Pause() => paused = true;
	public void Resume() => paused = false;
	public void Stop() => playing = false;
	public void SetFrame(int frame)
	{
		clock = fps > 0 ? (frame + 0.5f) / fps : 0;
		show();
	}

	void Update()
	{
		if (!Playing) return;
		clock += Time.deltaTime;
		show();
	}

	void show()
	{
		tk2dBaseSprite s = GetComponent<tk2dBaseSprite>();
		if (s != null && CurrentClip != null && CurrentClip.frames.Length > 0) s.SetSprite(CurrentClip.frames[CurrentFrame].spriteName);
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnClickMethodName = "";
	public event Action OnClick;

	// a tap on the item, as the UI raises it: nothing while the item or its object is off
	public void SimulateClick()
	{
		if (!isActiveAndEnabled) return;
		OnClick?.Invoke();
		if (sendMessageTarget != null && SendMessageOnClickMethodName != "") sendMessageTarget.SendMessage(SendMessageOnClickMethodName);
	}
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1;
	public static tk2dCamera Instance => FindObjectsOfType<tk2dCamera>().FirstOrDefault();
	// the view from the camera's position, bottom left, of a 1136x640 native screen at a hundred pixels a unit
	public Rect ScreenExtents => new Rect(0, 0, Screen.width * 0.01f / ZoomFactor, Screen.height * 0.01f / ZoomFactor);
}

public static class tk2dSystem
{
	/// <summary>
	/// A fixed value here. tk2d reports the platform chosen for the current screen.
	/// </summary>
	public static string CurrentPlatform => "1x";
}
