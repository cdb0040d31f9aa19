// The host's part: builds each scene as its Unity scene file would hold it, with every field, child and
// component that its scripts use. Art is blank; objects are named after the fields that hold them.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        SceneManager.builders["start"] = BuildStart;
        SceneManager.builders["menu"] = BuildMenu;
    }

    static void BuildStart()
    {
        GameObject host = Make("startScene", 0, 0);
        host.AddComponent<AudioSource>();
        StartScene start = host.AddComponent<StartScene>();
        start.mainCamera = MakeCamera();
        start.logo = Make("logo", 0, 0.6f);
        start.logo.AddComponent<Image>();
        start.sign = Make("sign", 0, -2.6f);
        start.sign.AddComponent<Image>();
        start.chinaB = MakeButton("chinaB", 0, -4.6f, null, "中文", () => start.languageButton(1)).GetComponent<Button>();
        start.englishB = MakeButton("englishB", 0, -4.6f, null, "English", () => start.languageButton(0)).GetComponent<Button>();
        start.chinaB.interactable = false;
        start.englishB.interactable = false;
    }

    static void BuildMenu()
    {
        GameObject host = Make("menu", 0, 0);
        host.AddComponent<AudioSource>();
        Menu menu = host.AddComponent<Menu>();
        menu.mainCamera = MakeCamera();
        menu.backGround = Make("backGround", 0, 0);
        menu.backGround.AddComponent<SpriteRenderer>();
        PlayMusic(menu.backGround);
        menu.gameName = Make("gameName", 0, 2.2f);
        menu.gameName.AddComponent<SpriteRenderer>();
        menu.spriteC = new Sprite("gameNameChinese");
        menu.spriteE = new Sprite("gameNameEnglish");
        menu.ac = new[] { new AudioClip("click"), new AudioClip("back") };
        // The main panel is in; the others wait off the screen, where the script reads their positions.
        menu.menuB = Panel("menuB", 0, -0.6f);
        menu.setB = Panel("setB", 14, -0.6f);
        menu.aboutBox = Panel("aboutBox", -14, -0.3f);
        menu.levelBox = Panel("levelBox", 14, -0.6f);
        string[] names = { "start", "options", "note", "exit", "music", "sound", "language", "backOptions", "backNote", "backLevels", "plane", "bird", "earth", "arrow" };
        GameObject[] panels = { menu.menuB, menu.menuB, menu.menuB, menu.menuB, menu.setB, menu.setB, menu.setB, menu.setB, menu.aboutBox, menu.levelBox, menu.levelBox, menu.levelBox, menu.levelBox, menu.levelBox };
        int[] rows = { 0, 1, 2, 3, 0, 1, 2, 3, 3, 4, 0, 1, 2, 3 };
        for (int i = 0; i < names.Length; i++)
        {
            int number = i + 1;
            menu.buttons[i] = MakeButton(names[i], 0, 1.2f - 0.7f * rows[i], panels[i].transform, i == 6 ? null : "", () => menu.allButton(number));
        }
        Make("Text", -0.6f, 0, menu.buttons[6].transform).AddComponent<Text>().text = "中文";
        Make("Text2", 0.6f, 0, menu.buttons[6].transform).AddComponent<Text>().text = "English";
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        if (parent != null)
        {
            o.transform.SetParent(parent);
        }
        o.transform.localPosition = new Vector3(x, y, 0);
        return o;
    }

    static Camera MakeCamera()
    {
        Camera camera = Make("mainCamera", 0, 0).AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 0, -10);
        return camera;
    }

    static GameObject Panel(string name, float x, float y, Transform parent = null)
    {
        GameObject panel = Make(name, x, y, parent);
        panel.AddComponent<Image>();
        return panel;
    }

    // A button named after what it does; its label is a Text on it (none where label is null).
    static GameObject MakeButton(string name, float x, float y, Transform parent, string label, Action onClick)
    {
        GameObject o = Make(name, x, y, parent);
        o.AddComponent<Button>().onClick = onClick;
        if (label != null)
        {
            o.AddComponent<Text>().text = label;
        }
        return o;
    }

    // Background music plays as it would on load.
    static void PlayMusic(GameObject o)
    {
        AudioSource music = o.AddComponent<AudioSource>();
        music.loop = true;
        music.Play();
    }
}
