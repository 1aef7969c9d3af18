/*
 * Holds the dress model's hat, glasses, skin, eye and wing objects for other components to read.
 */
using UnityEngine;

public class PlayerDressPoint : MonoBehaviour {

	public GameObject HatCollect;

	public GameObject GlassesCollect;

	public GameObject SkinCollect;

	public GameObject EyeCollect;

	public GameObject EyeCollect2;

	public GameObject WingsCollect;

}
