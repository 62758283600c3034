/*
 * Chains trees forward toward the camera. When bgnow is 4 a tree uses a half-scale fair tree and a
 * random extra gap; otherwise it uses a plain tree. Each tree sinks randomly, waits a frame, and
 * once wx is within camxmax + 3 makes the next tree one width plus xadd ahead. Every 0.5 seconds
 * it checks whether it has fallen behind camxmin and dies if so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tree1 : foxmovieclip
{
	private float xadd;
	private float ypos;

	private bool uda = false;

	void OnEnable()
	{
		StartCoroutine(cekout());
	}
	private IEnumerator cekout()
	{
		if(!uda)
		{
			// ypos keeps the height from before the random drop. Each copy therefore starts from
			// the same base rather than sinking further every time.
			ypos = y;

			if(g.bgnow == 4) //fair
			{
				sprite.scale = new Vector3(0.5f,0.5f,0.5f);
				// In the fair the gap ranges from 0.5 of overlap to 1.5 extra. Elsewhere xadd
				// stays 0.
				xadd = -0.5f + fox.randomf(2);
				y -= fox.randomf(1);
				fox.setpic(go, fox.getrandom<string>(g.fairtreetype, "fairtreetype"));
			}
			else
			{
				y-=fox.randomf(1.6f);
				fox.setpic(go, fox.getrandom<string>(g.treetype, "treetype"));
			}	
			
			yield return null; //	return null był aby rozmiar właczyl dostosowal sie przed wzieciem rozmiaru
			wid = fox.getwid(tr);
			
			while(true)
			{
				// make a tree ahead near camera
				
				if(wx < g.camxmax + 3)
				{
					fox.make ("tree1", x + wid + xadd, ypos, tr.parent);
					uda = true;
					break;
				}
				
				yield return null;
			}
		}
		
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			if(wx + wid + 1 < g.camxmin - 1)
			{				
				die();
			}
		}
	}
}
