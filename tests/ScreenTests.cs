/*
 * Runs the real splash, main menu and start-up scenes and checks what they show, where they go
 * next, and what they write to the console. Console.Out is swapped for a StringWriter and always
 * restored in finally, so a failing call cannot leave later tests writing into the capture.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void startGoesFromTheSplashScreenToTheCityAndWalksThePlayerForward()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Program.Main(new string[0]); }
        finally { Console.SetOut(console); }
        // Carriage returns are removed so the three scene lines match under either line-ending
        // style.
        Assert.Contains("Scene loaded: SplashScreen\nScene loaded: MainScreen\nScene loaded: AtlasCity\n", output.ToString().Replace("\r", ""));
        Assert.Contains("Player walked forward 5.00 units", output.ToString());
    }

    [Fact]
    public void splashScreenScalesTheLogoFadesTheBlanketOutAndBackThenLoadsTheMainScreen()
    {
        World.load("SplashScreen");
        Assert.Equal(Vector3.one * 2, GameObject.Find("Canvas/Logo").transform.localScale);
        Image blanket = World.find<Image>("Canvas/Blanket");
        World.frames(40);
        Assert.Equal(Color.clear, blanket.color);
        Color last = blanket.color;
        // The loop is capped at 500 frames so a splash that never moves on fails instead of
        // hanging. last holds the colour from the final splash frame before the switch.
        for (int i = 0; i < 500 && Host.scene == "SplashScreen"; i++)
        {
            last = blanket.color;
            Host.Frame();
        }
        Assert.Equal("MainScreen", Host.scene);
        Assert.Equal(Color.black, last);
    }

    [Fact]
    public void mainScreenButtonsOpenTheDonationAddressLoadTheCityAndQuit()
    {
        World.load("MainScreen");
        Assert.NotNull(GameObject.Find("Canvas/ExitGame"));
        MainScreenController screen = World.find<MainScreenController>("MainScreenController");
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            screen.loadDonationWebsite();
            screen.openShareMenu();
        }
        finally { Console.SetOut(console); }
        // Split returns one more piece than there are matches, so 2 means both buttons wrote the
        // same OpenURL line.
        Assert.Equal(2, output.ToString().Split("OpenURL https://donate.example/support").Length - 1);
        screen.exitGame();
        Assert.True(Host.quit);
        screen.loadAtlasCity();
        Host.Frame();
        Assert.Equal("AtlasCity", Host.scene);
    }

    [Fact]
    public void mainScreenOnMobileHidesExitAndMovesTheCityButton()
    {
        World.load("MainScreen", mobile: true);
        Assert.Null(GameObject.Find("Canvas/ExitGame"));
        // Screen.height / 2 is integer division, so a height of 1081 puts the button at y = 540.
        Assert.Equal(new Vector3(30, Screen.height / 2, 0), GameObject.Find("Canvas/AtlasCityButton").transform.position);
    }
}
