/*
 * Swaps the player model shown in five scene spots (outdoor, living room, kitchen, bed, dressing)
 * and rewires the UI, kitchen aiming and dress reactions to the new instances. A bird picks its
 * model index from the saved game level against ChangeLevel, on Awake and again on UpGrade. A dog
 * picks its index from a breed name through GetPlayerId. Each swap destroys a spot's old children
 * before adding the new prefab, so stale models do not pile up. PlayerName remembers the breed
 * built into every spot, which lets ChangePlayerDogAll skip a rebuild; ChangePlayerDogDresss
 * clears it after replacing only the dressing model.
 */
using UnityEngine;


[ExecuteInEditMode]
public class PlayerChangeSet : MonoBehaviour {
	public Transform OutDoorPos;
	public Transform LivingPos;
	public Transform KitchenPos;
	public Transform BedPos;
	public Transform DressPos;

	public PLayerReactionCollection SleepReaction;

	public UIOutDoor UIOut;
	public UILivingRoom UILiving;

	public MouseZoon MouseSet;
	public AimBoxing AimSet;

	public CanDragPlayer DragPlayer;

	public GameObject[] OutDoorPlayers;
	public GameObject[] LivingPlayers;
	public GameObject[] KitchenPlayers;
	public GameObject[] BedPlayers;
	public GameObject[] DressPlayers;

	public GameObject QuestionMark;

	public ReactionCollection HatReaction;
	public ReactionCollection GlassesReaction;
	public ReactionCollection SkinReaction;
	public ReactionCollection EyeReaction;

	/// <summary>
	/// Level thresholds, one per model index. The prefab arrays are indexed by the same id, so each
	/// array needs an entry for every index used.
	/// </summary>
	public int[] ChangeLevel;

	public PlayerAniController.PlayerType PlayerType;

	/// <summary>
	/// Breed last built into all spots by ChangePlayerDogAll. It is empty until then, and again
	/// after ChangePlayerDogDresss.
	/// </summary>
	private string PlayerName = string.Empty;

	void Awake()
	{
		// The class also runs in edit mode; returning here keeps edit-mode Awake from swapping
		// models.
		if (!Application.isPlaying) {
			return;
		}
		if (PlayerType == PlayerAniController.PlayerType.Bird) {
			int gameDatalevel = PlayerPrefsKey.GetGameCurrentLevelData ();
			// Scans from the highest threshold down and takes the first one reached. Index 0 is
			// never chosen, so levels below ChangeLevel[1] leave the spots as they are. Example
			// with ChangeLevel {0, 5, 10} and level 7: i = 2 fails because 7 < 10, i = 1 passes,
			// so ChangePlayer(1) runs.
			for (int i = ChangeLevel.Length - 1; i >= 0; i--) {
				if (gameDatalevel >= ChangeLevel [i] && i != 0) {
					ChangePlayer (i);
					break;
				}
			}
		} else if (PlayerType == PlayerAniController.PlayerType.Dog) {
			// A rebuild needs a non-empty breed name. The skin path is applied only when the name
			// maps to id 0.
			string SkinPath = PlayerPrefs.GetString ("PlayerSkin", string.Empty);
			string SkinName = PlayerPrefs.GetString ("PlayerSkinName", string.Empty);
			if (!string.IsNullOrEmpty (SkinName)) {
				ChangePlayerDogAll (SkinName, SkinPath);
			}
		}
	}

	/// <summary>
	/// Swaps only on an exact threshold match, so a level between thresholds changes nothing. With
	/// ChangeLevel {0, 5, 10}, reaching level 10 runs ChangePlayer(2). The loop has no break, so
	/// with repeated thresholds the last matching index wins.
	/// </summary>
	public void UpGrade()
	{
		if (PlayerType == PlayerAniController.PlayerType.Bird) {
			int gameDatalevel = PlayerPrefsKey.GetGameCurrentLevelData ();
			for (int i = 0; i < ChangeLevel.Length; i++) {
				if (gameDatalevel == ChangeLevel [i] && i != 0) {
					ChangePlayer (i);
				}
			}
		}
	}

