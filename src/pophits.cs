/*
 * Shows a hit count and score, jiggles them, and removes itself after 0.8 seconds.
 */
using UnityEngine;

public class pophits:foxmovieclip{
public int got;
public int skor;
public string message;
public GameObject hits;
public GameObject txt;
public TMPro.TextMeshPro tmphits;
public TMPro.TextMeshPro tmptxt;

public override void started(){
// The child references are looked up at start, replacing any values assigned to the public fields.
hits=getchild("hits").gameObject;
txt=getchild("text").gameObject;
tmphits=hits.GetComponent<TMPro.TextMeshPro>();
tmptxt=txt.GetComponent<TMPro.TextMeshPro>();
tmphits.text=got+" Hits!";
tmptxt.text=skor+"";
fox.jiggle(tr,2f,1f,.9f,1,true,0);//jiggle(Transform objek,float tweenduration,float animation,float easeovershoot,int cekfx=1,bool rel=false,float delay=0)
fox.coroutine(die,.8f);//function,delay,unscaledtime
}

}
