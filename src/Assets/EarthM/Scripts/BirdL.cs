/*
 * Moves a left-side piece by a screen-scaled speed while the game runs and holds it inside a band
 * near one screen edge. On any trigger contact it marks the left player dead, turns the piece,
 * plays its sound once and reverses its drift. The death state goes into the shared
 * Record.setScore table, which EarthMain reads every frame.
 */
using UnityEngine;

public class BirdL : MonoBehaviour
{
    /// <summary>
    /// Both flags are bytes used as booleans, and the write-only properties below are the only way
    /// to change them from outside.
    /// </summary>
    private byte isDead;
    private byte isPlay = 1;
 
    public byte IsDead
    {
        set
        {
            isDead = value;
        }
    }
    public byte IsPlay
    {
        set
        {
            isPlay = value;
        }
    }

    private void Update()
    {
        if(Record.setScore[8] == 1)
        {
            if (isDead == 0)
            {
                // Translate works in local space, so the world direction of both moves depends on
                // the rotation set in OnTriggerEnter2D.
                transform.Translate(0, -Time.deltaTime * Record.screenSize[5], 0);
            }
            else
            {
                // isPlay lets the death sound play on the first dead frame only.
                if (isPlay == 1)
                {
                    if(Record.setScore[3] == 1)
                    {
                        gameObject.GetComponent<AudioSource>().Play();
                    }
                    isPlay = 0;
                }
                transform.Translate(0, Time.deltaTime * Record.screenSize[5], 0);
            }

            if (Record.setScore[9] == 1)
            {
                // The limit sits 1 + 0.4·scale inside the half-height. With screenSize[2] = 5 and
                // screenSize[5] = 1 it is y = -3.6 as a floor in mode 1, otherwise y = 3.6 as a
                // ceiling.
                if (transform.position.y <= -Record.screenSize[2] + 1 + 0.4 * Record.screenSize[5])
                {
                    transform.position = new Vector3(transform.position.x, -Record.screenSize[2] + 1 + 0.4f * Record.screenSize[5], transform.position.z);
                }
            }
            else
            {
                if (transform.position.y >= Record.screenSize[2] - 1 - 0.4 * Record.screenSize[5])
                {
                    transform.position = new Vector3(transform.position.x, Record.screenSize[2] - 1 - 0.4f * Record.screenSize[5], transform.position.z);
                }
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // If the right side is already dead, -1 is written at once so EarthMain goes to game over.
        // Otherwise -2 makes it show the one-side-dead panel once.
        if (Record.setScore[7] < 0)
        {
            Record.setScore[6] = -1;
        }
        else
        {
            Record.setScore[6] = -2;
        }
        if (Record.setScore[9] == 1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 180);
        }
        else 
        {
            transform.rotation = Quaternion.Euler(0,0,0);
        }
        isDead = 1;
    }
}
