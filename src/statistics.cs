/*
 * Keeps the score, coin and multiplier texts in step with g.score, g.got and g.multiplier. Each
 * TextMeshPro is rewritten only when its cached value differs from the current one, so unchanged
 * frames cost nothing.
 */
using UnityEngine;

using TMPro;

public class statistics : foxmovieclip
{
	private TextMeshPro scoretext;
	private TextMeshPro coinstext;
	private TextMeshPro multitext;
	
	private int scorenow;
	private int coinsnow;
	private int multinow;

	private float energynow;
	
	public override void started()
	{
		// -999 forces the first loop to write both texts. multinow 0 does the same against a
		// multiplier that starts at 1.
		scorenow=coinsnow=-999;

		energynow = g.energy1;

		multinow = 0;		
					
		scoretext = getchild("score").GetComponent<TextMeshPro>();
		coinstext = getchild("coins").GetComponent<TextMeshPro>();
		multitext = getchild("multiplier").GetComponent<TextMeshPro>();
	}
	public override void loop()
	{
		cekcoins();
		cekscore();
		cekmultiplier();
	}
	void cekscore()
	{
		if(scorenow != g.score)
		{
			scorenow = g.score;
			scoretext.text = g.score.ToString();
		}
	}
	void cekcoins()
	{
		if(coinsnow != g.got)
		{
			coinsnow = g.got;
			coinstext.text = "<sprite=3>" + g.got;
		}
	}
	void cekmultiplier()
	{
		if(multinow != g.multiplier)
		{
			multinow = g.multiplier;
			
			// Multiplier 1 shows nothing, while 3 shows x3. Each change also jiggles the text.
			multitext.text = g.multiplier == 1? string.Empty : "x"+g.multiplier;
			fox.jiggle(multitext.transform, 1.6f, 1, 0.8f, 1, true);
		}
	}
}
