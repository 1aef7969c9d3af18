/*
 * Pairs a scene object with a flag saying whether it is 2D or 3D.
 */
using UnityEngine;

namespace CrazyMinnow.SALSA.Examples
{
	[System.Serializable]
	public class CM_SalsaTypeAndObject
	{
		public GameObject  salsaGameObject;
		public SalsaTypeOf salsaType;

		public enum SalsaTypeOf
		{
			Salsa2D,
			Salsa3D
		}
	}
}
