using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Scrolls upward with the game speed, and is recycled to the bottom once it passes y 450.
/// </summary>
public class BlockLine : MonoBehaviour {

	public GameObject[] blocks;
	public OTSprite egg;
	public OTSprite blueCrystal;
	public OTSprite redCrystal;
	public OTSprite	stonePortal;
	public OTSprite metalPortal;
	public OTSprite icePortal;
	public OTSprite	lavaPortal;
	public OTSprite	treePortal;
	private int crystal;
	private bool hasPortal;

	/// <summary>
	/// 15 blocks 56 wide at x = i * 56 give left edges from 0 to 784, so a row 840 wide.
	/// </summary>
	public static int numBlocks = 15;
	public static float blockWidth = 56.0f;
	/// <summary>
	/// A single generator with a fixed seed serves every line, so the sequence of hole and item
	/// layouts can be reproduced.
	/// </summary>
	public static System.Random rd = new System.Random(1234);

	// Use this for initialization
	void Start () {
		crystal = GameController.GetInstance().crystal;
		hasPortal = GameController.GetInstance().instantiatePortal;
		// The flag is cleared straight away, so only one line takes the portal requested by
		// GameController.
		GameController.GetInstance().instantiatePortal = false;
		this.createLineWithHoles(rd.Next(2,4));
	}
	
	// Update is called once per frame
	void Update () {
		// atualiza a posicao da linha bloco
		transform.Translate(0, GameController.GetInstance().ySpeed * Time.deltaTime, 0);

		// cria nova linha e destroi esta
		if(transform.position.y >= 450)
		{
			// The line re-enters at the bottom before this one is destroyed, so the number of
			// lines on screen stays the same.
			GameController.GetInstance().InsertNewLine(-450);	
			Destroy(this.gameObject);
		}
	}

	/*
	* Metodo para criar uma linha sem nenhum buraco
	*/ 
	private void createDefaultLine()
	{
		// cria os 15 blocos da linha
		for (int i = 0; i < numBlocks; i++) 
		{
			// gera um numero aleatorio dentro do array GameObject[] blocks 
			int blockIndex = UnityEngine.Random.Range(0, blocks.Length);
			
			// instancia o bloco aleatorio na cena
			GameObject newBlock = Instantiate (blocks[blockIndex], new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

			// seta o pai
			newBlock.transform.parent = gameObject.transform;

			// seta a posicao na cena
			newBlock.GetComponent<OTSprite>().position = new Vector2((i * blockWidth), 0);
		}
	}

	/*
	* Destroi a linha e coloca os blocos no pool
	*/
	void OnDestroy()
	{
		Debug.Log ("Destructing line");
		// Unity's bool check also fails for a destroyed pool, for example while the scene unloads.
		if (LevelManager.instance.blockPool) {
			LevelManager.instance.blockPool.ReturnBlocksToPool(transform);
		}
	}

	/*
	* Metodo para criar uma linha com buracos
	*/ 
	private void createLineWithHoles(int numHoles)
	{
		//vector guarda as posicoes da linha de blocos que nao receberao um bloco
		List<int> holes = new List<int> (numHoles);

		// gera um numero aletaorio de buracos e de posicoes
		for (int i = 0; i < numHoles; i++) {
			// A repeated draw is dropped, so the 2 or 3 holes requested can end up as fewer.
			int posHole = rd.Next(0, numBlocks);
			
			// evita que um buraco seja duplicado
			if (!holes.Contains (posHole)) {
				holes.Add (posHole);
			}
		}

		// escolhe uma posicao aleatoria que estara o ovo
		int eggHole;
		// The egg is drawn only from slots that have a block, so it always sits on top of one.
		do {
			eggHole = rd.Next(0, numBlocks);
		} while (holes.Contains(eggHole));

		// escolhe um cristal
		int crystalHole = -1;
		if (crystal != 0) {

			// verifica se trocou os buracos
			do {
				crystalHole = rd.Next(0, numBlocks);
			} while (holes.Contains(crystalHole) || crystalHole == eggHole);
		}

		// Up to 3 holes plus the egg and crystal fill at most 5 of 15 slots, so each redraw loop
		// always ends.
		int portalKind = -1;
		int portalHole = -1;
		if(hasPortal) {
			
			portalKind = -1;
			// Draws 0 to 4 and redraws while it equals LevelManager.instance.currentLevel.
			do{
				portalKind = rd.Next(0,5);
			}while(portalKind == LevelManager.instance.currentLevel);
			
			// verifica se trocou os buracos 
			portalHole = -1;
			do{ 
				portalHole = rd.Next(0, numBlocks);
			}while(holes.Contains(portalHole) || portalHole == eggHole || portalHole == crystalHole);
		}
		
		
		// cria os 15 blocos da linha
		for (int i = 0; i < numBlocks; i++) 
		{
			// verifica se esta posicao esta na lista de buracos
			if(!holes.Contains(i))
			{	
				// instancia o bloco aleatorio na cena
				GameObject newBlock = LevelManager.instance.GetRandomBlock();
				// seta o pai
				newBlock.transform.parent = gameObject.transform;

				// seta a posicao na cena
				newBlock.GetComponent<OTSprite>().position = new Vector2((i * blockWidth), 0);

				//verifica se aquela posicao eh a posicao em que o ovo aparecera
				if(eggHole == i)
				{
					OTSprite newEgg = (OTSprite)Instantiate (egg, new Vector3(0, 0, 0), Quaternion.identity);
					newEgg.transform.parent = gameObject.transform;
					// mostra na posicao do bloco vazio
					newEgg.position = new Vector2( newBlock.GetComponent<OTSprite>().position.x + 25.0f, newBlock.GetComponent<OTSprite>().position.y +30.0f);
				}
				else if(crystal != 0 && crystalHole == i){
					OTSprite newCrystal;
					int posY;
					if(crystal == 1){	//blue
						newCrystal = (OTSprite)Instantiate (blueCrystal, new Vector3(0, 0, 0), Quaternion.identity);
						posY = 30;
					}else{	// red
						newCrystal = (OTSprite)Instantiate (redCrystal, new Vector3(0, 0, 0), Quaternion.identity);
						posY = 20;
					}

					// The crystal is centred on the block, 28 right; blue sits 30 up, red 20 up.
					newCrystal.transform.parent = gameObject.transform;
					// mostra na posicao do bloco vazio
					newCrystal.position = new Vector2( newBlock.GetComponent<OTSprite>().position.x + blockWidth/2, newBlock.GetComponent<OTSprite>().position.y + posY);
				}else if(hasPortal && portalHole == i)
				{
					// Starts as stonePortal, so a value that matches no case still gives a portal.
					OTSprite portalPrefab = stonePortal;
					switch(portalKind)
					{
					case 0:
						portalPrefab = stonePortal;
						break;
					case 1:
						portalPrefab = metalPortal;
						break;
					case 2:
						portalPrefab = icePortal;
						break;
					case 3:
						portalPrefab = lavaPortal;
						break;
					case 4:
						portalPrefab = treePortal;
						break;
					}
					OTSprite newPortal = (OTSprite)Instantiate(portalPrefab, new Vector3(0,0,0), Quaternion.identity);
					newPortal.transform.parent = gameObject.transform;
					//Mostra na posicao do bloco vazio
					newPortal.position = new Vector2(newBlock.GetComponent<OTSprite>().position.x + blockWidth/2, newBlock.GetComponent<OTSprite>().position.y + 28.0f);
				}
			}
		}
	}
}
