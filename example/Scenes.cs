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
        // Scene names need not match the builders: music builds the arrow game and flyBird the
        // bird game.
        SceneManager.builders["start"] = BuildStart;
        SceneManager.builders["menu"] = BuildMenu;
        SceneManager.builders["plane"] = BuildPlane;
        SceneManager.builders["flyBird"] = BuildBird;
        SceneManager.builders["earth"] = BuildEarth;
        SceneManager.builders["music"] = BuildArrow;
    }

    static void BuildStart()
    {
        // Script<T> makes the object with the click sound source and attaches StartScene, whose
        // fields are filled below.
        StartScene start = Script<StartScene>("startScene");
        start.mainCamera = MakeCamera();
        start.logo = Panel("logo", 0, 0.6f);
        start.sign = Panel("sign", 0, -2.6f);
        // Both language buttons sit at the same point; the Chinese one calls languageButton(1),
        // the English one languageButton(0).
        start.chinaB = MakeButton("chinaB", 0, -4.6f, null, "中文", () => start.languageButton(1)).GetComponent<Button>();
        start.englishB = MakeButton("englishB", 0, -4.6f, null, "English", () => start.languageButton(0)).GetComponent<Button>();
        // Both start non-interactable, so a click on either answers that it cannot be clicked
        // until interactable is set true.
        start.chinaB.interactable = false;
        start.englishB.interactable = false;
    }

    static void BuildMenu()
    {
        Menu menu = Script<Menu>("menu");
        menu.mainCamera = MakeCamera();
        menu.backGround = Sprite("backGround", 0, 0);
        PlayMusic(menu.backGround);
        menu.gameName = Sprite("gameName", 0, 2.2f);
        menu.spriteC = new Sprite("gameNameChinese");
        menu.spriteE = new Sprite("gameNameEnglish");
        // Index 0 is the click sound, index 1 the back sound.
        menu.ac = new[] { new AudioClip("click"), new AudioClip("back") };
        // The main panel is in; the others wait off the screen, where the script reads their positions.
        menu.menuB = Panel("menuB", 0, -0.6f);
        menu.setB = Panel("setB", 14, -0.6f);
        menu.aboutBox = Panel("aboutBox", -14, -0.3f);
        menu.levelBox = Panel("levelBox", 14, -0.6f);
        // The four arrays run in parallel: button i is named names[i] and sits on panels[i] at y =
        // 1.2 - 0.7 × rows[i], so row 0 is at 1.2, row 3 at -0.9, and backLevels, alone on row 4,
        // at -1.6.
        string[] names = { "start", "options", "note", "exit", "music", "sound", "language", "backOptions", "backNote", "backLevels", "plane", "bird", "earth", "arrow" };
        GameObject[] panels = { menu.menuB, menu.menuB, menu.menuB, menu.menuB, menu.setB, menu.setB, menu.setB, menu.setB, menu.aboutBox, menu.levelBox, menu.levelBox, menu.levelBox, menu.levelBox, menu.levelBox };
        int[] rows = { 0, 1, 2, 3, 0, 1, 2, 3, 3, 4, 0, 1, 2, 3 };
        for (int i = 0; i < names.Length; i++)
        {
            // Copied per pass so each handler keeps its own number i + 1: exit calls allButton(4),
            // arrow allButton(14); a lambda reading i itself would see 14 after the loop and send
            // 15 for every button.
            int number = i + 1;
            // menu.buttons must already have at least 14 slots. Only the language button (i == 6)
            // gets no Text of its own, since its two choices are the child texts added below; the
            // rest get an empty label.
            menu.buttons[i] = MakeButton(names[i], 0, 1.2f - 0.7f * rows[i], panels[i].transform, i == 6 ? null : "", () => menu.allButton(number));
        }
        Make("Text", -0.6f, 0, menu.buttons[6].transform).AddComponent<Text>().text = "中文";
        Make("Text2", 0.6f, 0, menu.buttons[6].transform).AddComponent<Text>().text = "English";
    }

    static void BuildPlane()
    {
        PlaneMain main = Script<PlaneMain>("planeMain");
        // planeButtons is passed as the handler, so each UI button calls it with its number; the
        // tuple then copies the shared UI objects into the script's fields.
        GameUi ui = new GameUi(main.planeButtons);
        (main.mainCamera, main.scoreL, main.scoreR, main.dead, main.start, main.end, main.setting, main.buttons) =
            (ui.camera, ui.scoreL, ui.scoreR, ui.dead, ui.start, ui.end, ui.setting, ui.buttons);
        main.backGround = Sprite("backGround", 0, 0);
        PlayMusic(main.backGround);
        main.backGround2 = Sprite("backGround2", 0, 7.2f);
        // One blast prefab serves both players and every enemy, as the second entry of each pres
        // array.
        GameObject blast = Prefab("blast");
        blast.AddComponent<Blast>();
        blast.AddComponent<BlastAnimation>();
        // Bullet colliders are 0.2 by 0.4; the left and right bullets differ only in their script.
        GameObject bulletL = Prefab("bulletL", 0.2f, 0.4f);
        bulletL.AddComponent<PlayerBuL>();
        GameObject bulletR = Prefab("bulletR", 0.2f, 0.4f);
        bulletR.AddComponent<PlayerBuR>();
        main.playerL = Player("playerL", "shootPointL");
        // pres holds the bullet at index 0 and the blast at index 1.
        main.playerL.AddComponent<PlaneL>().pres = new[] { bulletL, blast };
        main.playerR = Player("playerR", "shootPointR");
        main.playerR.AddComponent<PlaneR>().pres = new[] { bulletR, blast };
        GameObject enemyBullet = Prefab("enemyBullet", 0.2f, 0.3f);
        enemyBullet.AddComponent<EnemyBullet>();
        GameObject[] enemies = { Prefab("enemy1", 1.2f, 1), Prefab("enemy2", 1.2f, 1), Prefab("enemy3", 1.2f, 1), Prefab("enemy4", 1.2f, 1) };
        enemies[0].AddComponent<Enemy1>().pres = new[] { enemyBullet, blast };
        enemies[1].AddComponent<Enemy2>().pres = new[] { enemyBullet, blast };
        enemies[2].AddComponent<Enemy3>().pres = new[] { enemyBullet, blast };
        enemies[3].AddComponent<Enemy4>().pres = new[] { enemyBullet, blast };
        foreach (GameObject enemy in enemies)
        {
            // Each enemy gets a child named enemyShoot, 0.6 below its centre.
            Make("enemyShoot", 0, -0.6f, enemy.transform);
        }
        // Six entries: the four enemy prefabs, then two blank ones with no script and no collider.
        main.planesPre = new[] { enemies[0], enemies[1], enemies[2], enemies[3], Prefab("blank1"), Prefab("blank2") };
    }

    static void BuildBird()
    {
        birdMain main = Script<birdMain>("birdMain");
        GameUi ui = new GameUi(main.pillarButtons);
        (main.mainCamera, main.scoreL, main.scoreR, main.dead, main.start, main.end, main.setting, main.buttons) =
            (ui.camera, ui.scoreL, ui.scoreR, ui.dead, ui.start, ui.end, ui.setting, ui.buttons);
        main.backGround = Sprite("backGround", 0, 0);
        PlayMusic(main.backGround);
        // The second background starts 12.8 to the right of the first; the ground strips below
        // pair the same way.
        main.backGround2 = Sprite("backGround2", 12.8f, 0);
        // Scenery, with no collider: the floor strips, and the ceiling strips that two-player mode shows.
        main.frontGround = Sprite("frontGround", 0, -2.85f);
        main.frontGround2 = Sprite("frontGround2", 12.8f, -2.85f);
        main.frontGroundU = Sprite("frontGroundU", 0, 2.85f);
        main.frontGroundU2 = Sprite("frontGroundU2", 12.8f, 2.85f);
        // Built hidden, so on load only the floor strips are active.
        main.frontGroundU.SetActive(false);
        main.frontGroundU2.SetActive(false);
        main.birdL = Bird("birdL");
        main.birdL.AddComponent<BirdL>();
        main.birdR = Bird("birdR");
        main.birdR.AddComponent<BirdR>();
        // A pillar: an upper and a lower pipe around a gap of 2.2 units that the bird (0.5) flies through.
        main.prefs = Prefab("pillar");
        main.prefs.AddComponent<Pillar>();
        main.prefs.AddComponent<AudioSource>();
        foreach ((string name, float y) in new[] { ("pipeU", 5.1f), ("pipeD", -5.1f) })
        {
            // Each pipe is 8 high, so centred at ±5.1 its inner edge is at ±1.1, which makes the
            // 2.2 gap; as children they move with the pillar.
            Sprite(name, 0, y, main.prefs.transform).AddComponent<Collider2D>().size = new Vector2(0.8f, 8);
        }
    }

    static void BuildEarth()
    {
        EarthMain main = Script<EarthMain>("earthMain");
        GameUi ui = new GameUi(main.pillarButtons);
        (main.mainCamera, main.scoreL, main.scoreR, main.dead, main.start, main.end, main.setting, main.buttons) =
            (ui.camera, ui.scoreL, ui.scoreR, ui.dead, ui.start, ui.end, ui.setting, ui.buttons);
        // The backgrounds and earths sit 3.2 either side of centre, one per player.
        main.backGroundL = Sprite("backGroundL", -3.2f, 0);
        PlayMusic(main.backGroundL);
        main.backGroundR = Sprite("backGroundR", 3.2f, 0);
        main.earthL = Sprite("earthL", -3.2f, 0);
        // Each earth is a 1.2 square box for overlap and point tests.
        main.earthL.AddComponent<Collider2D>().size = new Vector2(1.2f, 1.2f);
        main.earthL.AddComponent<EarthL>();
        main.earthR = Sprite("earthR", 3.2f, 0);
        main.earthR.AddComponent<Collider2D>().size = new Vector2(1.2f, 1.2f);
        main.earthR.AddComponent<EarthR>();
        main.prefs = Prefab("fireball");
        main.prefs.AddComponent<Fireball>();
        // PolygonCollider2D is a box of the given size like any Collider2D, here 0.4 square.
        main.prefs.AddComponent<PolygonCollider2D>().size = new Vector2(0.4f, 0.4f);
        main.prefs.AddComponent<AudioSource>();
    }

    static void BuildArrow()
    {
        MusicMain main = Script<MusicMain>("musicMain");
        GameUi ui = new GameUi(main.arrowButtons);
        (main.mainCamera, main.scoreL, main.scoreR, main.dead, main.start, main.end, main.setting, main.buttons) =
            (ui.camera, ui.scoreL, ui.scoreR, ui.dead, ui.start, ui.end, ui.setting, ui.buttons);
        main.backGround = Sprite("backGround", 0, 0);
        PlayMusic(main.backGround);
        // Index 0 is the press sound, index 1 the success sound.
        main.clips = new[] { new AudioClip("press"), new AudioClip("success") };
        main.aL = Make("aL", 0, 0);
        main.aR = Make("aR", 0, 0);
        main.arrowL = new GameObject[4];
        main.arrowR = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Four arrows per side, at x -1.2, -0.4, 0.4 and 1.2 relative to aL or aR, which both
            // start at the origin.
            main.arrowL[i] = Sprite("arrowL", -1.2f + 0.8f * i, 0, main.aL.transform);
            main.arrowR[i] = Sprite("arrowR", -1.2f + 0.8f * i, 0, main.aR.transform);
        }
        main.timeL = Panel("timeL", -3.2f, 2.6f);
        // Each timer bar starts full: Scrollbar size begins at 1 and clamps to 0..1, so Show
        // prints bar 1.00.
        main.timeL.AddComponent<Scrollbar>();
        main.timeR = Panel("timeR", 3.2f, 2.6f);
        main.timeR.AddComponent<Scrollbar>();
        // The arrow pads: up, down, left and right, for arrows 0 to 3.
        main.fangL = Make("fangL", -3.2f, -2);
        // Only the left pad is kept in a field; the right pad's root is needed here just as the
        // parent of its buttons.
        Transform fangR = Make("fangR", 3.2f, -2).transform;
        string[] pads = { "up", "down", "left", "right" }, marks = { "↑", "↓", "←", "→" };
        // pads, marks, x and y are parallel: up sits 0.6 above the pad centre, down 0.6 below,
        // left and right 0.8 to each side.
        float[] x = { 0, 0, -0.8f, 0.8f }, y = { 0.6f, -0.6f, 0, 0 };
        for (int i = 0; i < 4; i++)
        {
            // Copied so each pair of handlers keeps its own index: upL calls arButtonL(0), rightR
            // calls arButtonR(3).
            int number = i;
            MakeButton(pads[i] + "L", x[i], y[i], main.fangL.transform, marks[i], () => main.arButtonL(number));
            MakeButton(pads[i] + "R", x[i], y[i], fangR, marks[i], () => main.arButtonR(number));
        }
    }

    static GameObject Bird(string name)
    {
        GameObject bird = Sprite(name, 0, 0);
        // A 0.5 square box, the size the pillar gap is measured against, and the bird's own sound
        // source.
        bird.AddComponent<Collider2D>().size = new Vector2(0.5f, 0.5f);
        bird.AddComponent<AudioSource>();
        return bird;
    }

    static GameObject Player(string name, string shootPoint)
    {
        GameObject player = Sprite(name, 0, 0);
        // A 0.8 square box and the plane's own sound source.
        player.AddComponent<PolygonCollider2D>().size = new Vector2(0.8f, 0.8f);
        player.AddComponent<AudioSource>();
        // The shoot point child sits 0.6 above the plane's centre.
        Make(shootPoint, 0, 0.6f, player.transform);
        return player;
    }

    // What every game's scene holds around the play: the camera, the scores, the dead mark, the pause
    // button, and the start, end and settings panels with their buttons, each wired to the game's handler.
    sealed class GameUi
    {
        /// <summary>
        /// Field initialisers run in order before the constructor body, so the camera, score labels
        /// and panels exist before any button is parented to them.
        /// </summary>
        public Camera camera = MakeCamera();
        public GameObject scoreL = Label("scoreL", -3.2f, 3.2f), scoreR = Label("scoreR", 3.2f, 3.2f);
        public GameObject dead = Panel("dead", -3.2f, 0), start = Panel("start", 0, 0), end = Panel("end", 0, 0), setting = Panel("setting", 0, 0);
        public GameObject[] buttons;

        public GameUi(Action<int> handler)
        {
            // Only the start panel stays visible; the dead mark and the end and settings panels
            // are built hidden.
            dead.SetActive(false);
            end.SetActive(false);
            setting.SetActive(false);
            // Built at 1% scale, which Show prints as small; Button.Click tests only activity and
            // screen position, not scale.
            setting.transform.localScale = new Vector3(0.01f, 0.01f, 1);
            // The end panel holds two labels, Text and high, above its buttons.
            Label("Text", 0, 1, end.transform);
            Label("high", 0, 0.3f, end.transform);
            // The pause button sits on no panel and sends 1.
            MakeButton("pause", 0, 3.2f, null, "||", () => handler(1));
            string[] names = { "restartEnd", "menuEnd", "resume", "restart", "music", "sound", "menu", "single", "two" };
            GameObject[] panels = { end, end, setting, setting, setting, setting, setting, start, start };
            float[] x = { -1, 1, 0, 0, 0, 0, 0, 0, 0 }, y = { -1, -1, 1.2f, 0.6f, 0, -0.6f, -1.2f, 0.5f, -0.5f };
            // The number each button sends: restartEnd and restart both send 3, menuEnd and menu
            // both 6, resume 2, music 4, sound 5, single 7 and two 8; buttons keeps the order of
            // names.
            int[] numbers = { 3, 6, 2, 3, 4, 5, 6, 7, 8 };
            buttons = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // A copy per pass, so each handler keeps its own number rather than the loop's
                // last one.
                int number = numbers[i];
                buttons[i] = MakeButton(names[i], x[i], y[i], panels[i].transform, "", () => handler(number));
            }
        }
    }

    // Plays the part of the blast's animation, which calls Blast.hide when it ends, about half a second after the blast shows.
    sealed class BlastAnimation : MonoBehaviour
    {
        /// <summary>
        /// Seconds since the count last restarted.
        /// </summary>
        float shown;

        void Update()
        {
            shown += Time.deltaTime;
            // At 1/60 s per frame this fires after about 30 frames, then resets so the next
            // showing counts from zero again.
            if (shown >= 0.5f)
            {
                shown = 0;
                GetComponent<Blast>().hide();
            }
        }
    }

    // An asset that the scripts instantiate: blank art, and a collider of that size where one is given.
    static GameObject Prefab(string name, float width = 0, float height = 0)
    {
        GameObject prefab = Sprite(name, 0, 0).MakePrefab();
        // A width of 0 means no collider: the blast and the blank prefabs have none, while enemy1
        // gets 1.2 by 1.
        if (width > 0)
        {
            prefab.AddComponent<Collider2D>().size = new Vector2(width, height);
        }
        return prefab;
    }

    static GameObject Sprite(string name, float x, float y, Transform parent = null)
    {
        GameObject o = Make(name, x, y, parent);
        o.AddComponent<SpriteRenderer>();
        return o;
    }

    static GameObject Label(string name, float x, float y, Transform parent = null)
    {
        GameObject o = Make(name, x, y, parent);
        o.AddComponent<Text>();
        return o;
    }

    // The object that holds a scene's script, with the AudioSource of its click sound.
    static T Script<T>(string name) where T : MonoBehaviour, new()
    {
        // Placed at the origin with no parent.
        GameObject host = Make(name, 0, 0);
        host.AddComponent<AudioSource>();
        return host.AddComponent<T>();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before the position, so x and y are relative to the parent when there
        // is one and to the world otherwise.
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
        // Moved to z -10, 10 units behind the z 0 plane where Make places every other object.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        return camera;
    }

    static GameObject Panel(string name, float x, float y)
    {
        GameObject panel = Make(name, x, y);
        panel.AddComponent<Image>();
        return panel;
    }

    // A button named after what it does; its label is a Text on it (none where label is null).
    static GameObject MakeButton(string name, float x, float y, Transform parent, string label, Action onClick)
    {
        GameObject o = Make(name, x, y, parent);
        // Assigned, not added, so the button has exactly this one handler.
        o.AddComponent<Button>().onClick = onClick;
        // null gives no Text at all; an empty string still adds a Text, which Show prints as "".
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
        // loop is set before Play, so Show reports music playing on its object and leaves it out
        // of the sounds line, though Play still logs it.
        music.loop = true;
        music.Play();
    }
}
