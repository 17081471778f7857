// The player and the level, in the example's Level1.
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void RunsRightAndLeftThenSlowsByAFifthEachStep()
    {
        // Level1 gives the player already landed after the launch at level start.
        GameObject player = Level1();
        Rigidbody body = player.GetComponent<Rigidbody>();
        AudioSource audio = player.GetComponent<AudioSource>();
        Keyboard.current.Press("d");
        Engine.Run(0.1f);
        Assert.True(Of<ParticleSystem>("Boximon").isPlaying);
        Engine.Run(0.5f);
        // After 0.6 seconds of d the speed has reached just under 8, facing right keeps scale x at
        // 1, and the looping Walk clip plays.
        Assert.InRange(body.velocity.x, 7.9f, 8f);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.True(player.transform.position.x > 1);
        Assert.Equal("Walk", audio.clip.name);
        Assert.True(audio.loop && audio.isPlaying);
        Keyboard.current.Release("d");
        // The first frame after release lets the slowdown start; over the next frame the speed is
        // multiplied by 0.8, e.g. 8 becomes 6.4, checked to three decimals.
        Engine.Run(0.02f);
        float speed = body.velocity.x;
        Engine.Run(0.02f);
        Assert.Equal(speed * 0.8f, body.velocity.x, 3);
        Assert.False(audio.isPlaying);
        Assert.False(Of<ParticleSystem>("Boximon").isPlaying);
        Hold("leftArrow", 0.5f);
        Assert.True(body.velocity.x < 0);
        // Running left flips the player by setting scale x to -1.
        Assert.Equal(-1, player.transform.localScale.x);
        // The keys work again once the player is disabled and enabled.
        player.SetActive(false);
        player.SetActive(true);
        Hold("d", 0.5f);
        Assert.True(body.velocity.x > 0);
    }

    [Fact]
    public void JumpsFromTheGroundWithItsClip()
    {
        GameObject player = Level1();
        Hold("space", 0.02f);
        // A single 0.02-second press is enough to lift the player at more than 11 upward.
        Assert.True(player.GetComponent<Rigidbody>().velocity.y > 11);
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        // The jump clip has ended about a third of a second later, by which time the player is
        // above 2.
        Engine.Run(0.32f);
        Assert.False(player.GetComponent<AudioSource>().isPlaying);
        Assert.True(player.transform.position.y > 2);
    }

    [Fact]
    public void NoJumpInTheAirOrWithoutControl()
    {
        GameObject player = Level1();
        Rigidbody body = player.GetComponent<Rigidbody>();
        // After a 0.2-second hold and one more frame the player is in the air; a second press must
        // not add speed, so the upward speed can only have dropped.
        Hold("space", 0.2f);
        Engine.Run(0.02f);
        float rising = body.velocity.y;
        Hold("space", 0.02f);
        Assert.True(body.velocity.y < rising);
        // A trigger that isn't ground, such as the hint's, under the feet is still the air.
        player.transform.position = new Vector3(4, 4.3f, 0);
        Engine.Run(0.02f);
        rising = body.velocity.y;
        Hold("space", 0.02f);
        Assert.True(body.velocity.y < rising);
        // A second of frames lands the player at y 0.5; with Controllable off, space neither lifts
        // it nor plays the jump sound.
        Engine.Run(1);
        player.GetComponent<PlayerController>().Controllable = false;
        Hold("space", 0.1f);
        Assert.Equal(0.5f, player.transform.position.y, 2);
        Assert.False(player.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void HeldTouchButtonMovesUntilReleased()
    {
        GameObject player = Level1();
        PlayerController controller = player.GetComponent<PlayerController>();
        // A touch direction of 1 acts as holding right until 0 is sent: the second half-second
        // must cover more than 3 units, and a second after release the speed has decayed to under
        // 0.01.
        controller.MoveWithTouch(1);
        Engine.Run(0.5f);
        float x = player.transform.position.x;
        Engine.Run(0.5f);
        Assert.True(player.transform.position.x > x + 3);
        controller.MoveWithTouch(0);
        Engine.Run(1);
        Assert.InRange(player.GetComponent<Rigidbody>().velocity.x, 0, 0.01f);
    }

    [Fact]
    public void CameraKeepsItsOffsetWithinItsHeights()
    {
        GameObject player = Level1();
        FollowPlayerScript follow = Of<FollowPlayerScript>("Camera");
        // The setters don't take every value: after these four calls the maximum reads 3 and the
        // minimum 1.
        follow.MaxCameraHeight = 3;
        follow.MaxCameraHeight = 21;
        follow.MinCameraHeight = -6;
        follow.MinCameraHeight = 11;
        Assert.Equal(3, follow.MaxCameraHeight);
        Assert.Equal(1, follow.MinCameraHeight);
        Hold("d", 0.3f);
        Hold("space", 0.3f);
        Vector3 camera = O("Camera").transform.position;
        // The camera matches the player's x, sits 10 behind in z, and its y of player y plus 2 is
        // capped at the maximum of 3.
        Assert.Equal(player.transform.position.x, camera.x, 4);
        Assert.Equal(player.transform.position.z - 10, camera.z, 4);
        Assert.True(player.transform.position.y + 2 > 3);
        Assert.Equal(3, camera.y);
    }

    [Fact]
    public void LevelStartLaunchesThePlayer()
    {
        Scenes.Load(1);
        Engine.Run(0.1f);
        // Within 0.1 seconds of the load the start launch has given the player more than 4 upward.
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y > 4);
        Assert.True(Player.transform.position.y > 0.8f);
    }

    [Fact]
    public void HazardKillsThenRespawnsAtTheStart()
    {
        GameObject player = Level1();
        PlayerController controller = player.GetComponent<PlayerController>();
        Keyboard.current.Press("a");
        // Running left ends at the hazard; losing control marks the death, and RunUntil gives up
        // after its default 10 seconds.
        RunUntil(() => !controller.Controllable);
        Keyboard.current.Release("a");
        Assert.True(Of<AudioSource>("Hazard").isPlaying);
        // The death particles appear where the player died, near x -5.5, and the first child is
        // hidden.
        Assert.Equal(-5.5f, GameObject.FindWithTag("DeathParticles").transform.position.x, 1);
        Assert.False(player.transform.GetChild(0).gameObject.activeSelf);
        // Keys do nothing while dead: holding d leaves the player left of -4.5. Half a second
        // later it is back at StartLevel, facing right, visible and controllable.
        Hold("d", 0.5f);
        Assert.True(player.transform.position.x < -4.5f);
        Engine.Run(0.5f);
        Assert.True(player.transform.position == O("StartLevel").transform.position);
        Assert.True(player.transform.localScale == new Vector3(1, 1, 1));
        Assert.True(player.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(controller.Controllable);
    }

    [Fact]
    public void ExitWalksInLaunchesAndLoadsLevel2()
    {
        GameObject player = Level1();
        PlayerController controller = player.GetComponent<PlayerController>();
        AudioSource audio = player.GetComponent<AudioSource>();
        Keyboard.current.Press("d");
        // Reaching the exit takes control away and swaps in a clip that doesn't loop.
        RunUntil(() => !controller.Controllable);
        Keyboard.current.Release("d");
        Assert.False(audio.loop);
        Assert.True(audio.isPlaying);
        // The launch at the exit passes 50 upward at x 14 and raises the camera's maximum height
        // to 6.5; Level2 must be active within 2 seconds, with 2 saved as the current level.
        RunUntil(() => player.GetComponent<Rigidbody>().velocity.y > 50);
        Assert.Equal(14, player.transform.position.x, 1);
        Assert.Equal(6.5f, Of<FollowPlayerScript>("Camera").MaxCameraHeight);
        RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 2);
        Assert.Equal("Level2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void PlatformShuttlesAndCarriesThePlayer()
    {
        GameObject player = Level1();
        Transform platform = O("Platform").transform;
        // Runs until the platform has stood still and moves again; gives how long it stood.
        float Pause()
        {
            // Adds up the time spent still and stops at the first movement after a pause; the
            // 500-frame cap ends the loop if the platform never pauses.
            float still = 0;
            for (int frame = 0; frame < 500; frame++)
            {
                float y = platform.position.y;
                Engine.Run(Time.deltaTime);
                if (platform.position.y == y) still += Time.deltaTime;
                else if (still > 0) break;
            }
            return still;
        }
        // At the low end of its path the player is set 0.75 above the platform at x 30.
        RunUntil(() => platform.position.y < 1.1f);
        player.transform.position = new Vector3(30, platform.position.y + 0.75f, 0);
        Assert.Equal(0.5f, Pause(), 1);
        RunUntil(() => platform.position.y > 3.9f);
        // Carried to the top, the player stays between 0.65 and 0.8 above the platform.
        Assert.InRange(player.transform.position.y - platform.position.y, 0.65f, 0.8f);
        Assert.Equal(0.5f, Pause(), 1);
        // The platform stops below 3.99, inside its end's tolerance rather than exactly at the
        // end.
        Assert.True(platform.position.y < 3.99f);
        // A speed above 10 steps further than the end's tolerance and still stops there.
        Of<MovePlatformScript>("Platform").speed = 14;
        // Two half-second pauses in a row show it still stops at both ends after the speed change.
        Assert.Equal(0.5f, Pause(), 1);
        Assert.Equal(0.5f, Pause(), 1);
    }

    [Fact]
    public void GateTurnsSolidAfterThePlayerLeaves()
    {
        GameObject player = Level1();
        Keyboard.current.Press("d");
        // Past x 9 the gate is still a trigger; 0.6 seconds later it is solid, so holding left for
        // a second can't carry the player back left of 8.74.
        RunUntil(() => player.transform.position.x > 9);
        Keyboard.current.Release("d");
        Assert.True(Of<BoxCollider>("Gate").isTrigger);
        Engine.Run(0.6f);
        Assert.False(Of<BoxCollider>("Gate").isTrigger);
        Hold("a", 1);
        Assert.True(player.transform.position.x >= 8.74f);
    }

    [Fact]
    public void HintFadesOnlyForThePlayer()
    {
        GameObject player = Level1();
        CanvasRenderer hint = Of<Text>("Hint").canvasRenderer;
        // A kinematic box placed over the hint at (4, 3) is not the player, so the hint keeps an
        // alpha of 1.
        var box = new GameObject("Box");
        box.transform.position = new Vector3(4, 3, 0);
        box.AddComponent<Rigidbody>().isKinematic = true;
        box.AddComponent<BoxCollider>();
        Engine.Run(0.5f);
        Assert.Equal(1, hint.GetAlpha());
        Keyboard.current.Press("d");
        RunUntil(() => player.transform.position.x > 3);
        // The fade is under way 0.2 seconds after the player passes x 3 and has reached 0 by 0.6
        // seconds.
        Engine.Run(0.2f);
        Assert.InRange(hint.GetAlpha(), 0.1f, 0.9f);
        Engine.Run(0.4f);
        Assert.Equal(0, hint.GetAlpha());
    }
}
