/*
 * Holds the settings and screen metrics that every scene shares, as static fields. The static
 * constructor fills them once, on first use of Record, loading saved settings from PlayerPrefs and
 * writing defaults for any missing key.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Record{
    //setScore[0] 游戏开始标志，1为logo页面>>首次运行，2为语言页面>>非首次运行，0表示运行完，不用显示了
    //setScore[1]:1 中文，0 英文.
    //setScore[2]:1 音乐，0 无音乐.
    //setScore[3]:1 音效，0 无音效.

    public static int[] setScore = new int[10];
    public static float[] screenSize=new float[6];
    public static Vector3 screenScale;

    static  Record()
    {
        // Missing keys get defaults that are also saved: start 0, language 1, music 1 and sound 1.
        if (PlayerPrefs.HasKey("start"))
        {
            setScore[0] = PlayerPrefs.GetInt("start");
        }
        else
        {
            PlayerPrefs.SetInt("start", 0);
            setScore[0] = 0;
        }
        if (PlayerPrefs.HasKey("language"))
        {
            setScore[1] = PlayerPrefs.GetInt("language");
        }
        else
        {
            PlayerPrefs.SetInt("language", 1);
            setScore[1] = 1;
        }
        if (PlayerPrefs.HasKey("music"))
        {
            setScore[2] = PlayerPrefs.GetInt("music");
        }
        else
        {
            PlayerPrefs.SetInt("music", 1);
            setScore[2] = 1;
        }
        if (PlayerPrefs.HasKey("sound"))
        {
            setScore[3] = PlayerPrefs.GetInt("sound");
        }
        else
        {
            PlayerPrefs.SetInt("sound", 1);
            setScore[3] = 1;
        }
        // Slots 4 to 9 are not persisted and get the same values on every launch.
        setScore[4] = 0;
        setScore[5] = 0;
        setScore[6] = 1;
        setScore[7] = 1;
        setScore[8] = 0;
        setScore[9] = 1;
        // These metrics are read from the screen only at first access. At 1280x720, [2] is 3.6,
        // [3] is 6.4, and [4] and [5] are both 1.
        screenSize[0] = Screen.width;
        screenSize[1] = Screen.height;
        screenSize[2] = screenSize[1] * 0.005f;
        screenSize[3] = screenSize[0] * 0.005f;
        screenSize[4] = screenSize[0] / 1280.0f;
        screenSize[5] = screenSize[1] / 720.0f;
        screenScale = new Vector3(screenSize[0] / 1265, screenSize[1] / 712, 1);


    }


}
