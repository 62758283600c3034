/*
 * Labels an object with its number and green name, removing it once it passes four units left of
 * the camera edge.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class enemyinfo : foxmovieclip
{
	public int num;
	public bool inline;
	public bool firstinline;
	public string nama;
	public string clr;
	public TextMeshPro txt;

	public override void started()
	{
		clr=firstinline ? "<color=white>":"<color=yellow>";
		// When not in line, a dot replaces the number.
		txt.text=inline ? clr+num+"\n<size=0.4><color=green>"+nama : ".\n<size=0.4><color=green>"+nama;
		StartCoroutine(cekout());
	}

	IEnumerator cekout()
	{
		while(true)
		{
			if(x<g.camxmin-4f)
				die();
			yield return new WaitForSeconds(0.5f);
		}
	}
}
