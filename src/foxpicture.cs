/*
 * Sets its picture by object name, plus its sorting layer and order, and applies a pivot only when
 * one pivot value is nonzero.
 */
using UnityEngine;

public class foxpicture : foxmovieclip {

	public float pivotX;
	public float pivotY;
	
	public override void started () {
		setall ();
	}

	void setall() {
		fox.setpic (sprite, name);
		fox.setsortinglayer (sprite, sortinglayer);
		fox.setsortingorder (sprite, sortingorder);
		if (pivotX != 0 || pivotY != 0) fox.setpivot (tr, pivotX, pivotY);
	}
}
