/*
 * Walks a menu sprite back and forth between x 700 and x -650 at 150 units per second, flipping
 * its running animation at each end, and quits on Escape.
 */
using UnityEngine;

public class MageMenu : MonoBehaviour {
    private OTAnimatingSprite sprite;
    int direction;
    int endPos;

    // Use this for initialization
    void Start() {
        direction = 1;
        endPos = 700;
        sprite = (OTAnimatingSprite)GetComponent("OTAnimatingSprite");
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Application.Quit();
        }
        if (direction == 1 && transform.position.x < endPos ||
            direction == -1 && transform.position.x > endPos) {
            transform.Translate(direction * 150 * Time.deltaTime, 0, 0);
        }
        else {
            // The frameset's last letter gives the direction, so "RunningR" becomes "RunningL";
            // the sprite does not move on this turning frame.
            sprite.animationFrameset =  sprite.animationFrameset[sprite.animationFrameset.Length-1] == 'R' ? "RunningL" : "RunningR";
            direction *= -1;
            if (endPos > 0) {
                endPos = -650;
            }
            else {
                endPos = 700;
            }
        }
    }
}
