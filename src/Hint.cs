/*
 * Pulses a hint text and two arrows after a ten-second delay. ShowHint fades all three in. The
 * first arrow's fade-in tween calls OnFadeInFinish, which builds fresh fade-out tweens and starts
 * them. The first arrow's fade-out tween calls OnFadeOutFinish, which fades everything back in.
 * The cycle then repeats with half-second fades for as long as the object exists. Only the first
 * arrow's tweens carry callbacks, and the other two follow in step.
 */
using UnityEngine;
using System.Collections;

public class Hint : MonoBehaviour {
	public OTTextSprite hintText;
	public OTSprite rightArrow1;
	public OTSprite rightArrow2;
	private OTTween tweenFadeInHintText;
	private OTTween tweenFadeOutHintText;
	private OTTween tweenFadeInRightArrow1;
	private OTTween tweenFadeOutRightArrow1;
	private OTTween tweenFadeInRightArrow2;
	private OTTween tweenFadeOutRightArrow2;

	void Start () {
		tweenFadeOutRightArrow1 = new OTTween(rightArrow1, 0.5f);
		tweenFadeOutRightArrow1.onTweenFinish = OnFadeOutFinish;
		tweenFadeInRightArrow1 = new OTTween(rightArrow1, 0.5f);
		tweenFadeInRightArrow1.onTweenFinish = OnFadeInFinish;
		tweenFadeOutRightArrow2 = new OTTween(rightArrow2, 0.5f);
		tweenFadeInRightArrow2 = new OTTween(rightArrow2, 0.5f);

		tweenFadeOutHintText = new OTTween(hintText, 0.5f);
		tweenFadeInHintText = new OTTween(hintText, 0.5f);

		// The coroutine is started by name, so renaming ShowHint breaks this call without a
		// compile error.
		StartCoroutine("ShowHint");
	}
	
	// Update is called once per frame
	void Update () {

	}

	IEnumerator ShowHint()
   {
      yield return new WaitForSeconds (10);

		tweenFadeInHintText.Tween("alpha", 0.0f, 1.0f);
		tweenFadeInRightArrow1.Tween("alpha", 0.0f, 1.0f);
		tweenFadeInRightArrow2.Tween("alpha", 0.0f, 1.0f);
		}

	void OnFadeInFinish(OTTween tween) {
		Debug.Log("FadeInFinish");
		// The new fade-out tween must get OnFadeOutFinish again, or the pulse stops after this
		// fade.
		tweenFadeOutRightArrow1 = new OTTween(rightArrow1, 0.5f);
		tweenFadeOutRightArrow1.onTweenFinish = OnFadeOutFinish;
		tweenFadeOutRightArrow2 = new OTTween(rightArrow2, 0.5f);

		tweenFadeOutHintText = new OTTween(hintText, 0.5f);

		tweenFadeOutHintText.Tween("alpha", 1.0f, 0.0f);
		tweenFadeOutRightArrow1.Tween("alpha", 1.0f, 0.0f);
		tweenFadeOutRightArrow2.Tween("alpha", 1.0f, 0.0f);
	}


	void OnFadeOutFinish(OTTween tween) {
		Debug.Log("FadeOutFinish");
		tweenFadeInRightArrow1 = new OTTween(rightArrow1, 0.5f);
		tweenFadeInRightArrow1.onTweenFinish = OnFadeInFinish;
		tweenFadeInRightArrow2 = new OTTween(rightArrow2, 0.5f);

		tweenFadeInHintText = new OTTween(hintText, 0.5f);
		tweenFadeInHintText.Tween("alpha", 0.0f, 1.0f);
		tweenFadeInRightArrow1.Tween("alpha", 0.0f, 1.0f);
		tweenFadeInRightArrow2.Tween("alpha", 0.0f, 1.0f);

		}
	}
