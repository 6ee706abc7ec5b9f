/*
 * Plays the game's scripts through a whole session on the Scenes host: the menus, level select,
 * one ride through both stops of Level1, and then a fresh Level1 where the bus hits the dog. After
 * each click, move or message it prints what GameData and the scene objects show.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays every screen once, as a player would, and prints each step and what came of it.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Load("StartSurface");
        Say("main menu: sound " + GameData.isOnSound + ", music " + GameData.isOnBgm);
        Scenes.Click("Setting");
        Scenes.Click("Sound");
        Scenes.Click("Music");
        Say("settings: sound " + GameData.isOnSound + ", music " + GameData.isOnBgm + ", muted " + Camera.main.audio.mute);
        // RunFrame resets keyUp to None after its frame, so the Escape press is seen in that one
        // frame only.
        Input.keyUp = KeyCode.Escape;
        Scenes.Frames(1);
        Say("main menu again: sound " + GameData.isOnSound);
        Scenes.Click("MoreGame");
        Say("more games: " + Application.openedURL);
        Scenes.Click("Help");
        Say("help, then back to the main menu");
        // LoadStartSurface only records the scene name, and Settle builds that scene before the
        // next click looks for StartGame.
        GameData.LoadStartSurface();
        Scenes.Settle();
        Scenes.Click("StartGame");
        Say("level select: level 1 open " + Scenes.Find<tk2dUIItem>("Button_1").enabled + ", level 2 open " + Scenes.Find<tk2dUIItem>("Button_2").enabled);
        Scenes.Click("Button_2");
        Say("a click on level 2: still on " + Scenes.current);
        // Settle keeps loading for as long as a new scene's first frame asks for another one, so
        // the lines below expect Level1's objects to be built.
        Scenes.Click("Button_1");

        Transform marker = Scenes.Find<tk2dSprite>("Marker").transform;
        tk2dUIItem door = Scenes.Find<tk2dUIItem>("DoorToggle");
        Scenes.Drive(150, 0);
        Say("halfway to the first stop: marker at " + marker.localPosition.x);
        Scenes.Drive(300, 0);
        // At 0.02 s a step, 2.1 seconds gives about 105 stay messages, which is past the 2 seconds
        // StopStage waits before it enables the door toggle.
        Scenes.Park("StopCube1", 2.1f);
        Say("2 seconds in the first stop: door enabled " + door.enabled);
        Scenes.Click("DoorToggle");
        // Opening the door disables the toggle, so this waits until something enables it again,
        // for at most 5000 frames.
        Scenes.RunUntil(() => door.enabled);
        Say("passengers on, " + GameObject.FindGameObjectsWithTag("Passager").Length + " left outside");
        Scenes.Click("DoorToggle");
        Scenes.Leave("StopCube1");
        Say("away: door enabled " + door.enabled);
        Scenes.Drive(300, 50);
        Say("halfway to the second stop: marker at " + marker.localPosition.x);
        Scenes.Drive(300, 100);
        Scenes.Park("StopCube2", 2.1f);
        Scenes.Click("DoorToggle");
        Scenes.RunUntil(() => GameData.isWin);
        Say("passengers off: " + GameObject.FindGameObjectsWithTag("Passager").Length + " at the second stop");
        Say("win " + GameData.isWin + ", menu under " + GameObject.Find("WinMenu(Clone)").transform.parent.name);

        // Load rebuilds Level1 even when Level1 is the current scene, and GameMain.Awake clears
        // the isWin left by the ride.
        Scenes.Load("Level1");
        Collision collision = new Collision();
        collision.gameObject = Car.GetInstance().gameObject;
        // No physics runs here, so the collision is sent by message to every component on the dog,
        // with the bus as the other object.
        GameObject.Find("Dog").SendMessage("OnCollisionEnter", collision);
        Say("the bus runs into the dog: game over " + GameData.isGameOver + ", " + Scenes.Find<tk2dTextMesh>("GameOverTip").text);
    }

    static void Say(string step)
    {
        Console.WriteLine("> " + step);
    }
}
