/*
 * Tests drive the game and ad-button scripts through a simulated engine. Each test builds
 * GameObjects, attaches the script under test, steps frames, then checks positions, flags or the
 * text the scripts logged. The Tap helper captures what one mouse press logs, and Asset makes
 * prefab templates that the spawned copies are counted against.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests : EngineTest
{
    /// <summary>
    /// Builds a template object and takes it out of the engine at once, so only the copies spawned
    /// from it stay in the scene to be found by name.
    /// </summary>
    static GameObject Asset(string name)
    {
        GameObject asset = new GameObject(name);
        Engine.Remove(asset);
        return asset;
    }

    /// <summary>
    /// Creates an object named after the button type, lets one frame pass so the component can
    /// start up, then sends a mouse press and returns what was logged during that press.
    /// </summary>
    string Tap<T>() where T : MonoBehaviour, new()
    {
        GameObject button = new GameObject(typeof(T).Name);
        button.AddComponent<T>();
        Frames(1);
        // This result is dropped so that the text logged during setup stays out of the returned
        // text.
        Logged();
        button.SendMessage("OnMouseDown");
        return Logged();
    }

    [Fact]
    public void MoveEnemyPushesItsRigidbodyBack()
    {
        GameObject enemy = new GameObject("Enemy");
        Rigidbody body = enemy.AddComponent<Rigidbody>();
        enemy.AddComponent<MoveEnemy>();
        Frames(10);
        Assert.True(body.velocity.z < 0);
        Assert.True(enemy.transform.position.z < 0);
    }

    [Fact]
    public void EnteringTheTriggerExtendsTheRoadAheadAndRemovesTheOldSegment()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(1, 0, 100);
        Collider ball = player.AddComponent<Collider>();
        GameObject segment = new GameObject("Segment");
        segment.transform.position = new Vector3(0, 0, 2000);
        GameObject trigger = new GameObject("Trigger");
        trigger.transform.parent = segment.transform;
        CreateonTriger creator = trigger.AddComponent<CreateonTriger>();
        creator.prefabArray = new[] { Asset("Road") };
        creator.Enemy = Asset("Enemy");
        creator.BlueBottle = Asset("BlueBottle");
        creator.RedBottle = Asset("RedBottle");
        Frames(1);
        trigger.SendMessage("OnTriggerEnter", ball);

        // The segment sits at z 2000, so the one new road is expected 1047 further on, at 3047.
        Assert.Equal(3047, Named("Road").Single().transform.position.z);
        Assert.Equal(2, Named("Enemy").Length);
        Assert.Equal(3, Named("BlueBottle").Length);
        Assert.Equal(2, Named("RedBottle").Length);
        foreach (GameObject spawn in Named("Enemy").Concat(Named("BlueBottle")).Concat(Named("RedBottle")))
        {
            Assert.InRange(spawn.transform.position.x, -3, 5);
            Assert.InRange(spawn.transform.position.z, 300, 800);
        }
        // The old segment must survive the first 140 frames and be gone by frame 160, together
        // with its trigger child.
        Frames(140);
        Assert.True(trigger.activeInHierarchy && Engine.objects.Contains(segment));
        Frames(20);
        Assert.DoesNotContain(segment, Engine.objects);
        Assert.DoesNotContain(trigger, Engine.objects);
    }

    [Fact]
    public void CameraStays21BehindTheBall()
    {
        GameObject ball = new GameObject("Player");
        ball.transform.position = new Vector3(0, 0, 100);
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(2, 5, 0);
        camera.AddComponent<CameraFollow>().ball = ball;
        Frames(1);
        // X and y stay as set, and z is the ball's 100 minus 21, which is 79.
        Assert.Equal(new Vector3(2, 5, 79), camera.transform.position);
    }

    [Fact]
    public void ImageLightsSweepsBetweenItsBoundsAndBlinks()
    {
        Image image = new GameObject("Lights").AddComponent<Image>();
        image.enabled = false;
        ImageLights lights = image.gameObject.AddComponent<ImageLights>();
        lights.myButton = image;
        lights.timeStep = 0.25f;
        // With a step of 0.25 per frame, two frames bring the light to 0.5; the image stays hidden
        // until the third frame and is hidden again on the sixth.
        Frames(2);
        Assert.Equal(0.5f, lights.currentLight);
        Assert.False(image.enabled);
        Frames(1);
        Assert.True(image.enabled);
        Frames(2);
        Assert.Equal(1f, lights.currentLight);
        Assert.True(image.enabled);
        Frames(1);
        Assert.False(image.enabled);
    }

    [Fact]
    public void BannerButtonsChangeTheBannerAndToast()
    {
        // With no AdmobVNTIS object in the scene, these buttons log nothing at all.
        Assert.Equal("", Tap<clickToShowMargin>() + Tap<clickToShowMarginAndThenAlign>() + Tap<clickToShowRules>());
        new GameObject("Admob").AddComponent<AdmobVNTIS>();
        Assert.Equal("banner shown\nadmob.admob: You've just clicked showBanner, 0\n", Tap<clickToShowBanner>());
        Assert.Equal("banner hidden\nadmob.admob: You've just clicked hideBanner, 0\n", Tap<clickToHideBanner>());
        Assert.Equal("banner margins 0.3/0.3\nadmob.admob: You've just clicked margin, 0\n", Tap<clickToShowMargin>());
        Assert.Equal("banner margins 0.1/0\nbanner rules ALIGN_PARENT_BOTTOM (1)\nadmob.admob: You've just clicked margin&align, 0\n",
            Tap<clickToShowMarginAndThenAlign>());
        Assert.Equal("banner rules ALIGN_PARENT_LEFT CENTER_VERTICAL (2)\nadmob.admob: You've just clicked rules, 0\n", Tap<clickToShowRules>());
    }

    [Fact]
    public void InterstitialButtonShowsTheAdAndItsListenerToasts()
    {
        new GameObject("Interstitial").AddComponent<AdmobVNTIS_Interstitial>();
        Assert.Equal("interstitial shows\nadmob.admob: this text show when AdOpened, 1\n", Tap<clicktoloadinterstitial>());
    }

    [Fact]
    public void ToastHandsMessageAndDurationToAndroid()
    {
        // The expected line shows the toast logged as "tag: text, duration", with LENGTH_LONG
        // appearing as 1.
        Toast.showText("hello", Toast.LENGTH_LONG);
        Assert.Equal("admob.admob: hello, 1\n", Logged());
    }
}
