/*
 * Runs a split-screen round in which fireballs fly from off-screen toward a left and a right earth
 * and players tap them for points. Button 7 or 8 sets isStart, and the next Update calls
 * creatFireball, which re-arms itself through the wait coroutine and reuses five pooled fireballs
 * per side. Update also turns touches into hits, shows the scores and reacts to the side states
 * that BirdL and EarthR write into Record.setScore: 1 alive, -2 just died, -1 dead. pillarButtons
 * drives pause, resume, restart, menu and the music and sound toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EarthMain : MonoBehaviour
{
    /// <summary>
    /// 0 when idle. pillarButtons sets 1 for single player or 2 for two-player, and Update consumes
    /// the value once to start the spawn chain.
    /// </summary>
    private byte isStart;
    /// <summary>
    /// Next pool slot to fill or reuse on each side. It wraps to 0 at the array length, so slots
    /// are reused oldest first.
    /// </summary>
    private byte indexL;
    private byte indexR;
    /// <summary>
    /// Number of pool slots created so far; it rises to 5 and then stays there. The hit and hide
    /// loops stop at it, so they never read an empty slot.
    /// </summary>
    private byte isFinishL;
    private byte isFinishR;
    /// <summary>
    /// 0 treats touch 0 as the left player's finger in two-touch play, and 1 swaps the touches. It
    /// is set when a single touch hits a fireball.
    /// </summary>
    private byte isLR;
    /// <summary>
    /// Picked once per scene; an interstitial is shown on leaving only when it is 8.
    /// </summary>
    private int adNum; 
    private int fireballArea;
    private int fireballCount;
    /// <summary>
    /// Delay in seconds before the next spawn, recomputed from fireballCount on each spawn.
    /// </summary>
    private float fireballTime;
    private float fireballPosition;
    private float fireballAngle;
    /// <summary>
    /// Spawn bounds filled in Start: inner x, outer x, top edge, bottom edge, y just past the top
    /// or bottom, and x just past the outer side.
    /// </summary>
    private float[] points = new float[6];
    /// <summary>
    /// Set when a side scores a hit and cleared when a touch ends, so a held finger scores at most
    /// once.
    /// </summary>
    private bool isLockL;
    private bool isLockR;
    private Vector3 wp;
    private Vector2 touchPos;
    private Vector3 wp2;
    private Vector2 touchPos2;
    private admob.Admob ad;
    /// <summary>
    /// Pending UIwait coroutine, kept so a later pause or resume can cancel it.
    /// </summary>
    private Coroutine uiWait;
    /// <summary>
    /// Fixed pools of five fireballs per side, filled lazily by creatFireball.
    /// </summary>
    private GameObject[] fireballsL;
    private GameObject[] fireballsR;
    public Camera mainCamera;
    public GameObject backGroundL, backGroundR;
    public GameObject earthL, earthR;
    public GameObject prefs;
    public GameObject scoreL, scoreR;
    public GameObject dead;
    public GameObject start, end, setting;
    /// <summary>
    /// The text children of these nine buttons are relabelled by initialization and by the music
    /// and sound toggles.
    /// </summary>
    public GameObject[] buttons = new GameObject[9];
   
    private void Start()
    {
        // Zero gravity means 2D physics bodies move only where the scripts move them.
        Physics2D.gravity = new Vector2(0, 0);
        isStart = 0;
        // Random.Range with ints excludes its maximum, giving 7 or 8 here and 5 to 8 below. The
        // interstitial chance in pillarButtons is therefore 1 in 2 or 1 in 4.
        if (Record.setScore[1] == 0)
        {
            adNum = Random.Range(7, 9);
        }
        else
        {
            adNum = Random.Range(5, 9);
        }

        admob.Admob.Instance().initAdmob("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID", "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID");
        ad = admob.Admob.Instance();
        // Loads the interstitial ahead of time so it can be ready when the player leaves the
        // scene.
        if (!ad.isInterstitialReady())
        {
            ad.loadInterstitial();
        }

        prefs.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        if (Record.setScore[2] == 0)
        {
            backGroundL.GetComponent<AudioSource>().Stop();
        }

        // With screenSize[2] = 5 and screenSize[5] = 1, fireballs spawn at y = ±6.5, which is 1.5
        // units past the top or bottom edge.
        points[0] = 0.4f * Record.screenSize[5];
        points[1] = Record.screenSize[3];
        points[2] = Record.screenSize[2];
        points[3] = -Record.screenSize[2];
        points[4] = Record.screenSize[2] + 1.5f * Record.screenSize[5];
        points[5] = Record.screenSize[3] + 1.5f * Record.screenSize[5];

        // The orthographic size is the camera's half-height, so screenSize[2] and its negative are
        // the top and bottom edges stored in points.
        mainCamera.orthographicSize = Record.screenSize[2];
        backGroundL.transform.localScale = new Vector3(Record.screenSize[4], Record.screenSize[5]);
        backGroundR.transform.localScale = backGroundL.transform.localScale;
        // The two halves sit mirrored about x = 0, and each earth is placed on its half's centre.
        // With screenSize[0] = 1080 the halves are at x = ±2.7.
        backGroundL.transform.position = new Vector3(-Record.screenSize[0] * 0.0025f, 0, 0);
        backGroundR.transform.position = new Vector3(Record.screenSize[0] * 0.0025f, 0, 0);
        earthL.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        earthR.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        earthL.transform.position = backGroundL.transform.position;
        earthR.transform.position = backGroundR.transform.position;

        initialization();
        // Both scores start at 0 and both side states start at 1, alive.
        Record.setScore[4] = 0;
        Record.setScore[5] = 0;
        Record.setScore[6] = 1;
        Record.setScore[7] = 1;

        // The pools stay empty until creatFireball instantiates into them.
        fireballsL = new GameObject[5];
        fireballsR = new GameObject[5];
    }

    private void Update()
    {
        // Nothing below runs until a mode is chosen. pillarButtons sets setScore[8] to 1, and
        // clears it before any scene load.
        if(Record.setScore[8] == 1)
        {
            //开启定时器
            if (isStart == 1)
            {
                // Starts the self-repeating spawn chain exactly once; resetting isStart keeps
                // later frames from starting a second chain.
                creatFireball();
                isStart = 0;
            }
            else if (isStart == 2)
            {
                // Two-player start mirrors the left score's y, turns it 180 degrees and
                // right-aligns it before starting the chain.
                scoreL.transform.position = new Vector3(scoreL.transform.position.x, -scoreL.transform.position.y, scoreL.transform.position.z);
                scoreL.transform.rotation = Quaternion.Euler(0, 0, 180);
                scoreL.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                creatFireball();
                isStart = 0;
            }

            //触摸判断
            if (Input.touchCount == 1 && Time.timeScale > 0)
            {
                wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                touchPos = new Vector2(wp.x, wp.y);
                // Both locks must be clear, so after any hit no further hit counts until the touch
                // ends.
                if (!isLockL && !isLockR)
                {
                    //如果第一根手指触摸到了东西
                    for (byte i = 0; i < isFinishL; i++)
                    {
                        // OverlapPoint returns the collider under the touch, and only active
                        // fireballs can match. A hit stops the ball's movement, hides it and adds
                        // 10 to the left score.
                        if (fireballsL[i].GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos))
                        {
                            isLockL = true;
                            fireballsL[i].GetComponent<Fireball>().IsMove = 0;
                            fireballsL[i].SetActive(false);
                            //计数加10
                            Record.setScore[4] = Record.setScore[4] + 10;
                            // Records which side finger 0 belongs to. A left hit by finger 0 gives
                            // 0 and by another finger gives 1; the right-pool loop below uses the
                            // opposite mapping.
                            if (Input.GetTouch(0).fingerId == 0)
                            {
                                isLR = 0;
                            }
                            else 
                            {
                                isLR = 1;
                            }
                        }
                    }
                    for (byte i = 0; i < isFinishR; i++)
                    {
                        if (fireballsR[i].GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos))
                        {
                            isLockR = true;
                            fireballsR[i].GetComponent<Fireball>().IsMove = 0;
                            fireballsR[i].SetActive(false);
                            //计数加10
                            Record.setScore[5] = Record.setScore[5] + 10;
                            if (Input.GetTouch(0).fingerId == 0)
                            {
                                isLR = 1;
                            }
                            else
                            {
                                isLR = 0;
                            }
                        }
                    }
                }
                // Lifting the finger clears both locks.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    isLockL = false;
                    isLockR = false;
                }
            }
            // With two fingers, each touch is tested against one pool only, chosen by isLR, so
            // each finger scores only on its assigned side.
            if (Input.touchCount == 2 && Time.timeScale > 0)
            {
                if (isLR == 0)
                {
                    // With isLR 0, touch 0 checks the left pool and touch 1 the right.
                    wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    touchPos = new Vector2(wp.x, wp.y);
                    wp2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                    touchPos2 = new Vector2(wp2.x, wp2.y);
                    if (!isLockL)
                    {
                        //如果第一根手指触摸到了东西
                        for (byte i = 0; i < isFinishL; i++)
                        {
                            if (fireballsL[i].GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos))
                            {
                                isLockL = true;
                                fireballsL[i].GetComponent<Fireball>().IsMove = 0;
                                fireballsL[i].SetActive(false);
                                //计数加10
                                Record.setScore[4] = Record.setScore[4] + 10;
                            }
                        }
                    }
                        if (!isLockR)
                        {
                            for (byte i = 0; i < isFinishR; i++)
                            {
                                if (fireballsR[i].GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos2))
                                {
                                    isLockR = true;
                                    fireballsR[i].GetComponent<Fireball>().IsMove = 0;
                                    fireballsR[i].SetActive(false);
                                    //计数加10
                                    Record.setScore[5] = Record.setScore[5] + 10;
                                }
                            }
                        }
                }
                else if (isLR == 1)
                {
                    // With isLR 1 the touches are swapped: touch 1 checks the left pool and touch
                    // 0 the right.
                    wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                    touchPos = new Vector2(wp.x, wp.y);
                    wp2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    touchPos2 = new Vector2(wp2.x, wp2.y);
                    if (!isLockL)
                    {
                        //如果第一根手指触摸到了东西
                        for (byte i = 0; i < isFinishL; i++)
                        {
                            if (fireballsL[i].GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos))
                            {
                                isLockL = true;
                                fireballsL[i].GetComponent<Fireball>().IsMove = 0;
                                fireballsL[i].SetActive(false);
                                //计数加10
                                Record.setScore[4] = Record.setScore[4] + 10;
                            }
                        }
                    }
                    if (!isLockR)
                    {
                        for (byte i = 0; i < isFinishR; i++)
                        {
                            if (fireballsR[i].GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos2))
                            {
                                isLockR = true;
                                fireballsR[i].GetComponent<Fireball>().IsMove = 0;
                                fireballsR[i].SetActive(false);
                                //计数加10
                                Record.setScore[5] = Record.setScore[5] + 10;
                            }
                        }
                    }
                }
                // Either touch ending clears both locks, not just the lock of that touch's side.
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    isLockL = false;
                    isLockR = false;
                }
                if (Input.GetTouch(1).phase == TouchPhase.Ended)
                {
                    isLockL = false;
                    isLockR = false;
                }
            }
            //左侧没死
            if (Record.setScore[6] > 0)
            {
                // A state above 0 means alive: the score text is refreshed and the earth spins at
                // 20 degrees per second.
                scoreL.GetComponent<Text>().text = Record.setScore[4].ToString();
                earthL.transform.Rotate(0, 0, Time.deltaTime * 20);//转动
            }
            else if (Record.setScore[6] < 0)
            {
                // Once the side is dead, every created fireball on it is hidden each frame.
                for (byte i = 0; i < isFinishL; i++)
                {
                    //左侧小球消失
                    fireballsL[i].SetActive(false);
                }
            }
            //右侧没死
            if (Record.setScore[7] > 0)
            {
                // Same as the left, using setScore[7] for the state and setScore[5] for the score.
                scoreR.GetComponent<Text>().text = Record.setScore[5].ToString();
                earthR.transform.Rotate(0, 0, Time.deltaTime * 20);//转动
            }
            else if (Record.setScore[7] < 0)
            {
                for (byte i = 0; i < isFinishR; i++)
                {
                    //右侧小球消失
                    fireballsR[i].SetActive(false);
                }
            }
            //游戏结束
            if (Record.setScore[6] < 0 && Record.setScore[7] < 0)
            {
                // Both sides dead: the higher score wins and the end panel shows it. setScore[1]
                // == 0 picks the English text.
                if (Record.setScore[4] > Record.setScore[5])
                {
                    if (Record.setScore[1] == 0)
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "Left win";
                    }
                    else 
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "左边胜出";
                    }
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[4].ToString();
                }
                else if (Record.setScore[4] < Record.setScore[5])
                {
                    if (Record.setScore[1] == 0)
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "Right win";
                    }
                    else 
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "右边胜出";
                    }
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                }
                else if (Record.setScore[4] == Record.setScore[5])
                {
                    if (Record.setScore[1] == 0)
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "Draw";
                    }
                    else 
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "平  局";
                    }
                    // On a draw both scores are equal, so the right score stands for either.
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                }
                end.SetActive(true);
            }
            //有一侧死亡
            else if (Record.setScore[6] == -2)
            {
                // -2 is handled only once: switching it to -1 shows the one-side-dead panel a
                // single time while the other side keeps playing.
                Record.setScore[6] = -1;
                if (Record.setScore[9] == 2)
                {
                    // In two-player mode the panel for a left death is flipped about the x axis.
                    dead.transform.rotation = Quaternion.Euler(180, 0, 0);
                }
                dead.SetActive(true);
            }
            else if (Record.setScore[7] == -2)
            {
                Record.setScore[7] = -1;
                // For a right death the panel's x is mirrored so it appears over the other half.
                dead.transform.position = new Vector3(-dead.transform.position.x, dead.transform.position.y, dead.transform.position.z);
                dead.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Labels the nine buttons in English when setScore[1] is 0 and in Chinese otherwise. The music
    /// and sound labels follow setScore[2] and setScore[3].
    /// </summary>
    private void initialization()
    {
        if (Record.setScore[1] == 0)
        {
            buttons[0].GetComponentInChildren<Text>().text = "Restart";
            buttons[1].GetComponentInChildren<Text>().text = "Menu";
            buttons[2].GetComponentInChildren<Text>().text = "Return";
            buttons[3].GetComponentInChildren<Text>().text = "Restart";
            if (Record.setScore[2] == 0)
            {
                buttons[4].GetComponentInChildren<Text>().text = "Music Off";
            }
            else
            {
                buttons[4].GetComponentInChildren<Text>().text = "Music On";
            }
            if (Record.setScore[3] == 0)
            {
                buttons[5].GetComponentInChildren<Text>().text = "Sound Off";
            }
            else
            {
                buttons[5].GetComponentInChildren<Text>().text = "Sound On";
            }
            buttons[6].GetComponentInChildren<Text>().text = "Menu";
            buttons[7].GetComponentInChildren<Text>().text = "Single Player";
            buttons[8].GetComponentInChildren<Text>().text = "Two Player";
        }
        else 
        {
            buttons[0].GetComponentInChildren<Text>().text = "重    玩";
            buttons[1].GetComponentInChildren<Text>().text = "菜    单";
            buttons[2].GetComponentInChildren<Text>().text = "返回游戏";
            buttons[3].GetComponentInChildren<Text>().text = "重    玩";
            if (Record.setScore[2] == 0)
            {
                buttons[4].GetComponentInChildren<Text>().text = "音乐  关";
            }
            else
            {
                buttons[4].GetComponentInChildren<Text>().text = "音乐  开";
            }
            if (Record.setScore[3] == 0)
            {
                buttons[5].GetComponentInChildren<Text>().text = "音效  关";
            }
            else
            {
                buttons[5].GetComponentInChildren<Text>().text = "音效  开";
            }
            buttons[6].GetComponentInChildren<Text>().text = "菜    单";
            buttons[7].GetComponentInChildren<Text>().text = "单人模式";
            buttons[8].GetComponentInChildren<Text>().text = "双人模式";
        }
    }

    /// <summary>
    /// Spawns one fireball per living side, then schedules itself again through wait. One call
    /// therefore starts a chain that ends only when setScore[8] is no longer 1.
    /// </summary>
    private void creatFireball()
    {
        //开启定时器
        if (Record.setScore[8] == 1)
        {
            // A dead side gets no new fireballs, but the chain keeps running while setScore[8]
            // stays 1.
            if (Record.setScore[6] > 0)
            {
                //未到最大值，实例化添加
                if (isFinishL < fireballsL.Length)
                {
                    // Random.Range(1, 4) gives 1, 2 or 3: above the top edge, below the bottom
                    // edge, or past the outer left edge. Each ball is rotated to the angle of the
                    // line from the left earth to its spawn point.
                    fireballArea = Random.Range(1, 4);
                    switch (fireballArea)
                    {
                        case 1:
                            fireballPosition = Random.Range(-points[1], -points[0]);
                            // Example: a spawn 3 units directly above the earth gives Atan2(3, 0)
                            // = 90 degrees.
                            fireballsL[indexL] = Instantiate(prefs, new Vector3(fireballPosition, points[4], 0), Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(points[4] - earthL.transform.position.y, fireballPosition - earthL.transform.position.x) * Mathf.Rad2Deg)));
                            break;
                        case 2:
                            fireballPosition = Random.Range(-points[1], -points[0]);
                            fireballsL[indexL] = Instantiate(prefs, new Vector3(fireballPosition, -points[4], 0), Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(-points[4] - earthL.transform.position.y, fireballPosition - earthL.transform.position.x) * Mathf.Rad2Deg)));
                            break;
                        case 3:
                            fireballPosition = Random.Range(points[2], points[3]);
                            fireballsL[indexL] = Instantiate(prefs, new Vector3(-points[5], fireballPosition, 0), Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(fireballPosition - earthL.transform.position.y, -points[5] - earthL.transform.position.x) * Mathf.Rad2Deg)));
                            break;
                    }
                    // Counts created slots; once the count reaches 5, the else branch reuses slots
                    // instead.
                    isFinishL++;
                    // The name picks the ball's target in Fireball and is what EarthR checks for
                    // on the right side.
                    fireballsL[indexL].name = "ballL";
                    fireballsL[indexL].GetComponent<Fireball>().IsMove = 1;
                    if (Record.setScore[3] == 1)
                    {
                        fireballsL[indexL].GetComponent<AudioSource>().Play();
                    }
                }
                else
                {
                    // When the pool is full, the oldest slot at indexL is moved to a new spawn
                    // point, reactivated and set moving again, whether or not it was hit.
                    fireballArea = Random.Range(1, 4);
                    switch (fireballArea)
                    {
                        case 1:
                            fireballPosition = Random.Range(-points[1], -points[0]);
                            fireballsL[indexL].transform.position = new Vector3(fireballPosition, points[4], 0);
                            fireballsL[indexL].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(points[4] - earthL.transform.position.y, fireballPosition - earthL.transform.position.x) * Mathf.Rad2Deg));
                            break;
                        case 2:
                            fireballPosition = Random.Range(-points[1], -points[0]);
                            fireballsL[indexL].transform.position = new Vector3(fireballPosition, -points[4], 0);
                            fireballsL[indexL].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(-points[4] - earthL.transform.position.y, fireballPosition - earthL.transform.position.x) * Mathf.Rad2Deg));
                            break;
                        case 3:
                            fireballPosition = Random.Range(points[2], points[3]);
                            fireballsL[indexL].transform.position = new Vector3(-points[5], fireballPosition, 0);
                            fireballsL[indexL].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(fireballPosition - earthL.transform.position.y, -points[5] - earthL.transform.position.x) * Mathf.Rad2Deg));
                            break;
                    }
                    fireballsL[indexL].SetActive(true);
                    fireballsL[indexL].GetComponent<Fireball>().IsMove = 1;
                    if (Record.setScore[3] == 1)
                    {
                        fireballsL[indexL].GetComponent<AudioSource>().Play();
                    }
                }
                // Advances the ring, so slot 4 is followed by slot 0.
                indexL++;
                if (indexL == fireballsL.Length)
                {
                    indexL = 0;
                }
            }
            //右侧判断
            if (Record.setScore[7] > 0)
            {
                // The right side mirrors the left: x is drawn from the positive range, and area 3
                // spawns past the outer right edge.
                if (isFinishR < fireballsR.Length)
                {
                    fireballArea = Random.Range(1, 4);
                    switch (fireballArea)
                    {
                        case 1:
                            fireballPosition = Random.Range(points[0], points[1]);
                            fireballsR[indexR] = Instantiate(prefs, new Vector3(fireballPosition, points[4], 0), Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(points[4] - earthR.transform.position.y, fireballPosition - earthR.transform.position.x) * Mathf.Rad2Deg)));
                            break;
                        case 2:
                            fireballPosition = Random.Range(points[0], points[1]);
                            fireballsR[indexR] = Instantiate(prefs, new Vector3(fireballPosition, -points[4], 0), Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(-points[4] - earthR.transform.position.y, fireballPosition - earthR.transform.position.x) * Mathf.Rad2Deg)));
                            break;
                        case 3:
                            fireballPosition = Random.Range(points[2], points[3]);
                            fireballsR[indexR] = Instantiate(prefs, new Vector3(points[5], fireballPosition, 0), Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(fireballPosition - earthR.transform.position.y, points[5] - earthR.transform.position.x) * Mathf.Rad2Deg)));
                            break;
                    }
                    isFinishR++;
                    fireballsR[indexR].name = "ballR";
                    fireballsR[indexR].GetComponent<Fireball>().IsMove = 1;
                    if (Record.setScore[3] == 1)
                    {
                        fireballsR[indexR].GetComponent<AudioSource>().Play();
                    }
                }
                else
                {
                    fireballArea = Random.Range(1, 4);
                    switch (fireballArea)
                    {
                        case 1:
                            fireballPosition = Random.Range(points[0], points[1]);
                            fireballsR[indexR].transform.position = new Vector3(fireballPosition, points[4], 0);
                            fireballsR[indexR].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(points[4] - earthR.transform.position.y, fireballPosition - earthR.transform.position.x) * Mathf.Rad2Deg));
                            break;
                        case 2:
                            fireballPosition = Random.Range(points[0], points[1]);
                            fireballsR[indexR].transform.position = new Vector3(fireballPosition, -points[4], 0);
                            fireballsR[indexR].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(-points[4] - earthR.transform.position.y, fireballPosition - earthR.transform.position.x) * Mathf.Rad2Deg));
                            break;
                        case 3:
                            fireballPosition = Random.Range(points[2], points[3]);
                            fireballsR[indexR].transform.position = new Vector3(points[5], fireballPosition, 0);
                            fireballsR[indexR].transform.rotation = Quaternion.Euler(new Vector3(0, 0, Mathf.Atan2(fireballPosition - earthR.transform.position.y, points[5] - earthR.transform.position.x) * Mathf.Rad2Deg));
                            break;
                    }
                    fireballsR[indexR].SetActive(true);
                    fireballsR[indexR].GetComponent<Fireball>().IsMove = 1;
                    if (Record.setScore[3] == 1)
                    {
                        fireballsR[indexR].GetComponent<AudioSource>().Play();
                    }
                }
                indexR++;
                if (indexR == fireballsR.Length)
                {
                    indexR = 0;
                }
            }

            // The spawn interval shortens as calls add up: calls 1 to 19 wait 1.5 s, 20 to 60 wait
            // 1 s, and 61 onward wait 0.5 s.
            fireballCount++;
            if (fireballCount < 20)
            {
                fireballTime = 1.5f;
            }
            else if (fireballCount > 60)
            {
                fireballTime = 0.5f;
            }
            else
            {
                fireballTime = 1;
            }

            // The chain continues even with both sides dead; it just skips the spawns.
            StartCoroutine(wait());
        }
    }

    //按钮方法
    public void pillarButtons(int index)
    {
        // Called with the pressed button's index. A click sound plays first if sound is on, and
        // any other index does nothing more.
        if (Record.setScore[3] == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        switch (index)
        {
            // Pause: the settings panel grows over 0.5 s, music pauses, and any pending UIwait is
            // replaced by one that freezes time.
            case 1:
                setting.SetActive(true);
                iTween.ScaleTo(setting, new Vector3(1, 1, 1), 0.5f);
                backGroundL.GetComponent<AudioSource>().Pause();
                if (uiWait != null)
                {
                    StopCoroutine(uiWait);
                }
                uiWait = StartCoroutine(UIwait(2));
                break;
            case 2:
                // Resume: time restarts first so UIwait's scaled wait can run. Music resumes only
                // if enabled, and the panel is hidden after 0.5 s.
                Time.timeScale = 1;
                if (Record.setScore[2] == 1)
                {
                    backGroundL.GetComponent<AudioSource>().Play();
                }
                iTween.ScaleTo(setting, new Vector3(0.01f, 0.01f, 1), 0.5f);
                // Cancels a pending freeze so it cannot stop time after resuming.
                StopCoroutine(uiWait);
                uiWait = StartCoroutine(UIwait(1));
                // The locks are cleared here because a touch that ended while paused never reaches
                // the release checks in Update.
                isLockL = false;
                isLockR = false;
                break;
            case 3:
                Time.timeScale = 1;
                // Restart and menu both reset timeScale, which stays set across scene loads, and
                // clear the running flag before loading.
                Record.setScore[8] = 0;
                // The interstitial shows only when adNum is 8 and one has loaded.
                if (adNum == 8 && ad.isInterstitialReady())
                {
                    ad.showInterstitial();
                }
                SceneManager.LoadScene("earth");
                break;
            case 4:
                // Toggles music, stores the choice under the "music" PlayerPrefs key and relabels
                // button 4 in the current language.
                if (Record.setScore[2] == 1)
                {
                    PlayerPrefs.SetInt("music", 0);
                    Record.setScore[2] = 0;
                    backGroundL.GetComponent<AudioSource>().Stop();
                    if (Record.setScore[1] == 0)
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "Music Off";
                    }
                    else 
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "音乐  关";
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("music", 1);
                    Record.setScore[2] = 1;
                    backGroundL.GetComponent<AudioSource>().Play();
                    if (Record.setScore[1] == 0)
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "Music On";
                    }
                    else
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "音乐  开";
                    }
                }
                break;
            case 5:
                // Same for sound under the "sound" key; this flag gates the click, fireball and
                // BirdL sounds.
                if (Record.setScore[3] == 1)
                {
                    PlayerPrefs.SetInt("sound", 0);
                    Record.setScore[3] = 0;
                    if (Record.setScore[1] == 0)
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "Sound Off";
                    }
                    else 
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "音效  关";
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("sound", 1);
                    Record.setScore[3] = 1;
                    if (Record.setScore[1] == 0)
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "Sound On";
                    }
                    else
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "音效  开";
                    }
                }
                break;
            case 6:
                Time.timeScale = 1;
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady())
                {
                    ad.showInterstitial();
                }
                SceneManager.LoadScene("menu");
                break;
            case 7:
                // Single player sets mode 1 in setScore[9], and isStart lets the next Update start
                // spawning.
                Record.setScore[8] = 1;
                Record.setScore[9] = 1;
                isStart = 1;
                start.SetActive(false);
                break;
            case 8:
                Record.setScore[8] = 1;
                // Two player sets mode 2, which also flips the left score and the left death
                // panel.
                Record.setScore[9] = 2;
                isStart = 2;
                start.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the chain stalls while timeScale is 0 and picks up again
    /// on resume.
    /// </summary>
    private IEnumerator wait()
    {
        yield return new WaitForSeconds(fireballTime);
        creatFireball();
    }
    /// <summary>
    /// Runs 0.5 s after a settings animation starts: 1 hides the panel after it shrinks, and 2
    /// freezes time after it grows.
    /// </summary>
    private IEnumerator UIwait(int num)
    {
        yield return new WaitForSeconds(0.5f);
        if (num == 1)
        {
            setting.SetActive(false);
        }
        else if (num == 2)
        {
            Time.timeScale = 0;
        }
    }
}
