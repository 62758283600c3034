/*
 * Pops a bonus name after a delay, jiggles it, then floats it upward while fading it out before
 * removing it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class popbonusname:foxmovieclip{
public string str;
public float delay;
GameObject go1;
TMPro.TextMeshPro t1;
public float waktu=1f;

public override void started(){
go1=getchild("text1").gameObject;
t1=go1.GetComponent<TMPro.TextMeshPro>();
t1.text=str;

StartCoroutine(waitandpop(delay,waktu));
// The coroutine runs only up to its first wait, so this hide still takes effect before the text is
// meant to appear.
go1.SetActive(false);
}

IEnumerator waitandpop(float delay,float waktu){
yield return new WaitForSeconds(delay);
go1.SetActive(true);
fox.jiggle(tr,1.8f,1f,.8f,1,true,0);
yield return new WaitForSeconds(waktu);
tr.DOLocalMoveY(go.transform.position.y+.5f,.2f).SetEase(Ease.InQuad);
t1.DOFade(0,.2f).OnComplete(die);
}

}
