using UnityEngine;

// the swing of the player hanging on alan: a sway about the tilt it hangs at, which a punch makes wider
public class pendulum : foxmovieclip
{
	float tilt;
	float amp;
	int timer;
	bool swinging;

	public override void awaken()
	{
		tr.parent.GetComponent<player>().pend = this;
	}

	public void startswing()
	{
		tilt = g.p.r;
		amp = 10f;
		swinging = true;
	}

	public void stopswing()
	{
		swinging = false;
	}

	public void resettimer()
	{
		timer = 0;
	}

	public void punch(float force, bool restart)
	{
		amp += 10f * force;
		if (restart) resettimer();
	}

	public override void loop()
	{
		if (!swinging) return;
		timer++;
		amp = Mathf.Max(10f, amp * 0.98f);
		g.p.r = tilt + amp * Mathf.Sin(timer * 0.08f);
	}
}
