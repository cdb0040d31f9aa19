/*
 * Moves a fireball toward the earth that matches its name, "ballL" toward earthL and any other
 * name toward earthR, while the game runs and IsMove is 1.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
    private byte isMove;
    /// <summary>
    /// SmoothDamp carries this velocity from frame to frame. With a 1.2 s smooth time the ball
    /// eases toward the earth instead of moving at a fixed speed.
    /// </summary>
    private Vector3 velocity = Vector3.zero;//目标速度
    public GameObject earthL;
    public GameObject earthR;
    public byte IsMove
    {
        set
        {
            isMove = value;
        }
    }

    private void Start()
    {
        earthL = GameObject.Find("earthL");
        earthR = GameObject.Find("earthR");
    }
    private void Update()
    {
        if(Record.setScore[8] == 1 && isMove == 1)
        {
            if (gameObject.name == "ballL")
            {
                transform.position = Vector3.SmoothDamp(transform.position, earthL.transform.position, ref velocity, 1.2f);
            }
            else
            {
                transform.position = Vector3.SmoothDamp(transform.position, earthR.transform.position, ref velocity, 1.2f);
            }
        }
    }
}
