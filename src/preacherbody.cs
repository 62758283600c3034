/*
 * Faces the preacher's body the same way as its grandparent transform's x scale.
 */
using UnityEngine;

public class preacherbody:foxmovieclip{

Transform pr;

public override void started(){
// Both variants get the same offset, so swapping them in loop does not shift the body.
act="preacherbody2";fox.setpos(actgo,-.27f,.5f);
act="preacherbody1";fox.setpos(actgo,-.27f,.5f);
pr=tr.parent.parent;
}

public override void loop(){
act=fox.scaleX(pr)>0 ? "preacherbody1" : "preacherbody2";
}

}
