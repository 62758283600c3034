using UnityEngine;
public class wall : foxmovieclip
{
	public override void started()
	{
		// resize bounds so no person get thru walls
		if(go.GetComponent<BoxCollider2D>())
		{
			// Matches the collider to the sprite bounds so people can't pass through.
			go.GetComponent<BoxCollider2D>().size = fox.getbounds(go).size;
		}
	}
}
