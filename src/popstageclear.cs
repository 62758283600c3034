/*
 * Shows the stage-clear bonus and plays coin sounds at random intervals after half a second, then
 * a countdown triggers the fanfare and the coin rain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class popstageclear:foxmovieclip {
public TMPro.TextMeshPro txt;

public override void started(){
d=50;
txt.text=" "+g.spaceclearbonus+"<size=0.17><sprite=3>";
StartCoroutine("coinsound");
}

/// <summary>
/// d starts at 50, so the fanfare plays on loop 20 and the coin rain on loop 50.
/// </summary>
public override void loop(){
d-=1;
if(d==30)fox.playsound("zfanfare");
if(d==0)fox.make("coinrain",0,0,tr,"all");
if(g.bgnow<=10)die();
}

IEnumerator coinsound(){
yield return new WaitForSeconds(.5f);
while(true){
yield return new WaitForSeconds(.05f+fox.randomf(.15f));
fox.playsound("z8bitcoin");
}
}

public void zpopup1(){fox.playsound("zpopup1");}

}
