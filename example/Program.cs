// The host's part: loads the first scene, then runs frames of 1/60 s with the player's typed input,
// printing what the screen shows after each line.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    public static void Main()
    {
        // Set so the Chinese button label and the arrow marks on the pads reach the console as
        // written.
        Console.OutputEncoding = Encoding.UTF8;
        // Subscribed before the first scene starts, so each interstitial shown from then on prints
        // a note among the output.
        admob.Admob.Instance().interstitialShown += () => Console.WriteLine("(an interstitial ad was shown)");
        Start();
        Console.Write(Show());
        string line;
        // quitRequested is tested before reading, so once the game asks to quit no further line is
        // read; the loop also ends at the end of input.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(Do(line) + Show());
        }
        if (Application.quitRequested)
        {
            Console.WriteLine("(the game quit)");
        }
    }

    // Registers the scene builders, loads the first scene and runs its first frame.
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("start");
        Engine.Step();
    }

    // Carries out one input line; answers a message when it does nothing. A scene that it loads has started after it.
    public static string Do(string line)
    {
        // Scene.loaded is compared by reference: when the line loaded another scene, one more Step
        // runs so the new scene has had its first frame before Show prints it.
        Scene before = Scene.loaded;
        string note = Carry(line);
        if (Scene.loaded != before)
        {
            Engine.Step();
        }
        return note;
    }

    static string Carry(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first is parsed with the invariant culture, and a word that is not
        // a number becomes NaN so the guards below reject it: touch 10 x gives [10, NaN], and wait
        // abc fails numbers[0] >= 0 because NaN compares false; both fall to the usage text.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        switch (words.FirstOrDefault())
        {
            case "click" when words.Length == 2:
                // Active buttons sort first (false before true) and OrderBy keeps the scene's
                // order among equals, so a hidden button of the same name never shadows a visible
                // one.
                Button button = Scene.loaded.Objects().Select(o => o.GetComponent<Button>())
                    .Where(b => b != null && b.name == words[1]).OrderBy(b => !b.gameObject.activeInHierarchy).FirstOrDefault();
                if (button == null)
                {
                    return "no button named " + words[1] + "\n";
                }
                bool clicked = false;
                // clicked stays false unless the action runs and Button.Click accepts the tap; a
                // non-interactable, inactive or off-screen button gets the cannot-be-clicked
                // reply.
                Engine.Step(() => clicked = button.Click());
                return clicked ? null : words[1] + " cannot be clicked now\n";
            case "touch" when (numbers.Length == 2 || numbers.Length == 4) && !numbers.Any(float.IsNaN):
                // The same finger count as Input.touchCount means the fingers moved, otherwise
                // they begin: touch 100 200 then touch 120 200 gives Began then Moved, while going
                // on to touch 1 2 3 4 starts both fingers again as Began.
                bool moved = Input.touchCount == numbers.Length / 2;
                Input.touches = Enumerable.Range(0, numbers.Length / 2).Select(i => new Touch
                {
                    position = new Vector2(numbers[2 * i], numbers[2 * i + 1]),
                    fingerId = i,
                    phase = moved ? TouchPhase.Moved : TouchPhase.Began,
                }).ToArray();
                break;
            case "release":
                // Marks every current touch Ended rather than removing it, so the frame run after
                // the switch still sees where each finger lifted.
                Input.touches = Input.touches.Select(t => { t.phase = TouchPhase.Ended; return t; }).ToArray();
                break;
            case "wait" when numbers.Length == 1 && numbers[0] >= 0:
                // Returns before the shared Step below, so a wait adds no frame beyond what
                // Engine.Run runs.
                Engine.Run(numbers[0]);
                return null;
            default:
                return "lines: click NAME | touch X Y [X Y] | release | wait SECONDS\n";
        }
        // touch and release each end with exactly one frame run on the new input.
        Engine.Step();
        return null;
    }

    // The loaded scene, then each active object with a sprite, an image, a text or a collider.
    public static string Show()
    {
        Scene scene = Scene.loaded;
        Camera camera = Camera.main;
        // Time shown is frames over 60: frame 90 prints 1.50 s.
        StringBuilder text = new StringBuilder($"scene {scene.name} at {Engine.frameCount / 60f:0.00} s\n");
        foreach (GameObject o in scene.Objects().Where(o => o.activeInHierarchy))
        {
            SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
            Image image = o.GetComponent<Image>();
            Text label = o.GetComponent<Text>();
            Scrollbar bar = o.GetComponent<Scrollbar>();
            // Objects with nothing visible or touchable are left out.
            if (sprite == null && image == null && label == null && bar == null && o.GetComponent<Collider2D>() == null)
            {
                continue;
            }
            Vector3 at = camera.WorldToScreenPoint(o.transform.position);
            text.Append($"  {o.name} ({at.x:0}, {at.y:0})");
            // The object's up axis after rotation; atan2(-x, y) in degrees gives its turn,
            // counterclockwise positive: up pointing to (-1, 0) prints turned 90, to (1, 0) turned
            // -90.
            Vector3 up = o.transform.rotation * new Vector3(0, 1, 0);
            float turned = (float)Math.Round(Math.Atan2(-up.x, up.y) * 180 / Math.PI);
            if (turned != 0)
            {
                text.Append($" turned {turned}");
            }
            // Only the x scale is tested; the settings panel, built at 0.01, prints small.
            if (o.transform.localScale.x < 0.5f)
            {
                text.Append(" small");
            }
            // The first colour found among sprite, image and text; white, the default of all
            // three, is not printed.
            Color? color = sprite?.color ?? image?.color ?? label?.color;
            if (color.HasValue && !color.Value.Equals(Color.white))
            {
                Color32 c = color.Value;
                text.Append($" #{c.r:x2}{c.g:x2}{c.b:x2}{c.a:x2}");
            }
            if (sprite?.sprite != null)
            {
                text.Append(" sprite " + sprite.sprite.name);
            }
            if (bar != null)
            {
                text.Append($" bar {bar.size:0.00}");
            }
            if (label != null)
            {
                text.Append($" \"{label.text}\"");
            }
            if (o.GetComponent<AudioSource>() is AudioSource music && music.loop && music.isPlaying)
            {
                text.Append(" (music playing)");
            }
            text.Append('\n');
        }
        // Looping sources are left out since they show as music on their object; repeats of one
        // source and clip merge, so two plays print as NAME:CLIP x2.
        string[] sounds = AudioSource.played.Where(s => !s.loop).Select(s => s.clip == null ? s.name : s.name + ":" + s.clip.name)
            .GroupBy(s => s).Select(g => g.Count() == 1 ? g.Key : g.Key + " x" + g.Count()).ToArray();
        // Cleared so each Show lists only the sounds played since the previous one.
        AudioSource.played.Clear();
        if (sounds.Length > 0)
        {
            text.Append("  sounds: " + string.Join(", ", sounds) + "\n");
        }
        return text.ToString();
    }
}
