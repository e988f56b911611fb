// The host's part, which the Unity player plays on a device: it sets the device's facts, starts
// the game server stand-in, builds the three scenes and passes on the user's commands.
using System;
using System.IO;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Only the first Setup creates this, and later calls reuse it, so a run keeps one port.
    /// Program stops it after input ends.
    /// </summary>
    public static GameServer Server;

    /// <summary>Sets the device's facts, starts the game server and registers the scenes.</summary>
    public static void Setup()
    {
        Application.platform = RuntimePlatform.Android;
        Application.identifier = "com.fenvenix.pickdog";
        // A new GUID gives each run its own empty folder, so one run's saved data is not seen by
        // the next. Program deletes the folder on exit.
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "pickdog-" + Guid.NewGuid().ToString("N"));
        Application.temporaryCachePath = Path.Combine(Application.persistentDataPath, "cache");
        // CreateDirectory also makes the missing persistentDataPath above cache.
        Directory.CreateDirectory(Application.temporaryCachePath);
        Screen.width = 1080;
        Screen.height = 2340;

        if (Server == null)
        {
            Server = new GameServer(GameServer.FreePort());
        }
        // Url already ends in a slash, so only time is appended. ServerProcess fetches this URL to
        // set the server clock.
        GameDebug.SERVER_TIME_URL = Server.Url + "time";

        // Scenes are keyed by the Scene enum's names, the same strings Program and the frames pass
        // when they load a scene.
        Engine.RegisterScene(Scene.ENTRY.ToString(), BuildEntry);
        Engine.RegisterScene(Scene.LOBBY.ToString(), BuildLobby);
        Engine.RegisterScene(Scene.GAME.ToString(), BuildGame);
    }

    static void BuildCamera()
    {
        GameObject cameraObject = new GameObject("2DCamera");
        AppSetting setting = cameraObject.AddComponent<AppSetting>();
        setting.mCamera = cameraObject.AddComponent<Camera>();
        setting.mResoultion = new Vector2(720, 1280);
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void BuildEntry()
    {
        BuildCamera();
        new GameObject("Root").AddComponent<RootEntry>();
    }

    static void BuildLobby()
    {
        BuildCamera();
        GameObject root = new GameObject("Root");
        Child(root, "Loading");
        Child(root, "Background").AddComponent<UITexture>();
        root.AddComponent<RootLobby>();
    }

    /// <summary>
    /// FrameMainGame looks up a RacingCamera and uses it at once, so this scene must create one,
    /// with points at x -20 and 20, height 8, z -20.
    /// </summary>
    static void BuildGame()
    {
        BuildCamera();
        new GameObject("Root").AddComponent<RootGame>();
        GameObject cameraObject = new GameObject("RacingCamera");
        RacingCamera racingCamera = cameraObject.AddComponent<RacingCamera>();
        GameObject point1 = new GameObject("Point1");
        point1.transform.position = new Vector3(-20, 8, -20);
        GameObject point2 = new GameObject("Point2");
        point2.transform.position = new Vector3(20, 8, -20);
        racingCamera.m_listPoint.Add(point1.transform);
        racingCamera.m_listPoint.Add(point2.transform);
    }

    /// <summary>Runs one command line; false when it is not understood.</summary>
    public static bool Command(string line)
    {
        // Runs of spaces are dropped, so "  frames   3 " gives frames and 3.
        string[] words = line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "frames")
        {
            // int.Parse throws on a non-number such as frames x, and neither Command nor Program
            // catches it.
            Engine.RunFrames(int.Parse(words[1]));
        }
        else if (words.Length == 2 && words[0] == "key")
        {
            // Enum.Parse is case-sensitive here and also accepts a number. An unknown name throws.
            Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
        }
        else if (words.Length == 3 && words[0] == "send")
        {
            GameObject target = GameObject.Find(words[1]);
            if (target == null)
            {
                Console.WriteLine("no active object " + words[1]);
                return false;
            }
            target.SendMessage(words[2]);
        }
        else if (words.Length == 1 && words[0] == "show")
        {
            Show();
        }
        else
        {
            // Reached for unknown words and for known words with the wrong count, such as frames
            // alone.
            Console.WriteLine("commands: frames N | key NAME | send OBJECT METHOD | show");
            return false;
        }
        return true;
    }

    /// <summary>
    /// A label's text wins over a sprite's name when an object has both.
    /// </summary>
    static void Show()
    {
        foreach (GameObject go in Engine.SceneObjects())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            string line = go.name;
            UILabel label = go.GetComponent<UILabel>();
            UISprite sprite = go.GetComponent<UISprite>();
            if (label != null)
            {
                // Trailing newlines are cut first, so two result lines print as 1. No.3 x12.0 | 2.
                // No.5 x3.0 with no dangling separator.
                line += ": " + label.text.TrimEnd('\n').Replace("\n", " | ");
            }
            else if (sprite != null)
            {
                line += ": " + sprite.spriteName;
            }
            Console.WriteLine(line);
        }
    }
}
