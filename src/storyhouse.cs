/*
 * Chains house pictures along the story scene. Names are taken in order from g.storyhouses while
 * that list has entries, and random housetype names after that. Once wx exceeds -hscreenwid - 1,
 * each house makes the next one 9 units lower in x. It dies when wx - wid passes hscreenwid + 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class storyhouse : foxmovieclip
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

			yield return null;		

			string nama = 	g.storyhouses.Count >0? fox.shift<string>(g.storyhouses) : fox.getrandom<string>(g.housetype, "housetype");
			fox.setpicmulti(go, nama);

			yield return null;

			GameObject bg = GameObject.Find("background");

			while(fox.scaleX(bg)>1) // wait till background loaded
			{
				yield return null;
			}
			
			// The width is measured only after the picture is set and the background wait ends,
			// because removal depends on it.
			wid = fox.getwid(tr);
			
			while(true)
			{
				if(wx  > -g.hscreenwid - 1)
				{
					fox.make ("storyhouse", x - 9, 0, tr.parent);
					uda = true;
					break;
				}			
				
				yield return null;
			}
		}
		
		
		while(true)
		{	
			yield return new WaitForSeconds(0.3f);
			if(wx-wid>g.hscreenwid + 1)
			{
				die();
			}
		}
	}
	
}
