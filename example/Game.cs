// The host's part of the game: builds its scenes in code with blank art, runs frames and turns typed commands into input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public static readonly Vector3 Start = new(-0.07f, -0.177f, -3.97f);
    public static GameObject Player, Anomary;
    public static GameObject[] AnomaryObj;
    public static Material Sign, Button;
    public static Texture2D[] Buttons;

    /// <summary>
    /// Writes a private instance field by reflection, so the host can wire components the way
    /// serialized fields would be. GetField returns null for a name it cannot find, so a misspelled
    /// field name ends in a NullReferenceException.
    /// </summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);

    /// <summary>
    /// Makes n blank textures named "0" to "n-1". Status and the tests tell which texture a
    /// material holds by that name alone.
    /// </summary>
    static Texture2D[] Textures(int n) => Enumerable.Range(0, n).Select(i => new Texture2D { name = "" + i }).ToArray();

    /// <summary>
    /// Maps scene names to builders. SceneManager.Frame runs a builder at the end of the frame
    /// after LoadScene, once the old objects are cleared. "ClearScene" builds nothing.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["TitleScene"] = () =>
        {
            var title = new GameObject("Title").AddComponent<GameStartController>();
            // The five texts and the image are created without a parent, so Frame enables them as
            // root objects right after the build.
            Set(title, "texts", Enumerable.Range(0, 5).Select(i => new GameObject("Text" + i).AddComponent<Text>()).ToArray());
            Set(title, "image", new GameObject("Image").AddComponent<Image>());
        };
        SceneManager.scenes["GameScene"] = BuildGame;
        SceneManager.scenes["ClearScene"] = () => { };
    }

    static void BuildGame()
    {
        Anomary = new GameObject("Anomary");
        var generator = Anomary.AddComponent<AnomaryGenerator>();
        // Ten plain objects. Status lists the active ones by name.
        AnomaryObj = Enumerable.Range(0, 10).Select(i => new GameObject("Obj" + i)).ToArray();
        Button = new Material { name = "Button" };
        Buttons = Textures(2);
        Set(generator, "AnomaryObj", AnomaryObj);
        Set(generator, "ButtonMaterial", Button);
        Set(generator, "Buttons", Buttons);

        Sign = new Material { name = "Sign" };
        var signs = Textures(9);
        Player = new GameObject("Player");
        Player.transform.position = Start;
        // The floor is the spawn height, so the stub CharacterController holds the player at
        // Start.y and gravity never takes it lower.
        Player.AddComponent<CharacterController>().floor = Start.y;
        Player.AddComponent<Rigidbody>();
        var player = Player.AddComponent<PlayerController>();
        Set(player, "_moveSpeed", 2f);
        Set(player, "_material", Sign);
        Set(player, "textures2D", signs[0]);
        Set(player, "Anomary", Anomary);
        Set(player, "Button", Button);
        Set(player, "ButtonTex", Buttons[0]);

        // Child order under Player matters: the camera is child 0 and the UI is child 1. Status
        // and the tests reach the prompts through GetChild(1), and then GetChild(0) for the chair
        // and GetChild(1) for the exit.
        var camera = new GameObject("Camera", Player) { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        Set(camera.AddComponent<CameraController>(), "cameraRotation", 1f);

        var ui = new GameObject("UI", Player);
        ui.AddComponent<UIController>();
        ui.AddComponent<Collider>();
        var fade = new GameObject("Fade").AddComponent<Image>();
        var text = new GameObject("FadeText").AddComponent<Text>();
        var suit = new GameObject("ChairPrompt", ui).AddComponent<SuitController>();
        var exit = new GameObject("ExitPrompt", ui).AddComponent<ExitController>();
        Set(suit, "_ExitController", exit);
        // Both prompts get the same shared objects and are then hidden. Because a root's Enable
        // skips inactive children, neither gets Awake or OnEnable until something activates it.
        foreach (MonoBehaviour judge in new MonoBehaviour[] { suit, exit })
        {
            Set(judge, "_material", Sign);
            Set(judge, "textures2D", signs);
            Set(judge, "Anomary", Anomary);
            Set(judge, "AnomaryGenerator", generator);
            Set(judge, "BackGround", fade);
            Set(judge, "_Text", text);
            judge.gameObject.SetActive(false);
        }
        Trigger("Exitdoor", new Vector3(0, 0, 2));
        Trigger("Chair", new Vector3(3, 0, -4));
    }

    /// <summary>
    /// Places a tagged 2x2x2 trigger box. Collider.Triggers sends OnTriggerEnter and OnTriggerExit
    /// to whatever object overlaps it.
    /// </summary>
    static void Trigger(string tag, Vector3 position)
    {
        var trigger = new GameObject(tag) { tag = tag };
        trigger.transform.position = position;
        var collider = trigger.AddComponent<Collider>();
        collider.isTrigger = true;
        collider.size = new Vector3(2, 2, 2);
    }

    /// <summary>
    /// Steps frames of Time.deltaTime (0.02). The 0.001 slack absorbs float rounding: for 0.04, t
    /// takes the values 0 and 0.02, then about 0.04, which fails the test, so exactly 2 frames run.
    /// Run(1) runs 50.
    /// </summary>
    static void Run(float seconds)
    {
        for (var t = 0f; t < seconds - 0.001f; t += Time.deltaTime) SceneManager.Frame();
    }

    /// <summary>
    /// Frame clears down after its first frame and drops the same buttons from held. A press
    /// therefore lasts exactly one frame, and the second frame sees nothing.
    /// </summary>
    static void Press(int button)
    {
        Input.held.Add(button);
        Input.down.Add(button);
        Run(0.04f);
    }

    /// <summary>
    /// The axes keep their value for the whole span and are then cleared. "look" holds them for a
    /// single frame.
    /// </summary>
    static void Hold(string x, string y, float dx, float dy, float seconds)
    {
        Input.axes[x] = dx;
        Input.axes[y] = dy;
        Run(seconds);
        Input.axes.Clear();
    }

    public static void Do(string line)
    {
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Parses with the invariant culture, so "1.5" reads the same in any locale. Text that is
        // not a number throws FormatException.
        float F(int i) => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
        // An empty line leaves a empty, so FirstOrDefault gives null and the usage text is
        // printed, as it is for a wrong argument count.
        switch (a.FirstOrDefault())
        {
            case "click" when a.Length == 1: Press(0); break;
            case "rclick" when a.Length == 1: Press(1); break;
            case "move" when a.Length == 4: Hold("Horizontal", "Vertical", F(1), F(2), F(3)); break;
            case "look" when a.Length == 3: Hold("Mouse X", "Mouse Y", F(1), F(2), Time.deltaTime); break;
            case "wait" when a.Length == 2: Run(F(1)); break;
            default: Console.WriteLine("commands: click | rclick | move H V SECONDS | look DX DY | wait SECONDS"); break;
        }
    }

    public static string Status()
    {
        // Outside GameScene only the scene name is reported, since Player and the other fields may
        // belong to a scene that has been cleared.
        if (SceneManager.active != "GameScene") return "scene " + SceneManager.active;
        var ui = Player.transform.GetChild(1);
        var prompts = new[] { "chair", "exit" }.Where((p, i) => ui.GetChild(i).gameObject.activeSelf);
        // The textures indexer throws KeyNotFoundException until something has set "_MainTex" on
        // the material.
        return $"scene GameScene | at {Player.transform.position} | count {SuitController.count} | sign {Sign.textures["_MainTex"].name}"
            + $" | button {Button.textures["_MainTex"].name} | far {Camera.main.farClipPlane} | prompts {string.Join(",", prompts)}"
            + $" | active {string.Join(",", AnomaryObj.Where(o => o.activeSelf).Select(o => o.name))} | loading {ExitController._isLoading}";
    }

    static void Main()
    {
        Register();
        SceneManager.LoadScene("TitleScene");
        // One frame applies the pending load, so the title scene exists before the first status
        // line. The loop then runs each input line and prints the status, and it ends when input
        // ends.
        SceneManager.Frame();
        Console.WriteLine(Status());
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine(Status())) Do(line);
    }
}
