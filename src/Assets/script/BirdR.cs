/*
 * Moves the right bird each frame while Record.setScore[8] is 1 and holds it above a floor. Its
 * trigger marks it dead on contact with anything not named goldR, and reports that through
 * Record.setScore[7], which the main script reads. A goldR hit while the bird is alive adds 10 to
 * the right score instead.
 */
using UnityEngine;
// BirdR类用与存储右小鸟的相关信息，并和金币进行判定。
public class BirdR : MonoBehaviour {

    private byte isDead;

    public byte IsDead { set { isDead = value; } }

    private byte isPlay = 1;

    public byte IsPlay { set { isPlay = value; } }

    void Update()
    {
        // Record.setScore[8]如果为0，则不进行更新。
        if (Record.setScore[8] == 1)
        {
            // 如果小鸟未死亡，则按比例缩放进行移动。
            if (isDead == 0)
            {
                transform.Translate(0, -Time.deltaTime * Record.screenSize[5], 0);
            }
            else
            {
                // isplay为1则播放死亡音效，然后将其赋值为0.
                if (isPlay == 1)
                {
                    // 判断是否播放音效。
                    if (Record.setScore[3] == 1)
                    {
                        this.transform.GetComponent<AudioSource>().Play();
                    }
                    isPlay = 0;
                }
                
                // Translate works in the bird's local space, so after the 180-degree z roll from
                // OnTriggerEnter2D this positive y moves it the same way the negative y did
                // before, and the bird keeps falling to the floor below.
                transform.Translate(0, Time.deltaTime * Record.screenSize[5], 0);
            }

            // 对小鸟掉落的位置限制。
            if (transform.position.y <= -Record.screenSize[2] + 1 + 0.4 * Record.screenSize[5])
            {
                transform.position = new Vector3(transform.position.x, -Record.screenSize[2] + 1 + 0.4f * Record.screenSize[5], transform.position.z);
            }
        }
    }

    // 碰撞判定。
    void OnTriggerEnter2D(Collider2D other)
    {
        // 与金币以外的物体碰撞
        if (other.name != "goldR")
        {
            // 当前小鸟死亡。
            if (Record.setScore[6] < 0)
            {
                // -1 when the left bird is already dead, else -2; the main script shows its death
                // panel once for -2 and then sets -1.
                Record.setScore[7] = -1;
            }
            else
            {
                Record.setScore[7] = -2;
            }

            // 小鸟摔到地面上，做一个倒立的效果。
            transform.rotation = Quaternion.Euler(0, 0, 180);

            // 小鸟死亡标记。
            isDead = 1;
        }
        else
        {
            // 判断右边小鸟是否死亡，若未死亡则可增加分数。

            if (Record.setScore[7] > 0)
            {
                other.gameObject.SetActive(false);
                Record.setScore[5] += 10;
            }
        }
    }
}
