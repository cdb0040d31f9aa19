/*
 * Runs one round of a two-sided bird game. Start sizes the camera, grounds and birds from
 * Record.screenSize, labels the buttons and resets the shared scores and bird states in
 * Record.setScore. Update does nothing until pillarButtons(7) or (8) sets Record.setScore[8] to 1
 * with a mode in Record.setScore[9]; Update then calls creatPillar once, and creatPillar keeps
 * scheduling itself through the wait coroutine. Each running frame Update scrolls the ground,
 * turns touches on either half of the screen into bird moves, clamps the birds, hides a dead
 * side's pillars and shows the death or result panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// birdMain类用于存储游戏运行过程中的相关信息
/// </summary>
public class birdMain : MonoBehaviour
{

    // 为相机，背景，按钮，小鸟和柱子实例等声明相关变量。
    public Camera mainCamera;
    public GameObject backGround;
    public GameObject backGround2;
    public GameObject frontGround;
    public GameObject frontGround2;
    public GameObject frontGroundU;
    public GameObject frontGroundU2;
    public GameObject birdL;
    public GameObject birdR;
    public GameObject prefs;
    public GameObject scoreL;
    public GameObject scoreR;

    public GameObject dead;

    public GameObject start;
    public GameObject end;

    public GameObject setting;
    /// <summary>
    /// Slots 0 to 8 hold the buttons whose child Text initialization fills; pillarButtons rewrites
    /// 4 and 5 when music or sound is toggled.
    /// </summary>
    public GameObject[] buttons = new GameObject[9];

    // 设置标识变量，判断游戏是否开始
    private byte isStart;
    // 设置标识变量，为柱子的创建做准备。
    private byte indexL;
    /// <summary>
    /// indexL and indexR point at the next slot of pillarsL or pillarsR to fill or reuse, wrapping
    /// from 6 back to 0.
    /// </summary>
    private byte indexR;
    // 设置标识，判断柱子是否都移动完毕。
    private byte isFinishL;
    /// <summary>
    /// isFinishL and isFinishR count pillars instantiated per side, rising to 6 and staying there;
    /// creatPillar switches from Instantiate to reuse at that point, and Update's hide loop stops
    /// at this count.
    /// </summary>
    private byte isFinishR;
    // 设置表示左右小鸟是否有过动作。
    private byte isLR;

    // 设置记录柱子的数量。
    private int pillarCount;

    // 设置广告的随机数。
    private int adNum;

    // 创建柱子等待的时长
    private float pillarTime;

    // 设置随机创建时柱子的坐标。
    private float pillarPosition;

    /// <summary>
    /// Interstitial handle from Start; restart and menu show it only when adNum is 8 and an ad is
    /// ready.
    /// </summary>
    private admob.Admob ad;
    /// <summary>
    /// The pending UIwait coroutine, kept so the next open or close of the menu can stop its
    /// delayed pause or hide.
    /// </summary>
    private Coroutine uiWait;

    // 设置重置地图的目标点坐标。
    private Vector3 outsideL;
    /// <summary>
    /// outsideR is the second background's starting x and outsideL its mirror; a ground piece
    /// scrolling to outsideL jumps to outsideR.
    /// </summary>
    private Vector3 outsideR;

    // 设置一个坐标数组用于存储重要的参考
    private float[] points = new float[6];

    // wp和wp2用于转换坐标。
    private Vector3 wp;
    private Vector2 touchPos;
    private Vector3 wp2;
    private Vector2 touchPos2;

    // 设置两个柱子数组用于储存实例化的柱子。
    private GameObject[] pillarsL;
    private GameObject[] pillarsR;

    // Use this for initialization
    void Start()
    {
        // Stays 0 until pillarButtons sets 1 or 2; Update then spawns the first pillars and clears
        // it.
        isStart = 0;
        if (Record.setScore[1] == 0)
        {
            // Random.Range with int bounds excludes the maximum, so this yields 7 or 8, a 1 in 2
            // chance of adNum being 8; the other branch yields 5 to 8, a 1 in 4 chance.
            adNum = Random.Range(7, 9);
        } else
        {
            adNum = Random.Range(5, 9);
        }
        
        admob.Admob.Instance().initAdmob("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX", "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY");
        ad = admob.Admob.Instance();
        // Loads an interstitial only when none is ready, so one can be shown when the player
        // leaves the scene.
        if (!ad.isInterstitialReady())
        {
            ad.loadInterstitial();
        }

        // Pillars are instantiated from prefs, so each one inherits this scale.
        prefs.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);

        if (Record.setScore[2] == 0)
        {
            // With the music flag setScore[2] at 0 the background's AudioSource is stopped;
            // pillarButtons case 4 can start it again.
            backGround.GetComponent<AudioSource>().Stop();
        }

        // 参考坐标重新初始化，考虑到按比例的变化。
        points[0] = Record.screenSize[2] - 1.6f * Record.screenSize[5];
        // points[0] and points[1] bound the random pillar y, points[2] and points[3] lie half a
        // scaled unit past -screenSize[3] and screenSize[3], and points[4] and points[5] are the
        // bird ceiling and floor used in mode 1. With screenSize[2]=5 and screenSize[5]=1:
        // points[0]=3.4, points[1]=-2.2, points[4]=4.6, points[5]=-3.6.
        points[1] = -Record.screenSize[2] + 1.5f + 1.3f * Record.screenSize[5];
        points[2] = -Record.screenSize[3] - 0.5f * Record.screenSize[5];
        points[3] = Record.screenSize[3] + 0.5f * Record.screenSize[5];
        points[4] = Record.screenSize[2] - 0.4f * Record.screenSize[5];
        points[5] = -Record.screenSize[2] + 1 + 0.4f * Record.screenSize[5];

        // 为相机和其它物体的大小重新进行初始化。
        mainCamera.orthographicSize = Record.screenSize[2];

        backGround.transform.localScale = Record.screenScale;
        backGround2.transform.localScale = Record.screenScale;

        // Places the second background at screenSize[0]*0.01 so the two pieces sit side by side;
        // the same x becomes outsideR.
        backGround2.transform.position = new Vector3(Record.screenSize[0] * 0.01f, 0, 0);

        frontGround.transform.localScale = new Vector3(Record.screenScale.x, 1, 1);
        frontGround2.transform.localScale = new Vector3(Record.screenScale.x, 1, 1);

        // Lower ground pieces sit 0.75 units above the bottom edge at -screenSize[2]; the upper
        // pair below mirrors them at the top, each pair laid out like the backgrounds.
        frontGround.transform.position = new Vector3(0, -Record.screenSize[2] + 0.75f, 0);
        frontGround2.transform.position = new Vector3(Record.screenSize[0] * 0.01f, -Record.screenSize[2] + 0.75f, 0);

        frontGroundU.transform.localScale = new Vector3(Record.screenScale.x, 1, 1);
        frontGroundU2.transform.localScale = new Vector3(Record.screenScale.x, 1, 1);

        // The upper pair only scrolls and wraps in mode 2, the mode whose start activates it.
        frontGroundU.transform.position = new Vector3(0, Record.screenSize[2] - 0.75f, 0);
        frontGroundU2.transform.position = new Vector3(Record.screenSize[0] * 0.01f, Record.screenSize[2] - 0.75f, 0);

        // 将左右小鸟的移动目标点进行初始化。
        outsideR = backGround2.transform.position;
        outsideL = new Vector3(-outsideR.x, 0, 0);

        // 小鸟图像等比例缩放。
        birdL.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);
        birdR.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5], 1);

        // 将小鸟坐标进行重置
        birdL.transform.position = new Vector3(-Record.screenSize[3] * 0.5f, 0, 0);
        // Pillar places its score point 0.45*screenSize[5] beyond these same bird x values.
        birdR.transform.position = new Vector3(Record.screenSize[3] * 0.5f, 0, 0);

        // Labels follow setScore[1] and the current music and sound flags setScore[2] and
        // setScore[3].
        initialization();

        // 将成绩的存储数组中预设好相关数值，以便小鸟成柱和判断小鸟的死亡。
        Record.setScore[4] = 0;
        // setScore[4] and [5] are the left and right scores, [6] and [7] the bird states with 1
        // meaning alive; setScore is static and outlives a scene reload, so a round that ended
        // with negative states is reset here.
        Record.setScore[5] = 0;
        Record.setScore[6] = 1;
        Record.setScore[7] = 1;

        // 初始化两个柱子素组
        pillarsL = new GameObject[6];
        pillarsR = new GameObject[6];
    }

	// Update is called once per frame
	void Update () {
        // pillarButtons 7 and 8 set this flag to 1 and 3 and 6 clear it; Pillar and BirdR gate
        // their own Update on it too.
        if (Record.setScore[8] == 1)
        {
            // 询问前判断，生成第一根柱子。
            if (isStart == 1)
            {
                // 生成新柱子
                creatPillar();
                isStart = 0;
            } else if (isStart == 2)
            {
                // Mode 2 makes the pillar y range symmetric around 0: with the example values,
                // points[0] becomes 2.2 and pillars span -2.2 to 2.2.
                points[0] = -points[1];
                // 到达第二个关卡模式时
                birdL.transform.rotation = Quaternion.Euler(180, 0, 0);
                scoreL.transform.position = new Vector3(scoreL.transform.position.x, -scoreL.transform.position.y, scoreL.transform.position.z);
                scoreL.transform.rotation = Quaternion.Euler(0, 0, 180);
                scoreL.GetComponent<Text>().alignment = TextAnchor.MiddleRight;
                scoreL.GetComponent<Text>().color = new Color32(255, 0, 0, 255);
                scoreR.GetComponent<Text>().color = new Color32(255, 0, 0, 255);
                frontGroundU.SetActive(true);
                frontGroundU2.SetActive(true);
                creatPillar();
                isStart = 0;
            }

            // 判断地图是不是已经移出界面
            if (backGround.transform.position.x > outsideL.x)
            {
                // 地图的移动效果
                backGround.transform.Translate(-Time.deltaTime, 0, 0);
                backGround2.transform.Translate(-Time.deltaTime, 0, 0);
                frontGround.transform.Translate(-Time.deltaTime, 0, 0);
                frontGround2.transform.Translate(-Time.deltaTime, 0, 0);
                if (Record.setScore[9] == 2)
                {
                    frontGroundU.transform.Translate(-Time.deltaTime, 0, 0);
                    frontGroundU2.transform.Translate(-Time.deltaTime, 0, 0);
                }

                // 检测地图是否位于左边界
                if (backGround2.transform.position.x <= outsideL.x)
                {
                    // 地图位置重置
                    backGround2.transform.position = outsideR;
                    // Every piece moves 1 unit per second of scaled time. With outsideR.x = 7.2,
                    // backGround starts at 0 and backGround2 at 7.2; after 7.2 s backGround
                    // reaches -7.2 and the else branch sends it to 7.2, and 7.2 s later
                    // backGround2 reaches -7.2 and jumps back here.
                    frontGround2.transform.position = new Vector3(outsideR.x, frontGround2.transform.position.y, 0);
                    if (Record.setScore[9] == 2)
                    {
                        frontGroundU2.transform.position = new Vector3(outsideR.x, frontGroundU2.transform.position.y, 0);
                    }
                }
            }
            else
            {
                // 地图强制性重置
                backGround.transform.position = outsideR;
                // Reset for the first piece lives in the else branch because the outer test fails
                // once backGround reaches outsideL.
                frontGround.transform.position = new Vector3(outsideR.x, frontGround2.transform.position.y, 0);
                if (Record.setScore[9] == 2)
                {
                    frontGroundU.transform.position = new Vector3(outsideR.x, frontGroundU.transform.position.y, 0);
                }
            }

            // 根据手机点击的次数不同可以出现两个小鸟都上升的效果。
            if (Input.touchCount == 1 && Time.timeScale > 0)
            {
                // Record.setScore[6]代表左边小鸟，大于0代表左边小鸟活着，小于0代表死亡。
                if (Record.setScore[6] > 0)
                {
                    // Input.GetTouch(0).position.x < screenSize[0] * 0.5 代表左边有点击
                    if (Input.GetTouch(0).position.x < Record.screenSize[0] * 0.5 - Record.screenSize[0] / 32)
                    {
                        // 左边小鸟向上飞行
                        if (Record.setScore[9] == 1)
                        {
                            // The 0.1*screenSize[5] nudge repeats every frame the touch lasts, up
                            // in mode 1 and down in flipped mode 2. Taps must be screenSize[0]/32
                            // past the centre: for screenSize[0]=1280, left means x < 600, right
                            // means x > 680, and touches between do nothing.
                            birdL.transform.position = birdL.transform.position + new Vector3(0, 0.1f * Record.screenSize[5], 0);
                        } else
                        {
                            birdL.transform.position = birdL.transform.position - new Vector3(0, 0.1f * Record.screenSize[5], 0);
                        }
                        
                        // 判断是左边还是右边动作
                        if (Input.GetTouch(0).fingerId == 0)
                        {
                            // isLR records which side finger 0 is on: 0 after finger 0 taps left
                            // or another finger taps right, 1 after the reverse; the two-touch
                            // branch uses it to pair touches with birds.
                            isLR = 0;
                        }
                        else
                        {
                            isLR = 1;
                        }
                    }
                }

                // Record.setScore[7]代表右边小鸟，大于0代表右边小鸟活着，小于0代表死亡。
                if (Record.setScore[7] > 0)
                {
                    // Input.GetTouch(0).position.x > screenSize[0] * 0.5 代表右边有点击
                    if (Input.GetTouch(0).position.x > Record.screenSize[0] * 0.5 + Record.screenSize[0] / 32)
                    {
                        // 右边小鸟向上飞行
                        birdR.transform.position = birdR.transform.position + new Vector3(0, 0.1f * Record.screenSize[5], 0);
                        // 判断是左边还是右边动作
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

            // Both touch branches require Time.timeScale above 0, so steering stops while the menu
            // has paused time.
            if (Input.touchCount == 2 && Time.timeScale > 0)
            {
                // 判断是左边一个触点还是右边一个触点，分不同的情况进行操作。
                if (isLR == 0)
                {
                    // isLR 0: touch 0 steers birdL and touch 1 steers birdR, each still subject to
                    // its side's margin and its bird being alive.
                    if (Record.setScore[6] > 0)
                    {
                        if (Input.GetTouch(0).position.x < Record.screenSize[0] * 0.5 - Record.screenSize[0] / 32)
                        {
                            if (Record.setScore[9] == 1)
                            {
                                birdL.transform.position = birdL.transform.position + new Vector3(0, 0.1f * Record.screenSize[5], 0);
                            } else
                            {
                                birdL.transform.position = birdL.transform.position - new Vector3(0, 0.1f * Record.screenSize[5], 0);
                            }
                        }
                    }

                    if (Record.setScore[7] > 0)
                    {
                        if (Input.GetTouch(1).position.x > Record.screenSize[0] * 0.5 + Record.screenSize[0] / 32)
                        {
                            birdR.transform.position = birdR.transform.position + new Vector3(0, 0.1f * Record.screenSize[5], 0);
                        }
                    }
                }
                else
                {
                    // isLR 1: the pairing is swapped, touch 1 for birdL and touch 0 for birdR.
                    if (Record.setScore[6] > 0)
                    {
                        if (Input.GetTouch(1).position.x < Record.screenSize[0] * 0.5 - Record.screenSize[0] / 32)
                        {
                            if (Record.setScore[9] == 1)
                            {
                                birdL.transform.position = birdL.transform.position + new Vector3(0, 0.1f * Record.screenSize[5], 0);
                            }
                            else
                            {
                                birdL.transform.position = birdL.transform.position - new Vector3(0, 0.1f * Record.screenSize[5], 0);
                            }
                        }
                    }

                    if (Record.setScore[7] > 0)
                    {
                        if (Input.GetTouch(0).position.x > Record.screenSize[0] * 0.5 + Record.screenSize[0] / 32)
                        {
                            birdR.transform.position = birdR.transform.position + new Vector3(0, 0.1f * Record.screenSize[5], 0);
                        }
                    }
                }
            }

            // 当小鸟的活着时，左边小鸟开始执行
            if (Record.setScore[6] > 0)
            {
                // 设定小鸟飞行的天花板，并确保小鸟可以继续下落
                if (Record.setScore[9] == 1)
                {
                    // Ceiling points[4] and floor points[5] are enforced here only in mode 1.
                    if (birdL.transform.position.y > points[4])
                    {
                        birdL.transform.position = new Vector3(birdL.transform.position.x, points[4], birdL.transform.position.z);
                    }

                    // 设定地板
                    if (birdL.transform.position.y < points[5])
                    {
                        birdL.transform.position = new Vector3(birdL.transform.position.x, points[5], birdL.transform.position.z);
                    }
                }

                // 成绩的显示
                scoreL.GetComponent<Text>().text = Record.setScore[4].ToString();
            }
            // 当小鸟死亡的时候，左边小鸟进行死亡操作
            else if (Record.setScore[6] < 0)
            {
                // A dead side gets no new pillars from creatPillar, so this hides every one
                // already spawned; it repeats each frame while the state stays negative, and
                // isFinishL bounds it to filled slots.
                for (byte i = 0; i < isFinishL; i++)
                {
                    pillarsL[i].SetActive(false);
                }
            }

            // 当小鸟的活着时，右边小鸟开始执行
            if (Record.setScore[7] > 0)
            {
                // 设定小鸟飞行的天花板，并确保小鸟可以继续下落
                if (Record.setScore[9] == 1)
                {
                    if (birdR.transform.position.y > points[4])
                    {
                        birdR.transform.position = new Vector3(birdR.transform.position.x, points[4], birdR.transform.position.z);
                    }

                    // 设定地板
                    if (birdR.transform.position.y < points[5])
                    {
                        birdR.transform.position = new Vector3(birdR.transform.position.x, points[5], birdR.transform.position.z);
                    }
                }

                // 成绩的显示
                scoreR.GetComponent<Text>().text = Record.setScore[5].ToString();
            }
            // 当小鸟死亡的时候，右边小鸟进行死亡操作
            else if (Record.setScore[7] < 0)
            {
                for (byte i = 0; i < isFinishR; i++)
                {
                    pillarsR[i].SetActive(false);
                }
            }

            // 判断游戏是否都已经结束
            if (Record.setScore[6] < 0 && Record.setScore[7] < 0)
            {
                // Both birds dead: the higher score names the winner in the language chosen by
                // setScore[1] and fills the high field; this repeats each frame while both states
                // stay negative.
                if (Record.setScore[4] > Record.setScore[5])
                {
                    if (Record.setScore[1] == 0)
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "Left win";
                    } else
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "左边胜出";
                    }
                    
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[4].ToString();
                }
                else if(Record.setScore[4] < Record.setScore[5])
                {
                    if (Record.setScore[1] == 0)
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "Right win";
                    } else
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "右边胜出";
                    }
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                }
                else if(Record.setScore[4] == Record.setScore[5])
                {
                    if (Record.setScore[1] == 0)
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "Draw";
                    }
                    else
                    {
                        end.transform.Find("Text").GetComponent<Text>().text = "平  局";
                    }
                    // On a tie the two scores are equal, so the right one stands for both.
                    end.transform.Find("high").GetComponent<Text>().text = Record.setScore[5].ToString();
                }
                // 激活成绩面板
                end.SetActive(true);
            }
            else if (Record.setScore[6] == -2)
            {
                // -2 marks a bird that died while the other lived; setting -1 shows the death
                // panel once, and the result branch above wins when both are dead.
                Record.setScore[6] = -1;
                // 做一些简单的反转操作
                if (Record.setScore[9] == 2)
                {
                    // In mode 2 the panel is flipped to match the inverted left side.
                    dead.transform.rotation = Quaternion.Euler(180, 0, 0);
                }
                dead.SetActive(true);

            } else if (Record.setScore[7] == -2)
            {
                Record.setScore[7] = -1;
                // Mirrors the panel's x so it appears on the other half of the screen for the
                // right bird.
                dead.transform.position = new Vector3(-dead.transform.position.x, dead.transform.position.y, dead.transform.position.z);
                dead.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Writes the nine button labels in English when setScore[1] is 0 and in Chinese otherwise;
    /// labels 4 and 5 show the current music and sound state with the same texts pillarButtons uses
    /// when toggling.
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

    // 柱子的生成
    private void creatPillar()
    {
        // Record.setScore[8]为1则进行移动操作。
        if (Record.setScore[8] == 1)
        {
            // 判断左边小鸟是否死亡
            if (Record.setScore[6] > 0)
            {
                // 检测是不是已经足够的柱子，如果是，则只需生成地址，将其变为柱子。
                if (isFinishL < pillarsL.Length)
                {
                    // 确定生成地方，然后进行柱子的实例化
                    pillarPosition = Random.Range(points[1], points[0]);
                    // Until six left pillars exist, each call instantiates a new one at x=0 with y
                    // drawn from points[1] to points[0].
                    pillarsL[indexL] = Instantiate(prefs, new Vector3(0, pillarPosition, 0), this.transform.rotation);

                    // 标置判断是否有数组是否有柱子存在。
                    isFinishL ++;

                    // 对柱子的命名
                    pillarsL[indexL].name = "pillarL";
                    // The name selects Pillar's left scoring and limits and is set before
                    // Pillar.Start runs; IsMove and IsScore start movement and allow one score.
                    pillarsL[indexL].GetComponent<Pillar>().IsMove = 1;
                    pillarsL[indexL].GetComponent<Pillar>().IsScore = 1;
                }
                else
                {
                    // 确定生成地方，然后进行柱子的位置更新
                    pillarPosition = Random.Range(points[1], points[0]);
                    // Once six exist, the pillar at indexL is reused: moved to x=0 at a new random
                    // y, keeping its z, re-armed and re-enabled.
                    pillarsL[indexL].transform.position = new Vector3(0, pillarPosition, pillarsL[indexL].transform.position.z);

                    // 柱子状态的改变
                    pillarsL[indexL].GetComponent<Pillar>().IsMove = 1;
                    pillarsL[indexL].GetComponent<Pillar>().IsScore = 1;

                    // 激活柱子
                    pillarsL[indexL].SetActive(true);
                }

                // 将index标志变量+1。
                indexL++;

                // 判断柱子是否移动完毕。
                if (indexL == pillarsL.Length)
                {
                    // 将 柱子标识变量 index 重新设为0.
                    indexL = 0;
                }
            }

            // 判断右边小鸟是否死亡
            if (Record.setScore[7] > 0)
            {
                if (isFinishR < pillarsR.Length)
                {
                    // 确定生成地方，然后进行柱子的实例化
                    pillarPosition = Random.Range(points[1], points[0]);
                    // Right pillars start at points[3], past the right edge, and Pillar hides them
                    // at x=0.
                    pillarsR[indexR] = Instantiate(prefs, new Vector3(points[3], pillarPosition, 0), this.transform.rotation);

                    // 标置判断是否有数组是否有柱子存在。
                    isFinishR ++;

                    // 对柱子的命名
                    pillarsR[indexR].name = "pillarR";
                    pillarsR[indexR].GetComponent<Pillar>().IsMove = 1;
                    pillarsR[indexR].GetComponent<Pillar>().IsScore = 1;
                }
                else
                {
                    // 确定生成地方，然后进行柱子的位置更新
                    pillarPosition = Random.Range(points[1], points[0]);
                    pillarsR[indexR].transform.position = new Vector3(points[3], pillarPosition, pillarsR[indexR].transform.position.z);

                    // 柱子状态的改变
                    pillarsR[indexR].GetComponent<Pillar>().IsMove = 1;
                    pillarsR[indexR].GetComponent<Pillar>().IsScore = 1;

                    // 激活柱子
                    pillarsR[indexR].SetActive(true);
                }

                // 将index标志变量+1。
                indexR++;

                // 判断柱子是否移动完毕。
                if (indexR == pillarsR.Length)
                {
                    // 将 柱子标识变量 index 重新设为0.
                    indexR = 0;
                }
            }

            // 实例化柱子+1
            pillarCount++;

            // 判断模式
            if (Record.setScore[9] == 1)
            {
                // 根据创建的柱子数量来判定柱子出现的速度
                if (pillarCount < 20) {
                    // pillarCount is raised after the spawn, so the first call sees 1; in mode 1
                    // calls 1 to 19 wait 2.5 s, 20 to 60 wait 2.25 s, and from 61 on 2 s.
                    pillarTime = 2.5f;
                    } else if(pillarCount > 60)
                    {
                    pillarTime = 2f;
                    } else
                    {
                    pillarTime =2.25f;
                    }
                // 等待效果
                StartCoroutine(wait());
            } else
            {
                // 根据创建的柱子数量来判定柱子出现的速度
                if (pillarCount < 20)
                {
                    // Mode 2 shortens the later gaps: 2.5 s, then 2 s, then 1.5 s from call 61.
                    pillarTime = 2.5f;
                }
                else if (pillarCount > 60)
                {
                    pillarTime = 1.5f;
                }
                else
                {
                    // wait yields WaitForSeconds, which uses scaled time, so the paused menu halts
                    // spawning; it then calls creatPillar again, and the chain ends once
                    // setScore[8] is no longer 1.
                    pillarTime = 2f;
                }
                // 等待效果
                StartCoroutine(wait());
            }
        }
    }

    // 实例化柱子
    IEnumerator wait()
    {
         // 等待柱子移动。
        yield return new WaitForSeconds(pillarTime);

        // 生成新柱子
        creatPillar();
    }

    // 按钮操作
    public void pillarButtons(int index)
    {
        // Each button first plays this object's AudioSource when the sound flag setScore[3] is 1.
        if (Record.setScore[3] == 1)
        {
            this.transform.GetComponent<AudioSource>().Play();  
        }

        // 1 opens the menu, 2 resumes, 3 reloads this scene, 4 and 5 toggle music and sound, 6
        // loads the menu scene, 7 and 8 start mode 1 or 2.
        switch (index) {
            // UIwait(2) sets timeScale to 0 only after 0.5 s, once the 0.5 s scale-up has had time
            // to run.
            case 1:
                // 激活菜单
                setting.SetActive(true);
                // 界面动态效果
                iTween.ScaleTo(setting, new Vector3(1, 1, 1), 0.5f);
                // 暂停音乐播放
                backGround.GetComponent<AudioSource>().Pause();
                // 等待0.5s
                if (uiWait != null)
                {
                    // Stopping a pending UIwait(1) keeps a quick close-then-open from hiding the
                    // menu just after it reopens.
                    StopCoroutine(uiWait);
                }
                uiWait = StartCoroutine(UIwait(2));
                
            break;
            // Time resumes before the 0.5 s shrink, and UIwait(1) deactivates the menu afterwards;
            // stopping the pending coroutine first keeps a quick open-then-close from freezing
            // time again.
            case 2:
                // 恢复游戏
                Time.timeScale = 1;
                // 继续播放音乐
                if (Record.setScore[2] == 1)
                {
                    backGround.GetComponent<AudioSource>().Play();
                }
                // 界面动态效果
                iTween.ScaleTo(setting, new Vector3(0.01f, 0.01f, 1), 0.5f);
                // 等待0.5s
                StopCoroutine(uiWait);
                uiWait = StartCoroutine(UIwait(1));
            break;
            case 3:
                // 重启游戏
                Time.timeScale = 1;
                // Cleared before the reload because setScore is static and Start does not reset
                // index 8, so the new scene waits for a start button.
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady())
                {
                    ad.showInterstitial();
                }
                // 重新加载游戏场景
                SceneManager.LoadScene("flyBird");
            break;
            // Flips the music flag, saves it under the PlayerPrefs key music, stops or plays the
            // background audio and relabels button 4.
            case 4:
                if (Record.setScore[2] == 1)
                {
                    PlayerPrefs.SetInt("music", 0);
                    Record.setScore[2] = 0;
                    backGround.GetComponent<AudioSource>().Stop();
                    if (Record.setScore[1] == 0)
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "Music Off";
                    } else
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "音乐  关";
                    }
                    
                } else
                {
                    PlayerPrefs.SetInt("music", 1);
                    Record.setScore[2] = 1;
                    backGround.GetComponent<AudioSource>().Play();
                    if (Record.setScore[1] == 0)
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "Music On";
                    } else
                    {
                        buttons[4].GetComponentInChildren<Text>().text = "音乐  开";
                    }
                }
            break;
            // Same toggle for sound under the key sound; nothing plays or stops now, since the
            // flag is read when each sound would play.
            case 5:
                if (Record.setScore[3] == 1)
                {
                    PlayerPrefs.SetInt("sound", 0);
                    Record.setScore[3] = 0;
                    if (Record.setScore[1] == 0)
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "Sound Off";
                    } else
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "音效  关";
                    }
                    
                } else
                {
                    PlayerPrefs.SetInt("sound", 1);
                    Record.setScore[3] = 1;
                    if (Record.setScore[1] == 0)
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "Sound On";
                    } else
                    {
                        buttons[5].GetComponentInChildren<Text>().text = "音效  开";
                    }
                }
            break;
            case 6:
                // 恢复游戏速度
                Time.timeScale = 1;
                // As in restart, the running flag is cleared and an ad may show before the menu
                // scene loads.
                Record.setScore[8] = 0;
                if (adNum == 8 && ad.isInterstitialReady())
                {
                    ad.showInterstitial();
                }
                // 加载菜单场景
                SceneManager.LoadScene("menu");
            break;
            case 7:
                    // Sets the running flag and mode 1 and hides the start panel; the next Update
                    // spawns the first pillars.
                    Record.setScore[8] = 1;
                    Record.setScore[9] = 1;
                    isStart = 1;
                    start.SetActive(false);
            break;
            case 8:
                    // Mode 2 also makes the next Update flip the left side and show the upper
                    // ground.
                    Record.setScore[8] = 1;
                    Record.setScore[9] = 2;
                    isStart = 2;
                    start.SetActive(false);
            break;
        }
    }

    // 对菜单修改效果的处理
    IEnumerator UIwait(int num)
    {
        // 等待0.5s
        yield return new WaitForSeconds(0.5f);
        // num 1 deactivates the shrunk menu; num 2 sets timeScale to 0, which stops Update's
        // steering and every deltaTime-based move.
        switch (num)
        {
            case 1:
                // 取消菜单界面
                setting.SetActive(false);
                break;
            case 2:
                // 暂停游戏
                Time.timeScale = 0;
                break;
        }
    }

}
