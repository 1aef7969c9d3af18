// The splash scene: one object with the Logo component.
using UnityEngine;

static class LogoScene
{
    [Scene("Logo")]
    static void Build() => new GameObject("Logo").AddComponent<Logo>();
}
