/*
 * Holds 100 block copies as its children and takes back Block-named children from other
 * transforms.
 */
using UnityEngine;

public class BlockPool : MonoBehaviour
{
	public GameObject block;

	void Awake ()
	{
		for(int i = 0; i < 100; i++) {
			GameObject newBlock = Instantiate(block, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
			newBlock.transform.parent = transform;
		}
	}
	
	public void ReturnBlocksToPool(Transform go)
	{
		for(int i = 0; i < go.childCount; i++) {			
			if(go.GetChild(i).name.StartsWith("Block")) {
				go.GetChild(i).parent = transform;
				// Reparenting moves the next child into index i, so i is checked again.
				i--;
			}
		}
	}
}
