using UnityEngine;

public class PlayerBuR : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        transform.Translate(0, Time.deltaTime * 2 * Record.screenSize[5], 0);
        // Deactivated rather than destroyed so the pooled bullet can be reused.
        if (transform.position.y >= Record.screenSize[2])
        {
            gameObject.SetActive(false);
        }
	}
}
