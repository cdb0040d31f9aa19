/*
 * Runs a right-hand player plane that fires pooled bullets and explodes when touched by enemies or
 * enemy bullets. Start scales both prefabs by Record.screenSize[5], then makes eight hidden bullet
 * copies and one hidden blast. Once Record.setScore[8] becomes 1, Update starts wait2, which after
 * 0.1 s starts wait. Each wait call fires the next pooled bullet and repeats every 0.5 s. A hit
 * shows the blast, hides the plane and the other object, and writes a result into
 * Record.setScore[7].
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PlaneR : MonoBehaviour {

    private byte isFly = 1;
    private byte bulletNum;
    public GameObject[] bulletsR;
    public GameObject[] pres=new GameObject[2];
    private GameObject blast;

    // Use this for initialization
    void Start () {
        pres[0].transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        pres[1].transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        // Eight bullets at one shot per 0.5 s means each bullet object is reused after 4 s.
        bulletsR= new GameObject[8];
        for (byte i=0;i<bulletsR.Length;i++)
        {
            bulletsR[i] = Instantiate(pres[0], transform.Find("shootPointR").transform.position, transform.rotation);
            bulletsR[i].name = "bulletR";
            bulletsR[i].SetActive(false);
        }
        blast = Instantiate(pres[1], transform.position, transform.rotation);
        blast.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {
        // isFly is cleared here or on a hit, so firing starts at most once and never after the
        // plane is destroyed.
        if (Record.setScore[8] == 1 && isFly==1)
        {
            StartCoroutine(wait2());
            isFly = 0;
        }
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        switch (other.name)
        {
            case "enemy1":
            case "enemy2":
            case "enemy3":
            case "enemy4":
            case "enemy5":
            case "enemyBulletL":
            case "enemyBulletR":
                blast.transform.position = transform.position;
                blast.SetActive(true);
                gameObject.SetActive(false);
                isFly = 0;
                other.gameObject.SetActive(false);
                other.transform.position = new Vector3(0, Record.screenSize[2]+1, 0);
                if (Record.setScore[6] < 0)
                {
                    Record.setScore[7] = -1;
                }
                else
                {
                    Record.setScore[7] = -2;
                }
                break;
        }
    }
    private IEnumerator wait()
    {
        bulletsR[bulletNum].transform.position = transform.Find("shootPointR").transform.position;
        bulletsR[bulletNum].SetActive(true);
        bulletNum++;
        if (bulletNum == bulletsR.Length)
        {
            bulletNum = 0;
        }
        if (Record.setScore[3] == 1)
        {
            transform.GetComponent<AudioSource>().Play();
        }
        yield return new WaitForSeconds(0.5f);
        // Unity stops this chain of coroutines when the plane is deactivated on a hit.
        StartCoroutine(wait());
    }
    private IEnumerator wait2()
    {
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(wait());
    }
}
