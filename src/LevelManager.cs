/*
 * Holds per-level backgrounds and block looks. Each Level supplies a texture and the first frame
 * of its block variants. Tagged blocks are given new random variants whenever currentLevel
 * changes.
 */
using System;
using UnityEngine;

[Serializable]
public class Level
{
	public String name = "default";
	public Texture texture;
	public int frame;

}

public class LevelManager : MonoBehaviour {
		



	/// <summary>
	/// With a fixed seed, variants follow the same sequence on every run; the field is shared by
	/// all instances.
	/// </summary>
	private static System.Random rd = new System.Random (5666); 	
    private int lastLevel;
    public int currentLevel =0;
    public Level[] levels;
    public OTSprite background;
    public GameObject genericBlock;
	public BlockPool blockPool;
    public static LevelManager instance;
	public int blockVariations = 4;


	void Start () {

		   instance = this;
	       lastLevel = currentLevel;
	       UpdateBackground ();
	}

	public GameObject GetRandomBlock() {
				// The upper bound is exclusive, so with frame 8 and 4 variations a block shows one
				// of frames 8 to 11.
				int frameBlock = rd.Next (0, blockVariations);	
				// Returns the pool's first child without detaching it, so calls made without
				// moving that child return the same object.
				GameObject 	block = blockPool.transform.GetChild (0).gameObject;
				OTSprite tBlockSprite = block.GetComponent<OTSprite> ();

				tBlockSprite.frameIndex = levels [currentLevel].frame + frameBlock; 
				return block;
	}



    public void UpdateBackground() {
        background.texture = levels[currentLevel].texture;
		GameObject[] tBlocks = GameObject.FindGameObjectsWithTag ("Block");

		foreach ( GameObject tblock in tBlocks ){
						int frameBlock = rd.Next (0, blockVariations);
						tblock.GetComponent<OTSprite> ().frameIndex = levels [currentLevel].frame + frameBlock; 
				}
    }


	void Update () {
	      if (currentLevel != lastLevel){
	          UpdateBackground ();
	          lastLevel = currentLevel;
	      }

	}
}
