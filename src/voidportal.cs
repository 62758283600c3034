/*
 * Registers itself as g.portal and sits 5 units ahead of the player at height 5.5. It follows the
 * player's x on each unpaused frame while g.p.ys stays at zero or above, and stays put after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class voidportal : foxmovieclip
{
	public override void started()
	{
		g.portal = this;
		StartCoroutine(begin());
	}
	private IEnumerator begin()
	{
		x = g.p.x + 5;
		y = 5.5f;
		
		yield return null;
		while(g.p.ys >=0)
		{
			yield return null;
			if(g.paused == 0)
			{
				move();
			}
		}
	}
	
	void move()
	{
		x = g.p.x + 5;
	}
}
