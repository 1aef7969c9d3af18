/*
 * Shows a details popup for one game from a fixed catalogue and sends the player to that game's
 * store page. GamesList, GameNames and GameIconLink are parallel arrays of 40 entries each. The
 * position of a package id in GamesList selects the display name and icon sprite, and the display
 * name also names the poster texture under the Resources folder "DownLoad". OpenDownLoadPanel must
 * run before DownLoad, because it stores the id that DownLoad appends to the store URL.
 */
using UnityEngine;


public class UIMoreDownLoad : MonoBehaviour
{
	public GameObject DownLoadPanel;

	public UILabel GameName;

	public UISprite GameIcon;

	public UITexture GamePoster;

	private string GameLink;

	/// <summary>
	/// OpenDownLoadPanel matches the link it receives against these entries, so this order must
	/// stay in step with GameNames and GameIconLink.
	/// </summary>
	private string[] GamesList = {
		"com.example.talking.dinosaur","com.talkingpuppy.bubbles","com.talkingkitten.bubbles","com.pet.mania.puzzle",
		"com.example.talking.puppy","com.talkingpet.pop","com.pet.go","com.example.times.tiger1.all",
		"com.example.times.chick1.all","com.example.times.dragon1.all","com.example.times.pony1.all","com.example.times.calf1.all",
		"com.example.times.sheep1.all","com.example.times.snake1.all","com.example.times.mouse1.all","com.example.times.rabbit1.all",
		"com.example.times.piggy1.all","com.example.times.dog1.all","com.talking.pony.dash","com.talking.monkey.run",
		"com.talking.petpinball","com.talking.chick.run","com.talkingpuppy.runner","com.example.times.monkey1.all",

		"com.example.talking.dog","com.example.candy.cats","com.example.talking.parrot","com.example.talking.bird",
		"com.example.times.cat3.all","com.example.times.tweenshusky.all","com.example.times.puppychick.all","com.example.times.basset2.all",
		"com.talkingpet.home","com.talking.dog.run","com.talkingdog.bubble","com.example.ar.cat","com.example.dinosaur.mania",
		"com.example.dog.mania","com.dinosaur.bubble","com.example.talking.unicorn"
	};

	private string[] GameNames = {
		"Talking Dinosaur","Puppy Bubble","Kitten Bubble","Pet Mania",
		"My Talking Puppy","Puppy Pop","Pet GO","Talking Tiger",
		"Talking Chick","Talking Dragon","Talking Pony","Talking Calf",
		"Talking Sheep","Talking Snake","Talking Mouse","Talking Rabbit",
		"Talking Pig","Talking Puppy","Pony Dush","Monkey Run",
		"Pet PinBall","Chick Run","Puppy Runner","Talking Monkey",

		"Talking Dog","Candy Cats","Talking Parrot","Talking Bird",
		"Talking Cat","Talking Husky Dog","Talking Puppy And Chick","Talking Basset",
		"Talking Friend Home","Dog Run","Dog Bubble","AR Cat","Dinosaur Mania",
		"Dog Mania","Dinosaur Bubble","Talking Unicorn"
	};

	private string[] GameIconLink = {
		"More_24","More_13","More_23","More_15",
		"More_16","More_18","More_17","More_2",
		"More_3","More_4","More_5","More_6",
		"More_7","More_8","More_9","More_10",
		"More_11","More_12","More_19","More_20",
		"More_21","More_22","More_14","More_1",

		"More_25","More_26","More_27","More_28",
		"More_29","More_30","More_31","More_32",
		"More_33","More_34","More_35","More_36","More_37",
		"More_38","More_39","More_40"
	};


	public void OpenDownLoadPanel(string link)
	{
		GameLink = link;

		DownLoadPanel.SetActive(true);

		// If the id is not in GamesList, index stays 0, so the panel shows the first entry's name,
		// icon and poster while GameLink still holds the id that was passed in.
		int index = 0;
		for (int i = 0; i < GamesList.Length; i++) {
			if (link == GamesList [i]) {
				index = i;
				break;		
			}
		}

		GameName.text = GameNames [index];
		GameIcon.spriteName = GameIconLink[index];

		// A name such as "Talking Dinosaur" loads "DownLoad/Talking Dinosaur". Resources.Load
		// returns null when no such asset exists, and the poster is then left without a texture.
		GamePoster.mainTexture = Resources.Load ("DownLoad/" + GameNames[index], typeof(Texture)) as Texture;
	
	}

	public void CloseDownLoadPanel()
	{
		DownLoadPanel.SetActive (false);
	}

	public void DownLoad()
	{
		// Uses the id saved by the most recent OpenDownLoadPanel call, then closes the popup.
		Application.OpenURL("market://details?id=" + GameLink);
		DownLoadPanel.SetActive (false);
	}
}
