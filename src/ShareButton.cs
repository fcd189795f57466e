/*
 * Opens a browser share dialog for the current score. Hover shows frame 15, and exit or release
 * restores frame 14. A left press builds the dialog URL from fixed URL-escaped fields plus a
 * summary containing GameController.collectedEggs.
 */
using UnityEngine;

public class ShareButton : MonoBehaviour {
	private string  appId = "YOUR_FACEBOOK_APP_ID";
	private string  title = WWW.EscapeURL("Minha pontuação no jogo - Dragon's Mom!");
	private string  caption = WWW.EscapeURL("Jogue agora e tente coletar mais ovos de dragão do que eu!");
	private string  url = WWW.EscapeURL("http://www.game-studio.example/dragons-mom");
	private string  redirectUri = WWW.EscapeURL("http://www.game-studio.example/dragons-mom");
	private string  image = WWW.EscapeURL("http://www.game-studio.example/images/images-facebook/_DMFacebook.jpg");
	private string summary;
	private OTSprite sprite;

	// Use this for initialization
	void Start () {
		sprite = GetComponent<OTSprite>();
		
		sprite.InitCallBacks(this);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void onMouseEnterOT(OTObject owner) 
	{
		sprite.frameIndex = 15; 
	}
	
	public void onMouseExitOT(OTObject owner) {
		sprite.frameIndex = 14;
	}
	
	public void OnInput(OTObject owner) {
		if (Input.GetMouseButtonDown (0)) {
			// The summary is rebuilt on each press so it carries the egg count at the moment of
			// the click. It is escaped like the other fields because it becomes a query value.
			summary = WWW.EscapeURL("Eu ajudei o mago Aldus a coletar " + GameController.collectedEggs + " ovos de dragão! E você, quantos consegue coletar?");
			Application.OpenURL("https://www.facebook.com/dialog/feed?app_id="+appId+"&link=" + url + "&picture=" + image + "&name="+title + "&caption=" + caption +"&description=" + summary + "&redirect_uri=" + redirectUri);
		} else if(Input.GetMouseButtonUp(0)) {
			sprite.frameIndex = 14;
		}
	}
}
