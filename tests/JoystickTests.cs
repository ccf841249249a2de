using CnControls;
using CustomJoystick;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets._2D;
using UnityStandardAssets.Copy._2D;
using Xunit;

// X1: the joystick's axes drive the platformer character and the four-way controller; the restarter reloads the scene.
public class JoystickTests : World
{
    [Fact]
    public void X1_AxesMoveAndJumpTheCharactersAndTheRestarterReloadsTheScene()
    {
        int loads = 0;
        GameObject player = null, ground = null, walker = null, restarter = null;
        SceneManager.sceneLoaded += (scene, mode) => FrameDriver.Build(() =>
        {
            loads++;
            Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
            player = Make("Player");
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Platformer2DUserControl>();
            ground = Make("Ground");
            ground.AddComponent<BoxCollider2D>();
            walker = Make<FourWayController>("Walker").gameObject;
            restarter = Make("Restarter");
            restarter.AddComponent<BoxCollider2D>().isTrigger = true;
            restarter.AddComponent<Restarter>();
        });
        SceneManager.Open("Platformer");
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();

        CnInputManager.SetAxis("Horizontal", -0.5f);
        CnInputManager.SetAxis("Vertical", 0.3f);
        CnInputManager.SetAxis("Jump", 1f);
        FrameDriver.Run(0.5f);
        Assert.Equal(-5f, body.velocity.x);
        Assert.True(body.velocity.y < -4f, "no jump before the character stands on something");
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(-0.5f, walker.transform.position.x, 4);
        Assert.Equal(0f, walker.transform.position.z);

        player.SendMessage("OnCollisionEnter2D", new Collision2D(ground, new ContactPoint2D(Vector2.zero, Vector2.up)));
        float falling = body.velocity.y;
        FrameDriver.Steps(2);
        float jumped = body.velocity.y;
        Assert.InRange(jumped - falling, 400 * 0.02f - 0.4f, 400 * 0.02f);
        FrameDriver.Run(0.2f);
        Assert.True(body.velocity.y < jumped - 1.5f, "one jump per landing");

        CnInputManager.SetAxis("Horizontal", 1f);
        CnInputManager.SetAxis("Vertical", 0f);
        float x = walker.transform.position.x;
        FrameDriver.Run(0.25f);
        Assert.Equal(1f, player.transform.localScale.x);
        Assert.Equal(x + 0.25f, walker.transform.position.x, 4);
        Camera.main.transform.rotation = Quaternion.Euler(0, 90, 0); // the view turned right: its right is world back
        FrameDriver.Run(0.25f);
        Assert.Equal(x + 0.25f, walker.transform.position.x, 4);
        Assert.Equal(-0.25f, walker.transform.position.z, 4);

        restarter.SendMessage("OnTriggerEnter2D", ground.GetComponent<Collider2D>());
        FrameDriver.Step();
        Assert.Equal(1, loads);
        restarter.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        FrameDriver.Step();
        Assert.Equal(2, loads);
        Assert.Equal("Platformer", SceneManager.GetActiveScene().name);
    }
}
