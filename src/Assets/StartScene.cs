/*
 * Runs the startup screen. With start flag 0 or 1, after 1.5 seconds the flag becomes 1, and
 * Update fades the logo, then raises and enables the two language buttons. With flag 2 it loads
 * the menu after 1.5 seconds. Choosing a language saves it, sets the flag to 2 and loads the menu,
 * so later launches skip the choice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class StartScene : MonoBehaviour {
    public Camera mainCamera;
    public GameObject logo,sign;
    public Button chinaB, englishB;

    void Start () {
        mainCamera.orthographicSize = Record.screenSize[2];
        // Both buttons start one unit below the view, for example at y = -4.6 when the half-height
        // is 3.6.
        chinaB.transform.position = new Vector3(0, -Record.screenSize[2]-1, chinaB.transform.position.z);
        englishB.transform.position = chinaB.transform.position;
        if(Record.setScore[0]==0||Record.setScore[0] == 1)
        {
            
            StartCoroutine(wait(1));
        }
        else if(Record.setScore[0] == 2)
        {       
            StartCoroutine(wait(2));
        }     
    }
	

	void Update () {
        if (Record.setScore[0] == 1)
        {
            // Alpha drops by 1/255 per frame, so the fade takes about 255 frames.
            if (logo.GetComponent<Image>().color.a > 0)
            {
                logo.GetComponent<Image>().color -= new Color32(0, 0, 0, 1);
                sign.GetComponent<Image>().color -= new Color32(0, 0, 0, 1);
            }
            else
            {
                
                     if (chinaB.transform.position.y < 1)
                     {
                         chinaB.transform.position += new Vector3(0, 0.03f, 0);

                     }
                     // englishB moves only after chinaB passes y=-1. When englishB reaches -1, the
                     // flag goes to 0, which ends this sequence and enables both buttons.
                     if (chinaB.transform.position.y > -1)
                     {
                         if (englishB.transform.position.y < -1)
                         {
                             englishB.transform.position += new Vector3(0, 0.08f, 0);

                         }
                         else
                         {
                             Record.setScore[0] = 0;
                        chinaB.interactable = true;
                        englishB.interactable = true;
                         }
                     }      
            }
        }
	}
    public void languageButton(int num)
    {
        if (Record.setScore[3] == 1)
        {
            transform.GetComponent<AudioSource>().Play();
        }

        // num 1 stores language 1, and any other value stores 0.
        if (num==1)
        {
            PlayerPrefs. SetInt("language", 1);
            Record.setScore[1] = 1;
        }
        else
        {
            PlayerPrefs.SetInt("language",0);
            Record.setScore[1] = 0;
        }
        PlayerPrefs.SetInt("start", 2);
        Record.setScore[0] = 2;
        SceneManager.LoadScene("menu");
    }
    IEnumerator wait(int num)
    {
        yield return new WaitForSeconds(1.5f);
 
        if (num==1)
        {
            Record.setScore[0] = 1;
        }
        else
        {
            SceneManager.LoadScene("menu");
        }
    }
}
