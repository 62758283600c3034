/*
 * Credits screen whose close button is the only enabled button until closing re-enables the rest.
 */
using UnityEngine;

public class popcredits:foxmovieclip {
public tk2dUIItem buttonclose;

public override void started(){
fox.cekscreenextents();
fox.disableallbuttons(4);
if(buttonclose!=null)fox.enablebutton(buttonclose);
if(buttonclose!=null)buttonclose.OnClick+=close;
}

public void close(){
fox.enableallbuttons(4);
fox.playbuttonsfx();
die();
}

}
