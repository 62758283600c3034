/*
 * Popmessage variant showing a coin total that removes itself after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class popcoins:popmessage{
public int total=100;

/// <summary>
/// Overrides started entirely, so the base delay, sorting and pop animation do not run here.
/// </summary>
public override void started(){
tmp.text=total+"<size=0.1> </size><sprite=1>";
StartCoroutine(begin());
}

IEnumerator begin(){
yield return new WaitForSeconds(1.5f);
die();
}

}
