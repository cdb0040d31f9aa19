/*
 * Runs the main menu screen. Start scales the title and records slide targets from
 * Record.screenSize, Update pulses the background tint, and allButton handles every menu button by
 * its number. A panel switch takes two steps: allButton tweens the visible panel out with iTween,
 * and the wait coroutine tweens the next panel in half a second later. Settings toggles write to
 * both PlayerPrefs and the shared Record.setScore array, which Start and initialization read to
 * pick the audio state and the label language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

    /// <summary>
    /// These slide targets are computed once in Start from scene positions scaled by screenSize[5],
    /// and allButton and wait tween panels between each Inside/Outside pair.
    /// </summary>
    private Vector3 menuInside,menuOutside,levelInside,levelOutside,aboutInside,aboutOutside;
    public Camera mainCamera;
    public GameObject gameName,backGround,levelBox,menuB,setB,aboutBox;
    /// <summary>
    /// Holds the fourteen button objects. initialization reads every index from 0 to 13, so all
    /// slots must be assigned.
    /// </summary>
    public GameObject[] buttons=new GameObject[14];
    /// <summary>
    /// Sets the direction of the background pulse: 0 while green and blue fade, 1 while they rise
    /// again.
    /// </summary>
    private byte colorState=0;
    public Sprite spriteC, spriteE;
    public AudioClip[] ac = new AudioClip[2];
    void Start () {
        // When the saved music flag is 0, the background AudioSource is stopped so the menu opens
        // silent.
        if(Record.setScore[2]==0)
        {
            backGround.GetComponent<AudioSource>().Stop();
        }
        initialization();
        // The orthographic half-height follows screen height, so 720 pixels gives 3.6 world units.
        mainCamera.orthographicSize =Record. screenSize[2];
        backGround.transform.localScale =  Record.screenScale;
        // screenSize[5] is height/720, so on a 1080-pixel screen the title is drawn 1.5 times
        // larger and its y offset grows by the same factor.
        gameName.transform.localScale = new Vector3(Record.screenSize[5], Record.screenSize[5],1);
        gameName.transform.position = new Vector3(0, gameName.transform.position.y * Record.screenSize[5], 0);
       
      

        // menuInside comes from the main panel's own position, while menuOutside comes from setB's
        // scene position. The settings panel therefore starts where hidden panels are sent.
        menuInside= new Vector3(menuB.transform.position.x * Record.screenSize[5], 
                                menuB.transform.position.y * Record.screenSize[5],
                                menuB.transform.position.z);
        menuOutside = new Vector3(setB.transform.position.x * Record.screenSize[5],
                                setB.transform.position.y * Record.screenSize[5],
                                setB.transform.position.z);
        // Shown positions for the level and about boxes are centred at x=0, while their hidden
        // positions keep their scaled scene x.
        levelInside = new Vector3(0,
                                levelBox.transform.position.y * Record.screenSize[5],
                                levelBox.transform.position.z);
        levelOutside = new Vector3(levelBox.transform.position.x * Record.screenSize[5],
                                  levelBox.transform.position.y  * Record.screenSize[5],
                                  levelBox.transform.position .z);

        aboutInside = new Vector3(0,
                                  aboutBox.transform.position.y * Record.screenSize[5],
                                  aboutBox.transform.position.z);
        aboutOutside = new Vector3(aboutBox.transform.position.x * Record.screenSize[5],
                                  aboutBox.transform.position.y * Record.screenSize[5],
                                  aboutBox.transform.position.z);

    }
	
	void Update () {
		if (colorState==0)
        {
            // Each Color32 step converts to 2/255, about 0.008, so blue falls from 1 to 0.5 in
            // roughly 64 frames before the pulse reverses. Red and alpha are left unchanged.
            backGround.GetComponent<SpriteRenderer>().color -= new Color32(0, 0, 2, 0);
            backGround.GetComponent<SpriteRenderer>().color -= new Color32(0, 2, 0, 0);
            if (backGround.GetComponent<SpriteRenderer>().color.b <= 0.5f)
            {
                colorState = 1;
            }
        }
        else
        {
            // The rising phase mirrors the fading one and flips back once blue reaches 1, so the
            // tint cycles for as long as the menu runs.
            backGround.GetComponent<SpriteRenderer>().color += new Color32(0, 0, 2, 0);
            backGround.GetComponent<SpriteRenderer>().color += new Color32(0, 2, 0, 0);
            if (backGround.GetComponent<SpriteRenderer>().color.b >= 1)
            {
                colorState = 0;
            }
        }
      
	}
    /// <summary>
    /// A single handler for every menu button, selected by num. Any value outside 1 to 14 only
    /// plays the click sound.
    /// </summary>
    public void allButton(int num)
    {
        if (Record.setScore[3] == 1)
        {
            transform.GetComponent<AudioSource>().Play();
        }
        switch (num)
        {
            // Cases 1 to 3 slide the main panel out, then wait brings in the chosen panel: 3
            // brings the level box, 1 the settings panel and 4 the about box.
            case 1:
                iTween.MoveTo(menuB, menuOutside, 0.5f);
                StartCoroutine(wait(3));
                break;
            case 2:
                iTween.MoveTo(menuB,menuOutside,0.5f);
                StartCoroutine(wait(1));
                break;
            case 3:
                iTween.MoveTo(menuB, menuOutside, 0.5f);
                StartCoroutine(wait(4));
                break;
            case 4:
                Application.Quit();
                break;
            // Toggles music: the new value goes to PlayerPrefs and setScore[2], the background
            // audio stops or starts, and the label is rewritten in the language setScore[1]
            // selects.
            case 5:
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
            // Toggles the sound flag the same way. Nothing plays or stops here; the flag only
            // gates the click sound on later presses.
            case 6:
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
            // Flips the language between 1 and 0 and saves it, then initialization rewrites the
            // title and every label.
            case 7:
                if (Record.setScore[1] == 1)
                {
                    PlayerPrefs.SetInt("language", 0);
                    Record.setScore[1] = 0;
                }
                else
                {
                    PlayerPrefs.SetInt("language", 1);
                    Record.setScore[1] = 1;
                }
                initialization();
                break;
            // Cases 8 to 10 are the Back buttons. Each slides its own panel out, and wait(2)
            // returns the main panel to menuInside.
            case 8:
                iTween.MoveTo(setB, menuOutside, 0.5f);
                StartCoroutine(wait(2));
                break;
            case 9:
                iTween.MoveTo(aboutBox, aboutOutside, 0.5f);
                StartCoroutine(wait(2));
                break;
            case 10:
                iTween.MoveTo(levelBox, levelOutside, 0.5f);
                StartCoroutine(wait(2));
                break;
            // Cases 11 to 14 leave the menu by loading a scene by name, so each name must be in
            // the build's scene list.
            case 11:
                SceneManager.LoadScene("plane");
                break;
            case 12:
                SceneManager.LoadScene("flyBird");
                break;
            case 13:
                SceneManager.LoadScene("earth");
                break;
            case 14:
                SceneManager.LoadScene("music");
                break;
        }
    }
    /// <summary>
    /// Sets the title sprite and all fourteen labels for the current language. The music and sound
    /// labels also reflect setScore[2] and setScore[3], where 0 means off.
    /// </summary>
    void initialization()
    {
        if (Record.setScore[1] == 0)
        {
            gameName.GetComponent<SpriteRenderer>().sprite =spriteE;
            buttons[0].GetComponentInChildren<Text>().text = "Start";
            buttons[1].GetComponentInChildren<Text>().text = "Options";
            buttons[2].GetComponentInChildren<Text>().text = "Important note";
            buttons[3].GetComponentInChildren<Text>().text = "Exit";
            if( Record.setScore[2]==0)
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
            // buttons[6] has two child texts, Text and Text2. The one matching the language gets
            // the highlight colour (25,210,200) and the other turns grey: Text is highlighted for
            // 1, Text2 for 0.
            if(Record.setScore[1]==1)
            {
                buttons[6].transform.Find("Text").GetComponent<Text>().color = new Color32(25, 210, 200, 255);
                buttons[6].transform.Find("Text2").GetComponent<Text>().color = new Color32(155, 155, 155, 255);

            }
            else
            {
                buttons[6].transform.Find("Text").GetComponent<Text>().color = new Color32(155, 155, 155, 255);
                buttons[6].transform.Find("Text2").GetComponent<Text>().color = new Color32(25, 210, 200, 255);
            }
            buttons[7].GetComponentInChildren<Text>().text = "Back";
            buttons[8].GetComponentInChildren<Text>().text = "Back";
            buttons[9].GetComponentInChildren<Text>().text = "Back";
            buttons[10].GetComponentInChildren<Text>().text = "Plane Wars";
            buttons[11].GetComponentInChildren<Text>().text = "Bird Fly";
            buttons[12].GetComponentInChildren<Text>().text = "Coloroids";
            buttons[13].GetComponentInChildren<Text>().text = "Crazy Arrow";
        }
        else
        {
            // Any language value other than 0 takes this branch and uses spriteC.
            gameName.GetComponent<SpriteRenderer>().sprite = spriteC;
            buttons[0].GetComponentInChildren<Text>().text = "开始游戏";
            buttons[1].GetComponentInChildren<Text>().text = "游戏设置";
            buttons[2].GetComponentInChildren<Text>().text = "重要说明";
            buttons[3].GetComponentInChildren<Text>().text = "退出游戏";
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
            if (Record.setScore[1] == 1)
            {
                buttons[6].transform.Find("Text").GetComponent<Text>().color = new Color32(25, 210, 200, 255);
                buttons[6].transform.Find("Text2").GetComponent<Text>().color = new Color32(155, 155, 155, 255);

            }
            else
            {
                buttons[6].transform.Find("Text").GetComponent<Text>().color = new Color32(155, 155, 155, 255);
                buttons[6].transform.Find("Text2").GetComponent<Text>().color = new Color32(25, 210, 200, 255);
            }
            buttons[7].GetComponentInChildren<Text>().text = "返    回";
            buttons[8].GetComponentInChildren<Text>().text = "返    回";
            buttons[9].GetComponentInChildren<Text>().text = "返    回";
            buttons[10].GetComponentInChildren<Text>().text = "飞机大战";
            buttons[11].GetComponentInChildren<Text>().text = "小鸟快飞";
            buttons[12].GetComponentInChildren<Text>().text = "保卫地球";
            buttons[13].GetComponentInChildren<Text>().text = "疯狂箭头";

        }
    }
    /// <summary>
    /// After 0.5 seconds, the length of the slide-out tween, moves the chosen panel to its shown
    /// position so that the two slides run one after the other.
    /// </summary>
    IEnumerator wait(int num)
    {
        yield return new WaitForSeconds(0.5f);
        switch (num)
        {
            case 1:
                iTween.MoveTo(setB,menuInside,0.5f);
                break;
            case 2:
                iTween.MoveTo(menuB, menuInside, 0.5f);
                break;
            case 3:
                iTween.MoveTo(levelBox, levelInside, 0.5f);
                break;
            case 4:
                iTween.MoveTo(aboutBox, aboutInside, 0.5f);
                break;
        }
    }

}
