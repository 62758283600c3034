using UnityEngine;

// an invader of the space rows: the first of a row leads, bobbing along; each other one follows the one before it
public class movinginvader : enemy
{
	public GameObject leader;
	float gap;
	float ybase;

	public override void started()
	{
		initenemy();
		g.spaceenemycount++;
		xs = 0.1f;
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
}
