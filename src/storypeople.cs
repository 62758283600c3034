/*
 * Builds a crowd chain. Each person joins g.stp, is scaled to 0.7, flipped, and plays an animation
 * named first from storypeopletypefirst in order and then at random. After the background wait it
 * measures itself. Every frame it tries to make one copy half a width lower in x, and after that
 * it checks every 0.3 seconds to die past the right edge plus 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class storypeople : foxmovieclip
{
	private string nama;
	private float ska;
	private bool uda = false;
	public override void started()
	{
		ska = 0.7f;
		
		StartCoroutine(begin());
	}
	private IEnumerator begin()
	{
		g.stp.Add(this);
		
		scaleX = scaleY = ska;
		
		flipX=-1;
		sortinglayer = "m2";
		
		nama = g.storypeopletypefirst.Count >0? fox.shift<string>(g.storypeopletypefirst) : fox.getrandom<string>(g.storypeopletype, "storypeopletype");
		act = nama;
		
		yield return null;
		
		GameObject bg = GameObject.Find("background");
		
		while(fox.scaleX(bg)>1) // wait till background loaded
		{
			yield return null;
		}
		wid=fox.getwid(tr);
		hei = fox.gethei(tr);


		// A count above 1 means someone was added before this person, so every person after the
		// first steps back half a width.
		if(g.stp.Count > 1)
		{
			// shift the rest of the crowd back
			x -= 0.5f * wid;
		}


		while(!uda)
		{
			cekmake();
			yield return null;
		}
		
		while(true)
		{
			cekout();			
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	void cekmake()
	{
		// Copies stop once x reaches -158 or less, which ends the crowd.
		if(wx > -g.hscreenwid - 8 && x >- 158)
		{
			fox.make ("storypeople", x-0.5f*wid, y, tr.parent);
			uda = true;
		}
	}
	void cekout()
	{
		if(wx>g.hscreenwid + 2)
		{
			die();
		}
	}
		
}
