using UnityEngine;

// an invader of the space rows: the first of a row leads, bobbing along under the player at twice his run;
// each other one follows the one before it. Landed on, it pays and explodes as a void ball does; the last one
// clears the stage.
public class movinginvader : voidball
{
	public GameObject leader;
	float gap;
	float ybase;

	public override void started()
	{
		initenemy();
		g.spaceenemycount++;
		xs = 0.24f;
		ybase = y;
		if (leader) gap = fox.x(leader) - x;
	}

	public override void loop()
	{
		if (leader)
		{
			x = fox.x(leader) - gap;
			y += (fox.y(leader) - y) / 4f;
		}
		else
		{
			x += xs;
			y = ybase + 0.3f * Mathf.Sin(Time.time * 4f);
		}
	}

	public override void hit()
	{
		base.hit();
		g.spaceenemycount--;
		if (g.spaceenemycount == 0)
		{
			fox.make("popstageclear", 0f, 0f, g.camera.transform);
			commonclass.makecoins(go, g.spaceclearbonus, 0.3f);
		}
	}
}
