// The zigzag block scene: a breakable block over a floor, the player ball that bounces through it, the GameController sound source, and the Timer2 label.
using UnityEngine;
using Zigzag;
using Zigzag.Types;

static class ZigzagScene
{
    [Scene("Zigzag")]
    static void Build()
    {
        var controller = new GameObject("GameController") { tag = "GameController" };
        controller.AddComponent<AudioSource>().playOnAwake = false;

        var floor = new GameObject("Floor");
        floor.transform.localScale = new Vector3(10, 1, 10);
        floor.AddComponent<BoxCollider>();

        var hit = new AnimationClip { name = "Hit", length = 0.3f };
        var block = new GameObject("Block");
        block.transform.position = new Vector3(0, 3, 0);
        block.AddComponent<BoxCollider>().isTrigger = true;
        var animation = block.AddComponent<Animation>();
        animation.playAutomatically = false;
        animation.AddClip(hit, hit.name);
        var zir = block.AddComponent<ZIRBlock>();
        zir.touchFunctions = new[] { new TouchFunction() };
        zir.removeAfterTouches = 3;
        zir.hitAnimation = hit;
        zir.soundHit = Resources.Load<AudioClip>("Zigzag/Hit");
        zir.deathEffect = Kit.Prefab("DeathEffect", go => go.AddComponent<ParticleSystem>()).transform;

        // The player is a ball under gravity; the floor bounces it back up through the block.
        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 6, 0);
        player.AddComponent<SphereCollider>().radius = 0.5f;
        player.AddComponent<Rigidbody>();

        var canvas = new GameObject("Canvas");
        var time = new GameObject("Time");
        time.transform.SetParent(canvas.transform, false);
        time.AddComponent<UnityEngine.UI.Text>();
        time.AddComponent<Timer2>();
    }
}
