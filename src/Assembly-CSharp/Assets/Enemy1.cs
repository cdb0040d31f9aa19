/*
 * Drives one enemy plane: while flagged to fly, it moves along its local down axis each frame,
 * fires pooled bullets from its "enemyShoot" child every 0.8 s, and deactivates itself once it
 * passes the screen edge. A hit by an object named "bulletL" or "bulletR" shows a pooled blast,
 * deactivates and parks both objects off-screen, and adds 10 to the matching score in
 * Record.setScore. IsLeftRight must be set before Start runs, and setting IsFly to 1 launches the
 * plane; Update then starts the firing coroutine once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy1 : MonoBehaviour
{
    /// <summary>
    /// Index 0 is the bullet prefab and index 1 the blast prefab; Start scales both by
    /// Record.screenSize[5] before cloning them.
    /// </summary>
    public GameObject[] pres = new GameObject[2];
    /// <summary>
    /// 子弹对象数组
    /// </summary>
    public GameObject[] bullets;
    /// <summary>
    /// 0 is idle, 1 is launch requested and 2 is flying with the firing loop running; Update moves
    /// the plane for any value above 0.
    /// </summary>
    private byte isFly;
    /// <summary>
    /// Pool slot that fires next, cycling through 0..4.
    /// </summary>
    private byte bulletNum;
    private GameObject blast;
    /// <summary>
    /// 0 marks a left-side enemy and anything else a right-side one; it picks the bullet names and
    /// which side's game-over clears the bullets.
    /// </summary>
    private byte isLeftRight;
    public byte IsFly
    {
        set { isFly = value; }
    }

    /// <summary>
    /// Start reads this only once to name the pooled bullets, so it has no effect on names if it is
    /// assigned after Start.
    /// </summary>
    public byte IsLeftRight
    {
        set { isLeftRight = value; }
    }
    void Start()
    {
        pres[0].transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1f);
        pres[1].transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1f);
        // Five bullets are reused round-robin, so no more than five of this plane's shots are
        // visible at once.
        bullets = new GameObject[5];
        for (byte a = 0; a < bullets.Length; a++)
        {
            bullets[a] = Instantiate(pres[0], transform.Find("enemyShoot").transform.position, transform.rotation);
            if (isLeftRight == 0)
            {
                bullets[a].name = "enemyBulletL";
            }
            else
            {
                bullets[a].name = "enemyBulletR";
            }
            bullets[a].SetActive(false);
        }
        // One blast instance is created up front and moved to each hit position instead of being
        // spawned per hit.
        blast = Instantiate(pres[1], transform.position, transform.rotation);
        blast.SetActive(false);
    }
    void Update()
    {
        if (isFly > 0)
        {
            if (isLeftRight == 0)
            {
                // Translate uses local axes, so the world direction depends on the plane's
                // rotation; mode 1 of Record.setScore[9] tests the bottom edge, the other mode
                // tests the top edge and parks the plane at the bottom.
                if (Record.setScore[9] == 1)
                {
                    // Speed is 2 * screenSize[5] units per second, scaled by deltaTime, so at
                    // scale 1 it covers 2 units per second at any frame rate.
                    transform.Translate(0, -Time.deltaTime * 2 * Record.screenSize[5], 0);
                    // Example: with screenSize[2] = 5 (the camera half-height) and screenSize[5] =
                    // 1, the plane hides once y <= -6 and is parked at y = 6.
                    if (transform.position.y <= -Record.screenSize[2] - Record.screenSize[5])
                    {
                        transform.position = new Vector3(0, Record.screenSize[2] + Record.screenSize[5], 0);
                        gameObject.SetActive(false);
                        // Deactivating the object also stops the running wait coroutine, so a
                        // later IsFly = 1 starts firing afresh.
                        isFly = 0;
                    }
                }
                else
                {
                    transform.Translate(0, -Time.deltaTime * 2 * Record.screenSize[5], 0);
                    if (transform.position.y >= Record.screenSize[2] + Record.screenSize[5])
                    {
                        transform.position = new Vector3(0, -Record.screenSize[2] - Record.screenSize[5], 0);
                        gameObject.SetActive(false);
                        isFly = 0;
                    }
                }
            }
            else
            {
                transform.Translate(0, -Time.deltaTime * 2 * Record.screenSize[5], 0);
                if (transform.position.y <= -Record.screenSize[2] - Record.screenSize[5])
                {
                    transform.position = new Vector3(0, Record.screenSize[2] + Record.screenSize[5], 0);
                    gameObject.SetActive(false);
                    isFly = 0;
                }
            }
        }
        // This runs after the movement step; switching to 2 means the firing loop is started only
        // once per launch.
        if (isFly == 1)
        {
            StartCoroutine(wait());
            isFly = 2;
        }

        // A negative setScore[6] means the left side is out, so every bullet of the left enemies
        // is hidden on each frame from then on.
        if (Record.setScore[6] < 0 && isLeftRight == 0)
        {
            for (byte a = 0; a < bullets.Length; a++)
            {
                bullets[a].SetActive(false);
            }
        }
        if (Record.setScore[7] < 0 && isLeftRight == 1)
        {
            for (byte a = 0; a < bullets.Length; a++)
            {
                bullets[a].SetActive(false);
            }
        }

    }
    /// <summary>
    /// 子弹与飞机碰撞判断
    /// </summary>
    /// <param name="other"></param>
    void OnTriggerEnter2D(Collider2D other)
    {
        // A "bulletL" hit shows the blast where the plane was, deactivates the plane and the
        // bullet, moves both off-screen, and adds 10 to setScore[4].
        if (other.name == "bulletL")
        {
            blast.transform.position = transform.position;
            blast.SetActive(true);
            gameObject.SetActive(false);
            // The parking spot depends on the mode: above the top edge in mode 1 and below the
            // bottom edge otherwise, one unit past the camera half-height.
            if (Record.setScore[9] == 1)
            {
                transform.position = new Vector3(0, Record.screenSize[2] + 1, 0);
            }
            else
            {
                transform.position = new Vector3(0, -Record.screenSize[2] - 1, 0);
            }
            other.gameObject.SetActive(false);
            other.transform.position = new Vector3(0, Record.screenSize[2] + Record.screenSize[5], 0);
            Record.setScore[4] += 10;
        }
        // A "bulletR" hit credits setScore[5] instead, and the plane is parked above the top edge
        // in every mode.
        if (other.name == "bulletR")
        {
            blast.transform.position = transform.position;
            blast.SetActive(true);
            gameObject.SetActive(false);
            transform.position = new Vector3(0, Record.screenSize[2] + Record.screenSize[5], 0);
            other.gameObject.SetActive(false);
            other.transform.position = new Vector3(0, Record.screenSize[2] + 1, 0);
            Record.setScore[5] += 10;
        }
    }
    /// <summary>
    /// Fires the next pooled bullet, waits 0.8 s, then starts a fresh copy of itself; the chain
    /// ends when isFly is 0 or the object is deactivated.
    /// </summary>
    IEnumerator wait()
    {
        if (isFly > 0)
        {
            bullets[bulletNum].transform.position = transform.Find("enemyShoot").transform.position;
            bullets[bulletNum].SetActive(true);
            // bulletNum is a byte, and wrapping it at bullets.Length keeps it within 0..4.
            bulletNum++;
            if (bulletNum == bullets.Length)
            {
                bulletNum = 0;
            }
            yield return new WaitForSeconds(0.8f);
            StartCoroutine(wait());
        }
    }
}
