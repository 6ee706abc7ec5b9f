/*
 * Plays level 1 through the Scenes helper by driving, parking and clicking, then checks the door
 * button, the passengers, the route marker and the dog. The constructor runs before each test, so
 * every test starts from a freshly loaded level with sound on. Boarding is shared: park past two
 * seconds at the first stop, open the door, and wait until the button is enabled again.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Level 1: the stops, the door, the passengers, the route marker and the dog.
/// </summary>
public class LevelTests
{
    private tk2dUIItem door;

    public LevelTests()
    {
        // Sound is switched on before the level loads, and the dog test expects the dog's
        // AudioSource to be playing after the crash.
        GameData.isOnSound = true;
        Scenes.Load("Level1");
        door = Scenes.Find<tk2dUIItem>("DoorToggle");
    }

    void BoardAtTheFirstStop()
    {
        Scenes.Drive(300, 0);
        // 2.1 seconds is just past the two unbroken seconds that a stop needs.
        Scenes.Park("StopCube1", 2.1f);
        Assert.True(door.enabled);
        Scenes.Click("DoorToggle");
        Assert.False(door.enabled);
        // The click disables the button, and boarding counts as done once it is enabled again.
        Scenes.RunUntil(() => door.enabled);
    }

    [Fact]
    public void PassengersRideFromTheFirstStopToTheSecondAndTheLevelIsWon()
    {
        Transform passager = Scenes.Find<PassagerControl>("Passager2").transform;
        BoardAtTheFirstStop();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Passager"));
        Scenes.Click("DoorToggle");
        Scenes.Leave("StopCube1");
        Assert.False(door.enabled);
        Scenes.Drive(300, 100);
        // The boarded passenger is expected at y 98 while riding and at y 96 after the second
        // stop.
        Assert.Equal(98, passager.position.y, 3);

        Scenes.Park("StopCube2", 2.1f);
        Scenes.Click("DoorToggle");
        Scenes.RunUntil(() => GameData.isWin);
        Scenes.Drive(300, 200);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Passager").Length);
        Assert.Equal(96, passager.position.y, 3);
        Assert.Equal("tk2dUIManager", GameObject.Find("WinMenu(Clone)").transform.parent.name);
    }

    [Fact]
    public void OnlyTwoUnbrokenSecondsInAStopEnableTheDoor()
    {
        Scenes.Park("StopCube1", 1.5f);
        Scenes.Leave("StopCube1");
        // The two parks add up to 3 seconds but never two unbroken ones, so the door stays
        // disabled and winOver stays false.
        Scenes.Park("StopCube1", 1.5f);
        Assert.False(door.enabled);
        Assert.False(Scenes.Find<StopStage>("Stop1").winOver);
    }

    [Fact]
    public void TheMarkerShowsTheShareOfTheRouteDriven()
    {
        Transform marker = Scenes.Find<tk2dSprite>("Marker").transform;
        Scenes.Drive(150, 0);
        Assert.Equal(-0.25f, marker.localPosition.x, 3);
        BoardAtTheFirstStop();
        Assert.Equal(0.5f, marker.localPosition.x, 3);
        Scenes.Drive(300, 50);
        Assert.Equal(0.75f, marker.localPosition.x, 3);
    }

    [Fact]
    public void RunningIntoTheDogEndsTheGame()
    {
        // The crash goes straight to the dog's OnCollisionEnter, with a hand-made collision that
        // carries the car's object.
        Collision collision = new Collision();
        collision.gameObject = Car.GetInstance().gameObject;
        GameObject.Find("Dog").SendMessage("OnCollisionEnter", collision);
        Assert.True(GameData.isGameOver);
        Assert.Equal(GameData.gameOverMsg[1], Scenes.Find<tk2dTextMesh>("GameOverTip").text);
        Assert.True(Scenes.Find<AudioSource>("Dog").isPlaying);
    }

    bool DogWalks(DogControl dog)
    {
        Vector3 before = dog.transform.position;
        Scenes.Frames(5);
        return Vector3.Distance(before, dog.transform.position) > 0;
    }

    [Fact]
    public void TheDogWalksWhileTheGameRunsAndNothingSolidStandsInItsWay()
    {
        DogControl dog = Scenes.Find<DogControl>("Dog");
        // Two walls show that the dog stands still while any solid trigger is still inside it, and
        // the car's parking collider does not stop it.
        Collider first = new GameObject("Wall").AddComponent<Collider>();
        Collider second = new GameObject("Wall").AddComponent<Collider>();
        dog.SetWalkState();
        Assert.True(DogWalks(dog));
        dog.gameObject.SendMessage("OnTriggerEnter", Scenes.Find<Collider>("CarParkingCollider"));
        Assert.True(DogWalks(dog));
        dog.gameObject.SendMessage("OnTriggerEnter", first);
        dog.gameObject.SendMessage("OnTriggerEnter", second);
        Assert.False(DogWalks(dog));
        dog.gameObject.SendMessage("OnTriggerExit", first);
        Assert.False(DogWalks(dog));
        dog.gameObject.SendMessage("OnTriggerExit", second);
        Assert.True(DogWalks(dog));
        GameData.isStop = true;
        Assert.False(DogWalks(dog));
    }
}
