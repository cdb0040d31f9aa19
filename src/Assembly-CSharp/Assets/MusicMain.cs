/*
 * Runs the arrow-matching round for a left and a right side: each side shows four random arrows,
 * presses are checked against them in order, and matching all four scores 10 and refills that
 * side's draining time bar. A side goes out when its bar empties; the first side out gets the dead
 * panel, and once both are out the end panel names the winner. Record.setScore holds the shared
 * state: [1] language (0 English), [2] music, [3] sound, [4]/[5] scores, [6]/[7] side states, [8]
 * round running, [9] mode (1 single, 2 two-player). The button handlers also run the pause panel,
 * saved audio toggles, scene loads and interstitial ads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using admob;

public class MusicMain : MonoBehaviour
{
    /// <summary>
    /// 0 means nothing is pending; the mode buttons set 1 or 2, and the next Update builds the
    /// arrows (and for 2 also flips the left HUD) once, then resets it to 0.
    /// </summary>
    private byte isStart;

    private int typeL;
    private int typeR;
    /// <summary>
    /// Consecutive correct presses in the current set of four; reaching 4 completes the set.
    /// </summary>
    private int isRightL;
    private int isRightR;
    /// <summary>
    /// Rolled once in Start; an interstitial is offered on restart or menu only when this equals 8.
    /// </summary>
    private int adNum;
    private Vector3 temp;
    private Admob ad;
    /// <summary>
    /// Handle of the pending UIwait, so opening or closing the panel can cancel the previous wait
    /// before it hides the panel or freezes time.
    /// </summary>
    private Coroutine uiWait;

    public Camera mainCamera;
    public GameObject backGround;
    public GameObject aL;
    public GameObject aR;
    public GameObject[] arrowL;
    public GameObject[] arrowR;
    /// <summary>
    /// Expected direction (0..3) for each of the four arrows; setArrowL fills it and arButtonL
    /// compares presses against it.
    /// </summary>
    private int[] arrowNumL = new int[4];
    private int[] arrowNumR = new int[4];
    /// <summary>
    /// Index of the last pressed arrow, where -1 means none, so the next press lands on slot 0. It
    /// stays within -1..3 because both a wrong press and the fourth correct press reset it.
    /// </summary>
    private int arrowCountL = -1;
    private int arrowCountR = -1;
    public GameObject timeL;
    public GameObject timeR;
    public GameObject scoreL;
    public GameObject scoreR;
    public GameObject fangL;
    public GameObject dead;
    public GameObject start;
    public GameObject end;

    public GameObject setting;

    public GameObject[] buttons = new GameObject[9];
    public AudioClip[] clips;
    /// <summary>
    /// Share of the time bar drained per second: at 0.1 a full bar (size 1) lasts 10 s, and at 0.3
    /// about 3.3 s.
    /// </summary>
    private float arrowTimeL = 0.1f;
    private float arrowTimeR = 0.1f;

    void Start()
    {
        isStart = 0;
        if (Record.setScore[1] == 0)
        {
            // Integer Random.Range excludes the maximum, so this gives 7 or 8 (ad chance 1 in 2);
            // the line below gives 5 to 8 (1 in 4).
            adNum = Random.Range(7, 9);
        }
        else
        {
            adNum = Random.Range(5, 9);
        }
        Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID",
        "YOUR_INTERSTITIAL_AD_UNIT_ID");
        ad = Admob.Instance();
        if (!ad.isInterstitialReady())
        {
            ad.loadInterstitial();
        }

        // A music preference of 0 means off, so the background track is stopped.
        if (Record.setScore[2] == 0)
        {
            backGround.GetComponent<AudioSource>().Stop();
        }
        // screenSize[2] becomes the camera's half-height, the same unit the enemy scripts use for
        // their off-screen limits.
        mainCamera.orthographicSize = Record.screenSize[2];
        backGround.transform.localScale = new Vector3(Record.screenSize[4], Record.screenSize[5], 1f);

        aL.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1f);
        aR.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1f);
        // The anchors sit left and right of centre by half of screenSize[3] plus a margin; for
        // example, with screenSize[3] = 4 and screenSize[5] = 1, aL lands at (-2.2, 1.5) and aR at
        // (2.2, 1.5).
        aL.transform.position = new Vector3(-Record.screenSize[3] * 0.5f - 0.2f * Record.screenSize[5], 1.5f * Record.screenSize[5], 1f);
        aR.transform.position = new Vector3(Record.screenSize[3] * 0.5f + 0.2f * Record.screenSize[5], 1.5f * Record.screenSize[5], 1f);

        initialization();
        // Both scores are zeroed and both side states set to 1 (playing) for a fresh round.
        Record.setScore[4] = 0;
        Record.setScore[5] = 0;
        Record.setScore[6] = 1;
        Record.setScore[7] = 1;

    }
    void Update()
    {
        // Nothing here runs until a mode button sets setScore[8] to 1; restart and menu set it
        // back to 0.
        if (Record.setScore[8] == 1)
        {
            if (isStart == 1)
            {
                setArrowL();
                setArrowR();
                isStart = 0;
            }
            else if (isStart == 2)
            {
                // In two-player setup, the left side's score, timer, anchor and fangL are mirrored
                // across y = 0 and turned 180°.
                scoreL.transform.position = new Vector3(scoreL.transform.position.x, -scoreL.transform.position.y, scoreL.transform.position.z);
                scoreL.transform.rotation = Quaternion.Euler(0, 0, 180);
                scoreL.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                timeL.transform.rotation = Quaternion.Euler(0, 0, 180);
                timeL.transform.position = new Vector3(timeL.transform.position.x, -timeL.transform.position.y, timeL.transform.position.z);
                aL.transform.position = new Vector3(aL.transform.position.x, -aL.transform.position.y, aL.transform.position.z);
                // Swapping slots 0↔3 and 1↔2 reverses the on-screen order of the left arrows to
                // match the 180° turn.
                temp = arrowL[0].transform.position;
                arrowL[0].transform.position = arrowL[3].transform.position;
                arrowL[3].transform.position = temp;
                temp = arrowL[1].transform.position;
                arrowL[1].transform.position = arrowL[2].transform.position;
                arrowL[2].transform.position = temp;
                fangL.transform.rotation = Quaternion.Euler(0, 0, 180);
                fangL.transform.position = new Vector3(fangL.transform.position.x, -fangL.transform.position.y, fangL.transform.position.z);
                setArrowL();
                setArrowR();
                isStart = 0;
            }

            // Each bar drains only while positive. On the frame it reaches 0, the side is marked
            // out once: -1 if the other side is already out, otherwise -2 so the dead panel is
            // shown below.
            if (timeL.GetComponent<Scrollbar>().size > 0)
            {
                timeL.GetComponent<Scrollbar>().size -= Time.deltaTime * arrowTimeL;
                if (timeL.GetComponent<Scrollbar>().size <= 0)
                {
                    if (Record.setScore[7] < 0)
                    {
                        Record.setScore[6] = -1;
                    }
                    else
                    {
                        Record.setScore[6] = -2;
                    }
                }
            }
            if (timeR.GetComponent<Scrollbar>().size > 0)
            {
                timeR.GetComponent<Scrollbar>().size -= Time.deltaTime * arrowTimeR;
                if (timeR.GetComponent<Scrollbar>().size <= 0)
                {
                    if (Record.setScore[6] < 0)
                    {
                        Record.setScore[7] = -1;
                    }
                    else
                    {
                        Record.setScore[7] = -2;
                    }
                }
            }

            // Score text updates only while the side is playing, so it freezes at the final value.
            if (Record.setScore[6] > 0)
            {
                scoreL.GetComponent<Text>().text = Record.setScore[4].ToString();
            }
            if (Record.setScore[7] > 0)
            {
                scoreR.GetComponent<Text>().text = Record.setScore[5].ToString();
            }

            // Higher scores drain the bar faster: below 200 the left bar lasts 10 s, from 200 to
            // 600 it lasts 5 s, and above 600 about 3.3 s; exactly 600 falls in the middle band.
            if (Record.setScore[4] > 600)
            {
                arrowTimeL = 0.3f;
            }
            else if (Record.setScore[4] < 200)
            {
                arrowTimeL = 0.1f;
            }
            else
            {
                arrowTimeL = 0.2f;
            }
            // In mode 1 the right bar uses the same rates as the left; in any other mode it drains
            // twice as fast (0.2, 0.4 or 0.6 per second).
            if (Record.setScore[9] == 1)
            {
                if (Record.setScore[5] > 600)
                {
                    arrowTimeR = 0.3f;
                }
                else if (Record.setScore[5] < 200)
                {
                    arrowTimeR = 0.1f;
                }
                else
                {
                    arrowTimeR = 0.2f;
                }
            }
            else
            {
                if (Record.setScore[5] > 600)
                {
                    arrowTimeR = 0.6f;
                }
                else if (Record.setScore[5] < 200)
                {
                    arrowTimeR = 0.2f;
                }
                else
                {
                    arrowTimeR = 0.4f;
                }
            }

            // The round ends when both sides are out. The side that goes out last is given -1
            // rather than -2, so it comes straight here without a dead panel. The higher of
            // setScore[4] and [5] wins and its value goes to "high"; in a draw the two scores are
            // equal.
            if (Record.setScore[6] < 0 && Record.setScore[7] < 0)
            {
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
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                }
                // The end panel stays active and is refilled on every frame while both states stay
                // negative.
                end.SetActive(true);
            }
            else if (Record.setScore[6] == -2)
            {
                // Setting -1 first makes the dead panel appear only once; in mode 2 it is flipped
                // about x, matching the rotated left HUD.
                Record.setScore[6] = -1;
                if (Record.setScore[9] == 2)
                {
                    dead.transform.rotation = Quaternion.Euler(180, 0, 0);
                }
                dead.SetActive(true);
            }
            else if (Record.setScore[7] == -2)
            {
                Record.setScore[7] = -1;
                // For the right side the panel's x is mirrored, moving it to the other half of the
                // screen.
                dead.transform.position = new Vector3(-dead.transform.position.x, dead.transform.position.y, dead.transform.position.z);
                dead.SetActive(true);
            }
        }
    }
    //初始化
    void initialization()
    {
        // Labels follow setScore[1] (0 is English, anything else Chinese) and show the current
        // music and sound states; slots 0 and 3 say restart, 1 and 6 say menu, 2 return, 4 music,
        // 5 sound, 7 single and 8 two-player.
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
    //随机设置箭头
    void setArrowL()
    {
        // Each slot gets a random direction 0..3 (integer Random.Range excludes 4), stored in
        // arrowNumL for matching. Outside mode 1 each angle is turned a further 180°; for example,
        // type 2 is 90° in mode 1 and -90° otherwise, to match the flipped left HUD.
        for (int a = 0; a < 4; a++)
        {
            typeL = Random.Range(0, 4);
            arrowNumL[a] = typeL;
            switch (typeL)
            {
                case 0:
                    if (Record.setScore[9] == 1)
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                    else
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, 180);
                    }
                    break;
                case 1:
                    if (Record.setScore[9] == 1)
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, 180);
                    }
                    else
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                    break;
                case 2:
                    if (Record.setScore[9] == 1)
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, 90);
                    }
                    else
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, -90);
                    }
                    break;
                case 3:
                    if (Record.setScore[9] == 1)
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, -90);
                    }
                    else
                    {
                        arrowL[a].transform.rotation = Quaternion.Euler(0, 0, 90);
                    }
                    break;
                default: break;
            }
            // White marks an arrow as not yet pressed, and a press turns it grey.
            arrowL[a].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        }
    }
    void setArrowR()
    {
        for (int a = 0; a < 4; a++)
        {
            typeR = Random.Range(0, 4);
            arrowNumR[a] = typeR;
            switch (typeR)
            {
                case 0: arrowR[a].transform.rotation = Quaternion.Euler(0, 0, 0); break;
                case 1: arrowR[a].transform.rotation = Quaternion.Euler(0, 0, 180); break;
                case 2: arrowR[a].transform.rotation = Quaternion.Euler(0, 0, 90); break;
                case 3: arrowR[a].transform.rotation = Quaternion.Euler(0, 0, -90); break;
                default: break;
            }
            // Cyan is the right side's unpressed tint, and a press darkens it to (0,150,150).
            arrowR[a].GetComponent<SpriteRenderer>().color = new Color32(0, 255, 255, 255);
        }
    }
    /// <summary>
    /// Dispatches on index: 1 pause, 2 resume, 3 restart, 4 music, 5 sound, 6 menu, 7 single, 8
    /// two-player.
    /// </summary>
    public void arrowButtons(int index)
    {
        // Every press first plays click clip 0 when sound is on.
        transform.GetComponent<AudioSource>().clip = clips[0];
        if (Record.setScore[3] == 1)
        {
            transform.GetComponent<AudioSource>().Play();
        }
        switch (index)
        {
            case 1:
                setting.SetActive(true);
                // The panel scales up over 0.5 s while time still runs, and UIwait(2) freezes time
                // only after that; any earlier pending UIwait is cancelled so it cannot hide the
                // panel afterwards.
                iTween.ScaleTo(setting, new Vector3(1f, 1f, 1f), 0.5f);
                backGround.GetComponent<AudioSource>().Pause();
                if (uiWait != null)
                {
                    StopCoroutine(uiWait);
                }
                uiWait = StartCoroutine(UIwait(2));
                break;
            case 2:
                // Time resumes before the wait starts, because WaitForSeconds counts scaled time
                // and would never finish at timeScale 0; UIwait(1) then hides the shrunken panel.
                Time.timeScale = 1f;
                if (Record.setScore[2] == 1)
                {
                    backGround.GetComponent<AudioSource>().Play();
                }
                iTween.ScaleTo(setting, new Vector3(0.01f, 0.01f, 1f), 0.5f);
                StopCoroutine(uiWait);
                uiWait = StartCoroutine(UIwait(1));
                break;
            case 3:
                // Time.timeScale is global and carries over into the next scene, so it is reset to
                // 1 before loading; setting setScore[8] to 0 keeps the new scene idle until a mode
                // is chosen.
                Time.timeScale = 1f;
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady())
                {
                    ad.showInterstitial();
                }
                SceneManager.LoadScene("music");
                break;
            case 4:
                // Toggles music, saves the choice under "music" in PlayerPrefs and relabels button
                // 4 in the current language.
                if (Record.setScore[2] == 1)
                {
                    PlayerPrefs.SetInt("music", 0);
                    Record.setScore[2] = 0;
                    backGround.GetComponent<AudioSource>().Stop();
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
                    backGround.GetComponent<AudioSource>().Play();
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
                // The sound toggle is saved under "sound"; it only gates the click and success
                // clips, so nothing is stopped here.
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
                Time.timeScale = 1f;
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady())
                {
                    ad.showInterstitial();
                }
                SceneManager.LoadScene("menu");
                break;
            // The mode buttons hide the start panel; the next Update sees setScore[8] = 1 and
            // isStart and builds the arrows.
            case 7:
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
            default: break;
        }
    }

    /// <summary>
    /// num is the pressed direction 0..3. Example with arrows [2,0,3,1]: pressing 2 greys slot 0
    /// and sets isRightL to 1; pressing 1 next misses slot 1's 0, so progress resets and all four
    /// arrows turn white again.
    /// </summary>
    public void arButtonL(int num)
    {
        transform.GetComponent<AudioSource>().clip = clips[0];
        if (Record.setScore[3] == 1)
        {
            transform.GetComponent<AudioSource>().Play();
        }
        arrowCountL += 1;
        arrowL[arrowCountL].GetComponent<SpriteRenderer>().color = new Color32(150, 150, 150, 255);
        if (arrowNumL[arrowCountL] == num)
        {
            isRightL += 1;
            // On the fourth consecutive match the side gets new arrows, 10 points in setScore[4],
            // a progress reset, a full time bar and success clip 1.
            if (isRightL == 4)
            {
                setArrowL();
                Record.setScore[4] += 10;
                arrowCountL = -1;
                isRightL = 0;
                timeL.GetComponent<Scrollbar>().size = 1f;
                transform.GetComponent<AudioSource>().clip = clips[1];
                if (Record.setScore[3] == 1)
                {
                    transform.GetComponent<AudioSource>().Play();
                }
            }
        }
        else
        {
            arrowCountL = -1;
            isRightL = 0;
            for (int a = 0; a < 4; a++)
            {
                arrowL[a].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }
    }
    /// <summary>
    /// Right-side counterpart of arButtonL: it scores into setScore[5], refills timeR and uses the
    /// cyan tints.
    /// </summary>
    public void arButtonR(int num)
    {
        transform.GetComponent<AudioSource>().clip = clips[0];
        if (Record.setScore[3] == 1)
        {
            transform.GetComponent<AudioSource>().Play();
        }
        arrowCountR += 1;
        arrowR[arrowCountR].GetComponent<SpriteRenderer>().color = new Color32(0, 150, 150, 255);
        if (arrowNumR[arrowCountR] == num)
        {
            isRightR += 1;
            if (isRightR == 4)
            {
                setArrowR();
                Record.setScore[5] += 10;
                arrowCountR = -1;
                isRightR = 0;
                timeR.GetComponent<Scrollbar>().size = 1f;
                transform.GetComponent<AudioSource>().clip = clips[1];
                if (Record.setScore[3] == 1)
                {
                    transform.GetComponent<AudioSource>().Play();
                }
            }
        }
        else
        {
            arrowCountR = -1;
            isRightR = 0;
            for (int a = 0; a < 4; a++)
            {
                arrowR[a].GetComponent<SpriteRenderer>().color = new Color32(0, 255, 255, 255);
            }
        }
    }
    /// <summary>
    /// Waits 0.5 s of scaled time, matching the panel tween, then num 1 hides the panel and num 2
    /// freezes time.
    /// </summary>
    IEnumerator UIwait(int num)
    {
        yield return new WaitForSeconds(0.5f);
        switch (num)
        {
            case 1:
                {
                    setting.SetActive(false);
                    yield break;
                }

            case 2:
                {
                    Time.timeScale = 0f;
                    yield break;
                }
        }
    }
}
