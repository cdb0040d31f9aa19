/*
 * When a fireball named "ballR" touches the right earth, it is hidden and the right side is marked
 * dead: -1 if the left side is already dead, -2 otherwise.
 */
using UnityEngine;

public class EarthR : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "ballR")
        {
            if (Record.setScore[6] < 0)
            {
                Record.setScore[7] = -1;
            }
            else
            {
                Record.setScore[7] = -2;
            }
            other.gameObject.SetActive(false);
        }
    }
}
