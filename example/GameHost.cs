// The host's part: what the player's phone does for the game. It loads the scene "Game", runs frames
// of 1/30 s and turns the user's actions into input, button presses and the ad network's replies.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    public const float FrameTime = 1f / 30f;

    /// <summary>A program start: PlayerPrefs from the file, then the scene "Game".</summary>
    public static void Start(string prefsFile)
    {
        EngineHost.Reset(prefsFile);
        EngineHost.RegisterScene(GameScene.Name, GameScene.Build);
        SceneManager.LoadScene(GameScene.Name);
    }

    /// <summary>Runs the actions until the input ends or the game quits, then saves PlayerPrefs.</summary>
    public static void Play(TextReader input)
    {
        string line;
        while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (!Run(line)) EngineHost.Output?.Invoke("unknown action: " + line);
        }
        PlayerPrefs.Save();
    }

    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "click":
                if (!Click(arg)) EngineHost.Output?.Invoke("no button " + arg + " to press");
                return true;
            case "key":
                Key(Enum.Parse<KeyCode>(arg));
                return true;
            case "drag":
                Drag(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "swipe":
                Swipe(float.Parse(arg, CultureInfo.InvariantCulture));
                return true;
            case "ad":
                Ad(arg);
                return true;
            case "screen":
                EngineHost.Output?.Invoke(ScreenText());
                return true;
        }
        return false;
    }

    public static void Wait(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !EngineHost.QuitRequested; i--) EngineHost.Frame(FrameTime);
    }

    /// <summary>Presses the button of that name if it is shown and enabled.</summary>
    public static bool Click(string name)
    {
        foreach (var pair in GameScene.OnClick)
        {
            Button button = pair.Key;
            if (button != null && button.name == name && button.enabled && button.gameObject.activeInHierarchy)
            {
                EngineHost.Frame(FrameTime, pair.Value);
                return true;
            }
        }
        return false;
    }

    public static void Key(KeyCode key)
    {
        EngineHost.PressKey(key);
        EngineHost.Frame(FrameTime);
    }

    /// <summary>Holds the mouse from mid-screen, moves dx pixels across 10 a frame, then lets go.</summary>
    public static void Drag(float dx)
    {
        Vector3 at = new Vector3(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f, 0f);
        EngineHost.SetMouse(true, at);
        EngineHost.Frame(FrameTime);
        int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(dx) / 10f));
        for (int i = 0; i < steps; i++)
        {
            at.x += dx / steps;
            EngineHost.SetMouse(true, at);
            EngineHost.Frame(FrameTime);
        }
        EngineHost.SetMouse(false, at);
        EngineHost.Frame(FrameTime);
    }

    /// <summary>One finger touches mid-screen, moves dx pixels across, and lifts.</summary>
    public static void Swipe(float dx)
    {
        Vector2 at = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
        EngineHost.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
        EngineHost.Frame(FrameTime);
        at.x += dx;
        EngineHost.SetTouches(new Touch { position = at, phase = TouchPhase.Moved });
        EngineHost.Frame(FrameTime);
        EngineHost.SetTouches(new Touch { position = at, phase = TouchPhase.Ended });
        EngineHost.Frame(FrameTime);
    }

    /// <summary>The phone's ad network reports back, as Android does, through AdControl.AndroidCallBack.</summary>
    public static void Ad(string id)
    {
        EngineHost.Frame(FrameTime, () => AdControl.Instance.AndroidCallBack(id));
    }

    /// <summary>The UI objects shown, with their texts, images and buttons, then the car.</summary>
    public static string ScreenText()
    {
        StringBuilder text = new StringBuilder();
        if (GameScene.Ui != null) Describe(GameScene.Ui.transform, 0, text);
        Player player = Player.Instance;
        if (player != null)
        {
            text.Append("car: ").Append(player.transform.position).Append(" yaw ").Append(player.transform.localEulerAngles.y.ToString("F0"))
                .Append(" speed ").Append(player.moveSpeed).Append(" map ").Append(SceneMgr.Instance.GetCurrentLevelMap())
                .Append(!player.gameObject.activeInHierarchy ? " (hidden)" : player.Modle.activeSelf ? "" : " (crashed)");
        }
        return text.ToString();
    }

    static void Describe(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeSelf) return;
        text.Append(' ', depth * 2).Append(t.name);
        Text label = t.GetComponent<Text>();
        if (label != null) text.Append(": ").Append(label.text);
        Image image = t.GetComponent<Image>();
        if (image != null && image.sprite != null) text.Append(" [").Append(image.sprite.name).Append(image.fillAmount < 1f ? " " + image.fillAmount.ToString("P0") : "").Append(']');
        Button button = t.GetComponent<Button>();
        if (button != null) text.Append(button.enabled ? " (button)" : " (button, disabled)");
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), depth + 1, text);
    }
}
