/*
 * When an object named ballL enters this trigger, sets Record.setScore[6] to -1 if setScore[7] is
 * negative and to -2 otherwise, then deactivates the ball.
 */
using UnityEngine;

public class EarthL : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name== "ballL")
        {
            if(Record.setScore[7]<0)
            {
                Record.setScore[6] = -1;
            }
            else
            {
                Record.setScore[6] = -2;
            }

            other.gameObject.SetActive(false);
        }
    }

}
