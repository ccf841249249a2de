// The start: the host's part of a launch. It lays out the first scene and the hub it leads to, as the
// editor's scenes hold them, drives the frames, clicks one game button and prints what happens.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// The MainUI that LayOutHub adds; it stays null until the Mainmenu scene has loaded and been
    /// laid out, so Main reads it only after checking that scene is active.
    /// </summary>
    static MainUI hub;

    static void Main()
    {
        // Subscribed before Open so that the first scene's own load is also heard; each load of
        // one of the two named scenes hands its layout method to FrameDriver.Build, and any other
        // scene only gets printed.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("Scene loaded: " + scene.name);
            if (scene.name == "firstScene") FrameDriver.Build(LayOutFirstScene);
            if (scene.name == "Mainmenu") FrameDriver.Build(LayOutHub);
        };
        SceneManager.Open("firstScene");

        FrameDriver.Run(3.5f);
        // If the loading scene has not switched to Mainmenu by now, the run stops here, before hub
        // is read.
        if (SceneManager.GetActiveScene().name != "Mainmenu") throw new Exception("the loading scene did not open the hub");
        FrameDriver.Steps(2);
        Console.WriteLine("Hub shows: coins " + hub.CoinShowText.text
            + ", first page " + (hub.game1.activeSelf ? "shown" : "hidden")
            + ", gated game " + (hub.Game5Lock.activeSelf ? "locked (asks for a review)" : "open"));

        Console.WriteLine("Click: more games");
        // A click is simulated by invoking the listeners that GameButton attached, here
        // hub.OnToMore.
        hub.toMore.GetComponent<Button>().onClick.Invoke();
        Console.WriteLine("Second page " + (hub.game2.activeSelf ? "shown" : "hidden"));

        Console.WriteLine("Click: the brick-and-balls game");
        // game2 is wired to hub.BallSpring; the active scene is read only after one more frame
        // step.
        hub.game2.GetComponent<Button>().onClick.Invoke();
        FrameDriver.Step();
        Console.WriteLine("Active scene: " + SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Without a parent the object stays at the root; with one, SetParent's false keeps its local
    /// position, rotation and scale as the parent's local values.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        return go;
    }

    // "firstScene": the camera with the Android bridge and the loading script, and the sound hub.
    static void LayOutFirstScene()
    {
        GameObject cam = Make("Main Camera");
        // The MainCamera tag is what lets Camera.main find this object.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<Service>();
        cam.AddComponent<LoadingUIType>();

        GameObject audio = Make("AudioController");
        audio.AddComponent<AudioSource>();
        AudioController controller = audio.AddComponent<AudioController>();
        // Each music source sits on its own child object and is handed straight to the
        // controller's field.
        controller.menuMusic = Make("MenuMusic", audio.transform).AddComponent<AudioSource>();
        controller.game5Bgm = Make("Game5Bgm", audio.transform).AddComponent<AudioSource>();
    }

    // "Mainmenu": the hub's camera with Service and MainUI, and the canvas with its pages.
    static void LayOutHub()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<Service>();
        hub = cam.AddComponent<MainUI>();

        Transform canvas = Make("Canvas").transform;
        Transform background = Make("MainMenuBackground", canvas).transform;
        Transform buttons = Make("Buttongather", background).transform;
        hub.GameObjectimage = Make("Image", background);
        hub.CoinShowText = Make("CoinText", background).AddComponent<Text>();
        hub.CoinAddBtn = Make("CoinAdd", background).AddComponent<Button>();
        hub.Game5Lock = Make("Game5Lock", buttons);
        // hub must already be assigned here, because each method group binds to that MainUI
        // instance when it is created. Only game1 and toMore start shown.
        hub.game1 = GameButton("game1", buttons, hub.BallDownword, true);
        hub.game2 = GameButton("game2", buttons, hub.BallSpring, false);
        hub.game3 = GameButton("game3", buttons, hub.BallPass, false);
        hub.game4 = GameButton("game4", buttons, hub.BallRotate, false);
        hub.game5 = GameButton("game5", buttons, hub.BallSplash, false);
        hub.game6 = GameButton("game6", buttons, hub.Game7, false);
        hub.toMore = GameButton("toMore", buttons, hub.OnToMore, true);
        hub.backMainMenu = GameButton("backMainMenu", buttons, hub.OnBackMainMenu, false);
    }

    /// <summary>
    /// The listener is attached whether or not the button starts shown, so a hidden button still
    /// responds when onClick is invoked directly.
    /// </summary>
    static GameObject GameButton(string name, Transform parent, UnityEngine.Events.UnityAction click, bool shown)
    {
        GameObject go = Make(name, parent);
        go.AddComponent<Button>().onClick.AddListener(click);
        go.SetActive(shown);
        return go;
    }
}
