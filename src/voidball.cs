/*
 * An enemy for the void areas. begin counts it in g.voidenemycount, gives it a random rotation and
 * height, bobs it down by floatrange in an endless yoyo tween, and sets g.nextperson for the
 * makevoidballs spawner. It lives until bgnow falls to 10 or below. hit pays 50 times the
 * multiplier in coins before dying.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class voidball : enemy
{
	int state=0;
	
	float floatrange;
	
	
	public override void started()
	{
		StartCoroutine(begin());
	}
	private IEnumerator begin()
	{
		initenemy();
		
		state = 0;
		g.voidenemycount ++;
		r = fox.random(360);
		
		floatrange  =0.2f + fox.randomf(0.3f);
		
		y = g.ylandnormal + 0.4f + floatrange + fox.randomf(4);				
		tr.DOLocalMoveY(y - floatrange, 0.5f + fox.randomf(0.5f)).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetDelay(fox.randomf(0.5f));

		if(g.voidenemycount > 50)
		{
			// After 50 balls, each one shrinks by up to min(0.4, 0.01 times enemycount) and gets a
			// gap of 1 plus up to min(6, 0.1 times nextperson). Example: nextperson 80 gives a cap
			// of 6, so a gap of 1 to 7.
			float s = 1-fox.randomf(Mathf.Min(0.4f, 0.01f * g.enemycount));			
			fox.setscale(tr, s,s);
			
			g.nextperson = x + 1 + fox.randomf(Mathf.Min(6, 0.1f * g.nextperson));
		}
		else
		{
			// The first 50 balls sit 1 unit apart.
			g.nextperson = x + 1;
		}
		
		yield return null;

		if(fox.random(100) > 50)
		{
			flipX = -1;
		}
		if(fox.random(100) > 50)
		{
			flipY = -1;
		}		
				
		yield return null;	

		while(g.bgnow>10) // if we go to other area
		{
			yield return null;
		}

		die();
	}
	
	public override void hit()
	{		
		int pts = 50;

		fox.playsound("zvobounce" + digits);
		fox.playsound("zvoidball");
		
		fox.make ("fxexplosion1", x,y);

		commonclass.makecoins(go, pts*g.multiplier, 0.3f);
		commonclass.popcoins(pts*g.multiplier, x, y);

		die();
	}
}
