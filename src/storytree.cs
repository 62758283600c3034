/*
 * Chains trees with a random picture, sinking each one by up to 0.7. Each tree makes the next 1.2
 * to 2.2 units lower in x, so the spacing is irregular. It dies once wx - wid passes hscreenwid +
 * 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class storytree : foxmovieclip
{
	private bool uda = false;

	void OnEnable()
	{
		StartCoroutine(cekout());
	}
	private IEnumerator cekout()
	{
		if(!uda)
		{
			y = -fox.randomf(0.7f);
			
			fox.setpic(go, fox.getrandom<string>(g.treetype, "treetype"));
			
			yield return null;
			GameObject bg = GameObject.Find("background");

			while(fox.scaleX(bg)>1) // wait till background loaded
			{
				yield return null;
			}
			
			wid = fox.getwid(tr);
			
			while(true)
			{
				if(wx  > -g.hscreenwid - 1)
				{
					// The copy goes to y 0 and chooses its own random drop.
					fox.make ("storytree",x-1.2f-fox.randomf(1),0, tr.parent); // next tree must move left
					uda = true;
					break;
				}			
				
				yield return null;
			}
		}
		
		while(true)
		{
			yield return new WaitForSeconds(0.3f);
			if(wx - wid > g.hscreenwid + 1)
			{
				die();
			}
		}
	}
}
