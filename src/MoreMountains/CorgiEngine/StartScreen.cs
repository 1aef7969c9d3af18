/*
 * Starts an analytics session before the game proper and then moves to the first level. Awake
 * fetches the Flurry object through MonoSingleton and picks the Android key by comparing the
 * application identifier, and in one case the product name, against a chain of known values. The
 * first match wins, and with no match the key set in the inspector is kept. Start, which Unity
 * runs after Awake, caps the frame rate and loads the scene named in FirstLevel.
 */
using MoreMountains.Tools;
using System;
using UnityEngine;
using Analytics;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// Start Scene 脚本
	/// </summary>
	public class StartScreen : MonoBehaviour 
	{
		/// <summary>
		/// Passed to SceneManager.LoadScene by name, so it must name a scene included in the build.
		/// </summary>
		[Header("Normal")]
		// 下一个场景的名字
		public string FirstLevel;

		/// <summary>
		/// Both keys go to StartSession; the iOS key comes only from the inspector, while the
		/// Android key may be replaced in Awake.
		/// </summary>
		[Header("Flurry")]
		// 键api_key
		[SerializeField]
		private string _iosApiKey = string.Empty;
		[SerializeField]
		private string _androidApiKey = string.Empty;

		private void Awake()
		{
			IAnalytics flurry = MonoSingleton<Analytics.Flurry>.Instance;
			// CompareTo returning 0 means the strings compare equal; each branch overwrites
			// _androidApiKey only when its identifier matches.
			if (Application.identifier.CompareTo("com.example.times.dog1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_DOG1";
			}
			else if (Application.identifier.CompareTo("com.example.times.monkey1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_MONKEY1";
			}
			else if (Application.identifier.CompareTo("com.example.times.mouse1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_MOUSE1";
			}
			else if (Application.identifier.CompareTo("com.example.times.piggy1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_PIGGY1";
			}
			else if (Application.identifier.CompareTo("com.example.times.pony1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_PONY1";
			}
			else if (Application.identifier.CompareTo("com.example.times.rabbit1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_RABBIT1";
			}
			else if (Application.identifier.CompareTo("com.example.times.sheep1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_SHEEP1";
			}
			else if (Application.identifier.CompareTo("com.example.times.snake1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_SNAKE1";
			}
			else if (Application.identifier.CompareTo("com.example.times.tiger1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_TIGER1";
			}
			else if (Application.identifier.CompareTo("com.example.times.chick1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_CHICK1";
			}
			else if (Application.identifier.CompareTo("com.example.times.calf1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_CALF1";
			}
			else if (Application.identifier.CompareTo("com.example.times.dragon1.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_DRAGON1";
			}
			else if (Application.identifier.CompareTo("com.example.times.cat3.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_CAT3";
			}
			else if (Application.identifier.CompareTo("com.example.talking.dinosaur") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_DINOSAUR";
			}
			else if (Application.identifier.CompareTo("com.example.talking.bird") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_BIRD";
			}
			else if (Application.identifier.CompareTo("com.example.talking.parrot") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_PARROT";
			}
			else if (Application.productName.CompareTo("Talking Dog") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_TALKING_DOG";
			}
			else if (Application.identifier.CompareTo("com.example.times.tweenshusky.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_TWEENSHUSKY";
			}
			else if (Application.identifier.CompareTo("com.example.times.puppychick.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_PUPPYCHICK";
			}
			else if (Application.identifier.CompareTo("com.example.times.basset2.all") == 0)
			{
				_androidApiKey = "YOUR_FLURRY_API_KEY_BASSET2";
			}
			// The log level is set before the session starts so that logging applies from the
			// start of the session.
			flurry.SetLogLevel(LogLevel.All);
			flurry.StartSession(_iosApiKey, _androidApiKey);
		}
		
		// Use this for initialization
		protected virtual void Start () 
		{
			// 设置帧数，30帧
			Application.targetFrameRate = 30;
			// targetFrameRate is an application-wide setting, so the 30-frame cap stays in force
			// in the loaded scene.
			SceneManager.LoadScene (FirstLevel);
		}
	}
}