	/// <summary>
	/// Passing true to GetComponentInChildren lets the lookups find components on inactive objects
	/// in the new prefabs. Ids at or past ChangeLevel.Length are ignored.
	/// </summary>
	void ChangePlayer(int playerid = 0)
	{
		if (playerid >= ChangeLevel.Length){
			return;
		}
		NGUITools.DestroyChildren(OutDoorPos);
		GameObject objOutDoor = NGUITools.AddChild(OutDoorPos.gameObject, OutDoorPlayers[playerid]);
		UIOut.playerSet = objOutDoor.GetComponentInChildren<PlayerAniController>(true);

		NGUITools.DestroyChildren(LivingPos);
		GameObject objLiving = NGUITools.AddChild(LivingPos.gameObject, LivingPlayers[playerid]);
		UILiving.playerSet = objLiving.GetComponentInChildren<PlayerAniController>(true);

		NGUITools.DestroyChildren(BedPos);
		GameObject objBed = NGUITools.AddChild(BedPos.gameObject, BedPlayers[playerid]);
		// The first sleep reaction must be a PlayerSleepReaction; the direct cast throws
		// otherwise.
		PlayerSleepReaction sleepReaction = (PlayerSleepReaction)SleepReaction.reactions[0];
		sleepReaction.skinnedmeshrender = objBed.GetComponentInChildren<SkinnedMeshRenderer>(true);
		sleepReaction.PlayerAni = objBed.GetComponentInChildren<Animator>(true);

		NGUITools.DestroyChildren(KitchenPos);
		GameObject objKitchen = NGUITools.AddChild(KitchenPos.gameObject, KitchenPlayers[playerid]);
		MouseSet.PlayerAnimator = objKitchen.GetComponentInChildren<Animator>(true);
		MouseSet.playerRender = objKitchen.GetComponentInChildren<SkinnedMeshRenderer>(true);
		// MouseSet takes this same AimIK right after, so the assignment must come first.
		AimSet.aimIK = objKitchen.GetComponentInChildren<RootMotion.FinalIK.AimIK>(true);
		MouseSet.AimIKSet = AimSet.aimIK;
		// Transform.Find without a slash looks only at direct children of the kitchen root, so
		// PunchPin must sit there.
		AimSet.pin = objKitchen.transform.Find("PunchPin");

		NGUITools.DestroyChildren(DressPos);
		GameObject objDress = NGUITools.AddChild(DressPos.gameObject, DressPlayers[playerid]);
		PlayerDressPoint mDressPoint = objDress.GetComponentInChildren<PlayerDressPoint>(true);

		// Each dress reaction's first entry is retargeted at the matching holder on the new dress
		// model, so later hat, glasses, skin and eye changes land on it.
		ReplacFurnitureReaction hatReplace =  HatReaction.reactions[0] as ReplacFurnitureReaction;
		hatReplace.replacefurnitureparent[0] = mDressPoint.HatCollect;
		// The hat suffix follows the model size. Ids beyond 2 leave AddHat as it was set before.
		if (playerid == 0) {
			hatReplace.AddHat = "_Small";
		} else if (playerid == 1) {
			hatReplace.AddHat = "_Middle";
		} else if (playerid == 2) {
			hatReplace.AddHat = string.Empty;
		}

		ReplacFurnitureReaction glassesReplace =  GlassesReaction.reactions[0] as ReplacFurnitureReaction;
		glassesReplace.replacefurnitureparent[0] = mDressPoint.GlassesCollect;

		ReplacFurnitureReaction skinReplace =  SkinReaction.reactions[0] as ReplacFurnitureReaction;
		skinReplace.replacefurnitureparent[0] = mDressPoint.SkinCollect;

		ReplacFurnitureReaction eyeReplace = EyeReaction.reactions[0] as ReplacFurnitureReaction;
		eyeReplace.replacefurnitureparent[0] = mDressPoint.EyeCollect;
	}

