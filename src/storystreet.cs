/*
 * Tiles the street the same way as the fence, using a fixed width of 14.20. Once wx exceeds
 * -hscreenwid - 1 it makes one copy a width lower in x. It then checks every 0.3 seconds and dies
 * past hscreenwid + 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class storystreet : foxmovieclip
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
			GameObject bg = GameObject.Find("background");

			while(fox.scaleX(bg)>1) // wait till background loaded
			{
				yield return null;
			}
			
			yield return null;

			wid = 14.20f;			
			
			while(true)
			{
				if(wx  > -g.hscreenwid - 1)
				{
					fox.make ("storystreet", x - wid, 0, tr.parent);
					uda = true;
					break;
				}			
				
				yield return null;
			}			
		}
		
		while(true)
		{
			yield return new WaitForSeconds(0.3f);
			if(wx>g.hscreenwid + 1)
			{
				die();
			}
		}
	}
}
