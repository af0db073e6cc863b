/*
 * Checks the game scripts by building the example's static Room, stepping it, and then reading
 * audio volumes, light intensity, player positions and material colours. Room and Input.heldKeys
 * are static and shared by every test, so the constructor clears the held keys and rebuilds the
 * room before each one. Each Steps count is 0.02 s of play, so 50 steps make one second. Private
 * reads non-public fields by reflection for checks that the public members can't reach.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The tests build the room the example builds and step it the way the engine does.
public class GameTests
{
    public GameTests()
    {
        // xUnit makes a new instance for each test, so this runs first every time; without it, the
        // B key added by an earlier test would stay held.
        Input.heldKeys.Clear();
        Room.Build();
    }

    private static void Steps(int count)
    {
        for (var i = 0; i < count; i++)
        {
            Room.Step();
        }
    }

    /// <summary>
    /// The field is looked up on T itself, so T must be the declaring class; for a static field,
    /// leave owner null and give T explicitly.
    /// </summary>
    private static object Private<T>(string name, T owner = null) where T : class =>
        typeof(T).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(owner);

    [Fact]
    public void TracksStartSilentAndFollowThePlayersOut()
    {
        Assert.True(Room.gm.conversation.isPlaying && Room.gm.dance.isPlaying);
        Assert.Equal(0f, Room.gm.conversation.volume);
        Assert.Equal(0f, Room.gm.dance.volume);

        Room.gm.updatePlayersOut(3);
        Steps(1);
        Assert.Equal(0.3f, Room.gm.conversation.volume);
        Assert.Equal(0.25f, Room.gm.dance.volume);

        Room.gm.updatePlayersOut(-2);
        Steps(1);
        Assert.Equal(0f, Room.gm.conversation.volume);
        Assert.Equal(0f, Room.gm.dance.volume);

        Room.gm.updatePlayersOut(5);
        Steps(1);
        Assert.Equal(0.8f, Room.gm.conversation.volume);
        Assert.Equal(0.9f, Room.gm.dance.volume);
    }

    [Fact]
    public void LightFlashesOnTheBeatOnlyWithFiveOut()
    {
        Room.gm.updatePlayersOut(4);
        Steps(30);
        // After updatePlayersOut(4) and 30 steps, the light must still be at full intensity 1.
        Assert.Equal(1f, Room.gm.mainlight.intensity);

        Room.gm.updatePlayersOut(1);
        Steps(14);
        Assert.Equal(1f, Room.gm.mainlight.intensity);
        // The light is still 1 fourteen steps after the second call; the 15th step, 0.3 s in, must
        // dim it to 0.3, and 15 more steps restore it.
        Steps(1);
        Assert.Equal(0.3f, Room.gm.mainlight.intensity);
        Steps(15);
        Assert.Equal(1f, Room.gm.mainlight.intensity);
    }

    [Fact]
    public void HeldKeyWalksItsPlayerOutOnceAndReleaseGlidesItHome()
    {
        var blue = Room.players[0];
        var green = Room.players[1];
        Input.heldKeys.Add(KeyCode.B);
        // players[0] starts at (4, 0, 0) because its angle is zero, so after one second of holding
        // B its x must have moved inward to between 0 and 3.
        Steps(50);
        Assert.True(blue.isOut);
        Assert.Equal(1, Private("playersOut", Room.gm));
        Assert.InRange(blue.transform.position.x, 0f, 3f);
        Assert.False(green.isOut);
        Assert.Equal(Private("startPosition", green), green.transform.position);

        Input.heldKeys.Clear();
        Steps(50);
        Assert.False(blue.isOut);
        Assert.Equal(0, Private("playersOut", Room.gm));
        Assert.Equal(new Vector3(4, 0, 0), blue.transform.position);
    }

    [Fact]
    public void LidOfAPlayerOutTakesANewBrightColourOnEachBeat()
    {
        var lid = Room.players[0].playerLid.GetComponent<MeshRenderer>();
        Input.heldKeys.Add(KeyCode.B);
        Steps(15);
        var first = lid.material;
        Assert.True(first.color.r >= 0.5f && first.color.g >= 0.5f && first.color.b >= 0.5f);
        Steps(15);
        Assert.NotSame(first, lid.material);
        Assert.Null(Room.players[1].playerLid.GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void EachPlayerBaseTakesTheColourOfItsName()
    {
        // Room builds the players in colour-list order, so index i of colorValues belongs to
        // players[i].
        var values = (Color[])Private<PlayerController>("colorValues");
        for (var i = 0; i < Room.players.Length; i++)
        {
            Assert.Equal(values[i], Room.players[i].playerBase.GetComponent<MeshRenderer>().material.color);
        }
    }
}
