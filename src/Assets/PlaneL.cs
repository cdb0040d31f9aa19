/*
 * Controls the left player plane. Once Record.setScore[8] becomes 1, it fires from a pool of eight
 * bulletL objects every 0.5 seconds, and a collision with any enemy or enemy bullet destroys it.
 * Its loss is reported through setScore[6] so left-side enemies can clear their bullets.
 */
using UnityEngine;
using System.Collections;
public class PlaneL : MonoBehaviour {
	private byte isFly=1;
	private byte bulletNum=0;
	public GameObject[] bulletsL;
	private GameObject blast;
	public GameObject[] pres=new GameObject[2];
	void Start() {
		pres[0].transform.localScale=new Vector3(Record.screenSize[5],Record.screenSize[5],1);
		pres[1].transform.localScale=new Vector3(Record.screenSize[5],Record.screenSize[5],1);
		bulletsL=new GameObject[8];
		for(byte i=0;i<bulletsL.Length;i++) {
			bulletsL[i]=Instantiate(pres[0],transform.Find("shootPointL").transform.position,transform.rotation);
			bulletsL[i].name="bulletL";
			bulletsL[i].SetActive(false);
		}
		blast=Instantiate(pres[1],transform.position,transform.rotation);
		blast.SetActive(false);
	}
	void Update () {
		// Dropping isFly to 0 makes the firing chain start only once.
		if(Record.setScore[8]==1 && isFly==1) {
			StartCoroutine(wait2());
			isFly=0;
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		switch(other.name) {
			case "enemy1":
			case "enemy2":
			case "enemy3":
			case "enemy4":
			case "enemy5":
			case "enemyBulletL":
			case "enemyBulletR":
				blast.transform.position=transform.position;
				blast.SetActive(true);
				gameObject.SetActive(false);
				isFly=0;
				other.gameObject.SetActive(false);
				other.transform.position=new Vector3(0,Record.screenSize[2]+1,0);
				// Writes -1 when setScore[7] is already negative and -2 otherwise. Either value is
				// negative, which is what Enemy3 and Enemy4 check.
				if(Record.setScore[7]<0)
					Record.setScore[6]=-1;
				else
					Record.setScore[6]=-2;
				break;
		}
	}
	IEnumerator wait() {
		bulletsL[bulletNum].transform.position=transform.Find("shootPointL").transform.position;
		bulletsL[bulletNum].SetActive(true);
		bulletNum++;
		if(bulletNum==bulletsL.Length)
			bulletNum=0;
		if(Record.setScore[3]==1)
			transform.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.5f);
		// Loops with no stop condition and ends only when the GameObject is deactivated, which
		// stops its coroutines.
		StartCoroutine(wait());
	}
	IEnumerator wait2() {
		yield return new WaitForSeconds(0.1f);
		StartCoroutine(wait());
	}
}
