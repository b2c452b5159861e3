/*
 * Drive the player with the host's scripted input and check the first-person controller: walking
 * covers about one second of moveSpeed, lockMovement holds the player still, and mouse travel
 * turns the goal angles and the body together.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Game
{
    [Fact]
    public void WalkingMovesThePlayerAndALockStopsIt()
    {
        NewGame();
        Vector3 start = gc.player.transform.position;
        Host.Run("hold W");
        Host.Wait(1);
        Vector3 walked = gc.player.transform.position;
        // Allows 20 percent either side of one second at moveSpeed.
        Assert.InRange(walked.z - start.z, gc.fps.moveSpeed * 0.8f, gc.fps.moveSpeed * 1.2f);
        gc.fps.lockMovement = true;
        Host.Wait(1);
        Host.Run("release W");
        Assert.True(Vector3.Distance(walked, gc.player.transform.position) < 0.3f);
    }

    [Fact]
    public void TheMouseTurnsTheView()
    {
        NewGame();
        float y = gc.fps.m_goalAngles.y;
        Host.Run("look 10 0");
        Assert.Equal(y + 10 * gc.fps.mouseSensitivity, gc.fps.m_goalAngles.y, 2);
        Assert.Equal(gc.fps.m_goalAngles.y, gc.player.transform.eulerAngles.y, 1);
    }
}
