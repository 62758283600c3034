/*
 * Awards a combo bonus. It picks a message by score range, adds the bonus to g.score, shows it,
 * then shrinks away after waktu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class popscoremessage:foxmovieclip{
public TMPro.TextMeshPro txt1;
public TMPro.TextMeshPro txt2;
public int num;
public float waktu;

public override void started(){
for(int i=0;i<g.scorerange.Count;i++){
// Uses the first range that num is below, and if none matches txt1 keeps its text.
if(num<g.scorerange[i]){//message
txt1.text=I2.Loc.LocalizationManager.GetTermTranslation(g.scoremessage[i]);
break;
}}//for
int bonus=0;
// Bonus is pts times num times (num+1), for example num 3 and pts 10 give 20+40+60 = 120.
for(int i=1;i<=num;i++)bonus+=i*2*g.pts;
g.score+=bonus;
txt2.text="+"+bonus;
fox.jiggle(tr,1.6f,1,.8f,1);
fox.playsound("zbonusscore");
StartCoroutine(begin());
}

IEnumerator begin(){
yield return new WaitForSeconds(waktu);
tr.DOScale(new Vector3(.001f,.001f,.001f),.15f).SetUpdate(true);
yield return new WaitForSeconds(.15f);
//die
die();
}

}
