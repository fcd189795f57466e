using UnityEngine;

public class Portal : MonoBehaviour {
    public OTSprite egg;
    public int portalIndex;

    void Start() {

    }

    void Update() {

    }

    void OnCollisionEnter(Collision collision) {
        
        if (collision.gameObject.name == "Player") {
            // Setting currentLevel is enough; LevelManager notices the change on its next Update
            // and reskins the level.
            LevelManager.instance.currentLevel = portalIndex;
            GameController.GetInstance().ActivatePortalEffect();
            // Lays 15 eggs in a row, each centred on a block, e.g. with width 56 the first sits at
            // x 28 and the next at 84.
            for (int i = 0; i < BlockLine.numBlocks; ++i) {
                OTSprite newEgg = (OTSprite)Instantiate(egg, new Vector3(0, 0, 0), Quaternion.identity);
                newEgg.transform.parent = transform.parent;
                newEgg.position = new Vector2(BlockLine.blockWidth * i + BlockLine.blockWidth / 2f, GetComponent<OTSprite>().position.y);
            }
            // The portal removes itself so it fires only once.
            Destroy(gameObject);
        }
    }
}
