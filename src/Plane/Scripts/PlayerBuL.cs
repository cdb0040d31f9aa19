/*
 * Moves a bullet vertically each frame at twice Record.screenSize[5] units per second. It moves up
 * while Record.setScore[9] is 1 and down otherwise, and it deactivates once it passes
 * Record.screenSize[2] in that direction.
 */
using UnityEngine;

public class PlayerBuL : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        if (Record.setScore[9] == 1)
        {
            transform.Translate(0, Time.deltaTime * 2 * Record.screenSize[5], 0);
            if (transform.position.y >= Record.screenSize[2])
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            transform.Translate(0, -Time.deltaTime * 2 * Record.screenSize[5], 0);
            if (transform.position.y <= -Record.screenSize[2])
            {
                gameObject.SetActive(false);
            }
        }
	}
}
