/*
 * Shows a trampoline animation on layer m4. It dies once wx + 2 is below camxmin - 1, meaning more
 * than 3 units left of the camera's left edge.
 */
using UnityEngine;

public class trampoline : foxmovieclip
{
	public override void started()
	{
		sortinglayer = "m4";
		sortingorder = 0;
		fox.attachani("trampoline", 0, 0, tr);
	}
	
	public override void loop()
	{
		cekout();
	}
	void cekout()
	{
		if(wx+2 < g.camxmin - 1)
		{
			die();
		}
	}
}
