/*
 * Shows the current multiplier, jiggles, shrinks after 1.6 seconds and dies. A multiplier of 2 or
 * more also triggers achievement 3.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class popmultiplier:foxmovieclip {
public TMPro.TextMeshPro txt;
public I2.Loc.LocalizedString multiplier;

public override void started(){
txt.text=string.Format(multiplier,g.multiplier);
fox.jiggle(tr,1.6f,1,.8f,1);
fox.playsound("zbonusmax");
StartCoroutine(begin());
}

IEnumerator begin(){
yield return new WaitForSeconds(1.6f);
tr.DOScale(new Vector3(.001f,.001f,.001f),.5f).SetUpdate(true);
// Dies 0.15 seconds into the 0.5-second shrink.
yield return new WaitForSeconds(.15f);
if(g.multiplier>=2)commonclass.achievement(3);
//die
die();
}

}
