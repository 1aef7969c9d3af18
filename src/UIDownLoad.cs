/*
 * Fills a download panel for another game, chosen by its package name, and opens that game's store
 * page on request. OpenDownLoadPanel finds the index of the package name and uses it to read the
 * name, description, icon and poster, and it stores the link for DownLoad to use. The panel is
 * hidden again by closing or downloading.
 */
using UnityEngine;

public class UIDownLoad : MonoBehaviour {

	public GameObject DownLoadPanel;

	public UILabel GameName;
	public UILabel GameDesLabel;
	public UISprite GameIcon;
	public UITexture GamePoster;

	string GameLink;

	/// <summary>
	/// GamesList, GameNames, GameDes and GameIconLink are parallel: one index describes one game,
	/// so entries must be added to all four in the same order.
	/// </summary>
	[HideInInspector]
	public string[] GamesList = {"com.talkingkitten.bubbles", "com.talkingpuppy.bubbles", 
								 "com.talking.monkey.run", "com.talkingpuppy.runner", "com.pet.go",
								 "com.example.talking.puppy","com.talking.chick.run","com.pet.mania.puzzle",
								 "com.talking.petpinball"};

	string[] GameNames = {"Kitten Bubble","Puppy Bubble","Monkey Run","Puppy Runner","Pet GO","My Talking Puppy",
						  "Chick Run","Pet Mania", "Pet PinBall"};
	string[] GameDes = {"Cute kittens, colorful bubbles, beautiful music, amazing special effects",
						"Do you remember that cute talking puppy, his companion came to a world full of bubbles in order to find bones",
						"Monkey Run is a simple and really adventurous run game where you can meet your new best friend and go for a run! ",
						"Our talking puppy is probably too excited to play during the day, he even dreamed that he came to a strange world. ",
						"This is a world parallel to the real world. The difference is that here are lovely pets.",
						"Puppy is furry and cute, take care of him! Keep your cute baby puppy at home to make you relax",
						"Chick run is the best free running game where you can meet your new best friend and go for a run!",
						"Pet Mania is the theme of pets game, the completion of the pets with their qualifying!",
						"Pet Pinball combines the greatest cute pets of all time with the definitive video game pinball experience of all time."};
	string[] GameIconLink = {"Games_Icon_31", "Games_Icon_16", "Games_Icon_21", "Games_Icon_24","Games_Icon_17","Games_Icon_18",
							 "Games_Icon_20","Games_Icon_22","Games_Icon_19"};
	// Use this for initialization
	void Start () {
	}
	
	public void OpenDownLoadPanel(string  link){
		GameLink = link;
		DownLoadPanel.SetActive (true);
		// An unknown link falls back to the first game's details, but GameLink keeps the unknown
		// link, so DownLoad still opens that link.
		int Index = 0;
		for (int i = 0; i < GamesList.Length; i++) {
			if(link == GamesList[i]){
				Index = i;
				break;
			}
		}
		GameName.text = GameNames [Index];
		GameDesLabel.text = GameDes [Index];
		GameIcon.spriteName = GameIconLink [Index];
		// The poster path uses the display name, for example "DownLoad/Pet GO"; the cast yields
		// null when no Texture is found there.
		GamePoster.mainTexture = Resources.Load ("DownLoad/" + GameNames [Index], typeof(Texture)) as Texture;
	}

	public void CloseDownLoadPanel(){
		DownLoadPanel.SetActive (false);
	}

	public void DownLoad(){
		Application.OpenURL ("market://details?id=" + GameLink);
		DownLoadPanel.SetActive (false);
	}
}
