/*
 * Sways an object between random angles on alternating sides. Each swing's duration scales with
 * its angle, and a random wait separates swings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class randomrotation:foxmovieclip{//detailsway
public int randomwait;
public float maxangle;
float targetangle;
float anglenow;
float duration;
bool flip;

public override void started(){
flip=fox.random(100)>50;
anglenow=targetangle=0;
StartCoroutine(rotate());
}

IEnumerator rotate(){
while(true){
randomtween();
while(DOTween.IsTweening(tr))yield return new WaitForSeconds(.5f);
yield return new WaitForSeconds(randomwait);
}
}

void randomtween(){
flip=!flip;
anglenow=targetangle;
// Toggling flip alternates the sign, so swings cross zero.
targetangle=flip ? fox.randomf(maxangle) : -fox.randomf(maxangle);
// A move from 10 to -20 degrees spans 30, giving 0.9 seconds.
duration=.03f*Mathf.Abs(targetangle-anglenow);
tr.DOLocalRotateQuaternion(fox.quaternion(targetangle),duration).SetEase(Ease.InOutQuad);
}

}
