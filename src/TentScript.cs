/*
 * Bounce tent. Whatever collides with it gets its Rigidbody2D velocity set to (9,16) or, for the
 * object named TentL, (-9,16). The tent shows a pressed sprite until the contact ends.
 */
using UnityEngine;

public class TentScript : MonoBehaviour {
	private	bool	isRight;
	private tk2dSprite	sprite;

	// Use this for initialization
	void Start () {
		isRight = true;
		// Only the exact name TentL flips the launch to the left. Every other name launches right.
		if(transform.name == "TentL") isRight = false;
		sprite	= transform.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//충돌시 반응
	void OnCollisionEnter2D(Collision2D collision){
		sprite.SetSprite("tent_Weight1");
		if(isRight)
			collision.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(9,16);
		else
			collision.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(-9,16);
		GameAudio.SFXPlay(GameAudio.SfxMopWahoo,false,0.8f);
		GameAudio.SFXPlay(GameAudio.SfxTent,false,0.4f);
	}
	//충돌완료시 반응
	void OnCollisionExit2D(Collision2D collision){
		sprite.SetSprite("tent1");
	}
}
