// The start: does Unity's part and no more. It loads the splash screen, runs the frames, presses the
// AtlasCity button once the main screen is up, then walks the player forward for one second of game
// time: with W, or with `mobile` as argument through a touch on the control pad.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.mobile = args.Contains("mobile");
        Scenes.register();
        SceneManager.LoadScene("SplashScreen");
        string shown = null;
        for (int frame = 0; frame < 1000 && shown != "AtlasCity" && !Host.quit; frame++)
        {
            Host.Frame();
            if (Host.scene == shown)
                continue;
            shown = Host.scene;
            Console.WriteLine("Scene loaded: " + shown);
            if (shown == "MainScreen")
                UnityEngine.Object.FindObjectsOfType<MainScreenController>()[0].loadAtlasCity();
        }
        Transform player = GameObject.Find("Player").transform;
        Vector3 start = player.position;
        Console.WriteLine("Player at " + start + (Host.mobile ? ", touching the control pad" : ", holding W"));
        Host.Press(KeyCode.W, !Host.mobile);
        for (int frame = 0; frame < 50; frame++)
        {
            if (Host.mobile)
                Host.touches = new[] { new Touch { position = new Vector2(135, 250), phase = frame == 0 ? TouchPhase.Began : TouchPhase.Stationary } };
            Host.Frame();
        }
        Host.Press(KeyCode.W, false);
        Host.touches = new Touch[0];
        Console.WriteLine("Player walked forward " + (player.position.z - start.z).ToString("F2") + " units to " + player.position);
    }
}
