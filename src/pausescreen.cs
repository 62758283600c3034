using UnityEngine;

// the pause screen: the game stands still while it shows, until its button closes it
public class pausescreen:foxmovieclip{

public override void awaken(){
fox.pausegame(true);
}

public void close(){
fox.playbuttonsfx();
fox.pausegame(false);
die();
}

}
