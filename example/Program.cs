// The console host: plays the Unity player's part for the game. It launches the app on the engine
// stand-in, runs frames and turns typed commands (see README) into taps, touches, triggers and
// collisions; show and prefs answer on standard output, the game's logs go to standard error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Reads command lines from standard input, turns each into an action on the running scene, then
/// advances one frame and prints whatever the command collected. Actions are button clicks, pointer
/// events on an EventTrigger, trigger or collision messages between the player's car and a named
/// object, touch or tilt input, pause messages, or a text dump of the screen. The constructor
/// launches the player and runs one frame before any command is read. The inside list makes the
/// game keep receiving OnTriggerStay on every frame until the object is exited, destroyed or
/// deactivated. Frame gives a freshly loaded scene an extra frame.
/// </summary>
public class Host
{
    /// <summary>
    /// Objects the car is inside, kept by the enter and exit commands. Entering the same object
    /// twice adds it twice, and List.Remove drops only one copy, so two stay messages per frame go
    /// out until a second exit.
    /// </summary>
    readonly List<GameObject> inside = new List<GameObject>();

    public Host()
    {
        // Passes the assembly that defines UIController, the scene names in build order, and
        // Scenes.Build as the builder for each scene.
        Player.Launch(typeof(UIController).Assembly, Scenes.Names, Scenes.Build);
        // One frame runs so the first scene has started before the first command is read.
        Player.Frame();
    }

    public static void Main()
    {
        Host host = new Host();
        string line;
        // Quit is checked before each read, so a quit raised by a command ends the loop without
        // reading more. Each answer line already ends with a newline, so Write adds none, and
        // empty answers print nothing.
        while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
            Console.Write(host.Run(line));
    }

