/*
 * Moves an enemy bullet along its local down axis at 4 times screenSize[5] per second and hides it
 * past a screen edge, chosen by its name and Record.setScore[9].
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
	void Update () {
		if(gameObject.name=="enemyBulletL") {
			if(gameObject.activeSelf)
				transform.Translate(0,-Time.deltaTime*4*Record.screenSize[5],0);
			if(Record.setScore[9]==1) {
				if(transform.position.y<=-Record.screenSize[2])
					gameObject.SetActive(false);
			}
			else {
				if(transform.position.y>=Record.screenSize[2])
					gameObject.SetActive(false);
			}
		}
		else {
			if(gameObject.activeSelf)
				transform.Translate(0,-Time.deltaTime*4*Record.screenSize[5],0);
			if(transform.position.y<=-Record.screenSize[2])
				gameObject.SetActive(false);
		}
	}
}
