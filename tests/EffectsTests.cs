/*
 * Drives the small effect components through simulated frames and checks what each one visibly
 * changes: line points, rotations, scales, alpha, colours, camera positions and object lifetime.
 * Each test lays out its objects inside FrameDriver.Build, advances time with Run or Step, and
 * asserts against numbers derived from the fields set during the build. Changing a field in a
 * build block therefore means changing the matching expectation.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// X2: the small effect scripts, each laid out as its scene would hold it.
public class EffectsTests : World
{
    [Fact]
    public void X2_EffectsDoWhatTheirCodeSays()
    {
        GameObject bob = null, pendulum = null, spinner = null, doomed = null, button = null, target = null;
        Camera cam = null;
        FrameDriver.Build(() =>
        {
            bob = Make("Bob");
            // The bob starts three units below the pivot, then is moved before the last step, so
            // the line must follow the bob's current position rather than its starting one.
            bob.transform.position = new Vector3(0, -3, 0);
            pendulum = Make("Pivot");
            pendulum.AddComponent<LineRenderer>();
            pendulum.AddComponent<Pendulum>().bob = bob;
            spinner = Make("Spinner");
            spinner.AddComponent<Rotate_hook>().RotVector3 = new Vector3(0, 0, 90);
            doomed = Make("Particle");
            doomed.AddComponent<SelfDestroy>().lifeline = 0.5f;
            button = Make("Button");
            button.AddComponent<ButtonZfix>();
            target = Make("Ball");
            target.transform.position = new Vector3(2, 0, 5);
            GameObject camObject = Make("Main Camera");
            camObject.transform.position = new Vector3(5, 3, -10);
            cam = camObject.AddComponent<Camera>();
            camObject.AddComponent<followCamera>().gameObje = target;
        });

        // Running a quarter second first lets every effect start and advance before the bob is
        // moved and its new position is checked.
        FrameDriver.Run(0.25f);
        bob.transform.position = new Vector3(1, -2, 0);
        FrameDriver.Step();

        LineRenderer line = pendulum.GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(1, -2, 0), line.GetPosition(1));
        Assert.Equal(0.05f, line.startWidth);
        Assert.Equal(Color.black, line.startColor);

        // A rotation of 90 degrees per second since start gives about 22 degrees after the quarter
        // second plus a step, well below 360, so eulerAngles.z has not wrapped and half a degree
        // covers frame rounding.
        Assert.InRange(spinner.transform.eulerAngles.z, 90 * Time.time - 0.5f, 90 * Time.time + 0.5f);

        float pulse = button.transform.localScale.x;
        // After the quarter second the x scale is expected strictly between 1 and 1.2, while z
        // must stay at exactly 1.
        Assert.True(pulse > 1f && pulse < 1.2f, "ButtonZfix dips once, then grows: " + pulse);
        Assert.Equal(1f, button.transform.localScale.z);

        target.transform.position = new Vector3(4, 2, 8);
        FrameDriver.Step();
        // The x and z values keep the camera's starting offset from the ball (5 - 2 = 3 and -10 -
        // 5 = -15) after the ball moves to (4, 2, 8); y is expected at 7.
        Assert.Equal(new Vector3(4 + 3, 7, 8 - 15), cam.transform.position);

        // Unity objects overload ==, so a destroyed object compares equal to null while the C#
        // reference is still set; Assert.Null would not see that.
        Assert.True(doomed != null);
        // This brings the elapsed time past the 0.5-second lifeline set during the build.
        FrameDriver.Run(0.25f);
        Assert.True(doomed == null, "SelfDestroy removes its object after lifeline seconds");
    }

    [Fact]
    public void ButtonZfixGrowsBackToItsScaleThenShrinksAgain()
    {
        ButtonZfix zfix = null;
        FrameDriver.Build(() => zfix = Make<ButtonZfix>("Button"));
        float smallest = 1f, largest = 0f;
        // Three hundred frames is long enough to see both the smallest and the largest x scale of
        // the pulse.
        for (int i = 0; i < 300; i++)
        {
            FrameDriver.Step();
            smallest = Mathf.Min(smallest, zfix.transform.localScale.x);
            largest = Mathf.Max(largest, zfix.transform.localScale.x);
        }
        Assert.InRange(smallest, 0.99f, 1f);
        Assert.InRange(largest, 1.2f, 1.21f);
    }

    [Fact]
    public void ShakingEffectJumpsAroundItsEnablePositionWithinItsPower()
    {
        ShakingEffect shake = null;
        FrameDriver.Build(() =>
        {
            GameObject go = Make("Title");
            go.AddComponent<RectTransform>().anchoredPosition = new Vector2(10, 20);
            shake = go.AddComponent<ShakingEffect>();
            shake.shakingPower = 3f;
            shake.shakingVelocity = 0.1f;
        });
        Vector2 first = shake.rectTransform.anchoredPosition;
        bool moved = false;
        for (int i = 0; i < 30; i++)
        {
            FrameDriver.Step();
            Vector2 p = shake.rectTransform.anchoredPosition;
            // The 1e-4 tolerance absorbs float rounding when a jump lands exactly on the 3-unit
            // power radius around the enable position (10, 20).
            Assert.True(Vector2.Distance(p, new Vector2(10, 20)) <= 3f + 1e-4f);
            // At least one frame must differ from the starting position, or the effect never
            // moved.
            moved |= p != first;
        }
        Assert.True(moved);
    }

    [Fact]
    public void IntermittentVisibilityHidesAndShowsOnItsCycle()
    {
        CanvasRenderer canvasRenderer = null;
        FrameDriver.Build(() =>
        {
            GameObject go = Make("Hint");
            canvasRenderer = go.AddComponent<CanvasRenderer>();
            canvasRenderer.SetAlpha(0.8f);
            IntermittentVisibility blink = go.AddComponent<IntermittentVisibility>();
            blink.visibleDuration = 0.5f;
            blink.hiddenDuration = 0.25f;
        });
        // With 0.5 s visible and 0.25 s hidden, the cycle is 0.75 s. At 0.4 s the original alpha
        // of 0.8 still shows, at 0.6 s it is hidden (0), and at 0.85 s it is 0.1 s into the next
        // visible phase, showing 0.8 again.
        FrameDriver.Run(0.4f);
        Assert.Equal(0.8f, canvasRenderer.GetAlpha());
        FrameDriver.Run(0.2f);
        Assert.Equal(0f, canvasRenderer.GetAlpha());
        FrameDriver.Run(0.25f);
        Assert.Equal(0.8f, canvasRenderer.GetAlpha());
    }

    [Fact]
    public void EventTriggerListenerIsReusedAndTheLastHandlerGetsTheClick()
    {
        GameObject clicked = null;
        GameObject go = null;
        FrameDriver.Build(() => go = Make("Tile"));
        // Get is called twice on the same object; the second assignment must replace the first
        // handler on the same component.
        EventTriggerListener.Get(go).onClick = g => clicked = null;
        EventTriggerListener.Get(go).onClick = g => clicked = g;
        // Exactly one listener component means Get reused the existing one instead of adding
        // another.
        Assert.Single(go.GetComponents<EventTriggerListener>());
        go.GetComponent<EventTriggerListener>().OnPointerClick(new PointerEventData(EventSystem.current));
        Assert.Same(go, clicked);
    }

    [Fact]
    public void ButtonEffectAnswersTheMouseAndPulsesByItsTag()
    {
        ButtonEffect pulse = null, plain = null;
        FrameDriver.Build(() =>
        {
            pulse = Make<ButtonEffect>("Play");
            pulse.gameObject.tag = "ButtonScale1";
            plain = Make<ButtonEffect>("Shop");
        });
        // The tag ButtonScale1 selects the pulsing variant. After 0.45 s the x scale has grown
        // while y is untouched; a second later x is back to 1 and y is pulsing. The untagged
        // button keeps a unit scale.
        FrameDriver.Run(0.45f);
        Assert.InRange(pulse.transform.localScale.x, 1.1f, 1.15f);
        Assert.Equal(1f, pulse.transform.localScale.y);
        FrameDriver.Run(1f);
        Assert.Equal(1f, pulse.transform.localScale.x);
        Assert.InRange(pulse.transform.localScale.y, 1.05f, 1.15f);
        Assert.Equal(Vector3.one, plain.transform.localScale);

        // The mouse messages are sent directly, with no pointer input: press shrinks to 0.8,
        // release grows to 1.2, and exit restores 1.
        plain.SendMessage("OnMouseDown");
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), plain.transform.localScale);
        plain.SendMessage("OnMouseUp");
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), plain.transform.localScale);
        plain.SendMessage("OnMouseExit");
        Assert.Equal(Vector3.one, plain.transform.localScale);
    }

    [Fact]
    public void ColorCSweepsColourAndPositionAndCameraFollowEasesToItsTarget()
    {
        UnityEngine.UI.Text label = null;
        GameObject player = null;
        CameraFollow follow = null;
        FrameDriver.Build(() =>
        {
            label = Make("Title").AddComponent<UnityEngine.UI.Text>();
            label.gameObject.AddComponent<ColorC>();
            player = Make("Player");
            GameObject cam = Make("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 3, -10);
            cam.AddComponent<Camera>();
            follow = cam.AddComponent<CameraFollow>();
            follow.FollowedObject = player.transform;
            follow.FollowSmoothness = 1f;
            follow.CameraSize = 8f;
        });
        FrameDriver.Run(0.5f);
        // The expected sweep value is recomputed from Time.time with the same PingPong over one
        // unit. Red-to-green colour and the -100..100 x position must both use that value.
        float t = Mathf.PingPong(Time.time, 1f);
        Assert.Equal(Color.Lerp(Color.red, Color.green, t), label.color);
        Assert.Equal(Mathf.Lerp(-100f, 100f, t), label.transform.localPosition.x, 3);

        player.transform.position = new Vector3(4, 1, 0);
        FrameDriver.Run(1f);
        // The camera keeps its starting offset (0, 3, -10) from the player, so the player at (4,
        // 1, 0) gives (4, 4, -10) after a second with smoothness 1.
        Assert.Equal(new Vector3(4, 4, -10), follow.transform.position);
        Assert.InRange(Camera.main.orthographicSize, 7.9f, 8f);
    }
}
