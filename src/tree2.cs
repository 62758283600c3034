/*
 * Chains trees forward in the same way as tree1. In the fair a tree is scaled to 0.3 with up to
 * 0.5 extra gap. Each copy is placed one width plus up to 1 plus xadd ahead, at this tree's
 * current y. Every 0.5 seconds it checks whether it has fallen behind camxmin and dies if so.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class tree2 : foxmovieclip
{
	private float xadd;

	private bool uda = false;

	void OnEnable()
	{
		StartCoroutine(cekout());
	}
	private IEnumerator cekout()
	{
		if(!uda)
		{
			if(g.bgnow == 4) // fair
			{
				sprite.scale = new Vector3(0.3f,0.3f,0.3f);
				xadd = fox.randomf(0.5f);
				y-=fox.randomf(0.1f);
				fox.setpic(go, fox.getrandom<string>(g.fairtreetype, "fairtreetype"));
			}
			else
			{
				fox.setpic(go, fox.getrandom<string>(g.treetype, "treetype"));
			}	
			
			yield return null; //	return null był aby rozmiar właczyl dostosowal sie przed wzieciem rozmiaru
			
			wid = fox.getwid(tr);
			
			while(true)
			{
				// make a tree ahead near camera
				
				if(wx < g.camxmax + 3)
				{
					fox.make ("tree2", x + wid + fox.randomf(1) + xadd, y, tr.parent);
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
