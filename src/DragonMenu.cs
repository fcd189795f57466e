using UnityEngine;

public class DragonMenu : MonoBehaviour {
	public OTAnimatingSprite mage;
	private OTAnimatingSprite sprite;
	private int direction;
	private float endPos;	
	// Use this for initialization
	void Start () {
		direction = 1;
		endPos = 700;
		sprite = (OTAnimatingSprite)GetComponent("OTAnimatingSprite");
	}

	// Update is called once per frame
	void Update () {
		// Translate works in local space, so after the 180° turn the same +x step goes the other
		// way; it patrols between 700 and -650.
		if(direction == 1 && transform.position.x < endPos || direction == -1 && transform.position.x > endPos){
			transform.Translate( 150 * Time.deltaTime,0 ,0);
		}else{
			transform.Rotate(0, 180f , 0);
			direction *= -1;
			// se destino positivo
			if(endPos > 0)
				endPos = -650;
			else
				endPos = 700;
		}
	}
}
