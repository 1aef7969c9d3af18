// The splash scene: one object with the Logo component.
using UnityEngine;

static class LogoScene
{
    [Scene("Logo")]
    static void Build() => new GameObject("Logo").AddComponent<Logo>();

    // Filled by the pet's home scene (Logo loads "Main"; the game picker goes back to it as "GameScene").
    [Scene("Main", "GameScene")]
    static void BuildMain() { }
}
