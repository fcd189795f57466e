/*
 * Shows one heart per life in a row under this object, spaced heartWidth apart, and removes or
 * adds the rightmost heart as lives change.
 */
using UnityEngine;

public class LifeIndicator : MonoBehaviour {

    public GameObject heartPF;
    public int heartWidth;
    public GameObject[] hearts;
    int lives = 3;


	void Start () {
	  
	}

    public void LoseLife() {
        // Decrements first, so with 3 lives hearts[2] is destroyed; callers must keep lives above
        // zero.
        Destroy(hearts[--lives]);
    }

    public void CreateAllLives(int maxLives) {
        lives = maxLives;
        hearts = new GameObject[maxLives];
        for (int i = 0; i < maxLives; ++i) {
            hearts[i] = Instantiate(heartPF, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            hearts[i].transform.parent = gameObject.transform;
            hearts[i].GetComponent<OTSprite>().position = new Vector2(i * heartWidth, 0);
        }
    }

    public void AddLive() {
        hearts[lives] = Instantiate(heartPF, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        hearts[lives].transform.parent = gameObject.transform;
        hearts[lives].GetComponent<OTSprite>().position = new Vector2(lives * heartWidth, 0);
        lives++;
    }
}
