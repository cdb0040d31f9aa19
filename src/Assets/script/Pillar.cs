/*
 * Moves one pillar left while Record.setScore[8] and isMove are both 1, adds 10 to the left or
 * right score once when it passes its bird, and hides itself at its side's limit. The side comes
 * from the object's name, pillarL or pillarR, which the spawner sets. The spawner also raises
 * IsMove and IsScore each time it places or reuses the pillar, which re-arms both the movement and
 * the one-time score.
 */
using UnityEngine;

/// <summary>
/// Pillar类用于存储柱子实例的相关信息
/// </summary>
public class Pillar : MonoBehaviour {

    // 声明一组变量，用于柱子的状态判定。
    private byte isMove;

    // 为变量赋值的方法。
    public byte IsMove { set { isMove = value; } }

    // 用于判定柱子是否没加分。
    private byte isScore;

    // 为变量赋值的方法。
    public byte IsScore { set { isScore = value; } }


    // 声明柱子加分的坐标点。
    private float scorePoint;

    /// <summary>
    /// Start runs on the frame after Instantiate, so the name the spawner assigns right after
    /// Instantiate is already set here. The score point lies 0.45*screenSize[5] beyond its bird's x
    /// of ∓screenSize[3]*0.5; with screenSize[3]=5 and screenSize[5]=1 it is -2.95 on the left and
    /// 2.95 on the right.
    /// </summary>
    void Start()
    {
        if (this.gameObject.name == "pillarL")
        {
            scorePoint = -Record.screenSize[3] * 0.5f - 0.45f * Record.screenSize[5];
        }
        else
        {
            scorePoint = Record.screenSize[3] * 0.5f + 0.45f * Record.screenSize[5];
        }
    }

    void Update()
    {
        // 当Record.setScore[8]为1时，则进行柱子移动操作。
        if (Record.setScore[8] == 1)
        {
            // 移动
            if (isMove == 1)
            {
                // Speed is 2*screenSize[5] units per second, twice the rate at which BirdR falls.
                transform.Translate(-Time.deltaTime * 2 * Record.screenSize[5], 0 , 0);
            }

            // 左柱子成绩判断
            if (gameObject.name == "pillarL")
            {
                // 比如只有没加分的柱子才加分
                if (isScore == 1)
                {
                    // 当柱子的X轴坐标小于小鸟的X轴坐标时，进行加分。
                    if (transform.position.x < scorePoint)
                    {
                        // 加分操作
                        Record.setScore[4] += 10;
                        // 判断音效播放
                        if (Record.setScore[3] == 1)
                        {
                            transform.GetComponent<AudioSource>().Play();
                        }
                        // 加分完毕后要将isScore赋值为0，防止重复加分。
                        isScore = 0;
                    }
                }

                // 当柱子越过屏幕左边界0.5f时，将柱子隐藏，并将其更改标记为未移动状态。
                if (transform.position.x < -Record.screenSize[3] - 0.5f)
                {
                    gameObject.SetActive(false);
                    // 将 移动标识变量 isMove 设为 0，表示柱子未移动。
                    isMove = 0;
                }
            }
            else
            {
                // 比如只有没加分的柱子才加分
                if (isScore == 1)
                {
                    // 当柱子的X轴坐标小于小鸟的X轴坐标时，进行加分。
                    if (transform.position.x < scorePoint)
                    {
                        // 加分操作
                        Record.setScore[5] += 10;
                        // 判断音效播放
                        if (Record.setScore[3] == 1)
                        {
                            transform.GetComponent<AudioSource>().Play();
                        }
                        // 加分完毕后要将isScore赋值为0，防止重复加分。
                        isScore = 0;
                    }
                }

                // 当柱子越过屏幕中线时，将柱子隐藏，并将其更改标记为未移动状态。
                if (transform.position.x < 0)
                {
                    // Right pillars start at points[3] past the right edge and are hidden on
                    // reaching x=0, where left pillars are spawned.
                    gameObject.SetActive(false);
                    // 将 移动标识变量 isMove 设为 0，表示柱子未移动。
                    isMove = 0;
                }
            }
        }
    }

}
