/*
 * Runs the end-of-round results display. started settles coins and the high score at once, then
 * starts a coroutine that waits 1.5 seconds and tweens txt1 from zero up to the score. When that
 * count finishes, tweencomplete jiggles the number, shows the new-best banner if one was earned,
 * and chains a second count of g.got into txt2 after a 0.3 second delay.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TMPro;

public class endinfo : foxmovieclip
{
	public TextMeshPro txt1;
	public TextMeshPro txt2;
	public TextMeshPro txt3;
	public GameObject newbestscore;
	public GameObject confetti;
	bool newbest;
	int startcoins;

	public override void started()
	{
		txt1.text="0";
		txt2.text="0";
		txt3.text=g.highscore.ToString();
		startcoins=g.coins;
		g.coins+=g.got;
		if(g.score>g.highscore)
		{
			// A first-ever score raises the high score but does not count as a new best, so the
			// banner and confetti stay hidden.
			if(g.highscore>0)
				newbest=true;
			g.highscore=g.score;
		}
		commonclass.savehighscore();
		if(g.score>=25000)
			commonclass.achievement(5);
		StartCoroutine(begin());
	}

	IEnumerator begin()
	{
		var stats=fox.find("statistics");
		if(stats!=null)
		{
			fox.disablebuttonsinchildren(stats);
			stats.transform.DOLocalMove(new Vector2(0,2),0.5f,false).SetEase(Ease.InQuad).SetRelative(true);
		}
		yield return new WaitForSeconds(1.5f);
		// With a zero score neither count runs, because the coin count is only started from
		// tweencomplete.
		if(g.score>0)
		{
			// Small values count faster: a score of 5 takes 0.3 s, 20 takes 0.8 s, and 30 or more
			// takes 1.4 s.
			float time=1.4f;
			if(g.score<10)
				time=0.3f;
			if(g.score>=10 && g.score<30)
				time=0.8f;
			float start=0;
			float finish=g.score;
			DOTween.To(tweenupdate,start,finish,time).OnComplete(tweencomplete);
		}
	}

	void tweenupdate(float value)
	{
		txt1.text=value.ToString("0");
		fox.playsound("zcount",1f,0f);
	}

	void tweenupdate2(float value)
	{
		txt2.text=value.ToString("0");
		fox.playsound("zcount",1f,0f);
	}

	void tweencomplete()
	{
		fox.jiggle(txt1.transform,1.6f,1f,0.8f,1);
		fox.playsound("ztink",1f,0f);
		if(newbest)
		{
			newbestscore.SetActive(true);
			confetti.SetActive(true);
			fox.playsound("zfanfare",1f,0f);
		}
		if(g.got>0)
		{
			float start=0;
			float finish=g.got;
			float time=1.4f;
			if(g.got<10)
				time=0.3f;
			if(g.got>=10 && g.got<30)
				time=0.8f;
			DOTween.To(tweenupdate2,start,finish,time).SetDelay(0.3f).OnComplete(tweencomplete2);
		}
	}

	void tweencomplete2()
	{
		fox.jiggle(txt2.transform,1.6f,1f,0.8f,1);
		fox.playsound("ztink",1f,0f);
	}

	void tweencomplete3()
	{
		fox.jiggle(txt2.transform,1.6f,1f,0.8f,1);
		fox.playsound("ztink",1f,0f);
	}


}
