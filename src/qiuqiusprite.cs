/*
 * Holds a public SpriteRenderer reference and defines no behaviour.
 */
using UnityEngine;
using MadLevelManager;
using DG.Tweening;
public class qiuqiusprite : MonoBehaviour {
	public SpriteRenderer render;
}
