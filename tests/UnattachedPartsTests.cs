/*
 * Builds scene objects by hand, attaches game behaviours to them and advances the engine with
 * Engine.Frame, then checks positions, destruction, counters, scene loads and text vertices. Every
 * test calls Camera() first, because it resets the engine before it creates the tagged main camera
 * the behaviours aim from. Assert.False on a GameObject relies on Unity's object truth test, which
 * is false once the object has been destroyed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// The parts in no known scene, attached to objects as a scene would hold them, run on
/// the engine stand-in in this process.
/// </summary>
public class UnattachedPartsTests
{
    /// <summary>
    /// The camera sits at z = -10 looking down +z, so a point at z = 4 is 14 units in front of it,
    /// and the ray tests use that depth.
    /// </summary>
    static GameObject Camera()
    {
        Engine.Reset();
        var cam = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    /// <summary>
    /// A sleeping target has gravity off and stays where it is put; an awake one falls.
    /// </summary>
    static GameObject Target(Vector3 at, bool asleep = true)
    {
        var target = new GameObject("Target", typeof(SphereCollider), typeof(Rigidbody)) { tag = "Target" };
        target.transform.position = at;
        target.GetComponent<Rigidbody>().useGravity = !asleep;
        return target;
    }

    /// <summary>
    /// Each call advances all attached behaviours and physics by one frame.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    [Fact]
    public void AimAndEyeTrailFollowThePointerAndRemoveTargetsTheyTouch()
    {
        Camera();
        var aim = new GameObject("AIM_Point", typeof(SphereCollider), typeof(Rigidbody), typeof(AIM));
        // Kinematic bodies are not moved by gravity, so the aim point and trail go only where
        // their own scripts place them.
        aim.GetComponent<Rigidbody>().isKinematic = true;
        var trail = new GameObject("Eye_Trail", typeof(SphereCollider), typeof(Rigidbody), typeof(Eye_Trail));
        trail.GetComponent<Rigidbody>().isKinematic = true;
        var first = Target(new Vector3(0, 0, 7.5f));
        var second = Target(new Vector3(-5, 0, 4));
        // A pointer well right of the screen centre should push the aim past x = 10.
        Input.SetMouse(1800, 1000);
        Frames(3);
        Assert.True(aim.transform.position.x > 10);
        // The centre pixel of a 1920 by 1080 screen looks straight down z, so the aim lands on the
        // first target at z = 7.5 and removes it.
        Input.SetMouse(960, 540);
        Frames(3);
        Assert.Equal(new Vector3(0, 0, 7.5f), aim.transform.position);
        Assert.False(first);
        // The second target is 14 units deep, where half the view width is tan 30° × 14 × 16/9 ≈
        // 14.37; x = -5 is 0.348 of that, so the pointer goes 0.348 × 960 ≈ 334 pixels left of
        // centre.
        Input.SetMouse(960 - 5 / (Mathf.Tan(30 * Mathf.Deg2Rad) * 14 * 16 / 9f) * 960, 540);
        Frames(3);
        Assert.False(second);
    }

    [Fact]
    public void DropPanelCounterCountsFallingTargetsAndBulletsEndOnContact()
    {
        Camera();
        var counter = new GameObject("Drop_Panel", typeof(BoxCollider), typeof(Drop_Panel_Counter));
        // A wide, thin panel 3 units down catches both falling targets and the bullet.
        counter.GetComponent<BoxCollider>().size = new Vector3(20, 0.2f, 2);
        counter.transform.position = new Vector3(0, -3, 0);
        Target(new Vector3(0, 0, 0), asleep: false);
        Target(new Vector3(2, 1, 0), asleep: false);
        var bullet = new GameObject("BasicBullet", typeof(SphereCollider), typeof(Rigidbody), typeof(BasicBullet));
        bullet.transform.position = new Vector3(-4, 0, 0);
        Frames(60);
        Assert.Equal(2, Drop_Panel_Counter.Counter);
        Assert.False(bullet);

        var fired = new GameObject("Bullet_Fire", typeof(SphereCollider), typeof(Rigidbody), typeof(MeshRenderer), typeof(Bullet_Fire));
        // With gravity off, only Bullet_Fire's own motion moves it forward along z, and it is
        // expected to be gone 180 frames later.
        fired.GetComponent<Rigidbody>().useGravity = false;
        Frames(2);
        Assert.True(fired.transform.position.z > 0.1f);
        Frames(180);
        Assert.False(fired);
    }

    [Fact]
    public void ABombHitByTheRayClearsTheTargetsWithinFive()
    {
        Camera();
        LayerMask.Register("Target", 8);
        LayerMask.Register("Bomb", 9);
        var manager = new GameObject("Game_manager", typeof(Create_Target), typeof(AudioSource));
        var bomb = new GameObject("SS_Bomb(Clone)", typeof(SphereCollider), typeof(Bomb_Explosion)) { tag = "Bomb", layer = 9 };
        bomb.transform.position = new Vector3(0, 0, 6);
        bomb.GetComponent<Bomb_Explosion>().Explosion_Effect = new GameObject("Explosion");
        // Once parented, the child is renamed to its bare name, so the bomb holds a particle child
        // by that name.
        new GameObject("SS_Bomb(Clone)/Back_Right_Particle(Clone)").transform.SetParent(bomb.transform);
        bomb.transform.GetChild(0).name = "Back_Right_Particle(Clone)";
        var near = Target(new Vector3(3, 0, 6));
        var far = Target(new Vector3(8, 0, 6));
        var ray = new GameObject("RayShot", typeof(RayShot));
        // The gauge slider is a private field, so it can only be set through reflection.
        typeof(RayShot).GetField("slider", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(ray.GetComponent<RayShot>(), new GameObject("Gauge", typeof(Slider)).GetComponent<Slider>());
        Gun_Type.Gun_Type_Num = 3;
        TargetBtn.TargetName = "Balloon";
        // One frame lets the behaviours start before the beam flag is raised.
        Frames(1);
        Bullet_Set.Shot_Beam_flag = true;
        Input.SetMouse(960, 540);
        // The bomb at z = 6 is on the centre ray; the target at x = 3 is 3 away and falls inside
        // the radius of 5, the one at x = 8 is 8 away and stays, and the drop counter rises by
        // exactly one.
        int before = Game_Manager.Drop_Counter;
        Frames(3);
        Assert.False(bomb);
        Assert.False(near);
        Assert.True(far);
        Assert.Equal(before + 1, Game_Manager.Drop_Counter);
    }

    [Fact]
    public void ACharacterTouchingASceneChangerLoadsItsScene()
    {
        Camera();
        string loaded = null;
        Engine.BuildScenes = new[] { "TitleScene", "Jumped" };
        // The loader only records the scene name it is asked to load.
        Engine.SceneBuilder = name => loaded = name;
        var player = new GameObject("Player", typeof(CharacterController), typeof(SceneMaster));
        var changer = new GameObject("Door", typeof(BoxCollider), typeof(JumpScene)) { tag = "SceneChanger" };
        changer.GetComponent<JumpScene>().scene_index = 1;
        changer.transform.position = new Vector3(3, 0, 0);
        Frames(1);
        // One frame of setup first, then a 2-unit move along x brings the player into the door
        // collider at x = 3.
        player.GetComponent<CharacterController>().Move(new Vector3(2, 0, 0));
        Frames(1);
        Assert.Equal("Jumped", loaded);
        Assert.Equal("Jumped", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MoviePlaysIntoItsImageAndFire1PausesAndResumes()
    {
        Camera();
        var movie = new GameObject("Movie", typeof(VideoPlayer), typeof(AudioSource), typeof(MoviePlayer));
        var image = new GameObject("Screen", typeof(RawImage)).GetComponent<RawImage>();
        movie.GetComponent<MoviePlayer>().rImage = image;
        Frames(2);
        Assert.NotNull(image.texture);
        Assert.True(movie.GetComponent<VideoPlayer>().isPlaying);
        // The default Fire1 binding is the left mouse button, and each press toggles between pause
        // and play.
        Input.PressKey(KeyCode.Mouse0);
        Frames(1);
        Assert.False(movie.GetComponent<VideoPlayer>().isPlaying);
        Input.PressKey(KeyCode.Mouse0);
        Frames(1);
        Assert.True(movie.GetComponent<VideoPlayer>().isPlaying);
    }

    [Fact]
    public void TextControllerJittersEachCharacter()
    {
        Camera();
        var label = new GameObject("Label", typeof(Text));
        label.GetComponent<Text>().text = "abc";
        label.AddComponent<TextController>();
        Frames(5);
        var vertices = label.GetComponent<Text>().vertices;
        // Three characters at six vertices each give 18; each character advances 14 × 0.6 = 8.4,
        // and vertex 4 of a character lies one advance right of vertex 0, shifted by the same
        // offset.
        Assert.Equal(18, vertices.Count);
        float width = 14 * 0.6f;
        for (int c = 0; c < 3; c++)
        {
            // 6 vertices a character, moved together by 1.5 in some direction
            Vector3 offset = vertices[c * 6].position - new Vector3(c * width, 0, 0);
            Assert.Equal(1.5f, offset.magnitude, 3);
            Assert.Equal(new Vector3((c + 1) * width, 0, 0) + offset, vertices[c * 6 + 4].position);
        }
    }
}