    public string Run(string line)
    {
        // Splits into at most two parts: the command word and the rest. An argument can therefore
        // hold spaces, e.g. "click Play Again" gives "click" and "Play Again". The rest can keep
        // leading spaces, which is why it is trimmed below.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # return before Frame, so no game time passes for
        // them.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return "";
        string arg = words.Length > 1 ? words[1].Trim() : "";
        StringBuilder answer = new StringBuilder();
        // Null when no PlayerController exists, as in the menu scenes. Commands that need the car
        // then report it.
        GameObject car = Object.FindObjectOfType<PlayerController>()?.gameObject;
        // Only active objects are resolved here, so commands never act on hidden panels. The show
        // command resolves the name again with inactive objects allowed.
        GameObject other = Named(arg, true);
        switch (words[0])
        {
            case "click":
                Button button = other?.GetComponent<Button>();
                // A button that is present but not interactable is reported as locked rather than
                // invoked.
                if (button == null)
                    answer.AppendLine("no button " + arg + " here");
                else if (!button.interactable)
                    answer.AppendLine(arg + " is locked");
                else
                    button.onClick.Invoke();
                break;
            case "press":
            case "release":
                EventTrigger control = other?.GetComponent<EventTrigger>();
                if (control == null)
                    answer.AppendLine("no control " + arg + " here");
                else
                    control.Fire(words[0] == "press" ? EventTriggerType.PointerDown : EventTriggerType.PointerUp);
                break;
            case "wait":
                // Seconds become a frame count, rounded. With a frame time of 0.02 s, "wait 1"
                // gives 50 frames. Text that does not parse gives 0 frames. Run's own closing
                // frame adds one more in every case.
                int frames = (int)Math.Round(Number(arg) / Time.frameTime);
                for (int i = 0; i < frames && !Player.QuitRequested; i++)
                    Frame();
                break;
            case "enter":
            case "exit":
            case "hit":
                // Both the car and an active object with the given name are needed. The car is
                // reported first when both are missing.
                if (car == null || other == null)
                {
                    answer.AppendLine(car == null ? "no car here" : "no " + arg + " here");
                    break;
                }
                if (words[0] == "hit")
                {
                    // Each side gets a Collision carrying the other object. Hit does not touch the
                    // inside list, so no stay messages follow.
                    Player.SendMessage(car, "OnCollisionEnter", new Collision(other));
                    Player.SendMessage(other, "OnCollisionEnter", new Collision(car));
                    break;
                }
                // The list is updated before the message is sent. After enter, the Frame at the
                // end of Run already sends OnTriggerStay. After exit, no stay follows.
                if (words[0] == "enter")
                    inside.Add(other);
                else
                    inside.Remove(other);
                Touch(car, other, words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
                break;
            case "drag":
                // A single moved touch with only a horizontal delta taken from the argument.
                Player.SetTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Number(arg), 0) });
                break;
            case "tilt":
                Player.SetTilt(Number(arg));
                break;
            case "ad":
                // A false result from AdScreen.End is reported as no ad being shown.
                if (!AdScreen.End(arg))
                    answer.AppendLine("no ad on screen");
                break;
            case "background":
            case "foreground":
                // The object set is copied first, so handlers that create or destroy objects do
                // not disturb the loop. Background sends true, foreground sends false.
                foreach (GameObject go in Player.SceneObjects().ToArray())
                    Player.SendMessage(go, "OnApplicationPause", words[0] == "background");
                break;
            case "show":
                // With no name the whole screen is listed. With a name, inactive objects count
                // too, so hidden panels can be inspected.
                if (arg == "")
                    ShowScreen(answer);
                else if (Named(arg, false) == null)
                    answer.AppendLine("no " + arg + " here");
                else
                    Describe(Named(arg, false), answer);
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> pref in Player.Prefs)
                    answer.AppendLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                break;
            default:
                answer.AppendLine("unknown command " + words[0]);
                break;
        }
        // Every command gets this frame before its answer is returned, including unknown commands
        // and ones that reported an error.
        Frame();
        return answer.ToString();
    }

    /// <summary>
    /// Parses with invariant culture and NumberStyles.Float. Anything that fails, including empty
    /// text, becomes 0. For example "1.5" gives 1.5, while "1,5" fails and gives 0.
    /// </summary>
    static float Number(string text)
    {
        float value;
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
    }

    /// <summary>
    /// Exact name match. The first match that is active in the hierarchy wins. If none is active,
    /// activeOnly decides between null and the first match in scene order.
    /// </summary>
    static GameObject Named(string name, bool activeOnly)
    {
        GameObject[] all = Player.SceneObjects().Where(go => go.name == name).ToArray();
        return all.FirstOrDefault(go => go.activeInHierarchy) ?? (activeOnly ? null : all.FirstOrDefault());
    }

    static void Touch(GameObject car, GameObject other, string message)
    {
        // Each side receives the other side's Collider as the argument, as Unity trigger callbacks
        // do.
        Player.SendMessage(car, message, other.GetComponent<Collider>());
        Player.SendMessage(other, message, car.GetComponent<Collider>());
    }

    void Frame()
    {
        // Dropping destroyed or inactive objects ends their stay messages without sending
        // OnTriggerExit.
        inside.RemoveAll(go => go == null || !go.activeInHierarchy);
        // The car is searched for only when there is something to send.
        GameObject car = inside.Count > 0 ? Object.FindObjectOfType<PlayerController>()?.gameObject : null;
        if (car != null)
        {
            foreach (GameObject go in inside.ToArray())
                Touch(car, go, "OnTriggerStay");
        }
        // Comparing the load count rather than the scene name also catches a reload of the same
        // scene.
        int loads = Player.SceneLoads;
        Player.Frame();
        // A scene that has just loaded gets its first frame before the player sees it.
        if (Player.SceneLoads != loads)
            Player.Frame();
    }

    /// <summary>
    /// Lists only objects active in the hierarchy. Text newlines become spaces so each object stays
    /// on one line. The buttons line is always printed, even when empty. The controls line appears
    /// only when an EventTrigger is shown.
    /// </summary>
    static void ShowScreen(StringBuilder answer)
    {
        answer.AppendLine("scene: " + SceneManager.GetActiveScene().name + ", time scale: " + Time.timeScale);
        GameObject[] shown = Player.SceneObjects().Where(go => go.activeInHierarchy).ToArray();
        foreach (GameObject go in shown.Where(go => go.GetComponent<Text>() != null))
            answer.AppendLine(go.name + ": " + go.GetComponent<Text>().text.Replace("\n", " "));
        IEnumerable<string> buttons = shown.Where(go => go.GetComponent<Button>() != null)
            .Select(go => go.name + (go.GetComponent<Button>().interactable ? "" : " (locked)"));
        answer.AppendLine("buttons: " + string.Join(", ", buttons));
        string controls = string.Join(", ", shown.Where(go => go.GetComponent<EventTrigger>() != null).Select(go => go.name));
        if (controls != "")
            answer.AppendLine("controls: " + controls);
    }

    /// <summary>
    /// Builds a single line joined by "; ". Each section appears only when that component is
    /// present. Then every MonoBehaviour is listed, marked when disabled, and the line ends with
    /// world position and Euler rotation.
    /// </summary>
    static void Describe(GameObject go, StringBuilder answer)
    {
        List<string> parts = new List<string> { go.name + (go.activeInHierarchy ? " (active)" : " (inactive)") };
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        if (text != null)
            parts.Add("text: " + text.text.Replace("\n", " "));
        if (image != null)
            parts.Add("fill: " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ", sprite: " + (image.sprite == null ? "none" : image.sprite.name) + ", alpha: " + image.color.a.ToString("0.00", CultureInfo.InvariantCulture));
        if (button != null)
            parts.Add(button.interactable ? "button" : "button (locked)");
        if (go.GetComponent<Renderer>() != null)
            parts.Add("material: " + go.GetComponent<Renderer>().material?.name);
        if (go.GetComponent<Animator>() != null)
            parts.Add("walking: " + go.GetComponent<Animator>().GetBool("Walk"));
        if (go.GetComponent<Rigidbody>() != null)
            parts.Add("kinematic: " + go.GetComponent<Rigidbody>().isKinematic);
        if (go.GetComponent<Skybox>() != null)
            parts.Add("sky: " + go.GetComponent<Skybox>().material?.name);
        if (go.GetComponent<Light>() != null)
            parts.Add("light: " + go.GetComponent<Light>().color);
        if (go.GetComponent<AudioSource>() != null)
            parts.Add("music: " + go.GetComponent<AudioSource>().clip?.name + (go.GetComponent<AudioSource>().isPlaying ? " (playing)" : " (stopped)"));
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            parts.Add(script.GetType().Name + (script.enabled ? "" : " (disabled)"));
        parts.Add("position: " + go.transform.position + ", rotation: " + go.transform.eulerAngles);
        answer.AppendLine(string.Join("; ", parts));
    }
}
