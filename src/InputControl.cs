/*
 * Shared input state that on-screen buttons write and player scripts read through the static
 * instance, which stays null until Start runs.
 */
using UnityEngine;

public class InputControl : MonoBehaviour{
	static InputControl instance;

	private int 	horizontalAxis	= 			0;
	private KeyCode keyDown		=	KeyCode.A;

	void Start () {
		  SetHorizontalAxis (0);
		  SetKeyDown(KeyCode.A);
		  instance = this;
	}

	public static InputControl GetInstance() {
		return instance;
	}
	void Update () {

	}

	public void SetKeyDown(KeyCode key){
		keyDown = key;
	}
	/// <summary>
	/// Stays true as long as the stored key matches, not only in the frame it was set.
	/// </summary>
	public bool GetKeyDown(KeyCode key){
		return keyDown == key;
	}
	public void SetHorizontalAxis(int axis){
		horizontalAxis = axis;
	}
	public int GetHorizontalAxis(){
		return horizontalAxis;
	}
}
