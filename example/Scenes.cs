// The five scenes of the build, made in code as the host loads them: only the objects that the
// scripts read, each field set as the scene sets it. No art: a shown object is just its name.
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// The host reads these for its status line; each scene's builder overwrites them, and a null
    /// one prints as "-".
    /// </summary>
    public static string current;
    public static PlayerMovement player;
    public static AudioSource music;
    public static Transform camera;
    /// <summary>
    /// The fade screen and music fader of the scene being built, made in Shared and handed on by
    /// MainScene and Side.
    /// </summary>
    private static Animator fade;
    private static FadeAudioSource fadeAudio;

    /// <summary>
    /// Has to run before the first SceneManager.LoadScene, since a load of an index or name not
    /// added here only prints an error.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(0, "MainScene", MainScene);
        Engine.AddScene(1, "bricks", Bricks);
        Engine.AddScene(2, "key and door", KeyAndDoor);
        Engine.AddScene(3, "tree", Tree);
        Engine.AddScene(4, "credits", Credits);
    }

    private static void MainScene()
    {
        // Runs first, because the lines below read the player, music and fade fields that it sets.
        Shared("MainScene");
        // The ground under the player's place at each level: level 0, then those SceneSystem sets.
        Ground(-5, 12, 0.5f);
        Ground(15, 30, 3.5f);
        Ground(68, 82, 7);
        Ground(100, 116, 9);
        GameObject view = new GameObject("Camera");
        view.AddComponent<Camera>();
        view.transform.position = new Vector3(0, 2, -10);
        CameraFollow follow = view.AddComponent<CameraFollow>();
        follow.player = player.gameObject;
        follow.timeOffset = 0.2f;
        follow.posOffset = new Vector3(0, 1, -10);
        camera = view.transform;

        SceneSystem scene = new GameObject("SceneSystem").AddComponent<SceneSystem>();
        // The cockpit's place starts hidden, and this one instance is reached both from the taking
        // system and from SceneSystem.
        ObjectSystemCockPitThen placing = new GameObject("CockPitThenSystem").AddComponent<ObjectSystemCockPitThen>();
        placing.objectItself = Thing("PlacedCockPit", false);
        placing.take = player.animator;
        placing.spriteRenderer = player.spriteRenderer;
        placing.playerMove = player;
        placing.scene = scene;
        ObjectSystemCockPit taking = new GameObject("CockPitSystem").AddComponent<ObjectSystemCockPit>();
        taking.objectItself = Thing("CockPit");
        // These points stand at y 9.5, the center of a player with a box of height 1 standing on
        // the level-3 ground, whose top is 9.
        taking.triggerRight = Point(105.5f, 9.5f);
        taking.triggerLeft = Point(107.5f, 9.5f);
        taking.take = player.animator;
        taking.spriteRenderer = player.spriteRenderer;
        taking.playerMove = player;
        taking.newPositionCockPit = placing;

        scene.fadeSystem = fade;
        scene.player = player;
        // Each Down/Up pair spans 2 in x and 0.3 in y, inside the box of a player standing on that
        // level's ground. On level 0 the top is 0.5, so the box runs from 0.5 to 1.5 and the pair
        // from 1.1 to 1.4; the later pairs sit the same way on tops 3.5, 7 and 9.
        scene.alternativeTriggerDown0 = Point(7, 1.1f);
        scene.alternativeTriggerUp0 = Point(9, 1.4f);
        scene.alternativeTriggerDown1 = Point(23, 4.1f);
        scene.alternativeTriggerUp1 = Point(25, 4.4f);
        scene.alternativeTriggerDown2 = Point(76, 7.6f);
        scene.alternativeTriggerUp2 = Point(78, 7.9f);
        scene.cockPitThenTriggerDown = Point(110, 9.6f);
        scene.cockPitThenTriggerUp = Point(112, 9.9f);
        scene.cockPitThen = placing;
        scene.playerTransform = player.transform;
        // These start hidden without printing anything, because the load is still running.
        scene.addByDescendant0 = Thing("addByDescendant0", false);
        scene.addByDescendant1 = Thing("addByDescendant1", false);
        scene.removeByDescendant1 = Thing("removeByDescendant1");
        scene.addByDescendant2 = Thing("addByDescendant2", false);
        scene.removeByDescendant2 = Thing("removeByDescendant2");
        scene.removeByDescendantLeaf2 = Thing("removeByDescendantLeaf2");
        scene.musique = music;
        scene.fadeSystemAudio = fadeAudio;
    }

    private static void Bricks()
    {
        // The bricks exit starts with canTriggerMain false; the tests expect it to lead back to
        // the main scene only after the third brick is dropped.
        SceneSystemAlternative exit = Side("bricks", false);
        ObjectSystemBricks piles = new GameObject("BricksSystem").AddComponent<ObjectSystemBricks>();
        piles.triggerRightUp = Point(-1.5f, 1.4f);
        piles.triggerLeftDown = Point(-3, 1.1f);
        piles.spriteRenderer = player.spriteRenderer;
        piles.playerMove = player;
        piles.take = player.animator;
        piles.bricks0 = Thing("bricks0");
        piles.bricks1 = Thing("bricks1");
        piles.bricks2 = Thing("bricks2");
        piles.towerBefore = Thing("towerBefore");
        piles.towerAfter = Thing("towerAfter", false);
        piles.scene = exit;
        ObjectSystemDropBricks drop = new GameObject("DropBricksSystem").AddComponent<ObjectSystemDropBricks>();
        drop.triggerRightUp = Point(3, 1.4f);
        drop.triggerLeftDown = Point(1.5f, 1.1f);
        drop.spriteRenderer = player.spriteRenderer;
        drop.playerMove = player;
        drop.take = player.animator;
        // The sky is handed to DontLoadOnSceneLoad, and a test expects later loads to report it as
        // kept, which Engine does only for objects in its kept set.
        new GameObject("DontLoadOnSceneLoad").AddComponent<DontLoadOnSceneLoad>().objects = new[] { Thing("Sky") };
    }

    private static void KeyAndDoor()
    {
        Side("key and door", true);
        ObjectSystemLocker door = new GameObject("LockerSystem").AddComponent<ObjectSystemLocker>();
        door.objectItself = Thing("Door");
        door.triggerRight = Point(4.5f, 1);
        door.triggerLeft = Point(6.5f, 1);
        door.spriteRenderer = player.spriteRenderer;
        ObjectSystemKey key = new GameObject("KeySystem").AddComponent<ObjectSystemKey>();
        key.objectItself = Thing("Key");
        key.triggerRight = Point(1.5f, 1);
        key.triggerLeft = Point(3.5f, 1);
        key.take = player.animator;
        key.spriteRenderer = player.spriteRenderer;
        key.playerMove = player;
        // The key gets the door it opens; the door needs only its triggers and the player's
        // sprite.
        key.door = door;
    }

    private static void Tree()
    {
        Side("tree", true);
        ObjectSystemTree tree = new GameObject("TreeSystem").AddComponent<ObjectSystemTree>();
        tree.triggerRightUp = Point(3.5f, 1.4f);
        tree.triggerLeftDown = Point(2, 1.1f);
        tree.spriteRenderer = player.spriteRenderer;
        tree.playerMove = player;
        tree.take = player.animator;
        tree.treeUp = Thing("treeUp");
        // The felled tree starts hidden; a test expects treeUp and then leafReturned to be hidden,
        // and then treeDown to be shown.
        tree.treeDown = Thing("treeDown", false);
        tree.leafReturned = Thing("leafReturned");
    }

    private static void Credits()
    {
        // The credits have no player and no music, so the status line prints "-" for both.
        current = "credits";
        player = null;
        music = null;
        GameObject view = new GameObject("Camera");
        // The camera starts at y 30; the credits test expects it at 25.2 after 60 steps and then
        // at or below 24.8, where it stays.
        view.transform.position = new Vector3(0, 30, -10);
        MovePositionCameraCredit credits = view.AddComponent<MovePositionCameraCredit>();
        credits.camTransform = view.transform;
        credits.cam = view.AddComponent<Camera>();
        camera = view.transform;
    }

    // A side scene: what every scene has, the ground, and the exit back to the main scene.
    private static SceneSystemAlternative Side(string name, bool canTriggerMain)
    {
        Shared(name);
        Ground(-10, 20, 0.5f);
        // Side scenes have no camera object, so the status line prints "-" for it.
        camera = null;
        SceneSystemAlternative exit = new GameObject("SceneSystemAlternative").AddComponent<SceneSystemAlternative>();
        exit.fadeSystem = fade;
        exit.mainTriggerDown = Point(8, 1.1f);
        exit.mainTriggerUp = Point(10, 1.4f);
        exit.player = player;
        exit.musique = music;
        exit.canTriggerMain = canTriggerMain;
        exit.fadeSystemAudio = fadeAudio;
        return exit;
    }

    // The player at (0, 1) with its two ground checkers below its box, the music and the fade screen.
    private static void Shared(string name)
    {
        current = name;
        GameObject body = new GameObject("Player");
        // The player's box is 1 by 1 and centered at y 1, so its bottom meets the ground's top of
        // 0.5 exactly, and Engine's landing test, which allows 0.001, holds it there.
        body.transform.position = new Vector3(0, 1);
        body.AddComponent<BoxCollider2D>();
        player = body.AddComponent<PlayerMovement>();
        player.moveSpeed = 250;
        player.jumpForce = 350;
        player.rb = body.AddComponent<Rigidbody2D>();
        player.animator = body.AddComponent<Animator>();
        player.spriteRenderer = body.AddComponent<SpriteRenderer>();
        player.groundCheckerLeft = Point(-0.4f, 0.45f);
        // The parent setter keeps the world position, so the checker at world (-0.4, 0.45) gets
        // the local position (-0.4, -0.55). That is 0.05 below the box's bottom and inside the
        // ground, and the checker moves with the player.
        player.groundCheckerLeft.parent = body.transform;
        player.groundCheckerRight = Point(0.4f, 0.45f);
        player.groundCheckerRight.parent = body.transform;
        GameObject sound = new GameObject("Music");
        music = sound.AddComponent<AudioSource>();
        // Music starts silent; the tests expect it to rise to 0.7 between 2 and 5 seconds.
        music.volume = 0;
        fadeAudio = sound.AddComponent<FadeAudioSource>();
        fade = new GameObject("FadeScreen").AddComponent<Animator>();
    }

    private static void Ground(float left, float right, float top)
    {
        GameObject ground = new GameObject("Ground");
        // A box 1 high whose upper edge is at top: Ground(15, 30, 3.5) is centered at (22.5, 3)
        // with a size of 15 by 1.
        ground.transform.position = new Vector3((left + right) / 2, top - 0.5f);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(right - left, 1);
    }

    private static Transform Point(float x, float y)
    {
        // An empty object that only marks a position, used for trigger corners and ground
        // checkers.
        Transform point = new GameObject("Point").transform;
        point.position = new Vector3(x, y);
        return point;
    }

    private static GameObject Thing(string name, bool shown = true)
    {
        GameObject thing = new GameObject(name);
        // Objects start active, so only a hidden Thing changes state here, and Engine.loading
        // keeps that change from being printed.
        thing.SetActive(shown);
        return thing;
    }
}
