/*
 * Runs one split-screen plane round. Start sizes the sprites, computes movement bounds into points
 * and places both players; Update then scrolls the two backgrounds, drags the left and right
 * players by touch, shows the scores and decides when the round ends. planEnemy keeps a pooled
 * enemy stream per side alive by rescheduling itself through the wait coroutine until
 * Record.setScore[8] is no longer 1. Shared state lives in Record.setScore: index 1 picks English
 * (0) or Chinese labels, 2 and 3 are the music and sound flags, 4 and 5 the left and right scores,
 * 6 and 7 the per-side states (positive while that side plays, negative once it is out), 8 the
 * running flag and 9 the mode (1 single, 2 two-player). planeButtons takes a button index to start
 * a mode, pause, resume, restart or leave the scene.
 */
using UnityEngine;
using System.Collections;
using admob;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlaneMain : MonoBehaviour {
    /// <summary>
    /// Pending start request read by Update: 0 means none, 1 a single-player start, and 2 a
    /// two-player start that also flips the left player and its score to the top.
    /// </summary>
    private byte isStart;
    /// <summary>
    /// Chooses which touch index drives the left player once two fingers are down: 0 gives touch 0
    /// to the left and touch 1 to the right, 1 the reverse. It is set when a single touch first
    /// grabs a player.
    /// </summary>
    private byte isLR;
    /// <summary>
    /// Next slot in enemysL (indexR likewise for enemysR) to fill or reuse; it wraps to 0 after the
    /// last slot.
    /// </summary>
    private byte indexL;
    private byte indexR;
    /// <summary>
    /// Number of enemysL slots that already hold an instantiated enemy. Once it reaches the array
    /// length, planEnemy reuses slots instead of instantiating, and Update's clear-out loop walks
    /// only this many.
    /// </summary>
    private byte isFinishL;
    private byte isFinishR;
    /// <summary>
    /// Count of spawn ticks so far; planEnemy uses it to pick the spawn interval.
    /// </summary>
    private int enemyCounts;
    /// <summary>
    /// Rolled once in Start; an interstitial is shown on restart or on leaving to the menu only
    /// when this equals 8.
    /// </summary>
    private int adNum;
    /// <summary>
    /// Seconds the wait coroutine sleeps before the next planEnemy call.
    /// </summary>
    private float enemyTime;
    private float enemyPosition;
    /// <summary>
    /// True while a touch is dragging the left player (isLockR for the right). Both are cleared
    /// when a tracked touch ends or when the game resumes from the settings panel.
    /// </summary>
    private bool isLockL;
    private bool isLockR;
    /// <summary>
    /// Wrap positions for the scrolling backgrounds: outsideU is backGround2's start above the
    /// origin, and outsideD is its mirror below the origin.
    /// </summary>
    private Vector3 outsideU;
    private Vector3 outsideD;
    /// <summary>
    /// Scratch world-space conversions of the current touches, overwritten every frame.
    /// </summary>
    private Vector3 wp;
    private Vector2 touchPos;
    private Vector3 wp2;
    private Vector2 touchPos2;
    private Admob ad;
    /// <summary>
    /// Handle of the pending UIwait coroutine, kept so a new pause or resume can cancel it.
    /// </summary>
    private Coroutine uiWait;
    /// <summary>
    /// Bounds computed in Start from Record.screenSize: [0] is the top and [1] the bottom y limit
    /// for a bottom player, [2] and [3] are the x range of the left half, and [4] is the x centre
    /// of the left half. Right-side and flipped limits use the negated values.
    /// </summary>
    private float[] points = new float[5];
    public Camera mainCamera;
    public GameObject backGround;
    public GameObject backGround2;
    public GameObject playerL;
    public GameObject playerR;
    public GameObject scoreL;
    public GameObject scoreR;
    public GameObject dead;
    public GameObject start;
    public GameObject end;
    public GameObject setting;
    /// <summary>
    /// Enemy prefabs; planEnemy picks among indexes 0 to 3 by slot % 4, while Start scales all six.
    /// </summary>
    public GameObject[] planesPre = new GameObject[6];
    /// <summary>
    /// Pools of up to ten enemies per side. The first ten spawns fill them with Instantiate; after
    /// that the slots are repositioned and reactivated in turn.
    /// </summary>
    private GameObject[] enemysL = new GameObject[10];
    private GameObject[] enemysR = new GameObject[10];

    /// <summary>
    /// Buttons whose labels initialization sets; planeButtons relabels [4] and [5] when it toggles
    /// music and sound.
    /// </summary>
    public GameObject[] buttons = new GameObject[9];
    void Start() {
        isStart = 0;
        // Random.Range with ints excludes the maximum, so with setScore[1] == 0 the roll is 7 or
        // 8, a one-in-two ad chance; otherwise it is 5 to 8, a one-in-four chance.
        if (Record.setScore[1] == 0) {
            adNum = Random.Range(7, 9);
        } else {
            adNum = Random.Range(5, 9);
        }
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID", "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        ad = Admob.Instance();
        // Loads an interstitial ahead of time so planeButtons can show it at once when it is
        // ready.
        if (!ad.isInterstitialReady()) {
            ad.loadInterstitial();
        }
        // The enemy prefabs and both players share the same scale factor, screenSize[5].
        for (int i = 0; i < 6; i++) {
            planesPre[i].transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        }
        playerL.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        playerR.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        // Example with screenSize[2] = 5, screenSize[3] = 3 and screenSize[5] = 1: points becomes
        // 3.3, -4.36, -2.36, -1.04 and -1.5. The left player then starts at (-1.5, -4.36) and the
        // right player at (1.5, -4.36).
        points[0] = Record.screenSize[2] - 1.7f * Record.screenSize[5];
        points[1] = -Record.screenSize[2] + 0.64f * Record.screenSize[5];
        points[2] = -Record.screenSize[3] + 0.64f * Record.screenSize[5];
        points[3] = 0 - 1.04f * Record.screenSize[5];
        points[4] = -Record.screenSize[3] * 0.5f;
        // Orthographic size is half the view height, so the view spans screenSize[2] above and
        // below the camera's centre; enemies spawn just beyond that distance.
        mainCamera.orthographicSize = Record.screenSize[2];
        backGround.transform.localScale = Record.screenScale;
        backGround2.transform.localScale = Record.screenScale;
        // backGround2 sits screenSize[1] * 0.01 units above the origin. That height is where both
        // backgrounds restart, and its negation is where they wrap.
        backGround2.transform.position = new Vector3(0, Record.screenSize[1] * 0.01f, 0);
        outsideU = backGround2.transform.position;
        outsideD = new Vector3(0, -outsideU.y, 0);
        playerL.transform.position = new Vector3(points[4], points[1], 0);
        playerR.transform.position = new Vector3(-points[4], points[1], 0);
        initialization();
        // Stops the background track when the music setting is off.
        if (Record.setScore[2] == 0) {
            backGround.GetComponent<AudioSource>().Stop();
        }
        // Resets both scores to 0 and both side states to 1 before the first planEnemy call. That
        // call spawns only if setScore[8] is already 1; otherwise the first spawn waits for a mode
        // button.
        Record.setScore[4] = 0;
        Record.setScore[5] = 0;
        Record.setScore[6] = 1;
        Record.setScore[7] = 1;
        planEnemy();

    }

    /// <summary>
    /// Does nothing while setScore[8] is 0, which freezes scrolling, input and end checks before a
    /// mode is chosen and after a restart or menu request.
    /// </summary>
    void Update() {
        if (Record.setScore[8] > 0) {
            // Consumes the start request at once, so each request begins planEnemy's
            // self-rescheduling chain one time only.
            if (isStart == 1) {
                planEnemy();
                isStart = 0;
            }
            else if (isStart == 2) {
                // Two-player mode moves the left player to the top, turned 180 degrees, and
                // mirrors its score vertically with right alignment, so that it faces the opposite
                // player.
                playerL.transform.position = new Vector3(points[4], -points[1], 0);
                playerL.transform.rotation = Quaternion.Euler(0, 0, 180);
                scoreL.transform.position = new Vector3(scoreL.transform.position.x, -scoreL.transform.position.y, scoreL.transform.position.z);
                scoreL.transform.rotation = Quaternion.Euler(0, 0, 180);
                scoreL.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                planEnemy();
                isStart = 0;
            }
            // Both backgrounds slide down one unit per second. backGround2 jumps back to outsideU
            // on reaching outsideD, while backGround is reset on the frame after it gets there.
            if (backGround.transform.position.y > outsideD.y) {
                backGround.transform.Translate(0, -Time.deltaTime, 0);
                backGround2.transform.Translate(0, -Time.deltaTime, 0);
                if (backGround2.transform.position.y <= outsideD.y) {
                    backGround2.transform.position = outsideU;
                }
            }
            else {
                backGround.transform.position = outsideU;
            }
            // Input is ignored while timeScale is 0, which UIwait sets while the settings panel is
            // open.
            if (Input.touchCount == 1 && Time.timeScale > 0) {
                wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                touchPos = new Vector2(wp.x, wp.y);
                // A new grab is tested only while neither player is held; the collider found at
                // the touch point must be the player's own PolygonCollider2D.
                if (!isLockL && !isLockR) {
                    if (playerL != null && playerL.GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos)) {
                        isLockL = true;
                        // Records how touch indexes map to players for the two-finger branch: when
                        // fingerId 0 holds the left player, isLR 0 keeps touch 0 on the left.
                        if (Input.GetTouch(0).fingerId == 0) {
                            isLR = 0;
                        }
                        else {
                            isLR = 1;
                        }
                    }
                    if (playerR != null && playerR.GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos)) {
                        isLockR = true;
                        if (Input.GetTouch(0).fingerId == 0) {
                            isLR = 1;
                        }
                        else {
                            isLR = 0;
                        }
                    }
                }
                // The plane is drawn 0.5 units away from the finger, upward for a bottom player
                // and downward for the flipped top player in two-player mode. It is then clamped
                // to its half of the screen.
                if (isLockL && playerL != null) {
                    if (Record.setScore[9] == 1) {
                        playerL.transform.position = new Vector3(touchPos.x, touchPos.y + 0.5f, 0);
                    }
                    else {
                        playerL.transform.position = new Vector3(touchPos.x, touchPos.y - 0.5f, 0);
                    }
                    if (playerL.transform.position.x < points[2]) {
                        playerL.transform.position = new Vector3(points[2], playerL.transform.position.y, 0);
                    }
                    if (playerL.transform.position.x > points[3]) {
                        playerL.transform.position = new Vector3(points[3], playerL.transform.position.y, 0);
                    }
                    // In two-player mode the left player's y range is the bottom range mirrored,
                    // lying between -points[0] and -points[1].
                    if (Record.setScore[9] == 1) {
                        if (playerL.transform.position.y > points[0]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, points[0], 0);
                        }
                        if (playerL.transform.position.y < points[1]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, points[1], 0);
                        }
                    }
                    else {
                        if (playerL.transform.position.y > -points[1]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, -points[1], 0);
                        }
                        if (playerL.transform.position.y < -points[0]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, -points[0], 0);
                        }
                    }
                }
                // The right player stays at the bottom and uses the left x bounds negated; with
                // the example numbers its x stays within 1.04 to 2.36.
                if (isLockR && playerR != null) {
                    playerR.transform.position = new Vector3(touchPos.x, touchPos.y + 0.5f, 0);
                    if (playerR.transform.position.x < -points[3]) {
                        playerR.transform.position = new Vector3(-points[3], playerR.transform.position.y, 0);
                    }
                    if (playerR.transform.position.x > -points[2]) {
                        playerR.transform.position = new Vector3(-points[2], playerR.transform.position.y, 0);
                    }
                    if (playerR.transform.position.y > points[0]) {
                        playerR.transform.position = new Vector3(playerR.transform.position.x, points[0], 0);
                    }
                    if (playerR.transform.position.y < points[1]) {
                        playerR.transform.position = new Vector3(playerR.transform.position.x, points[1], 0);
                    }
                }
                // Lifting the finger releases whichever player it held.
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    isLockL = false;
                    isLockR = false;
                }
            }
            // With two fingers, isLR decides which touch drives the left player, and the other
            // touch drives the right. Each player is grabbed only if its assigned touch lands on
            // it.
            if (Input.touchCount == 2 && Time.timeScale > 0) {
                if (isLR == 0) {
                    wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    touchPos = new Vector2(wp.x, wp.y);
                    wp2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                    touchPos2 = new Vector2(wp2.x, wp2.y);
                    if (!isLockL && playerL != null && playerL.GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos)) {
                        isLockL = true;
                    }
                    if (!isLockR && playerR != null && playerR.GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos2)) {
                        isLockR = true;
                    }
                }
                else if (isLR == 1) {
                    wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(1).position);
                    touchPos = new Vector2(wp.x, wp.y);
                    wp2 = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
                    touchPos2 = new Vector2(wp2.x, wp2.y);
                    if (!isLockL && playerL != null && playerL.GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos)) {
                        isLockL = true;
                    }
                    if (!isLockR && playerR != null && playerR.GetComponent<PolygonCollider2D>() == Physics2D.OverlapPoint(touchPos2)) {
                        isLockR = true;
                    }
                }
                // Applies the same offset and clamping as the single-touch branch, driven by
                // touchPos.
                if (isLockL && playerL != null) {
                    if (Record.setScore[9] == 1) {
                        playerL.transform.position = new Vector3(touchPos.x, touchPos.y + 0.5f, 0);
                    }
                    else {
                        playerL.transform.position = new Vector3(touchPos.x, touchPos.y - 0.5f, 0);
                    }
                    if (playerL.transform.position.x < points[2]) {
                        playerL.transform.position = new Vector3(points[2], playerL.transform.position.y, 0);
                    }
                    if (playerL.transform.position.x > points[3]) {
                        playerL.transform.position = new Vector3(points[3], playerL.transform.position.y, 0);
                    }
                    if (Record.setScore[9] == 1) {
                        if (playerL.transform.position.y > points[0]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, points[0], 0);
                        }
                        if (playerL.transform.position.y < points[1]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, points[1], 0);
                        }
                    }
                    else {
                        if (playerL.transform.position.y > -points[1]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, -points[1], 0);
                        }
                        if (playerL.transform.position.y < -points[0]) {
                            playerL.transform.position = new Vector3(playerL.transform.position.x, -points[0], 0);
                        }
                    }
                }
                // The right player follows touchPos2 within the right-half bounds.
                if (isLockR && playerR != null) {

                    playerR.transform.position = new Vector3(touchPos2.x, touchPos2.y + 0.5f, 0);
                    if (playerR.transform.position.x < -points[3]) {
                        playerR.transform.position = new Vector3(-points[3], playerR.transform.position.y, 0);
                    }
                    if (playerR.transform.position.x > -points[2]) {
                        playerR.transform.position = new Vector3(-points[2], playerR.transform.position.y, 0);
                    }
                    if (playerR.transform.position.y > points[0]) {
                        playerR.transform.position = new Vector3(playerR.transform.position.x, points[0], 0);
                    }
                    if (playerR.transform.position.y < points[1]) {
                        playerR.transform.position = new Vector3(playerR.transform.position.x, points[1], 0);
                    }
                }
                // Either finger lifting releases both players, so the remaining finger must grab
                // again.
                if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                    isLockL = false;
                    isLockR = false;
                }
                if (Input.GetTouch(1).phase == TouchPhase.Ended) {
                    isLockL = false;
                    isLockR = false;
                }
            }

            // Scores are redrawn every frame from setScore[4] and setScore[5].
            scoreL.GetComponent<Text>().text = Record.setScore[4].ToString();
            scoreR.GetComponent<Text>().text = Record.setScore[5].ToString();
            // While a side's state is negative, every instantiated enemy on that side is hidden
            // and parked 1.5 units above screenSize[2] each frame, so none stays in play.
            if (Record.setScore[6] < 0) {
                for (byte em = 0; em < isFinishL; em++) {
                    enemysL[em].SetActive(false);
                    enemysL[em].transform.position = new Vector3(0, Record.screenSize[2] + 1.5f, 0);
                }
            }
            if (Record.setScore[7] < 0) {
                for (byte en = 0; en < isFinishR; en++) {
                    enemysR[en].SetActive(false);
                    enemysR[en].transform.position = new Vector3(0, Record.screenSize[2] + 1.5f, 0);
                }


            }
            // Both sides out ends the round: the higher score wins and its value is shown. On a
            // draw the two scores are equal, so setScore[5] serves either way.
            if (Record.setScore[6] < 0 && Record.setScore[7] < 0) {
                if (Record.setScore[4] > Record.setScore[5]) {
                    if (Record.setScore[1] == 0) {
                        end.transform.Find("Text").GetComponent<Text>().text = "Left win";
                    }
                    else {
                        end.transform.Find("Text").GetComponent<Text>().text = "左边胜出";
                    }
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[4].ToString();
                } else if (Record.setScore[4] < Record.setScore[5]) {
                    if (Record.setScore[1] == 0) {
                        end.transform.Find("Text").GetComponent<Text>().text = "Right win";
                    } else {
                        end.transform.Find("Text").GetComponent<Text>().text = "右边胜出";
                    }
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                } else if (Record.setScore[4] == Record.setScore[5]) {
                    if (Record.setScore[1] == 0) {
                        end.transform.Find("Text").GetComponent<Text>().text = "Draw";
                    } else {
                        end.transform.Find("Text").GetComponent<Text>().text = "平  局";
                    }
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                }
                end.SetActive(true);
            } else if (Record.setScore[6] == -2) {
                Record.setScore[6] = -1;
                if (Record.setScore[9] == 2) {
                    dead.transform.rotation = Quaternion.Euler(180, 0, 0);
                }
                dead.SetActive(true);
            } else if (Record.setScore[7] == -2) {
                Record.setScore[7] = -1;
                dead.transform.position = new Vector3(-dead.transform.position.x, dead.transform.position.y, dead.transform.position.z);
                dead.SetActive(true);
            }


        }
    }

    /// <summary>
    /// Handles a button by index, playing the click sound first when setScore[3] is 1: 1 opens
    /// settings, 2 resumes, 3 restarts, 4 and 5 toggle music and sound, 6 goes to the menu, and 7
    /// and 8 start single or two-player play.
    /// </summary>
    public void planeButtons(int index) {
        if (Record.setScore[3] == 1) {
            GetComponent<AudioSource>().Play();
        }
        switch (index) {
            case 1:
                // Grows the settings panel over 0.5 s and pauses the music; after 0.5 s, UIwait(2)
                // freezes time. Any pending UIwait is cancelled first, so an earlier close cannot
                // hide the reopened panel.
                setting.SetActive(true);
                iTween.ScaleTo(setting, new Vector3(1, 1, 1), 0.5f);
                backGround.GetComponent<AudioSource>().Pause();
                if (uiWait != null) {
                    StopCoroutine(uiWait);
                }
                uiWait = StartCoroutine(UIwait(2));
                break;
            case 2:
                // timeScale returns to 1 first, because UIwait's WaitForSeconds runs on scaled
                // time and would never finish at 0. The panel then shrinks and is hidden after 0.5
                // s, and both grabs are released so a held touch does not jump a player.
                Time.timeScale = 1;
                if (Record.setScore[2] == 1) {
                    backGround.GetComponent<AudioSource>().Play();
                }
                iTween.ScaleTo(setting, new Vector3(0.01f, 0.01f, 1), 0.5f);
                StopCoroutine(uiWait);
                uiWait = StartCoroutine(UIwait(1));
                isLockL = false;
                isLockR = false;
                break;
            case 3:
                Time.timeScale = 1;
                // Clearing setScore[8] ends the spawn chain, since planEnemy reschedules only
                // while it is 1, and it also halts Update's work before the scene reloads.
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady()) {
                    ad.showInterstitial();
                }
                SceneManager.LoadScene("plane");
                break;
            case 4:
                // Toggles music, saving the choice under the "music" key and relabelling
                // buttons[4] in the current language.
                if (Record.setScore[2] == 1) {
                    PlayerPrefs.SetInt("music", 0);
                    Record.setScore[2] = 0;
                    backGround.GetComponent<AudioSource>().Stop();
                    if (Record.setScore[1] == 0) {
                        buttons[4].GetComponentInChildren<Text>().text = "Music Off";
                    } else {
                        buttons[4].GetComponentInChildren<Text>().text = "音乐  关";
                    }


                } else {
                    PlayerPrefs.SetInt("music", 1);
                    Record.setScore[2] = 1;
                    backGround.GetComponent<AudioSource>().Play();
                    if (Record.setScore[1] == 0) {
                        buttons[4].GetComponentInChildren<Text>().text = "Music On";
                    } else {
                        buttons[4].GetComponentInChildren<Text>().text = "音乐  开";
                    }

                }
                break;
            case 5:
                // Toggles click sounds, saving the choice under the "sound" key and relabelling
                // buttons[5].
                if (Record.setScore[3] == 1) {
                    PlayerPrefs.SetInt("sound", 0);
                    Record.setScore[3] = 0;
                    if (Record.setScore[1] == 0) {
                        buttons[5].GetComponentInChildren<Text>().text = "Sound Off";
                    } else {
                        buttons[5].GetComponentInChildren<Text>().text = "音效  关";
                    }


                } else {
                    PlayerPrefs.SetInt("sound", 1);
                    Record.setScore[3] = 1;
                    if (Record.setScore[1] == 0) {
                        buttons[5].GetComponentInChildren<Text>().text = "Sound On";
                    } else {
                        buttons[5].GetComponentInChildren<Text>().text = "音效  开";
                    }


                }
                break;
            case 6:
                // Goes back to the menu with the same stop and ad roll as a restart.
                Time.timeScale = 1;
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady()) {
                    ad.showInterstitial();
                }
                SceneManager.LoadScene("menu");
                break;
            case 7:
                // Sets mode 1 and isStart 1, so the next Update begins spawning; case 8 does the
                // same with mode 2 and isStart 2.
                Record.setScore[8] = 1;
                Record.setScore[9] = 1;
                isStart = 1;
                start.SetActive(false);
                break;
            case 8:
                Record.setScore[8] = 1;
                Record.setScore[9] = 2;
                isStart = 2;
                start.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Writes every button label in English when setScore[1] is 0 and in Chinese otherwise; the
    /// music and sound labels reflect the current flags.
    /// </summary>
    void initialization() {
        if (Record.setScore[1] == 0) {

            buttons[0].GetComponentInChildren<Text>().text = "Restart";
            buttons[1].GetComponentInChildren<Text>().text = "Menu";
            buttons[2].GetComponentInChildren<Text>().text = "Return";
            buttons[3].GetComponentInChildren<Text>().text = "Restart";
            if (Record.setScore[2] == 0) {
                buttons[4].GetComponentInChildren<Text>().text = "Music Off";
            } else {
                buttons[4].GetComponentInChildren<Text>().text = "Music On";
            }
            if (Record.setScore[3] == 0) {
                buttons[5].GetComponentInChildren<Text>().text = "Sound Off";
            } else {
                buttons[5].GetComponentInChildren<Text>().text = "Sound On";
            }
            buttons[6].GetComponentInChildren<Text>().text = "Menu";
            buttons[7].GetComponentInChildren<Text>().text = "Single Player";
            buttons[8].GetComponentInChildren<Text>().text = "Two Player";
        } else {
            buttons[0].GetComponentInChildren<Text>().text = "重    玩";
            buttons[1].GetComponentInChildren<Text>().text = "菜    单";
            buttons[2].GetComponentInChildren<Text>().text = "返回游戏";
            buttons[3].GetComponentInChildren<Text>().text = "重    玩";
            if (Record.setScore[2] == 0) {
                buttons[4].GetComponentInChildren<Text>().text = "音乐  关";
            } else {
                buttons[4].GetComponentInChildren<Text>().text = "音乐  开";
            }
            if (Record.setScore[3] == 0) {
                buttons[5].GetComponentInChildren<Text>().text = "音效  关";
            } else {
                buttons[5].GetComponentInChildren<Text>().text = "音效  开";
            }
            buttons[6].GetComponentInChildren<Text>().text = "菜    单";
            buttons[7].GetComponentInChildren<Text>().text = "单人模式";
            buttons[8].GetComponentInChildren<Text>().text = "双人模式";
        }

    }

    /// <summary>
    /// Spawns or recycles one enemy per playing side, then schedules the next call. Each call
    /// advances indexL and indexR by one slot, wrapping after ten.
    /// </summary>
    void planEnemy() {
        // The left side spawns only while the round runs and its state is positive.
        if (Record.setScore[8] == 1 && Record.setScore[6] > 0) {
            if (isFinishL < enemysL.Length) {
                if (Record.setScore[9] == 1) {
                    // x is random across the left half. In single-player the enemy appears one
                    // scale unit above the top; in two-player it appears one unit below the
                    // bottom, rotated 180 degrees.
                    enemyPosition = Random.Range(points[2], points[3]);
                    enemysL[indexL] = Instantiate(planesPre[indexL % 4], new Vector3(enemyPosition, Record.screenSize[2] + Record.screenSize[5], 0), transform.rotation);
                } else {
                    enemyPosition = Random.Range(points[2], points[3]);
                    enemysL[indexL] = Instantiate(planesPre[indexL % 4], new Vector3(enemyPosition, -Record.screenSize[2] - Record.screenSize[5], 0), transform.rotation);
                    enemysL[indexL].transform.rotation = Quaternion.Euler(0, 0, 180);
                }
                isFinishL++;
                // The prefab chosen by slot % 4 decides which enemy script is present. The name is
                // set so that a recycled slot can find its script later; IsLeftRight 0 tags the
                // left side.
                switch (indexL % 4) {
                    case 0:
                        enemysL[indexL].name = "enemy1";
                        enemysL[indexL].GetComponent<Enemy1>().IsFly = 1;
                        enemysL[indexL].GetComponent<Enemy1>().IsLeftRight = 0;
                        break;
                    case 1:
                        enemysL[indexL].name = "enemy2";
                        enemysL[indexL].GetComponent<Enemy2>().IsFly = 1;
                        enemysL[indexL].GetComponent<Enemy2>().IsLeftRight = 0;
                        break;
                    case 2:
                        enemysL[indexL].name = "enemy3";
                        enemysL[indexL].GetComponent<Enemy3>().IsFly = 1;
                        enemysL[indexL].GetComponent<Enemy3>().IsLeftRight = 0;
                        break;
                    case 3:
                        enemysL[indexL].name = "enemy4";
                        enemysL[indexL].GetComponent<Enemy4>().IsFly = 1;
                        enemysL[indexL].GetComponent<Enemy4>().IsLeftRight = 0;
                        break;
                }
            }
            else {
                // When a slot is recycled, only x is re-rolled and y is kept as the slot was last
                // left; IsFly is set again before reactivation.
                enemyPosition = Random.Range(points[2], points[3]);
                enemysL[indexL].transform.position = new Vector3(enemyPosition, enemysL[indexL].transform.position.y, enemysL[indexL].transform.position.z);
                switch (enemysL[indexL].name) {
                    case "enemy1":
                        enemysL[indexL].GetComponent<Enemy1>().IsFly = 1;
                        break;
                    case "enemy2":
                        enemysL[indexL].GetComponent<Enemy2>().IsFly = 1;
                        break;
                    case "enemy3":
                        enemysL[indexL].GetComponent<Enemy3>().IsFly = 1;
                        break;
                    case "enemy4":
                        enemysL[indexL].GetComponent<Enemy4>().IsFly = 1;
                        break;
                }
                enemysL[indexL].SetActive(true);

            }
            indexL++;
            if (indexL == enemysL.Length) {
                indexL = 0;
            }
        }
        // The right side and the rescheduling run whenever setScore[8] is 1, even when the left
        // side is out. Right enemies always appear above the top, in the right half.
        if (Record.setScore[8] == 1) {
            if (Record.setScore[7] > 0) {
                if (isFinishR < enemysR.Length) {

                    enemyPosition = Random.Range(-points[3], -points[2]);
                    enemysR[indexR] = Instantiate(planesPre[indexR % 4], new Vector3(enemyPosition, Record.screenSize[2] + Record.screenSize[5], 0), transform.rotation);
                    isFinishR++;
                    switch (indexR % 4) {
                        case 0:
                            enemysR[indexR].name = "enemy1";
                            enemysR[indexR].GetComponent<Enemy1>().IsFly = 1;
                            enemysR[indexR].GetComponent<Enemy1>().IsLeftRight = 1;
                            break;
                        case 1:
                            enemysR[indexR].name = "enemy2";
                            enemysR[indexR].GetComponent<Enemy2>().IsFly = 1;
                            enemysR[indexR].GetComponent<Enemy2>().IsLeftRight = 1;
                            break;
                        case 2:
                            enemysR[indexR].name = "enemy3";
                            enemysR[indexR].GetComponent<Enemy3>().IsFly = 1;
                            enemysR[indexR].GetComponent<Enemy3>().IsLeftRight = 1;
                            break;
                        case 3:
                            enemysR[indexR].name = "enemy4";
                            enemysR[indexR].GetComponent<Enemy4>().IsFly = 1;
                            enemysR[indexR].GetComponent<Enemy4>().IsLeftRight = 1;
                            break;
                    }
                }
                else {
                    enemyPosition = Random.Range(-points[3], -points[2]);
                    enemysR[indexR].transform.position = new Vector3(enemyPosition, enemysR[indexR].transform.position.y, enemysR[indexR].transform.position.z);
                    switch (enemysR[indexR].name) {
                        case "enemy1":
                            enemysR[indexR].GetComponent<Enemy1>().IsFly = 1;
                            break;
                        case "enemy2":
                            enemysR[indexR].GetComponent<Enemy2>().IsFly = 1;
                            break;
                        case "enemy3":
                            enemysR[indexR].GetComponent<Enemy3>().IsFly = 1;
                            break;
                        case "enemy4":
                            enemysR[indexR].GetComponent<Enemy4>().IsFly = 1;
                            break;
                    }
                    enemysR[indexR].SetActive(true);
                }
                indexR++;
                if (indexR == enemysR.Length) {
                    indexR = 0;
                }
            }
            // enemyCounts is incremented before the check, so calls 1 to 19 wait 2 s, calls 20 to
            // 59 wait 1 s, and later calls wait 1.5 s.
            enemyCounts++;
            if (enemyCounts < 20) {
                enemyTime = 2f;
            } else if (enemyCounts < 60) {
                enemyTime = 1f;
            } else {
                enemyTime = 1.5f;
            }

            // The chain stops only when a later call finds setScore[8] is not 1.
            StartCoroutine(wait());
        }



    }
    /// <summary>
    /// Waits enemyTime in scaled time, so spawning halts while the game is paused, then calls
    /// planEnemy again.
    /// </summary>
    IEnumerator wait() {
        yield return new WaitForSeconds(enemyTime);
        planEnemy();
    }

    /// <summary>
    /// Runs 0.5 s after a settings button: 1 hides the panel after it has shrunk, and 2 freezes
    /// time after it has grown.
    /// </summary>
    IEnumerator UIwait(int num) {
        yield return new WaitForSeconds(0.5f);
        switch (num) {
            case 1:
                setting.SetActive(false);
                break;
            case 2:
                Time.timeScale = 0;
                break;
        }
    }

}
