/*
 * Void rocks drift 0.005 units lower in x each unpaused frame, at height 2.5 minus 0.2 times
 * random(10). Once a rock is one width inside the hscreenwid edge it makes the next at screenwid
 * plus up to 3. It keeps drifting until it is off the left side or bgnow falls to 10 or below,
 * then dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class voidrock : foxmovieclip
{
	private float xs;
	private bool uda = false;
	
	void OnEnable()
	{
		StartCoroutine(cekout());
	}
	private IEnumerator cekout()
	{
		if(!uda)
		{
			y = 2.5f - fox.random(10)*0.2f;
			
			xs = -0.005f;
			
			fox.setpic(go, fox.getrandom<string>(g.voidrocktype, "voidrocktype"));
			
			yield return null;
			
			wid = fox.getwid(tr);									
			while(true)
			{
				move();

				if(wx < g.hscreenwid  - wid)
				{
					fox.make ("voidrock", g.screenwid + fox.randomf(3), 2.5f - fox.random(10)*0.2f, tr.parent);
					uda = true;
					break;
				}			
				
				yield return null;
			}
		}
		
		while(g.bgnow>10)
		{
			move();

			if(wx + wid + 1 < -g.hscreenwid)
			{				
				break;
			}
			yield return null;
		}
		
		die();
	}
	void move()
	{
		if(g.paused == 1)
		{
			return;
		}

		x += xs;
	}
}
