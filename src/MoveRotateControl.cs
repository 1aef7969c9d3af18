/*
 * Builds a hex-offset grid of slot objects for one moving or rotating bubble cluster, fills it
 * with bubbles from level data, and resolves what happens when a shot bubble comes to rest inside
 * it. startCreate must run first: it reaches the BubbleManager on the "Controller" object and the
 * sibling MoveBubbleGrid and RoundedMoveLevel, sizes the grid from current_game_addType, and then
 * calls LoadData. StopBubble handles each shot: it tries the shooter's own special effect,
 * otherwise matches a same-type chain and fires special bubbles next to the landing cell, then
 * drops every bubble no longer connected and asks the manager for the next shooter. All flood
 * searches share the _visited array and clear it first, so each search overwrites the marks of the
 * one before. RemoveBubbles is where every removal ends up, and through CheckEffectByMoveBall3 it
 * can call RangeBoomNext, HorizontalBoomNext and OnUnlink again while its own loop is still
 * running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class MoveRotateControl : MonoBehaviour
{
	/// <summary>
	/// Scratch vector reused for every slot in LoadData; it is a struct, so assigning it to
	/// localPosition stores a copy and the next Set does not move earlier slots.
	/// </summary>
	private Vector3 setPoint = new Vector3(0, 0, 0);
	/// <summary>
	/// Landing cell of the current shot, copied from checkBall's row and col at the start of
	/// StopBubble and passed to every effect of that shot.
	/// </summary>
	private Index indexBubble = new Index(0,0);
	/// <summary>
	/// Screen-space point of the shooter's anchor, filled in StopBubble and read only by RotateMove
	/// in mode 1.
	/// </summary>
	private Vector3 setPoint1;
	/// <summary>
	/// Slot of this cluster in bullmanger.moveList and moveListEdit; dropRotateMove indexes both
	/// lists with it, so startCreate must have been given a real slot before a Color15 bubble is
	/// removed.
	/// </summary>
	private int EditMove = -1;
	/// <summary>
	/// Offset added to a bubble's enum value when a cloud lands on it and subtracted again by
	/// EditTypeOfBubble when the cloud leaves, so the same bubble takes turns between the two enum
	/// ranges.
	/// </summary>
	private const int EditType = 60;

	[HideInInspector]
	public Bubble checkBall;//用于珠子发起点
	[HideInInspector]
	public MoveBubbleGrid boxGrid;
	/// <summary>
	/// Slot objects in creation order, row by row, with odd rows one entry shorter because column
	/// 10 is skipped there; GetSquare's index arithmetic depends on this order.
	/// </summary>
	public List<GameObject> squares = new List<GameObject>();//用于存储珠子总个数
	public GameObject boxPrefab;//预编译珠子构成部分
	/// <summary>
	/// Parent object for every bubble this component creates or spawns.
	/// </summary>
	public GameObject BallOfContain;
	/// <summary>
	/// Used only in startCreate to reach the BubbleManager.
	/// </summary>
	private GameObject control;//作为珠子发射、与游戏管理部分
	/// <summary>
	/// Shared manager holding the current shooter, score label, sprites and sound clips; most
	/// effects below read or clear its _shooter.
	/// </summary>
	private BubbleManager bullmanger;
	private RoundedMoveLevel Round;
	/// <summary>
	/// Sized moverows by movecols in startCreate; reused by every flood search and read afterwards
	/// by GetMax_boxCross.
	/// </summary>
	private bool[,] _visited;//访问标识符

	/// <summary>
	/// Left empty: setup needs the editMove argument, so the caller must call startCreate.
	/// </summary>
	private void Start ()
	{	
	}


	/// <summary>
	/// Order matters: components are looked up before LoadData uses them, and G.moverows is set
	/// before _visited is sized from it. Mode 1 gives a 12 by 11 grid and any other mode 100 by 11.
	/// </summary>
	public void startCreate (int editMove = -1)
	{
		EditMove = editMove;
		// GameObject.Find returns null when no active object has this name, and the GetComponent
		// call on the next line would then throw.
		control = GameObject.Find("Controller");
		bullmanger = control.GetComponent<BubbleManager>();
		boxGrid = gameObject.GetComponent<MoveBubbleGrid>();
		Round = gameObject.GetComponent<RoundedMoveLevel>();

		if (CommonDataBubble.current_game_addType == 1) {
			G.moverows = 12;
			G.movecols = 11;
		} else {
			G.moverows = 100;
			G.movecols = 11;
		}
		
		_visited = new bool[G.moverows, G.movecols];
		// Empties the grid before LoadData fills it again.
		boxGrid.ResetBox();
		LoadData();
	}

	/// <summary>
	/// A special shooter that removed something skips chain matching and the neighbour effects, but
	/// OnUnlink, the mode-specific manager call and the reload of the next shooter run on every
	/// shot.
	/// </summary>
	public void StopBubble ()
	{
		// Position and index are captured before RotateMove runs, so the matching below uses the
		// cell the ball stopped in.
		Vector3 targetPos = checkBall.transform.position;
		indexBubble.row = checkBall.row;
		indexBubble.col = checkBall.col;

		setPoint1 = Camera.main.WorldToScreenPoint (bullmanger.shoot_point.transform.localPosition);

		if (CommonDataBubble.current_game_addType == 1) {
			Round.RotateMove (setPoint1, targetPos, bullmanger._boundRect, boxGrid);
		}

		//判断目标点是否有物品
		if (!CheckShootBull (indexBubble, targetPos) && bullmanger._shooter != null) {//此处为特殊珠子判断

			// Chain matching runs first, then the fixed special bubbles around the landing cell,
			// then Color36; several of the fixed effects clear _shooter, which changes what the
			// later steps do.
			OnChain (indexBubble);
			CheckFixedBull (indexBubble);//固定珠子的爆炸效果
			CheckFixedSpecialBull (indexBubble);
		}
		
		// Runs on every shot, so bubbles cut loose by a special shooter also fall.
		OnUnlink ();

		if (CommonDataBubble.current_game_addType == 1) {
			bullmanger.GetMoveDistance ();
		}
		if (CommonDataBubble.current_game_addType == 2) {
			bullmanger.resetLayerBuyAdd ();
		}

		// The null checks are needed because many effects set _shooter to null during this shot;
		// in that case physics is not stripped here.
		if (bullmanger._shooter && bullmanger._shooter.GetComponent<Rigidbody2D>()) {
			Destroy (bullmanger._shooter.GetComponent<Rigidbody2D>());
		}
		if (bullmanger._shooter && bullmanger._shooter.GetComponent<CircleCollider2D>()) {
			Destroy (bullmanger._shooter.GetComponent<CircleCollider2D>());
		}
		// The reference is cleared before LoadShooterBubble so that the manager starts from an
		// empty shooter.
		bullmanger._shooter = null;
		bullmanger.LoadShooterBubble ();
	}

	/// <summary>
	/// Slot centres: x = startX + col * 2r plus r on odd rows, y = startY - r - sqrt(3) * r * row,
	/// with startX = -10r. Example in mode 1: row 4, col 5 gives x = 0 and y = 4.5*sqrt(3)r - r -
	/// 4*sqrt(3)r, about -0.13r, so that cell sits next to the local origin.
	/// </summary>
	public void LoadData () {
		float x = 0, startX = 0;
		float y = 0, startY = 0;

		if(CommonDataBubble.current_game_addType == 1){
			startX = -G.radius * 10f;
			startY = Mathf.Sqrt(3) * G.radius * 4.5f;
		}else{
			startX = -G.radius * 10f;
			startY = G.radius;
		}

		// Only level entry 0 is read; its data grid is indexed with the same row and col as the
		// slots.
		LevelsMove levels = new LevelsMove ();             
		levels.LoadLevelData (CommonDataBubble.level_number);             
		LevelDataMove levelData = levels.GetLevel(0);     

		for (int row = 0; row < G.moverows; row++) {
			for (int col = 0; col < G.movecols; col++) {
				// Odd rows are shifted by one radius to the right, which gives the offset hex
				// layout that GetRange and AddBull assume.
				if(row %2 == 0){
					x = 0;
				}else{
					x = G.radius;
				}
				y = Mathf.Sqrt(3) * G.radius * row;

	     		// Even rows get a slot in every column; odd rows skip column 10, so an odd row has
	     		// one slot fewer.
	     		if(row %2 == 0){
	     			GameObject square = GameObject.Instantiate(boxPrefab);
	     			setPoint.Set(startX + col * G.radius * 2f + x, startY - G.radius - y, 0);
					square.transform.parent = transform;
	     			square.transform.localPosition = setPoint;
					square.name = square.name+row+col;
					square.GetComponent<MoveMode>().boxRow = row;
					square.GetComponent<MoveMode>().boxCol = col;
					squares.Add(square);
	     		}else if(col != 10){
	     			GameObject square = GameObject.Instantiate(boxPrefab);
	     			setPoint.Set(startX + col * G.radius * 2f + x, startY - G.radius - y, 0);
					square.transform.parent = transform;
	     			square.transform.localPosition = setPoint;
					square.name = square.name+row+col;
					square.GetComponent<MoveMode>().boxRow = row;
					square.GetComponent<MoveMode>().boxCol = col;
					squares.Add(square);
	     		}

				//加载珠子数据
			    string type = levelData.data [row,col];

				// "-" and empty strings mean an empty cell; any other value must be a Bubble type
				// code.
				if(type != "-" && type != string.Empty)
				{

					// Bubbles are placed on the world position of their slot, so the slot must
					// already exist in squares.
					GameObject squareB = GetSquare (row, col); 				//获取当前行、列的虚线框
					Bubble bubble = bullmanger.GetOneBubbleAtPosition(squareB.transform.position, Bubble.CharToType(type));//设置珠子类型			

					bubble.gameObject.transform.parent = BallOfContain.transform;
					bubble.tag = "moveball";
					bubble.gameObject.layer = G.MoveRotateLayer;
					bubble.row = row;
					bubble.col = col;

					// The cell string must parse as an integer or int.Parse throws; codes above
					// 100 also get a CircleCollider2D.
					if (int.Parse(type) > 100) {
						bubble.gameObject.AddComponent<CircleCollider2D>();
					}

					// These three types are also registered in the manager's ball_monster_list.
					if (bubble.type == Bubble.Type.Color54 || bubble.type == Bubble.Type.Color59 || bubble.type == Bubble.Type.Color60) {
						bullmanger.ball_monster_list.Add(bubble);
					}

					// The grid entry is what every later search reads; the bubble's own row and
					// col are set to match it.
					boxGrid.Set(row, col, bubble);
				}
			}
		}
	}

	//根据当前行、列取出对应的虚线框
	public GameObject GetSquare (int row, int col) {
		// Counts the odd rows above the given row, since each of them holds one slot fewer, and
		// subtracts that count from row * stride + col. With a stride of 11, row 3 col 2: rows 2,
		// 1, 0 give one odd row, so the index is 33 + 2 - 1 = 34, after 11 + 10 + 11 = 32 slots
		// for rows 0 to 2.
		int reductionRow = 0;

		for (int r = row - 1; r >= 0; r--) {
			if (r %2 != 0) {
				reductionRow ++;
			}
		}
		return squares [row * G.cols + col - reductionRow];
	}

	private void OnChain (Index index)
	{

	#region synthetic bubbles
		// Null only when there is no shooter; a chain always holds at least the landing cell.
		List<Index> chain = GetChain(index);

		if ( chain == null )
		{			
			return;
		}


		// Three or more connected cells of the shooter's type, the landing cell included, count as
		// a match.
		if (chain.Count >= 3)
		{
			//判断COMBO次数或是是否重置

			if(CommonDataBubble.Combo_number < 5)
			{ 
				// The combo counts up to 5. Reaching 5 grants the reward (from level 3 on) and
				// resets the combo to 0 once the chain is scored.
				CommonDataBubble.Combo_number ++;
			}
			
			// The combo value appears in the reward display from the second chain in a row.
			if(CommonDataBubble.Combo_number >= 2)
	       {				 
				bullmanger.rewardChangeScri.setValue(CommonDataBubble.Combo_number);
	       }

			 if(CommonDataBubble.Combo_number ==5 )
			 {
				if (CommonDataBubble.level_number >= 3)
				{
					CommonDataBubble.Combo_RewardBull = 1;
			 		Singleton<GameDataManager>.Instance.setBatterNumber();
				}
			 }

			 //播放音效
			if(CommonDataBubble.Combo_number==3){
				Singleton<AudioManager>.Instance.PlaySound(bullmanger.cool); 
			}else if(CommonDataBubble.Combo_number==4)	{
				Singleton<AudioManager>.Instance.PlaySound(bullmanger.good); 
			}else	{
				if(CommonDataBubble.Combo_number>4){
					
					Singleton<AudioManager>.Instance.PlaySound(bullmanger.greate); 
				}
			}

			// Neighbours are converted before the chain is removed, while the chain cells still
			// exist to take their neighbours from; converted neighbours are not added to the
			// chain.
			for (int row = 0; row < chain.Count; ++row)
			{
				CheckbundleBull(chain[row]);
			}			
			RemoveBubbles (chain, RemoveType.ChainRemoval);


			// Example: a 4-bubble chain at combo 3 adds 4 * destroy_fraction[3] and then
			// additional_reward[3].
			for (int j = 0; j < chain.Count; j++)
			{
				// The score is paid per bubble in the chain, plus a flat bonus for the chain. Both
				// are indexed by the combo, so those tables need entries for 0..5.
				bullmanger.ChangeFraction(G.destroy_fraction[CommonDataBubble.Combo_number]);
			}

			bullmanger.ChangeFraction(G.additional_reward[CommonDataBubble.Combo_number]);		
			// The reset comes after scoring, so the fifth chain is still paid at index 5.
			if (CommonDataBubble.Combo_number == 5) {
				CommonDataBubble.Combo_number = 0;
			}
			bullmanger.levelScore.GetComponent<UILabel>().text = CommonDataBubble.current_Fraction.ToString();

		}
		else
		{
			//重置连消
			CommonDataBubble.Combo_number = 0;
			// Fewer than three matches ends the streak: the combo display is cleared and the
			// cluster shakes around the landing cell.
			bullmanger.rewardChangeScri.setValue(0);
			BullShake(index);	
			Singleton<AudioManager>.Instance.PlaySound(bullmanger.stickClip);//粘声音
		}
	#endregion
	}

	//特殊珠子：色变珠 横扫珠 范围炸弹珠  
	private void CheckbundleBull (Index startIndex)
	{

		// Neighbours come from GetRange, so empty cells and Color15 are already left out; each
		// entry is checked again because earlier steps may have emptied it.
		List<Index> range = GetRange(startIndex);

		for (int i = 0; i < range.Count; ++i) {
			Bubble bull = boxGrid.Get(range[i]);
			if (bull == null) {
				continue;
			}

		 	Vector3 pos = bull.gameObject.transform.position;
			pos.z = -2.0f;

			SpriteRenderer sprite = bull.GetComponent<SpriteRenderer> ();
			// Color21 to Color28 become Color1 to Color8 with the matching sprite; Color21 to
			// Color26 must have a child named "child", since Find returns null otherwise and
			// SetActive would throw.
			switch (bull.type)//控制珠子颜色
			{			
				case Bubble.Type.Color21:					
					bull.transform.Find ("child").gameObject.SetActive (false);
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color1);
					bull.type = Bubble.Type.Color1;
					bullmanger.AddBullBoomEffect (bull.type, pos);
					break;
				case Bubble.Type.Color22:					
					bull.transform.Find ("child").gameObject.SetActive (false);
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color2);
					bull.type = Bubble.Type.Color2;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
				case Bubble.Type.Color23:					
					bull.transform.Find ("child").gameObject.SetActive (false);
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color3);
					bull.type = Bubble.Type.Color3;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
				case Bubble.Type.Color24:					
					bull.transform.Find ("child").gameObject.SetActive (false);
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color4);
					bull.type = Bubble.Type.Color4;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
				case Bubble.Type.Color25:					
					bull.transform.Find ("child").gameObject.SetActive (false);
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color5);
					bull.type = Bubble.Type.Color5;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
				case Bubble.Type.Color26:					
					bull.transform.Find ("child").gameObject.SetActive (false);
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color6);
					bull.type = Bubble.Type.Color6;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
				case Bubble.Type.Color27:
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color7);
					bull.type = Bubble.Type.Color7;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
				case Bubble.Type.Color28:
					sprite.sprite = bullmanger.getBubbleSprite (Bubble.Type.Color8);
					bull.type = Bubble.Type.Color8;
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
							
				// ChangeColors sets the new type first, so the effect is played with the shooter's
				// colour.
				case Bubble.Type.Color33:
					ChangeColors (range[i]);
					bullmanger.AddBullBoomEffect (bull.type,pos);
					break;
			}
		}
	}

	//色变珠
	private void ChangeColors (Index startIndex) {
		// Takes sprite and type from bullmanger._shooter, which must not be null; OnChain only
		// gets here with a shooter.
		Bubble bull = boxGrid.Get(startIndex);
		SpriteRenderer sprite = bull.GetComponent<SpriteRenderer> ();
		sprite.sprite = bullmanger.getBubbleSprite(bullmanger._shooter.type);
		bull.type = bullmanger._shooter.type;
	}

	//fix珠子特殊效果
	private void CheckFixedBull (Index index) {
		// Neighbours of the landing cell; an effect can empty later entries in the list, and when
		// an empty entry is met the whole scan stops.
		List<Index> range = GetRange(index);

		for (int i = 0; i < range.Count; ++i) {
			Bubble bull =  boxGrid.Get(range[i]);
			if (bull == null) {
				return;
			}

			switch (bull.type)
			{
				case Bubble.Type.Color32:
					bullmanger.AddBullBoomEffect(Bubble.Type.Color32,bull.gameObject.transform.position);
					// RainBow is given the landing cell, not the neighbour, so it removes the
					// bubble that just landed.
					RainBow(index);
					break;
				case Bubble.Type.Color34:
					bullmanger.AddBullBoomEffect(Bubble.Type.Color34,bull.gameObject.transform.position);
					RangeBoom (range[i]);//炸弹珠
					break;

				case Bubble.Type.Color35:
					bullmanger.AddBullBoomEffect(Bubble.Type.Color35,bull.gameObject.transform.position);
					HorizontalBoom (range[i]);//横扫珠
					break;
				case Bubble.Type.Color37:
					// IceBlock and SnowBlock get both the neighbour and the landing cell, which
					// are removed together.
					IceBlock(range[i],index);//冰块
					bullmanger.AddBullBoomEffect(Bubble.Type.Color37,bull.gameObject.transform.position);
					break;
				case Bubble.Type.Color38:
					SnowBlock(range[i],index);//冻珠
					bullmanger.AddBullBoomEffect(Bubble.Type.Color38,bull.gameObject.transform.position);
					break;	
				case Bubble.Type.Color39:
					bullmanger.AddBullBoomEffect(Bubble.Type.Color39,bull.gameObject.transform.position);
					AddShooterBall(range[i], index);
					break;	
				case Bubble.Type.Color40:
					bullmanger.AddBullBoomEffect(Bubble.Type.Color40,bull.gameObject.transform.position);
					ReduceShooterBall(range[i], index);
					break;	

				case Bubble.Type.Color41:
					// The eruption types play their own animation clips and no burst effect.
					ColdEruptionLeft(range[i]);//左喷珠
					break;	
				case Bubble.Type.Color42:
					ColdEruptionRight(range[i]);//右喷
					break;	
				case Bubble.Type.Color43:
					ColdEruptionCenter(range[i]);//左右喷
					break;	
				case Bubble.Type.Color44:
					ColdEruptionLeftOblique(range[i]);//左斜喷
					break;	
				case Bubble.Type.Color45:
					ColdEruptionRightOblique(range[i]);//右斜喷
					break;	
				case Bubble.Type.Color61:
				case Bubble.Type.Color62:
				case Bubble.Type.Color63:
				case Bubble.Type.Color64:
				case Bubble.Type.Color65:
				case Bubble.Type.Color66:
				case Bubble.Type.Color67:
				case Bubble.Type.Color68:
					// Cloud types are handled after a delay by a coroutine, one per such
					// neighbour.
					StartCoroutine(CheckMoveCloud(range[i]));
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// After 0.5 s the cell is read again, so a bubble removed in the meantime ends the coroutine.
	/// </summary>
	private IEnumerator CheckMoveCloud (Index index) {
		yield return new WaitForSeconds(0.5f);

		Bubble bull = boxGrid.Get(index);
		if (bull == null) {
			yield break;
		}

		GameObject moveCloudTemp = bull.moveColudCh;
		if (moveCloudTemp != null) {
			// While the cloud has lives left it costs one life and jumps to another bubble; at
			// zero lives it fades out and is destroyed.
			if (moveCloudTemp.GetComponent<cloudMoveControl>().lives > 0) {
				bull.moveColudCh = null;
				moveCloudTemp.GetComponent<cloudMoveControl>().lives--;

				// Targets come from this cluster first and from the manager's main grid only when
				// this cluster offers none.
				List<Bubble> candidates = boxGrid.GetAllBubbleCanMoveTo();
				if (candidates.Count == 0) {
					candidates = bullmanger._grid.GetAllBubbleCanMoveTo();
				}

				if (candidates.Count > 0) {
					// Random.Range on ints excludes the upper bound: with 12 candidates it picks
					// index 0 to 6, with 4 candidates 0 to 3.
					int pick = Random.Range(0, candidates.Count - 7 >= 0 ? 7 : candidates.Count);
					Bubble target = candidates[pick];
					moveCloudTemp.transform.parent = target.transform;
					target.moveColudCh = moveCloudTemp;
					// The target moves into the shifted enum range while it carries the cloud; the
					// source is shifted back 0.7 s later by EditTypeOfBubble.
					target.type = (Bubble.Type)((int)target.type + EditType);

					Vector3 from = bull.transform.position;
					Vector3 to = target.transform.position;
					// Control points lie 3/8 and 5/8 of the way in x and 1/8 and 7/8 in y. From
					// (0,0) to (80,40) they are (30,5) and (50,35).
					float x1 = from.x + (to.x - from.x) * 3f / 8f;
					float y1 = from.y + (to.y - from.y) / 8f;
					float x2 = from.x + (to.x - from.x) * 5f / 8f;
					float y2 = from.y + (to.y - from.y) * 7f / 8f;
					// When the move has no x or no y extent, both control points are pushed 10
					// units off the line so the path still bends.
					if (Mathf.Approximately(x1, from.x)) {
						x1 += 10f;
						x2 += 10f;
					}
					if (Mathf.Approximately(y1, from.y)) {
						y1 += 10f;
						y2 += 10f;
					}

					Vector3[] path = new Vector3[4];
					path[0] = from;
					path[1].Set(x1, y1, 2f);
					path[2].Set(x2, y2, 2f);
					path[3] = to;
					// Four-point linear path over 0.6 s; on completion the cloud's local position
					// is zeroed, which centres it on the target it is now parented to.
					moveCloudTemp.transform.DOPath(path, 0.6f, PathType.Linear, PathMode.Ignore, 5).OnComplete(() => onMoveCloudEnd(moveCloudTemp));
					StartCoroutine(EditTypeOfBubble(bull));
				}
			} else {
				// Out of lives: detached first so later moves of the bubble do not carry it, then
				// destroyed and faded over 1 s.
				bull.moveColudCh = null;
				moveCloudTemp.transform.parent = null;
				moveCloudTemp.GetComponent<cloudMoveControl>().DestroySelf();
				moveCloudTemp.GetComponent<SpriteRenderer>().material.DOFade(0f, 1f);
				StartCoroutine(EditTypeOfBubble(bull));
			}
		}
	}

	/// <summary>
	/// Undoes the EditType shift 0.7 s later, just after the 0.6 s cloud flight.
	/// </summary>
	private IEnumerator EditTypeOfBubble (Bubble bull) {
		yield return new WaitForSeconds(0.7f);
		bull.type = (Bubble.Type)((int)bull.type - EditType);
	}

	private void onMoveCloudEnd (GameObject moveCloud) {
		// Runs after reparenting, so zero means the centre of the new host bubble.
		moveCloud.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Runs after CheckFixedBull. Every effect there except the cloud one sets _shooter to null,
	/// and AddBull returns at once without a shooter, so a Color36 next to such a bubble adds
	/// nothing on that shot.
	/// </summary>
	private void CheckFixedSpecialBull (Index index) {
		List<Index> range = GetRange(index);

		for (int i = 0; i < range.Count; ++i) {
			Bubble bull = boxGrid.Get(range[i]);
			if (bull == null) {
				continue;
			}
			if (bull.type == Bubble.Type.Color36) {
				bullmanger.AddBullBoomEffect(bull.type, bull.gameObject.transform.position);
				AddBull(range[i]);//添加珠子
			}
		}
	}

	/// <summary>
	/// Fills every empty neighbour with a bubble of the shooter's type. Even rows use columns c-1
	/// and c in the rows above and below, odd rows c and c+1; for even row 2 col 4 the cells are
	/// (2,3), (2,5), (3,4), (3,3), (1,3), (1,4).
	/// </summary>
	private void AddBull (Index startIndex) {
		int row = 0, col = 0, _col = 0;

		// New bubbles copy the shooter's type, so without a shooter nothing is added.
		if (bullmanger._shooter == null) {
			return;
		}

		if (startIndex.row % 2 == 0) {
			_col = 10;
		} else {
			_col = 11;
		}

		if (startIndex.col - 1 >= 0) {
			AddBullAt(startIndex.row, startIndex.col - 1);
		}
		if (startIndex.col + 1 < _col) {
			AddBullAt(startIndex.row, startIndex.col + 1);
		}

		if (startIndex.row % 2 == 0) {
			row = startIndex.row + 1;
			col = startIndex.col;
			if (col < _col) {
				AddBullAt(row, col);
			}

			row = startIndex.row + 1;
			col = startIndex.col - 1;
			if (col < _col && col >= 0) {
				AddBullAt(row, col);
			}

			row = startIndex.row - 1;
			col = startIndex.col - 1;
			if (col < _col && row >= 0 && col >= 0) {
				AddBullAt(row, col);
			}

			row = startIndex.row - 1;
			col = startIndex.col;
			if (col < _col && row >= 0) {
				AddBullAt(row, col);
			}
		} else {
			row = startIndex.row + 1;
			col = startIndex.col;
			if (col < _col) {
				// Same steps as AddBullAt, written out for this one cell.
				Bubble exist = boxGrid.Get(new Index(row, col));
				if (exist == null) {
					GameObject square = GetSquare(row, col);
					Bubble bubble = bullmanger.GetOneBubbleAtPosition(square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect(Bubble.Type.Color36, bubble.gameObject.transform.position);
					bubble.row = row;
					bubble.col = col;
					boxGrid.Set(new Index(row, col), bubble);
					bubble.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			row = startIndex.row + 1;
			col = startIndex.col + 1;
			if (col < _col && col >= 0) {
				AddBullAt(row, col);
			}

			row = startIndex.row - 1;
			col = startIndex.col + 1;
			if (col < _col && col >= 0 && row >= 0) {
				AddBullAt(row, col);
			}

			row = startIndex.row - 1;
			col = startIndex.col;
			if (col < _col && row >= 0) {
				AddBullAt(row, col);
			}
		}
	}

	/// <summary>
	/// Occupied cells are skipped; new bubbles are placed on their slot's position and registered
	/// in the grid at once, so a later neighbour in the same loop sees them.
	/// </summary>
	private void AddBullAt (int row, int col) {
		Bubble exist = boxGrid.Get(new Index(row, col));
		if (exist != null) {
			return;
		}
		GameObject square = GetSquare(row, col);
		Bubble bubble = bullmanger.GetOneBubbleAtPosition(square.transform.position, bullmanger._shooter.type);
		bullmanger.AddBullBoomEffect(Bubble.Type.Color36, bubble.gameObject.transform.position);
		bubble.row = row;
		bubble.col = col;
		boxGrid.Set(new Index(row, col), bubble);
		bubble.gameObject.transform.parent = BallOfContain.transform;
	}

	//左喷珠
	private void ColdEruptionLeft (Index startIndex) {
		// The sweep covers the start column and up to three columns to its left, stopping at
		// column 0; column 2 gives columns 2, 1, 0. The start cell holds the erupting bubble
		// itself, so it is cooled too.
		Index changeIndex = new Index (0,0);
		bool change = false;

		//播放喷珠动画
		Bubble bubble = boxGrid.Get (startIndex);

		GameObject clip = Instantiate(Resources.Load("PlaySpecial/right"), bubble.gameObject.transform.position, Quaternion.identity) as GameObject;
       
        // The clip moves 120 units left in 0.2 s and is destroyed at 0.21 s, just after the tween.
        clip.transform.DOMoveX(clip.transform.position.x- 120f, 0.2f);
      
        Destroy(clip, 0.21f);
		bullmanger._shooter = null;
		
		for (int i = startIndex.col; i > startIndex.col - 4; i--) {
			if (i < 0) {
				break;
			}

			Bubble bubbleNext = boxGrid.Get (new Index (startIndex.row, i));
			// Color38, Color53 and Color51 are left as they are; empty cells get a new Color38
			// bubble.
			if (bubbleNext != null && bubbleNext.type != Bubble.Type.Color38 && bubbleNext.type != Bubble.Type.Color53 && bubbleNext.type != Bubble.Type.Color51)
			{
				// Untriggered Color34 or Color35 bubbles are not cooled but recorded; only the
				// last one found is kept and triggered after the sweep.
				if (bubbleNext.type == Bubble.Type.Color34 || bubbleNext.type == Bubble.Type.Color35) {//包含其它冰冻珠子
					if (!bubbleNext.isRanged) {
						change = true;
						changeIndex = new Index (startIndex.row,i);
						continue;
					}

				}
				bullmanger.EditBubbleColdType (bubbleNext);
			} else if(bubbleNext == null){
				CreateNewColdBubble (startIndex.row, i);
			}
		}
		
		if (change) {
			CheckEffectByIndex (changeIndex);
		}
	}

	/// <summary>
	/// isRanged is set before removal so that RemoveBubbles does not trigger the same bubble a
	/// second time through CheckEffectByMoveBall3; both blasts include this cell and then drop
	/// whatever is cut loose.
	/// </summary>
	private void CheckEffectByIndex (Index start) {
		Bubble bubble = boxGrid.Get(start);

		if (bubble == null) {
			return;
		}
		if (bubble.type == Bubble.Type.Color34 && !bubble.isRanged) {
			bubble.isRanged = true;
			bullmanger.AddBullBoomEffect(bubble.type,bubble.gameObject.transform.position);
			RangeBoom (start);//炸弹珠
			OnUnlink();
		} else if (bubble.type == Bubble.Type.Color35 && !bubble.isRanged) {
			bubble.isRanged = true;
			bullmanger.AddBullBoomEffect(bubble.type,bubble.gameObject.transform.position);
			HorizontalBoom (start);//横扫珠
			OnUnlink();
		}
	}

	/// <summary>
	/// The first argument is the row and the second the column. The position comes from
	/// Misc.IndexToPosition with the manager's bounds at z -1, not from squares. current_level 2
	/// means SnowBlock needs two hits: the first lowers it to 1 and swaps the sprite, the second
	/// lowers it to 0 and removes it.
	/// </summary>
	public void CreateNewColdBubble (int line_x, int line_y) {
		Bubble bubble = bullmanger.GetOneBubbleAtPosition(Misc.IndexToPosition (bullmanger._boundRect, new Index (line_x, line_y), -1.0f), Bubble.Type.Color38);
		boxGrid.Set(new Index(line_x,line_y), bubble);
		bubble.gameObject.transform.parent = BallOfContain.transform;
		bubble.gameObject.GetComponent<SpriteRenderer>().sprite = bullmanger.getBubbleSprite(Bubble.Type.Color38);
		bubble.current_level = 2;
	}

	//右喷珠
	private void ColdEruptionRight (Index startIndex) {
		// Mirror of the left eruption: start column and up to three to the right. An odd row at
		// column 8 covers only 8 and 9.
		Index changeIndex = new Index (0,0);
		bool change = false;

		//播放喷珠动画
		Bubble bubble = boxGrid.Get (startIndex);
		GameObject clip = Instantiate(Resources.Load("PlaySpecial/left"), bubble.gameObject.transform.position, Quaternion.identity) as GameObject;
        clip.transform.DOMoveX(clip.transform.position.x + 120f, 0.2f);
        Destroy(clip, 0.21f);
		bullmanger._shooter = null;
		
		for (int i = startIndex.col; i < startIndex.col + 4; i++) {
			// The right-hand limit follows the row width: column 10 for even rows, 9 for odd.
			if (startIndex.row % 2 == 0 && i > 10) {
				break;
			}
			if (startIndex.row % 2 != 0 && i > 9) {
				break;
			}

			Bubble bubbleNext = boxGrid.Get (new Index (startIndex.row, i));

			if (bubbleNext != null && bubbleNext.type != Bubble.Type.Color38 && bubbleNext.type != Bubble.Type.Color53 && bubbleNext.type != Bubble.Type.Color51)
			{
				if (bubbleNext.type == Bubble.Type.Color34 || bubbleNext.type == Bubble.Type.Color35) {//包含其它冰冻珠子
					if (!bubbleNext.isRanged) {
						change = true;
						changeIndex = new Index (startIndex.row,i);
						continue;
					}
				}
				bullmanger.EditBubbleColdType (bubbleNext);

			}else if(bubbleNext == null){
				CreateNewColdBubble (startIndex.row, i);
			}
		}
		
		if (change) {
			CheckEffectByIndex (changeIndex);
		}
	}

	//对单个位置施加冰冻，遇到未触发的炸弹或横扫珠时记录下来
	private void ColdBubbleAt (int row, int col, ref bool change, ref Index changeIndex) {
		// Unlike the straight sweeps, this skips no type: every existing bubble other than an
		// untriggered Color34 or Color35 is passed to EditBubbleColdType.
		Bubble bubbleNext = boxGrid.Get (new Index (row, col));
		if (bubbleNext != null) {
			if ((bubbleNext.type == Bubble.Type.Color34 || bubbleNext.type == Bubble.Type.Color35) && !bubbleNext.isRanged) {//包含其它冰冻珠子
				change = true;
				changeIndex = new Index (row, col);
			} else {
				bullmanger.EditBubbleColdType (bubbleNext);
			}
		} else {
			CreateNewColdBubble (row, col);
		}
	}

	//左斜喷
	private void ColdEruptionLeftOblique (Index startIndex) {
		// Four cells up and to the left. Even row 6 col 5 visits (6,5), (5,4), (4,4), (3,3); odd
		// row 5 col 5 visits (5,5), (4,5), (3,4), (2,4). Columns are checked against _col and 0,
		// rows are not checked.
		int _down = 0, _downL = 0, _col = 0;
		bool change = false;
		Index changeIndex = new Index (0,0);

		if (startIndex.row % 2 == 0) {
			_col = 10;
		} else {
			_col = 11;
		}

		//播放喷珠动画
		Bubble bubble = boxGrid.Get (startIndex);
		GameObject clip = Instantiate(Resources.Load("PlaySpecial/rightToLeft"), bubble.gameObject.transform.position, Quaternion.identity) as GameObject;
      	// The clip travels 80 units left and 160 up in 0.2 s.
      	clip.transform.DOMove(new Vector3(clip.transform.position.x -80f, clip.transform.position.y +160f, 0), 0.2f);
        Destroy(clip, 0.21f);
		bullmanger._shooter = null;
		
		if (startIndex.row % 2 == 0) {
			_down = startIndex.row;
			_downL = startIndex.col;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 1;
			_downL = startIndex.col - 1;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 2;
			_downL = startIndex.col - 1;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 3;
			_downL = startIndex.col - 2;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}
		} else {
			_down = startIndex.row;
			_downL = startIndex.col;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 1;
			_downL = startIndex.col;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 2;
			_downL = startIndex.col - 1;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 3;
			_downL = startIndex.col - 1;
			if (_downL < _col && _downL >= 0) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}
		}
		if (change) {
			CheckEffectByIndex (changeIndex);
		}
		bullmanger._shooter = null;

	}

	//右斜喷珠
	private void ColdEruptionRightOblique (Index startIndex) {
		// Mirror of the left oblique. Even row 6 col 5 visits (6,5), (5,5), (4,6), (3,6); odd row
		// 5 col 5 visits (5,5), (4,6), (3,6), (2,7). Columns only grow here, so only the upper
		// bound is checked.
		int _down = 0, _downL = 0, _col = 0;
		bool change = false;
		Index changeIndex = new Index (0,0);

		if (startIndex.row % 2 == 0) {
			_col = 10;
		} else {
			_col = 11;
		}

		//播放喷珠动画
		Bubble bubble = boxGrid.Get (startIndex);
		GameObject clip = Instantiate(Resources.Load("PlaySpecial/leftToRight"), bubble.gameObject.transform.position, Quaternion.identity) as GameObject;
        clip.transform.DOMove(new Vector3(clip.transform.position.x +80f, clip.transform.position.y +160f, 0), 0.2f);
        Destroy(clip, 0.21f);
		bullmanger._shooter = null;
		
		if (startIndex.row % 2 == 0) {
			_down = startIndex.row;
			_downL = startIndex.col;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 1;
			_downL = startIndex.col;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 2;
			_downL = startIndex.col + 1;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 3;
			_downL = startIndex.col + 1;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}
		} else {
			_down = startIndex.row;
			_downL = startIndex.col;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 1;
			_downL = startIndex.col + 1;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 2;
			_downL = startIndex.col + 1;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}

			_down = startIndex.row - 3;
			_downL = startIndex.col + 2;
			if (_downL < _col) {
				ColdBubbleAt (_down, _downL, ref change, ref changeIndex);
			}
		}
		if (change) {
			CheckEffectByIndex (changeIndex);
		}
		bullmanger._shooter = null;

	}

	//左右喷珠
	private void ColdEruptionCenter (Index startIndex) {
		// Plays both clips. The right sweep starts at the own column and the left one at column -
		// 1, so the centre cell is handled once; Color38 is not excluded here, unlike the
		// one-sided sweeps.
		Index changeIndex = new Index (0,0);
		bool change = false;

		//播放喷珠动画
		Bubble bubble = boxGrid.Get (startIndex);
		GameObject clip = Instantiate(Resources.Load("PlaySpecial/right"), bubble.gameObject.transform.position, Quaternion.identity) as GameObject;
        clip.transform.DOMoveX(clip.transform.position.x- 120f, 0.2f);
        Destroy(clip, 0.21f);
		GameObject clip1 = Instantiate(Resources.Load("PlaySpecial/left"), bubble.gameObject.transform.position, Quaternion.identity) as GameObject;
        clip1.transform.DOMoveX(clip1.transform.position.x + 120f, 0.2f);
        Destroy(clip1, 0.21f);

		for (int i = startIndex.col; i < startIndex.col + 4; i++) {

			if (startIndex.row % 2 == 0 && i > 10) {
				break;
			}
			if (startIndex.row % 2 != 0 && i > 9) {
				break;
			}
			Bubble bubbleNext = boxGrid.Get (new Index (startIndex.row, i));

			if (bubbleNext != null && bubbleNext.type != Bubble.Type.Color53 && bubbleNext.type != Bubble.Type.Color51)
			{
				if (bubbleNext.type == Bubble.Type.Color34 || bubbleNext.type == Bubble.Type.Color35) {//包含其它冰冻珠子
					if (!bubbleNext.isRanged) {
						change = true;
						changeIndex = new Index (startIndex.row,i);
						continue;
					}
				}
				bullmanger.EditBubbleColdType (bubbleNext);
			} else if(bubbleNext == null){
				CreateNewColdBubble (startIndex.row, i);
			}
		}
		
		for (int i = startIndex.col - 1; i > startIndex.col - 4; i--) {
			if (i < 0) {
				break;
			}
			Bubble bubbleNext = boxGrid.Get (new Index (startIndex.row, i));

			if (bubbleNext != null && bubbleNext.type != Bubble.Type.Color53 && bubbleNext.type != Bubble.Type.Color51)
			{
				if (bubbleNext.type == Bubble.Type.Color34 || bubbleNext.type == Bubble.Type.Color35) {//包含其它冰冻珠子
					if (!bubbleNext.isRanged) {
						change = true;
						changeIndex = new Index (startIndex.row,i);
						continue;
					}
				}
				bullmanger.EditBubbleColdType (bubbleNext);
			} else if(bubbleNext == null){
				CreateNewColdBubble (startIndex.row, i);
			}
		}
		
		if (change) {
			CheckEffectByIndex (changeIndex);
		}
		bullmanger._shooter = null;

	}

	
	/// <summary>
	/// Removes the bubble at the given cell at once, with no chain or blast, and resets the
	/// manager's fire flags so another shot can be taken.
	/// </summary>
	private void RainBow (Index startIndex) {

		Bubble bubble = boxGrid.Get (startIndex);
		if (bubble != null) {
			bubble.RemoveForDespawn (false);
			boxGrid.Remove (startIndex);
		}
		
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;
	}

	/// <summary>
	/// The cell itself is added to its neighbours; the Next variant leaves it out because
	/// CheckEffectByMoveBall3 has already destroyed and removed it.
	/// </summary>
	private void RangeBoom (Index startIndex) {
		List<Index> range = GetRange (startIndex);		
		range.Add (startIndex);
		RemoveBubbles (range, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
	}
	private void RangeBoomNext (Index startIndex) {
		List<Index> range = GetRange (startIndex);
		RemoveBubbles (range, RemoveType.OtherRemoval);
	}

	/// <summary>
	/// Gethorizontal already contains the cell when it is occupied, so it is listed twice; the
	/// second entry is empty by then and RemoveBubbles skips it.
	/// </summary>
	private void HorizontalBoom (Index startIndex) {
		List<Index> range = Gethorizontal (startIndex);
		range.Add (startIndex);
		RemoveBubbles (range, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
	}
	private void HorizontalBoomNext (Index startIndex) {
		List<Index> range = Gethorizontal (startIndex);
		RemoveBubbles (range, RemoveType.OtherRemoval);
	}
	/// <summary>
	/// The ice bubble and the landing cell are removed in one batch, and the fire flags are reset.
	/// </summary>
	private void IceBlock (Index startIndex , Index startIndex1) {
		List<Index> range = new List<Index>();

		Bubble addBubble = boxGrid.Get (startIndex);

		if (addBubble != null) {
			range.Add (startIndex);
		}

		Bubble addBubble1 = boxGrid.Get (startIndex1);

		if (addBubble1 != null) {
			range.Add (startIndex1);
		}

		RemoveBubbles (range, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;
	}

	/// <summary>
	/// Each hit lowers current_level; a new cold bubble from CreateNewColdBubble starts at 2, so it
	/// changes sprite first and is removed on the second hit.
	/// </summary>
	private void SnowBlock (Index startIndex , Index startIndex1) {
		List<Index> range = new List<Index>();

		Bubble snowBubble = boxGrid.Get (startIndex);
		if (snowBubble != null) {
			snowBubble.current_level --;
			if (snowBubble.current_level <= 0) {
				range.Add (startIndex);
			} else {
				SpriteRenderer sprite = snowBubble.gameObject.GetComponent<SpriteRenderer> ();
				sprite.sprite = bullmanger._bubble_38_0;
			}
		}
		
		Bubble addBubble = boxGrid.Get (startIndex1);
		if (addBubble != null) {
			range.Add (startIndex1);
		}
		RemoveBubbles (range, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;
	}

	/// <summary>
	/// Grants 3 more shots and spawns a pop-up label; the bubble and the landing cell are then
	/// removed together.
	/// </summary>
	private void AddShooterBall (Index startIndex , Index startIndex1) {
		List<Index> range = new List<Index>();

		Bubble snowBubble = boxGrid.Get (startIndex);
		if (snowBubble != null) {
			Instantiate(bullmanger.popNumPrefab);
			range.Add (startIndex);
			CommonDataBubble.current_bull_number += 3;
		}
		
		Bubble addBubble = boxGrid.Get (startIndex1);
		if (addBubble != null) {
			range.Add (startIndex1);
		}
		RemoveBubbles (range, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;
	}

	private void ReduceShooterBall (Index startIndex , Index startIndex1) {
		List<Index> range = new List<Index>();

		Bubble snowBubble = boxGrid.Get (startIndex);
		if (snowBubble != null) {
			UILabel addNum = Instantiate(bullmanger.popNumPrefab);
			addNum.text = "-3";
			range.Add (startIndex);
			// Clamped at zero: 2 remaining shots become -1 and then 0.
			CommonDataBubble.current_bull_number -= 3;
			if (CommonDataBubble.current_bull_number < 0) {
				CommonDataBubble.current_bull_number = 0;
			}
		}
		
		Bubble addBubble = boxGrid.Get (startIndex1);
		if (addBubble != null) {
			range.Add (startIndex1);
		}
		RemoveBubbles (range, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;
	}

	/// <summary>
	/// Mode 1 uses the rotate variant of the shake; every other mode uses the plain one.
	/// </summary>
	private void BullShake (Index index) {
		if (CommonDataBubble.current_game_addType == 1) {
			boxGrid.BullShakeRotate(index, bullmanger._boundRect);
		} else {
			boxGrid.BullShake(index, bullmanger._boundRect);
		}
	}

	//得到可产生连续效果的珠子的方法
	private List<Index> GetChain (Index startIndex)
	{
		// Breadth-first search from the landing cell. The start cell is taken without a type check
		// and the rest must match the shooter's type; cells are marked when queued, so none is
		// listed twice.
		if (bullmanger._shooter == null)
		{
			return null;
		}
		Bubble targetBubble = bullmanger._shooter;
		//获取所需要连接的珠子的类型
		Bubble.Type type = targetBubble.type;
		
		//定义返回列表
		List<Index> chain = new List<Index>();
		//清除访问列表
		ClearVisitedList();
		
		List<Index> queue = new List<Index>();

		queue.Add(startIndex);
		_visited[startIndex.row, startIndex.col] = true;
		while (queue.Count != 0)
		{
			Index pos = queue[0];
			queue.RemoveAt(0);
			
			chain.Add(pos);
			
			Index[] neighbours = Misc.GetNeighbours(pos);
			
			foreach(Index candidate in neighbours)
			{
				if (InNewChain(candidate, type))
				{
					queue.Add(candidate);
					_visited[candidate.row, candidate.col] = true;
				}
			}
		}
		return chain;
	}

	//清除访问List的方法
	private void ClearVisitedList () {
		// Resets the whole shared array; each search must call this before marking, or marks from
		// the previous search would block cells.
		for (int i = 0; i < G.moverows; ++i)
		{
			for (int j = 0; j < G.movecols; ++j)
			{
				_visited[i, j] = false;
			}
		}
	}
	//用于判断周围有无可以消珠的珠子 
	private bool InNewChain (Index next, Bubble.Type type)
	{
		// The cell must be inside the grid, unvisited, occupied and of the given type. The enum
		// default value never matches, so a shooter of that type gives a chain of one cell.
		if (IsIndexValid(next) && _visited[next.row,next.col] == false && boxGrid.Get(next) != null)
		{
			Bubble bubble = boxGrid.Get(next);
			if (type != default(Bubble.Type) && bubble.type == type)
			{
				return true;
			}
		}
		return false;
	}

	//判断位置是否合法
	private bool IsIndexValid (Index index)
	{
		// Bounds of _visited, which every search checks before indexing it.
		return index.row >= 0 && index.row < G.moverows && index.col >= 0 && index.col < G.movecols;
	}

	/// <summary>
	/// 处理移除传入列表的所有珠子操作的方法
	/// </summary>
	/// <param name="bubbles">需要处理的珠子列表</param>
	/// <param name="type">用于判断是于脱钩珠子相关还是消牌时珠子相关的标识符</param>
	public void RemoveBubbles (List<Index> bubbles, RemoveType type)
	{
		// Each entry is looked up again because effects started by earlier entries may already
		// have emptied it.
		for (int i = 0; i < bubbles.Count; ++i) {
			Bubble bubble = boxGrid.Get(bubbles[i]);
			if (bubble == null) {
				continue;
			}

			// A Color15 in the list drops the whole cluster and releases its move slot; later
			// entries then find empty cells.
			if (bubble.type == Bubble.Type.Color15)//炸弹
			{
				dropAllBox();
				dropRotateMove();
			}

			// Untriggered Color34 and Color35 are not removed here directly:
			// CheckEffectByMoveBall3 destroys them and runs their blast, and isRanged is set first
			// so that nested call does not trigger them again.
			if (bubble.type == Bubble.Type.Color34 && !bubble.isRanged) {
				bubble.isRanged = true;
				CheckEffectByMoveBall3(bubbles[i]);
			} else if (bubble.type == Bubble.Type.Color35 && !bubble.isRanged) {
				bubble.isRanged = true;
				CheckEffectByMoveBall3(bubbles[i]);
			} else if(bubble.type == Bubble.Type.Color51){
                // Color51 is destroyed at once, with no animation or fall.
                Destroy(boxGrid.Get(bubbles[i]).gameObject);
                boxGrid.Remove(bubbles[i]);

			} else{
				// Cloud-carrying types release their cloud before the bubble goes.
				if (bubble.type >= Bubble.Type.Color61 && bubble.type <= Bubble.Type.Color68) {
					ReleaseMoveCloud(bubble);
				}

				if (type == RemoveType.UnlinkRemoval) {
					// During an unlink, Color55 and Color56 each count once toward the level
					// target and are destroyed.
					if (!bubble.isRanged && (bubble.type == Bubble.Type.Color55 || bubble.type == Bubble.Type.Color56)) {
						bubble.isRanged = true;
						bullmanger.setTargetCurNum(1);
						Destroy(bubble.gameObject);
					} else {
						if (bubble.type == Bubble.Type.Color57 || bubble.type == Bubble.Type.Color58) {
							bubble.render.enabled = true;
						} else if (bubble.type == Bubble.Type.Color70 || bubble.type == Bubble.Type.Color72) {
							Destroy(bubble.gameObject);
						}
						if (bubble.type == Bubble.Type.Color69 || bubble.type == Bubble.Type.Color71) {
							Destroy(bubble.gameObject);
						}
					}

					// Fall angle: the first bubble gets 15 degrees, the last 165, the rest a
					// random value from 15 to 175, with speed from 100 to 500. A single bubble has
					// i == 0 and gets 15.
					if (bubble.type != Bubble.Type.Color54) {
						FallEffect fall = bubble.gameObject.AddComponent<FallEffect>();
						fall.initialAngle = 0f;
						if (i == 0) {
							fall.initialAngle = 15f;
						} else if (i == bubbles.Count - 1) {
							fall.initialAngle = 165f;
						} else {
							fall.initialAngle = Random.Range(15f, 175f);
						}
						fall.initialVelocity = Random.Range(100f, 500f);
					}
				} else if (type == RemoveType.ChainRemoval) {
					// Each bubble waits i * 0.05 s, so the tenth waits 0.45 s. The clip is picked
					// by list size: up to 4 boom0, 5 to 6 boom1, 7 to 8 boom2, 9 or more boom3.
					if (bubbles.Count <= 4) {
						bubble.BeginRemove (i * 0.05f, bullmanger.boom0);
					}else if (bubbles.Count <= 6) {
						bubble.BeginRemove (i * 0.05f, bullmanger.boom1);
					}else if (bubbles.Count <= 8) {
						bubble.BeginRemove (i * 0.05f, bullmanger.boom2);
					}else{
						bubble.BeginRemove (i * 0.05f, bullmanger.boom3);
					}
				}else{
					if (bubbles.Count <= 4) {
						bubble.BeginRemove (i * 0.05f, bullmanger.boom0);
					}else if (bubbles.Count <= 6) {
						bubble.BeginRemove (i * 0.05f, bullmanger.boom1);
					}else if (bubbles.Count <= 8) {
						bubble.BeginRemove (i * 0.05f, bullmanger.boom2);
					}else{
						bubble.BeginRemove (i * 0.05f, bullmanger.boom3);
					}
				}
				// The grid cell is cleared for every bubble in this branch, so a falling bubble is
				// no longer found by searches even while it is still visible.
				boxGrid.Remove (bubbles[i]);//清除所有网格数据
			}
		}
	}

	/// <summary>
	/// The cloud is detached before DestroySelf and the 1 s fade, so it does not follow the bubble.
	/// </summary>
	private void ReleaseMoveCloud (Bubble bubble) {
		GameObject cloud = bubble.moveColudCh;
		if (cloud) {
			cloud.transform.parent = null;
			bubble.moveColudCh = null;
			cloud.GetComponent<cloudMoveControl>().DestroySelf();
			cloud.GetComponent<SpriteRenderer>().material.DOFade(0f, 1f);
		}
	}

	/// <summary>
	/// The bubble is destroyed and its cell cleared before the blast, then unlinked bubbles drop.
	/// This runs inside an outer RemoveBubbles loop, which then skips the entries emptied here.
	/// </summary>
	private void CheckEffectByMoveBall3 (Index start)
	{
		Bubble bubble = boxGrid.Get (start);
		if (bubble == null) {
			return;
		}	
		if (bubble.type == Bubble.Type.Color34) {
			bullmanger.AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
			Destroy(bubble.gameObject);
			boxGrid.Remove(start);
			RangeBoomNext (start);//范围炸弹 效果
			OnUnlink();
		} else if (bubble.type == Bubble.Type.Color35) {
			bullmanger.AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
			Destroy(bubble.gameObject);
			boxGrid.Remove(start);
			HorizontalBoomNext (start);//横扫 效果
			OnUnlink();
		}
	}

	/// <summary>
	/// Plays the moveToPoint clip and destroys the object passed in.
	/// </summary>
	void BallComeplete (GameObject obj) {
		//播放音效
		Singleton<AudioManager>.Instance.PlaySound (bullmanger.moveToPoint); 
		Destroy(obj);
	}

	/// <summary>
	/// Removes the cluster's own Rigidbody2D, collects every occupied cell, then empties them:
	/// Color34 is destroyed, clouds are released before falling, Color70 and Color72 are destroyed,
	/// and the rest fall.
	/// </summary>
	public void dropAllBox ()
	{
		if (this.gameObject.GetComponent<Rigidbody2D>()) {
			Destroy (this.gameObject.GetComponent<Rigidbody2D> ());
		}

		List<Index> bubbles = new List<Index> ();
		for (int i = 0; i < G.moverows; ++i) {
			for (int j = 0; j < G.movecols; ++j) {
				Index bullIndex = new Index(i,j);
				Bubble bull = boxGrid.Get(bullIndex);
				if (bull != null) {
					bubbles.Add(bullIndex);
				}
			}
		}
		for (int i = 0; i < bubbles.Count; ++i) {
			Bubble bull = boxGrid.Get(bubbles[i]);
			if (bull == null) {
				return;
			}
			if (bull.type == Bubble.Type.Color34) 
			{
				Destroy(bull.gameObject);
			} else if(bull.type >= Bubble.Type.Color61 && bull.type <= Bubble.Type.Color68) 
			{
				ReleaseMoveCloud(bull);
				bull.gameObject.AddComponent<FallEffect>();
			}
			else
			{
				if (bull.type == Bubble.Type.Color70 || bull.type == Bubble.Type.Color72) {
					Destroy(bull.gameObject);
				}
				bull.gameObject.AddComponent<FallEffect>();
			}
			boxGrid.Remove (bubbles[i]);

		}
	}

	/// <summary>
	/// Frees this cluster's slot, then scans moveListEdit from the end for the first positive
	/// entry. Example: [-1, 7, 0] after clearing gives rowOfMoveR 7; with no positive entry it
	/// becomes 0 and move mode ends. The object is destroyed 5 s later.
	/// </summary>
	public void dropRotateMove ()
	{
		bullmanger.moveList[EditMove] = null;
		bullmanger.moveListEdit[EditMove] = -1;

		bool found = false;
		if (bullmanger.moveListEdit.Count > 0) {
			for (int i = bullmanger.moveListEdit.Count - 1; i >= 0; i--) {
				if (bullmanger.moveListEdit[i] > 0) {
					bullmanger.rowOfMoveR = bullmanger.moveListEdit[i];
					found = true;
					break;
				}
			}
		}
		if (!found) {
			bullmanger.rowOfMoveR = 0;
			CommonDataBubble.moveModeAlive = false;
		}
		Destroy (gameObject, 5f);
	}

	/// <summary>
	/// Mode 1 floods from the centre cell, other modes from the top row. Each dropped bubble scores
	/// drops_fraction at the current combo; 3 drops at combo 2 add 3 * drops_fraction[2].
	/// </summary>
	public void OnUnlink()
	{
		List<Index> bubbles;
		if (CommonDataBubble.current_game_addType == 1) {
			bubbles = GetUnlinkedRotate();
		} else {
			bubbles = GetUnlinked();
		}
		RemoveBubbles (bubbles, RemoveType.UnlinkRemoval);
		for (int i = 0; i < bubbles.Count; ++i) {
			bullmanger.ChangeFraction(G.drops_fraction[CommonDataBubble.Combo_number]);
			bullmanger.levelScore.GetComponent<UILabel>().text = CommonDataBubble.current_Fraction.ToString();
		}
	}


	/// <summary>
	/// Anchored only at (0,5): the seed is marked even when empty and the flood spreads through
	/// occupied cells only. A top-row bubble at (0,0) with no occupied path to (0,5) counts as
	/// unlinked.
	/// </summary>
	private List<Index> GetUnlinked ()
	{
		ClearVisitedList();
		List<Index> queue = new List<Index>();
		queue.Add(new Index(0,5));

		_visited[0, 5] = true;

		while (queue.Count != 0)
		{
			Index pos = queue[0];
			queue.RemoveAt(0);
			Index[] neighbours = Misc.GetNeighbours(pos);
			foreach (Index candidate in neighbours)
			{
				if (IsIndexValid(candidate) && _visited[candidate.row, candidate.col] == false
				    && boxGrid.Get(candidate) != null)
				{
					queue.Add(candidate);
					_visited[candidate.row, candidate.col] = true;
				}
			}
		}
		
		List<Index> unlinkedBubbles = new List<Index>();
		for (int i = 0; i < G.moverows; ++i)
		{
			for (int j = 0; j < G.movecols; ++j)
			{
				if (boxGrid.Get(i, j) != null && !_visited[i, j])
				{
					unlinkedBubbles.Add(new Index(i,j));
				}
			}
		}
		return unlinkedBubbles;
	}

	/// <summary>
	/// Results come out in row-major order, which RemoveBubbles uses for the fall angles: the first
	/// gets 15 degrees and the last 165.
	/// </summary>
	public List<Index> GetUnlinkedRotate ()
	{
		ClearVisitedList();
		List<Index> queue = new List<Index>();
		// The rotating cluster's flood is seeded at (4,5), the board's pivot, which is not marked: a
		// bubble there is kept only through a filled neighbour. Cells are marked visited as they are
		// queued.
		queue.Add(new Index(4,5));

		while (queue.Count != 0)
		{
			Index pos = queue[0];
			queue.RemoveAt(0);
			Index[] neighbours = Misc.GetNeighbours(pos);
			foreach (Index candidate in neighbours)
			{
				if (IsIndexValid(candidate) && _visited[candidate.row, candidate.col] == false
				    && boxGrid.Get(candidate) != null)
				{
					queue.Add(candidate);
					_visited[candidate.row, candidate.col] = true;
				}
			}
		}
		
		List<Index> unlinkedBubbles = new List<Index>();
		for (int i = 0; i < G.moverows; ++i)
		{
			for (int j = 0; j < G.movecols; ++j)
			{
				if (boxGrid.Get(i, j) != null && !_visited[i, j])
				{
					unlinkedBubbles.Add(new Index(i,j));
				}
			}
		}
		return unlinkedBubbles;
	}

	/// <summary>
	/// Returns true only when the shooter's own effect removed something, which makes StopBubble
	/// skip chain matching. Color12 always counts as removed; types other than Color11 to Color14
	/// return false.
	/// </summary>
	private bool CheckShootBull (Index index, Vector3 pos) {
		bool removed = false;
		
		if (bullmanger._shooter == null) {
			return removed;
		}

		switch (bullmanger._shooter.type)
		{
			case Bubble.Type.Color11:
				List<Index> clerarlist = GetClearobstacles (index);

				Singleton<AudioManager>.Instance.PlaySound (bullmanger.boom_clean);

				RemoveBubbles (clerarlist, RemoveType.OtherRemoval);
				if (clerarlist.Count > 0) {
					removed = true;
				}
				break;
			case Bubble.Type.Color12:
				GetWithball (index);
				Singleton<AudioManager>.Instance.PlaySound (bullmanger.boom_color);
				removed = true;
				break;
			case Bubble.Type.Color13:
				// The range is computed before the landing bubble is removed, because
				// GetDoubleRange measures distances from that bubble's position. The landing cell
				// is in the range too, but is empty by then and skipped.
				List<Index> doub = GetDoubleRange (index);
				if (boxGrid.Get(index)) {
					boxGrid.Get(index).RemoveForDespawn(true);
					boxGrid.Remove(index);
				}

				bullmanger.createEffect (G.effect_boom3, pos);

				Singleton<AudioManager>.Instance.PlaySound (bullmanger.boom_blast);
				RemoveBubbles (doub, RemoveType.OtherRemoval);
				if (doub.Count > 0) {
					removed = true;
				}
				break;
			case Bubble.Type.Color14:
				List<Index> hor = Gethorizontal (index);

				//点击后产生的效果
				bullmanger.createEffect(G.effect_Lightning, pos);
				
				Singleton<AudioManager>.Instance.PlaySound (bullmanger.boom_transverse);
				RemoveBubbles (hor, RemoveType.OtherRemoval);
				if (hor.Count > 0) {
					removed = true;
				}
				break;
		}
		return removed;
	}

	/// <summary>
	/// Walks from the landing row up through the next nine rows, stopping at row 0. Even start
	/// (6,4): even rows give col 4, odd rows cols 4 and 3, so (6,4), (5,4), (5,3), (4,4) and so on
	/// up to (0,4). Odd starts use cols c and c+1 on even rows. Color15 and empty cells are left
	/// out.
	/// </summary>
	private List<Index> GetClearobstacles (Index startIndex) {
		List<Index> range = new List<Index>();
		if (startIndex.row % 2 == 0) {
			for (int ii = startIndex.row; ii >= startIndex.row - 9; ii--) {
				if (ii < 0) {
					break;
				}
				if (ii % 2 == 0) {
					if (startIndex.col < 10) {
						Bubble bubble = boxGrid.Get (new Index (ii, startIndex.col));
						if (bubble != null && bubble.type != Bubble.Type.Color15) {
							range.Add (new Index (ii, startIndex.col));
						}
					}
				} else {
					if (startIndex.col < 11) {
						Bubble bubble = boxGrid.Get (new Index (ii, startIndex.col));
						if (bubble != null && bubble.type != Bubble.Type.Color15) {
							range.Add (new Index (ii, startIndex.col));
						}
					}
					if (startIndex.col - 1 >= 0 && startIndex.col - 1 < 11) {
						Bubble bubble = boxGrid.Get (new Index (ii, startIndex.col - 1));
						if (bubble != null && bubble.type != Bubble.Type.Color15) {
							range.Add (new Index (ii, startIndex.col - 1));
						}
					}
				}
			}
		} else {
			for (int ii = startIndex.row; ii >= startIndex.row - 9; ii--) {
				if (ii < 0) {
					break;
				}
				if (ii % 2 == 0) {
					if (startIndex.col < 10) {
						Bubble bubble = boxGrid.Get (new Index (ii, startIndex.col));
						if (bubble != null && bubble.type != Bubble.Type.Color15) {
							range.Add (new Index (ii, startIndex.col));
						}
					}
					if (startIndex.col + 1 < 10) {
						Bubble bubble = boxGrid.Get (new Index (ii, startIndex.col + 1));
						if (bubble != null && bubble.type != Bubble.Type.Color15) {
							range.Add (new Index (ii, startIndex.col + 1));
						}
					}
				} else {
					if (startIndex.col < 11) {
						Bubble bubble = boxGrid.Get (new Index (ii, startIndex.col));
						if (bubble != null && bubble.type != Bubble.Type.Color15) {
							range.Add (new Index (ii, startIndex.col));
						}
					}
				}
			}
		}
		return range;
	}

	/// <summary>
	/// For each neighbour, except Color55, Color56 and Color57, its whole same-type group is
	/// removed; later neighbours of a group already removed are empty and skipped. The landing cell
	/// goes last.
	/// </summary>
	private void GetWithball (Index startIndex) {
		List<Index> range = GetRange (startIndex);
		
		for (int i = 0; i < range.Count; ++i) {
			if (boxGrid.Get(range[i]) == null || boxGrid.Get(range[i]).type == Bubble.Type.Color55 || boxGrid.Get(range[i]).type == Bubble.Type.Color56 || boxGrid.Get(range[i]).type == Bubble.Type.Color57)
			{
				continue;
			}
			
			List<Index> chain = GetWithChain(range[i]);
			if (chain != null)
			{
				RemoveBubbles (chain, RemoveType.OtherRemoval);
			}
		}
		
		List<Index> np = new List<Index>();
		np.Add(startIndex);
		RemoveBubbles (np, RemoveType.OtherRemoval);
	}

	/// <summary>
	/// Up to six neighbours, in the order left, right, lower diagonal, below, upper diagonal,
	/// above. Even rows use the diagonal at c-1, odd rows at c+1; even (2,4) gives (2,3), (2,5),
	/// (3,3), (3,4), (1,3), (1,4). Empty cells and Color15 are left out.
	/// </summary>
	private List<Index> GetRange (Index startIndex)
	{
		List<Index> list = new List<Index>();

		if (startIndex.col - 1 >= 0) {
			Bubble b = boxGrid.Get(new Index (startIndex.row, startIndex.col - 1));
			if (b != null &&  b.type != Bubble.Type.Color15)
			{
				list.Add (new Index ( startIndex.row, startIndex.col - 1));
			}
		}
		if (startIndex.col + 1 < G.movecols) {
			Bubble b = boxGrid.Get(new Index (startIndex.row, startIndex.col + 1));
			if (b != null &&  b.type != Bubble.Type.Color15)
			{
				list.Add (new Index (startIndex.row, startIndex.col + 1));
			}
		}
		
		if (startIndex.row % 2 == 0) {
			if (startIndex.col - 1 >= 0) {
				Bubble b = boxGrid.Get(new Index (startIndex.row + 1, startIndex.col - 1));
				if (b != null &&  b.type != Bubble.Type.Color15)
				{
					list.Add (new Index (startIndex.row + 1, startIndex.col - 1));
				}
			}
		} else {
			if (startIndex.col + 1 < G.movecols) {
				Bubble b = boxGrid.Get(new Index (startIndex.row + 1, startIndex.col + 1));
				if (b != null &&  b.type != Bubble.Type.Color15)
				{
					list.Add (new Index (startIndex.row + 1, startIndex.col + 1));
				}
			}
		}
		
		Bubble b1 = boxGrid.Get(new Index (startIndex.row + 1, startIndex.col));
		if (b1 != null &&  b1.type != Bubble.Type.Color15)
		{
			list.Add (new Index (startIndex.row + 1, startIndex.col));
		}

		if (startIndex.row % 2 == 0) {
			if (startIndex.col - 1 >= 0 && startIndex.row - 1 >= 0) {
				Bubble b = boxGrid.Get(new Index (startIndex.row - 1, startIndex.col - 1));
				if (b != null &&  b.type != Bubble.Type.Color15)
				{
					list.Add (new Index (startIndex.row - 1, startIndex.col - 1));
				}
			}
		} else {
			if (startIndex.col + 1 < G.movecols && startIndex.row - 1 >= 0) {
				Bubble b = boxGrid.Get(new Index (startIndex.row - 1, startIndex.col + 1));
				if (b != null &&  b.type != Bubble.Type.Color15)
				{
					list.Add (new Index (startIndex.row - 1, startIndex.col + 1));
				}
			}
		}
		
		if (startIndex.row - 1 >= 0) {
			Bubble  b = boxGrid.Get(new Index (startIndex.row - 1, startIndex.col));
			if (b != null &&  b.type != Bubble.Type.Color15)
			{
				list.Add (new Index (startIndex.row - 1, startIndex.col));
			}
		}

		return list;
	}

	private List<Index> GetWithChain (Index startIndex)
	{
		// Same search as GetChain, but the type comes from the bubble at the start cell; an empty
		// start cell returns null.
		Bubble bubble = boxGrid.Get(startIndex);
		
		if (bubble == null)
		{
			return null;
		}
		
		Bubble.Type type = bubble.type;
		
		//定义返回列表
		List<Index> chain = new List<Index>();
		//清除访问列表
		ClearVisitedList();

		List<Index> queue = new List<Index>();

		queue.Add(startIndex);
		_visited[startIndex.row, startIndex.col] = true;
		while (queue.Count != 0)
		{
			Index pos = queue[0];
			queue.RemoveAt(0);
			
			chain.Add(pos);
			
			Index[] neighbours = Misc.GetNeighbours(pos);
			
			foreach(Index candidate in neighbours)
			{
				if (InNewChain(candidate, type))
				{
					queue.Add(candidate);
					_visited[candidate.row, candidate.col] = true;
				}
			}
		}
		return chain;
	}

	private List<Index> GetDoubleRange (Index startIndex) {
		List<Index> range = new List<Index>();

		// A bubble must be at startIndex, since every distance is measured from its world
		// position.
		Bubble colse = boxGrid.Get (startIndex);

		// Only rows from two above to two below are scanned; the distance test then keeps the
		// first ring at 2r and the second ring at about 3.46r and 4r, while 6r is too far.
		for (int iArray = startIndex.row-2; iArray <= startIndex.row + 2; iArray ++) {
			if (iArray < 0 || iArray >= G.moverows) {
				continue;
			}
			int _cols = 0;
			if (iArray % 2 == 0) {
				_cols = 10;
			} else {
				_cols = 11;
			}
			for (int i = 0; i < _cols; ++i) {
				Bubble bullet = boxGrid.Get(new Index(iArray, i));
				if (bullet != null && IsDoubleRangeCloseEnough (bullet.gameObject.transform.position, colse.gameObject.transform.position)) {
					if (bullet.type != Bubble.Type.Color15) {//不消除不可消除的珠子
						range.Add (new Index (iArray, i));
					}
				}
			}
		}

		return range;
	}

	private bool IsDoubleRangeCloseEnough(Vector3 pos1, Vector3 pos2)
	{
		float dx = pos1.x - pos2.x;
		float dy = pos1.y - pos2.y;
		// Compares squared distances, so the limit is 16r².
		return dx * dx + dy * dy <= 4 * G.radius * (4 * G.radius);
	}

	private List<Index> Gethorizontal (Index startIndex) {
		List<Index> range = new List<Index>();

		// The whole row, start cell included, minus empty cells and Color15.
		for (int i = 0; i < G.movecols; ++i) {
			Bubble bullet1 = boxGrid.Get(new Index(startIndex.row , i));

			if (bullet1 != null && bullet1.type != Bubble.Type.Color15)
			{
				range.Add (new Index (startIndex.row , i));
			}
		}
		return range;
	}

	public bool IsCollidingOthers(Vector3 shooterPosition, float epsilon)
	{
		// Scans the manager's main grid, not this cluster, from MaxRow down through 12 more rows,
		// clamped at 0; MaxRow 20 covers rows 20 to 8.
		int lowest = bullmanger._grid.MaxRow - 12 < 0 ? 0 : bullmanger._grid.MaxRow - 12;
		for (int i = bullmanger._grid.MaxRow; i >= lowest; i--)
		{
			for (int j = 0; j < G.cols; ++j)
			{
				Bubble bubble = bullmanger._grid.Get(i, j);
				if (bubble != null)
				{
					Vector3 bubblePos = bubble.transform.position;
					if (IsCloseEnough(shooterPosition, bubblePos, epsilon))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	private bool IsCloseEnough(Vector3 pos1, Vector3 pos2, float collisionEpsilon)
	{
		float dx = pos1.x - pos2.x;
		float dy = pos1.y - pos2.y;
		// Squared form of distance <= 2r * epsilon, so epsilon 1 means the two circles touch.
		return dx * dx + dy * dy <= 2 * G.radius * collisionEpsilon * (2 * G.radius * collisionEpsilon);
	}
	private void checkTop()
	{
		// Only in mode 2; an empty row 0 is logged and nothing else changes.
		bool existBubble = false;
		if(CommonDataBubble.current_game_addType == 2){
			///判断顶部是否为空
			for (int j = 0; j < G.movecols; ++j)
			{
				Bubble bubble = boxGrid.Get(new Index(0, j));
				if (bubble == null) {
					continue;
				}
				existBubble = true;
				break;
			}
			if (!existBubble)
			{
				Debug.Log("Top is clean");
			}
		}
	}
	public int GetMax_boxCross () {							//仅用于判断方块消除后的底部问题
		// Reads the marks left by whichever search ran last and returns the lowest marked row plus
		// one. If row 7 was the lowest marked, it returns 8 and sets G.rowsMoveData to 8; with
		// nothing below row 0 marked it returns 1 and leaves G.rowsMoveData unchanged.
		int row = 0;
        for (int i = 0; i < G.moverows; ++i)
        {
            for (int j = 0; j < G.movecols; ++j)
            {
                if (_visited[i,j] && row < i)
                {
                    row = i;
                }
            }
        }
        if (row != 0) {
            G.rowsMoveData = row + 1;
		}
		return row + 1;
	}

    /*
     * 根据消除手里所剩下的珠子类型
     * 插入到当前样式和珠子类型中
     */
    public List<Bubble.Type> getBoxType(List<Bubble.Type> all) {

        // Only in mode 1 and when the main grid's MaxRow is at most rowOfMoveR + 4. Adds types up
        // to Color8 from this cluster's lower rows into all, which is changed in place and also
        // returned. With boxGrid.MaxRow 9 the rows read are 8 to 6 up to level 5 and 8 to 2 after
        // it; G.gameTypeFour reads every row.
        if (CommonDataBubble.current_game_addType == 1 && bullmanger._grid.MaxRow <= bullmanger.rowOfMoveR + 4) {
			int largest = 0;
			int minimum = 0;
			if(CommonDataBubble.current_game_type == G.gameTypeFour){
				largest = G.moverows;
				minimum = 0;
			}else{
				largest = boxGrid.MaxRow;
				if(CommonDataBubble.level_number <=5 ){
					minimum = largest - 3 >= 0 ? largest - 3 : 0;
				}else{
					minimum = largest - 7 >= 0 ? largest - 7 : 0;
				}
			}
			for (int i = largest - 1; i >= minimum; i--)
			{
				for (int j = 0; j < G.movecols; ++j) {
					Bubble bulls = boxGrid.Get(i, j);
					if (bulls != null) {
						Bubble.Type type = bulls.type;
						// Relies on enum order: only types whose value is at most Color8 are
						// added, and each only once.
						if(!all.Contains(type) && bulls.type <= Bubble.Type.Color8){
							all.Add(type);
						}
					}
				}
			}
        }
        return all;
    }

	/// <summary>
	/// ChainRemoval and OtherRemoval play the same size-based clips; UnlinkRemoval makes bubbles
	/// fall and applies the per-type unlink rules.
	/// </summary>
	public enum RemoveType
	{
		ChainRemoval = 0,
		UnlinkRemoval = 1,
		OtherRemoval = 2
	}
}