	/// <summary>
	/// Rebuilds only the dressing spot for the given breed and leaves the other four spots
	/// untouched.
	/// </summary>
	public void ChangePlayerDogDresss(string dogName, string furniture_material, bool IsMark = false)
	{
		int playerid = GetPlayerId (dogName);
		// The dress room no longer shows the active breed, so the next ChangePlayerDogAll rebuilds.
		PlayerName = string.Empty;
		NGUITools.DestroyChildren(DressPos);
		GameObject objDress = NGUITools.AddChild(DressPos.gameObject, DressPlayers[playerid]);
		PlayerDressPoint mDressPoint = objDress.GetComponentInChildren<PlayerDressPoint>();

		// Shows the breed as a preview: a question mark is added beside the model and its body
		// colour is set to black. Reading .material gives this renderer its own material copy, so
		// the shared asset keeps its colour.
		if (IsMark) {
			NGUITools.AddChild (DressPos.gameObject, QuestionMark);
			objDress.GetComponentInChildren<SkinnedMeshRenderer> ().material.SetColor ("_Color", new Color (0, 0, 0, 255));
		}

		ReplacFurnitureReaction hatReplace =  HatReaction.reactions[0] as ReplacFurnitureReaction;
		hatReplace.replacefurnitureparent[0] = mDressPoint.HatCollect;

		ReplacFurnitureReaction glassesReplace =  GlassesReaction.reactions[0] as ReplacFurnitureReaction;
		glassesReplace.replacefurnitureparent[0] = mDressPoint.GlassesCollect;

		ReplacFurnitureReaction skinReplace =  SkinReaction.reactions[0] as ReplacFurnitureReaction;
		skinReplace.replacefurnitureparent[0] = mDressPoint.SkinCollect;
		// Only the default breed (id 0) takes a skin material. Renderer.materials returns a copy
		// of the array, so slot 0 is replaced in the copy and the whole array is assigned back.
		if (playerid == 0) {
			Material mAddmaterial = Resources.Load (furniture_material, typeof(Material)) as Material;
			Material[] tempMats = mDressPoint.SkinCollect.GetComponent<SkinnedMeshRenderer> ().materials;
			tempMats[0] = mAddmaterial;
			mDressPoint.SkinCollect.GetComponent<SkinnedMeshRenderer> ().materials = tempMats;
		}

		// Id 0 takes the plain hat and glasses; Shihtzu Gray (9) wears the Shihtzu's.
		if (playerid == 0) {
			hatReplace.AddHat = string.Empty;
			glassesReplace.AddGlasses = string.Empty;
		} else if (playerid == 1) {
			hatReplace.AddHat = "_BullDog";
			glassesReplace.AddGlasses = "_BullDog";
		} else if (playerid == 2) {
			hatReplace.AddHat = "_Cocker";
			glassesReplace.AddGlasses = "_Cocker";
		} else if (playerid == 3) {
			hatReplace.AddHat = "_Malamute";
			glassesReplace.AddGlasses = "_BullDog";
		} else if (playerid == 4 || playerid == 9) {
			hatReplace.AddHat = "_Shihtzu";
			glassesReplace.AddGlasses = "_Cocker";
		} else if (playerid == 5) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		} else if (playerid == 6) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		} else if (playerid == 7) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		} else if (playerid == 8) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		}
	}

	public void ChangePlayerDogAll(string dogName,string path)
	{
		// The same breed as last time needs no rebuild. An unknown name still differs from
		// PlayerName but maps to id 0.
		if (PlayerName.CompareTo (dogName) == 0) {
			return;
		}
		PlayerName = dogName;
		int playerid = GetPlayerId (dogName);
		NGUITools.DestroyChildren(OutDoorPos);
		GameObject objOutDoor = NGUITools.AddChild(OutDoorPos.gameObject, OutDoorPlayers[playerid]);
		// Unlike ChangePlayer, these lookups skip components on inactive objects.
		UIOut.playerSet = objOutDoor.GetComponentInChildren<PlayerAniController>();
		// Only the dog rebuild wires the outdoor drag handler.
		this.DragPlayer.DragPlayerSet = objOutDoor.GetComponentInChildren<DragPlayerAni> ();

		NGUITools.DestroyChildren(LivingPos);
		GameObject objLiving = NGUITools.AddChild(LivingPos.gameObject, LivingPlayers[playerid]);
		UILiving.playerSet = objLiving.GetComponentInChildren<PlayerAniController>();

		NGUITools.DestroyChildren(BedPos);
		GameObject objBed = NGUITools.AddChild(BedPos.gameObject, BedPlayers[playerid]);
		PlayerSleepReaction sleepReaction = (PlayerSleepReaction)SleepReaction.reactions[0];
		sleepReaction.skinnedmeshrender = objBed.GetComponentInChildren<SkinnedMeshRenderer>();
		sleepReaction.PlayerAni = objBed.GetComponentInChildren<Animator>();

		NGUITools.DestroyChildren(KitchenPos);
		GameObject objKitchen = NGUITools.AddChild(KitchenPos.gameObject, KitchenPlayers[playerid]);
		MouseSet.PlayerAnimator = objKitchen.GetComponentInChildren<Animator>();
		MouseSet.playerRender = objKitchen.GetComponentInChildren<SkinnedMeshRenderer>();
		AimSet.aimIK = objKitchen.GetComponentInChildren<RootMotion.FinalIK.AimIK>();
		MouseSet.AimIKSet = AimSet.aimIK;
		AimSet.pin = objKitchen.transform.Find("PunchPin");

		NGUITools.DestroyChildren(DressPos);
		GameObject objDress = NGUITools.AddChild(DressPos.gameObject, DressPlayers[playerid]);
		PlayerDressPoint mDressPoint = objDress.GetComponentInChildren<PlayerDressPoint>();

		ReplacFurnitureReaction hatReplace =  HatReaction.reactions[0] as ReplacFurnitureReaction;
		hatReplace.replacefurnitureparent[0] = mDressPoint.HatCollect;

		ReplacFurnitureReaction glassesReplace =  GlassesReaction.reactions[0] as ReplacFurnitureReaction;
		glassesReplace.replacefurnitureparent[0] = mDressPoint.GlassesCollect;

		ReplacFurnitureReaction skinReplace =  SkinReaction.reactions[0] as ReplacFurnitureReaction;
		skinReplace.replacefurnitureparent[0] = mDressPoint.SkinCollect;
		// An empty path keeps the skin the prefab brings. Any other path is loaded from Resources
		// into material slot 0.
		if (playerid == 0 && !string.IsNullOrEmpty (path)) {
			Material mAddmaterial = Resources.Load (path, typeof(Material)) as Material;
			Material[] tempMats = mDressPoint.SkinCollect.GetComponent<SkinnedMeshRenderer> ().materials;
			tempMats[0] = mAddmaterial;
			mDressPoint.SkinCollect.GetComponent<SkinnedMeshRenderer> ().materials = tempMats;
		}

		// This is the same hat and glasses suffix table as in ChangePlayerDogDresss. Changing one
		// without the other makes the dressing-only and full rebuilds dress the breed differently.
		if (playerid == 0) {
			hatReplace.AddHat = string.Empty;
			glassesReplace.AddGlasses = string.Empty;
		} else if (playerid == 1) {
			hatReplace.AddHat = "_BullDog";
			glassesReplace.AddGlasses = "_BullDog";
		} else if (playerid == 2) {
			hatReplace.AddHat = "_Cocker";
			glassesReplace.AddGlasses = "_Cocker";
		} else if (playerid == 3) {
			hatReplace.AddHat = "_Malamute";
			glassesReplace.AddGlasses = "_BullDog";
		} else if (playerid == 4 || playerid == 9) {
			hatReplace.AddHat = "_Shihtzu";
			glassesReplace.AddGlasses = "_Cocker";
		} else if (playerid == 5) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		} else if (playerid == 6) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		} else if (playerid == 7) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		} else if (playerid == 8) {
			hatReplace.AddHat = "_Third";
			glassesReplace.AddGlasses = "_Third";
		}
		return;
	}

	/// <summary>
	/// Maps a breed name to the model index used by every prefab array. Matching is exact and
	/// case-sensitive, and any other name, including empty, gives 0. For example "Shihtzu Gray"
	/// gives 9, which shares the Shihtzu hat suffix.
	/// </summary>
	int GetPlayerId(string dogName)
	{
		int playerid = 0;
		switch(dogName)
		{
		case "BullDog":
			playerid = 1;
			break;
		case "Cocker":
			playerid = 2;
			break;
		case "Malamute":
			playerid = 3;
			break;
		case "Shihtzu":
			playerid = 4;
			break;
		case "Bigear":
			playerid = 5;
			break;
		case "Corgi":
			playerid = 6;
			break;
		case "Shiba":
			playerid = 7;
			break;
		case "Big muzzle":
			playerid = 8;
			break;
		case "Shihtzu Gray":
			playerid = 9;
			break;
		default:
			playerid = 0;
			break;
		}
		return playerid;
	}
}
