/*
 * Builds a staggered grid of backing squares and bubbles from level data, then resolves what
 * happens each time a shot lands on it. startCreate sizes the grid for the current add type,
 * clears the old squares and calls LoadData. StopBubble runs once per landing: it tries the
 * shooter's power in CheckShootBull, otherwise runs the same-colour chain in OnChain and the
 * neighbour handlers, and then OnUnlink drops bubbles cut off from the anchor cell. RemoveBubbles
 * is the shared removal path, and by bubble type it re-enters blasts, rescues and further unlink
 * passes. The _visited array is shared by every flood fill, and GetMaxCol and GetMax_boxCross read
 * whatever the last fill left in it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Random = UnityEngine.Random;

public class CreateMesh : MonoBehaviour {

	/// <summary>
	/// Instantiated once per backing square in LoadData. The prefab needs a MoveMode component,
	/// because LoadData writes boxRow and boxCol into it without a null check.
	/// </summary>
	public GameObject boxPrefab;


	/// <summary>
	/// Screen-space point computed in StopBubble and passed only to Round.RotateMove.
	/// </summary>
	private Vector3 setPoint1;

    /// <summary>
    /// Object whose BubbleManager is fetched in startCreate; nearly every method here goes through
    /// that manager.
    /// </summary>
    public GameObject control;
    /// <summary>
    /// Set in startCreate, so startCreate has to run before LoadData, StopBubble or any effect
    /// method, since all of them dereference it.
    /// </summary>
    private BubbleManager bullmanger;
	/// <summary>
	/// Parent transform for every bubble this class creates: level bubbles, AddBull fillers and
	/// cold bubbles.
	/// </summary>
	public GameObject BallOfContain;
	/// <summary>
	/// StopBubble reads this bubble's row, col and position as the landing cell of the shot.
	/// </summary>
	public Bubble checkBall;
	/// <summary>
	/// Row and column store of placed bubbles; startCreate replaces any assigned value with this
	/// object's MoveBubbleGrid component.
	/// </summary>
	public MoveBubbleGrid boxGrid;

	/// <summary>
	/// One flag per cell, sized G.moverows by G.movecols in startCreate. Every flood fill clears
	/// and refills it, so its contents only mean something right after the most recent fill.
	/// </summary>
	private bool[,] _visited;
	/// <summary>
	/// Fetched in startCreate and used only when current_game_addType is 1.
	/// </summary>
	private RoundedMoveLevel Round;


	/// <summary>
	/// Emptied by startCreate in add type 2.
	/// </summary>
	public List<GameObject> hinges;

	/// <summary>
	/// Cached in Start from ColliderOne and ColliderTwo; GetMaxCol rewrites their size and offset.
	/// </summary>
	private BoxCollider2D Box2D1;
	private BoxCollider2D Box2D2;


	public GameObject ColliderOne;
	public GameObject ColliderTwo;

	/// <summary>
	/// Scratch values for GetMaxCol: they start as column indices and end as world widths.
	/// </summary>
	private float maxCol;
	private float minCol;
	private float maxRow;
	private float minRow;
	/// <summary>
	/// Reused vectors for writing collider sizes and offsets.
	/// </summary>
	private Vector2 maxCollide;
	private Vector2 minCollide;

	/// <summary>
	/// Added to the type of the bubble a cloud moves onto in CheckMoveCloud, and subtracted 0.7
	/// seconds later by EditTypeOfBubble from the bubble the cloud leaves.
	/// </summary>
	private const int EditType = 60;
   
    /// <summary>
    /// Squares in creation order, row by row. GetSquare finds a square by arithmetic on this order,
    /// so LoadData's loop order and the slot it skips in odd rows must not change.
    /// </summary>
    public List<GameObject> squares = new List<GameObject>();
    /// <summary>
    /// Reused scratch position for square placement.
    /// </summary>
    private Vector3 setPoint = Vector3.zero;
    /// <summary>
    /// Reused holder for the landing cell, overwritten at every StopBubble call.
    /// </summary>
    private Index indexBubble = new Index(0, 0);

	private GameObject saveAni;
	/// <summary>
	/// World target that rescue animations fly to in SaveAnimalFriend.
	/// </summary>
	public Transform SavaAnimationEndPos;
	

    /// <summary>
    /// Caches both box colliders. ColliderOne and ColliderTwo must be assigned before the scene
    /// starts, or GetComponent throws here.
    /// </summary>
    void Start()
    {
        Box2D1 = ColliderOne.GetComponent<BoxCollider2D>();
        Box2D2 = ColliderTwo.GetComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Entry point for building a level. It fetches the grid, the rotation helper and the manager,
    /// sets the grid dimensions and allocates _visited with them, then empties the grid and the old
    /// squares. Only after that does it load the level, because LoadData and the flood fills index
    /// by G.moverows and G.movecols.
    /// </summary>
    public void startCreate()
    {
		boxGrid = GetComponent<MoveBubbleGrid> ();
		Round = gameObject.GetComponent<RoundedMoveLevel> ();
		bullmanger = control.GetComponent<BubbleManager>();

		// Add type 1 uses a 12 by 11 board and every other type a 100 by 11 board; the column
		// count is the same in both.
		if (CommonDataBubble.current_game_addType == 1) {
			G.moverows = 12;
			G.movecols = 11;
		} else {
			G.moverows = 100;
			G.movecols = 11;
		}

		if (CommonDataBubble.current_game_addType == 2) {
			hinges.Clear ();
		}

		// Allocated after the dimensions are set, because ClearVisitedList and IsIndexValid walk
		// the same bounds; reallocating also discards flags left from an earlier level.
		_visited = new bool[G.moverows, G.movecols];
		boxGrid.ResetBox ();
        ResetSquare();

		LoadData();
    }

    //將所有舊的背板清掉
    public void ResetSquare()
    {
        // The list is replaced rather than cleared, and then the old objects are destroyed. The
        // tag search covers the whole scene, not only children of this object, and Unity's Destroy
        // takes effect at the end of the frame.
        squares = new List<GameObject>();
        GameObject[] gos = GameObject.FindGameObjectsWithTag("box");
        for (int i = 0; i < gos.Length; ++i)
        {
            if (gos[i])
            {
                Destroy(gos[i]);
            }
        }

		// In add type 1 the rotation helper is reset together with the squares.
		if (CommonDataBubble.current_game_addType == 1) {
			gameObject.GetComponent<RoundedMoveLevel> ().Reset ();
		}
    }

    // reset then get from save data
    public void StopBubble()
    {
        // check ball 在 box中的位置
		Vector3 currentPosition = checkBall.gameObject.transform.position;
        // The landing cell comes from checkBall's own row and col, so those fields must already
        // hold the cell where the shot settled.
        indexBubble.row = checkBall.row;
        indexBubble.col = checkBall.col;

		// Converts the shoot point's local position through the main camera; the result is used
		// only by the add type 1 rotation below.
		setPoint1 = Camera.main.WorldToScreenPoint (bullmanger.shoot_point.transform.localPosition);

		// The rotating board turns before any matching, so the chain and unlink checks see the
		// board after the move.
		if (CommonDataBubble.current_game_addType == 1) {
			Round.RotateMove(setPoint1, currentPosition, bullmanger._boundRect, boxGrid);
		}

		// check 有沒有必殺技
		if (!CheckShootBull (indexBubble, currentPosition) && bullmanger._shooter != null) {

			// Order matters here. OnChain first removes the match or shakes the board, then
			// CheckFixedBull reacts to special neighbours, and CheckFixedSpecialBull runs last.
			// Most CheckFixedBull handlers set _shooter to null, which makes AddBull in
			// CheckFixedSpecialBull return early.
			OnChain (indexBubble);
			CheckFixedBull (indexBubble);
			CheckFixedSpecialBull (indexBubble);


		}



        // 刪除漂浮球
        OnUnlink(); 

		// Add type 1 recomputes its move distance and add type 2 resets its layers, after the
		// removals, so both see the final board.
		if (CommonDataBubble.current_game_addType == 1) {
			bullmanger.GetMoveDistance ();
		}
		if (CommonDataBubble.current_game_addType == 2) {
			bullmanger.resetLayerBuyAdd ();
		}

        // The landed shot loses its Rigidbody2D and its CircleCollider2D, so it no longer moves or
        // collides as a physics body. Each is checked first, since the shooter or the component
        // may already be gone.
        if (bullmanger._shooter) {
			if (bullmanger._shooter.GetComponent<Rigidbody2D> ()) {
				Destroy (bullmanger._shooter.GetComponent<Rigidbody2D> ());
			}
		}
        if (bullmanger._shooter)
        {
			if (bullmanger._shooter.GetComponent<CircleCollider2D>()) {
				Destroy (bullmanger._shooter.GetComponent<CircleCollider2D> ());
			}
		}
        

        // The shooter is cleared before the manager loads the next one. GetMaxCol comes last
        // because it reads _visited as the flood fill in OnUnlink left it.
        bullmanger._shooter = null;
        bullmanger.LoadShooterBubble();
        GetMaxCol();

    }

    /// <summary>
    /// Starts the timed removal of each live object in the list, with a fixed 0.05 second delay and
    /// the boom0 sound. Entries are cast to GameObject, and destroyed ones fail the Unity bool
    /// check and are skipped.
    /// </summary>
    private void destroy(ArrayList b)
    {
        foreach (GameObject bubble in b)
        {
            if (bubble)
            {
                // Layer 0 is set before the removal begins.
                bubble.layer = 0;
                Bubble script = bubble.GetComponent<Bubble>();
                script.BeginRemove(0.05f, bullmanger.boom0);
            }
        }
    }


	/// <summary>
	/// Lays out the backing squares and places the level's bubbles. The outer variable col runs
	/// over rows and the inner variable line over columns. Even rows get 11 squares and odd rows
	/// 10, shifted right by G.radius, which makes the board staggered.
	/// </summary>
	public void LoadData()
    {
		// 取得泡泡關卡設計數值
		float posX = 0;
		float posStartX = 0;
		float posY = 0;

		// posY is sqrt(3) times 4.5 radii in add type 1 and one radius otherwise, so row 0 sits at
		// a larger y in add type 1. Both types start the columns 10 radii left of this object's
		// origin.
		if (CommonDataBubble.current_game_addType == 1) {
			posStartX = -G.radius * 10;
			posY = Mathf.Sqrt (3) * G.radius * 4.5f;
		} else {
			posStartX = -G.radius * 10;
			posY = G.radius;
		}

      
 		// 每關資料
		LevelsMove levelsData = new LevelsMove();
		// Loads the data for the current level number and then takes entry 0 of what was loaded.
		levelsData.LoadLevelData(CommonDataBubble.level_number);

		// 第0關資料
		LevelDataMove levelData = levelsData.GetLevel(0);

        for (int col = 0; col < G.moverows; col++)
        {
            for (int line = 0; line < G.movecols; line++)
            { 
                if (col % 2 == 0)
                    posX = 0;
                else
                    posX = G.radius;

                // Both branches build the same square; the else condition only leaves out column
                // 10 in odd rows. Example with G.radius 10 in add type 2: row 1, column 2 goes to
                // x = -100 + 40 + 10 = -50 and y = 10 - 10 - 17.32 = -17.32.
                if (col % 2 == 0)
                {

                    // 泡泡背板設定
                    GameObject box = Instantiate(boxPrefab);

                    // Each row steps down in y by sqrt(3) times the radius, the vertical spacing
                    // of touching circles in a staggered grid, and each column steps right in x by
                    // one diameter.
                    setPoint.Set(posStartX + line * G.radius * 2 + posX, posY - G.radius - Mathf.Sqrt(3) * G.radius * col, 0);
                    box.transform.parent = transform;
                    box.transform.localPosition = setPoint;
                    box.name = box.name + col + line;

                    // The square records its own row and column, so other components can map it
                    // back to a cell.
                    box.GetComponent<MoveMode>().boxRow = col;
                    box.GetComponent<MoveMode>().boxCol = line;

                    squares.Add(box);
                }
                else if (line != 10)
                {
                    // 泡泡背板設定
                    GameObject box = Instantiate(boxPrefab);

                    setPoint.Set(posStartX + line * G.radius * 2 + posX, posY - G.radius - Mathf.Sqrt(3) * G.radius * col, 0);
                    box.transform.parent = transform;
                    box.transform.localPosition = setPoint;
                    box.name = box.name + col + line;

                    box.GetComponent<MoveMode>().boxRow = col;
                    box.GetComponent<MoveMode>().boxCol = line;

                    squares.Add(box);
                }
                

                // 檢查關卡資料中，在此背板上是否要建立泡泡
                // 如果不用建立就跳掉
                string typeGetString = levelData.data[col, line];

                // A dash or an empty string marks a cell with no bubble. Anything else must parse
                // as an integer, because Int32.Parse below throws on other text.
                if (typeGetString != "-" && typeGetString != "-" && typeGetString != string.Empty)
                {
                    // 取得此背板的CUBE在scene中的結算座標
                    GameObject square = GetSquare(col, line);
                    // 產生泡泡
                    Bubble ball = bullmanger.GetOneBubbleAtPosition(square.transform.position, Bubble.CharToType(typeGetString));
                    ball.gameObject.transform.parent = BallOfContain.transform;
                    ball.tag = "moveball";
                    ball.gameObject.layer = G.DefaultLayer;

                    ball.row = col;
                    ball.col = line;
                    // Cell codes above 100 also get a CircleCollider2D.
                    if (System.Int32.Parse(typeGetString) > 100)
                    {

                        ball.gameObject.AddComponent<CircleCollider2D>();
                    }

                    // Color54, Color59 and Color60 bubbles are also listed in the manager's
                    // ball_monster_list.
                    if (ball.type == Bubble.Type.Color54 || ball.type == Bubble.Type.Color59 || ball.type == Bubble.Type.Color60) {
						bullmanger.ball_monster_list.Add (ball);
					}

                    // 將泡泡放到泡泡背板陣列資料庫中
                    boxGrid.Set(col, line, ball);
                    
                }
            }
        }
    }

    /// <summary>
    /// 取得此背板在scene中的座標
    /// </summary>
    /// <returns>The square.</returns>
    /// <param name="row">Row.</param>
    /// <param name="col">Col.</param>
    public GameObject GetSquare(int row, int col)
    {
        // Counts the odd rows above the requested row, since each of them holds one square fewer
        // than an even row. The index matches LoadData's order only when G.cols equals the 11
        // squares of an even row. Example: row 3, column 2 has one odd row above it (row 1), so
        // the index is 3 * 11 + 2 - 1 = 34, right after the 11 + 10 + 11 = 32 squares of rows 0 to
        // 2.
        int rowCount = 0;
        for (int i = row - 1; i >= 0; --i)
        {
            if (i % 2 != 0)
                rowCount++;
        }
        return squares[(row * G.cols) + col - rowCount];
    }

    


    /// <summary>
    ///*BeginChain 消
    /// </summary>
    private void OnChain(Index index)
    {
        // GetChain returns null when there is no shooter, which ends the method without touching
        // the combo. The chain always contains the landing cell itself, so two matching neighbours
        // are enough to reach three.
        List<Index> _chainList = GetChain(index);
        if (_chainList == null)
            return;
        if (_chainList.Count >= 3)  // 判斷3顆以上同顏色就消除
        {
            // 種類碰撞爆炸前 先判斷種類增加combo數字直
			if (CommonDataBubble.Combo_number < 5) {
				// Combo_number rises by one per successful match and never passes 5 here.
				CommonDataBubble.Combo_number++;
			}

			// Example: a second match in a row makes the combo 2, which sends 2 to the reward
			// display and plays no spoken clip; a third match makes it 3 and plays the cool clip.
			if (CommonDataBubble.Combo_number >= 2) {
				bullmanger.rewardChangeScri.setValue (CommonDataBubble.Combo_number);
			}

            // Combo == 5
            if (CommonDataBubble.Combo_number == 5)
            {
				// Reaching five in a row grants the combo reward only from level 3 on.
				if (CommonDataBubble.level_number >= 3) {
					CommonDataBubble.Combo_RewardBull = 1;
					Singleton<GameDataManager>.Instance.setBatterNumber ();
                   
				}

            }

            if (CommonDataBubble.Combo_number == 3)
            {
                Singleton<AudioManager>.Instance.PlaySound(bullmanger.cool);
            }
            else if (CommonDataBubble.Combo_number == 4)
            {
                Singleton<AudioManager>.Instance.PlaySound(bullmanger.good);
            }
            else if (CommonDataBubble.Combo_number > 4)
            {
                Singleton<AudioManager>.Instance.PlaySound(bullmanger.greate);
                
            }


            // The neighbour conversions run while the chain bubbles are still in the grid, so
            // GetRange around each chain cell sees the board before removal.
            for (int i = 0; i < _chainList.Count; ++i)
            {
                // 方塊增減反應
                CheckbundleBull(_chainList[i]);
            }

            RemoveBubbles(_chainList, RemoveType.ChainRemoval);
            //increase BallScore

			for (int i=0; i < _chainList.Count; ++i) {
				// The fraction tables are indexed with the current combo. Example: four bubbles at
				// combo 2 add destroy_fraction[2] four times and then additional_reward[2] once.
				bullmanger.ChangeFraction (G.destroy_fraction [CommonDataBubble.Combo_number]);
			}

			bullmanger.ChangeFraction (G.additional_reward [CommonDataBubble.Combo_number]);
			// A full combo of 5 wraps to 0 only after it has been scored.
			if (CommonDataBubble.Combo_number == 5) {
				CommonDataBubble.Combo_number = 0;
			}

			bullmanger.levelScore.GetComponent<UILabel> ().text = CommonDataBubble.current_Fraction.ToString();

        }
        else
        {
            // A miss resets the combo and the reward display, shakes the neighbours of the landing
            // cell and plays the stick sound.
            CommonDataBubble.Combo_number = 0;
			bullmanger.rewardChangeScri.setValue (0);
            BullShake(index);
            Singleton<AudioManager>.Instance.PlaySound(bullmanger.stickClip);
            
        }
    }

	/// <summary>
	/// Converts wrapped or shielded neighbours of one chain cell into their plain colours, or
	/// recolours a Color33 neighbour to the shooter's colour. An empty neighbour is skipped, so the
	/// neighbours after it are still handled.
	/// </summary>
	private void CheckbundleBull(Index startIndex) {
        // The neighbour list is taken once, before any conversion, and is not rebuilt after
        // ChangeColors changes a bubble.
        List<Index> _indexList = GetRange(startIndex);

        for (int i = 0; i < _indexList.Count; ++i)
        {
            Bubble _bubbleOne = boxGrid.Get(_indexList[i]);
            

            if (_bubbleOne == null)
            {
                //每消除一個球就有可能變更狀態，假如此球已被消除，則就跳過
                continue;
            }

            // The effect spawns at the bubble's position with z moved to -2.
            Vector3 spawnSite = _bubbleOne.gameObject.transform.position;
            spawnSite.z = -2;
            var bubbleSprite = _bubbleOne.GetComponent<SpriteRenderer>();

            switch (_bubbleOne.type)
            {
                case Bubble.Type.Color21:
				{
					// Types 21 to 26 hide a child object named child before taking the plain
					// sprite. Transform.Find returns null when that child is missing, which would
					// throw here. Types 27 and 28 only swap their sprite and type.
					_bubbleOne.transform.Find("child").gameObject.SetActive(false);
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color1);

                    _bubbleOne.type = Bubble.Type.Color1;

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color22:
                {
					_bubbleOne.transform.Find("child").gameObject.SetActive(false);
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color2);

                    _bubbleOne.type = Bubble.Type.Color2;

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color23:
                {
					_bubbleOne.transform.Find("child").gameObject.SetActive(false);
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color3);

                    _bubbleOne.type = Bubble.Type.Color3;

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color24:
                {
					_bubbleOne.transform.Find("child").gameObject.SetActive(false);
					bubbleSprite.sprite =bullmanger.getBubbleSprite(Bubble.Type.Color4);

                    _bubbleOne.type = Bubble.Type.Color4;

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color25:
                {
					_bubbleOne.transform.Find("child").gameObject.SetActive(false);
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color5);


                    _bubbleOne.type = Bubble.Type.Color5;

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color26:
                {
					_bubbleOne.transform.Find("child").gameObject.SetActive(false);
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color6);


                    _bubbleOne.type = Bubble.Type.Color6;

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color27:
                {
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color7);

                    _bubbleOne.type = Bubble.Type.Color7;
					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color28:
                {
					bubbleSprite.sprite = bullmanger.getBubbleSprite(Bubble.Type.Color8);

                    _bubbleOne.type = Bubble.Type.Color8;
					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);

                }
                break;
                case Bubble.Type.Color33:
                {
                    

                    // ChangeColors reads _shooter, so this case relies on OnChain running before
                    // the handlers that clear it. The effect call below uses the recoloured type,
                    // because ChangeColors changes this same bubble object.
                    ChangeColors(_indexList[i]);

					bullmanger.AddBullBoomEffect (_bubbleOne.type,spawnSite);
                }
                break;
            }
        }
    }

	private void ChangeColors(Index startIndex) {
		// Gives the bubble in the cell the shooter's type and sprite. The cell must be occupied
		// and _shooter must be set.
		Bubble _bubbleOne = boxGrid.Get (startIndex);
		SpriteRenderer bubbleSprite = _bubbleOne.GetComponent<SpriteRenderer>();
		bubbleSprite.sprite = bullmanger.getBubbleSprite(bullmanger._shooter.type);

		_bubbleOne.type = bullmanger._shooter.type;
	}







	/// <summary>
	/// Walks the neighbours of the landing cell and runs the effect of each special type it finds.
	/// Unlike CheckbundleBull, an empty neighbour ends the whole walk, so neighbours listed after
	/// it are not handled.
	/// </summary>
	private void CheckFixedBull(Index index)
    {
        List<Index> _indexList = GetRange(index);

        for (int i = 0; i < _indexList.Count; ++i)
        {
            Bubble _bubbleOne = boxGrid.Get(_indexList[i]);
            if (_bubbleOne == null)
            {
                return;
            }

            switch (_bubbleOne.type)
            {
                // Color30 splashes around the neighbour itself without removing it.
                case Bubble.Type.Color30:
                {
                    // 爆彈爆炸
                    RangeSplash(_indexList[i], 0);
                }
                break;

                case Bubble.Type.Color32:
                {
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

                    // Color32 acts on the landing cell, not on the neighbour: RainBow removes
                    // whatever bubble now sits at the landing cell.
                    RainBow(index);
                }
                break;

                case Bubble.Type.Color34:
                {
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

                    RangeBoom(_indexList[i]);
                }
                break;

                case Bubble.Type.Color35:
                {
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

                    HorizontalBoom(_indexList[i]);
                }
                break;

                case Bubble.Type.Color37:
                {
                   
                    // Color37 and Color38 receive both the neighbour and the landing cell, and the
                    // landing bubble is removed along with them.
                    IceBlock(_indexList[i], index);
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);
                }
                break;

                case Bubble.Type.Color38:
                {
                    SnowBlock(_indexList[i], index);
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

                }
                break;

                case Bubble.Type.Color39:
                {
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

                    AddShooterBall(_indexList[i], index);
                }
                break;

                case Bubble.Type.Color40:
                {
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

                    ReduceShooterBall(_indexList[i], index);
                }
                break;

				// Types 41 to 45 freeze cells in a fixed direction, starting from the neighbour.
				case Bubble.Type.Color41:
				{
					ColdEruptionLeft (_indexList [i]);
				}
				break;

				case Bubble.Type.Color42:
				{
					ColdEruptionRight (_indexList [i]);
				}
				break;
				case Bubble.Type.Color43:
				{
					ColdEruptionCenter (_indexList [i]);
				}
				break;
				case Bubble.Type.Color44:
				{
					ColdEruptionLeftOblique (_indexList [i]);
				}
				break;
				case Bubble.Type.Color45:
				{
					ColdEruptionRightOblique (_indexList [i]);
				}
				break;

				case Bubble.Type.Color61:
				case Bubble.Type.Color62:
				case Bubble.Type.Color63:
				case Bubble.Type.Color64:
				case Bubble.Type.Color65:
				case Bubble.Type.Color66:
				case Bubble.Type.Color67:
				case Bubble.Type.Color68:
				{
					// Cloud types are handled half a second later, in a coroutine.
					StartCoroutine (CheckMoveCloud (_indexList [i]));
				}
				break;
            }
        }
    }


	/// <summary>
	/// Moves a cloud from the bubble at the given cell to another bubble. The cell is read again
	/// after the delay, because its bubble may have been removed in the meantime.
	/// </summary>
	IEnumerator CheckMoveCloud(Index index) {
		yield return new WaitForSeconds (0.5f);

		Bubble _bubbleOne = boxGrid.Get(index);
		if (_bubbleOne == null)
		{
			//每消除一個球就有可能變更狀態，假如此球已被消除，則就跳過
			yield break;
		}

		GameObject moveCloudTemp = _bubbleOne.moveColudCh;
		if (moveCloudTemp != null) {
			// A cloud with lives left hops to a new bubble and loses one life. A cloud with no
			// lives is detached, destroyed and faded out.
			if (moveCloudTemp.GetComponent<cloudMoveControl> ().lives > 0) {
				_bubbleOne.moveColudCh = null;
				moveCloudTemp.GetComponent<cloudMoveControl> ().lives--;
				List<Bubble> allBubbles = boxGrid.GetAllBubbleCanMoveTo();

				// If this grid offers no candidate bubbles, the manager's own grid is asked
				// instead.
				if (allBubbles.Count == 0)
				{
					allBubbles = bullmanger._grid.GetAllBubbleCanMoveTo();
				}

				// 選定要換移動的泡泡
				if (allBubbles.Count > 0)
				{
					// Random.Range with int bounds excludes the upper bound. The pick is therefore
					// among the first seven candidates when there are at least seven, and among
					// all of them otherwise. Example: 12 candidates give an index from 0 to 6; 4
					// candidates give 0 to 3.
					int pick = Random.Range(0, allBubbles.Count - 7 >= 0 ? 7 : allBubbles.Count); // 可換移的泡泡數量限制

					Bubble changeBubble = allBubbles[pick];

					// The cloud becomes a child of the target before the tween starts, and the
					// target's type is shifted by EditType.
					moveCloudTemp.transform.parent = changeBubble.transform;
					changeBubble.moveColudCh = moveCloudTemp;

					changeBubble.type = changeBubble.type + EditType;

					Vector3 startPos = _bubbleOne.transform.position;
					Vector3 endPos = changeBubble.transform.position;

					// Two control points bend the path. The first sits 3/8 of the way along x and
					// 1/8 along y, the second 5/8 along x and 7/8 along y, both at z 2. Example:
					// from (0, 0) to (80, 40) the points are (30, 5) and (50, 35).
					float xA = startPos.x + (endPos.x - startPos.x) * 3f / 8f;
					float yA = startPos.y + (endPos.y - startPos.y) * 1f / 8f;

					float xB = startPos.x + (endPos.x - startPos.x) * 5f / 8f;
					float yB = startPos.y + (endPos.y - startPos.y) * 7f / 8f;

					// With no horizontal or no vertical travel, the control points would lie on
					// the start line, so both are pushed 10 units off it.
					if (Mathf.Approximately(xA, startPos.x)) {
						xA += 10f;
						xB += 10f;
					}

					if (Mathf.Approximately(yA, startPos.y)) {
						yA += 10f;
						yB += 10f;
					}

					Vector3[] movePath = new Vector3[]{startPos, new Vector3(xA, yA, 2), new Vector3(xB, yB, 2), endPos};

					// The path runs for 0.6 seconds; when it completes, the cloud snaps to local
					// zero, the centre of its new parent.
					moveCloudTemp.transform.DOPath (movePath, 0.6f, PathType.Linear, PathMode.Ignore).OnComplete (() =>
					{
						onMoveCloudEnd(moveCloudTemp);
					});



					// The source bubble's type is shifted back 0.7 seconds later, after the 0.6
					// second flight has ended.
					StartCoroutine (EditTypeOfBubble(_bubbleOne));
				}
			} else {
				_bubbleOne.moveColudCh = null;
				moveCloudTemp.transform.parent = null;

				moveCloudTemp.GetComponent<cloudMoveControl> ().DestroySelf ();
				moveCloudTemp.GetComponent<SpriteRenderer> ().material.DOFade (0f, 1f);
				StartCoroutine (EditTypeOfBubble(_bubbleOne));
			}


		}
	}

	IEnumerator EditTypeOfBubble(Bubble bull) {
		yield return new WaitForSeconds (0.7f);

		// Subtracts EditType from the given bubble once the delay has passed.
		bull.type = bull.type - EditType;


	}

	private void onMoveCloudEnd(GameObject moveCloud) {
		// Centres the cloud on its parent bubble once the path tween ends.
		moveCloud.transform.localPosition = Vector3.zero;
	}







	/// <summary>
	/// Runs the Color36 neighbour effect after CheckFixedBull. GetRange is called afresh here, so
	/// the list reflects what the earlier handlers removed.
	/// </summary>
	private void CheckFixedSpecialBull(Index index)
	{
		List<Index> _indexList = GetRange(index);

		for (int i = 0; i < _indexList.Count; ++i)
		{
			Bubble _bubbleOne = boxGrid.Get(_indexList[i]);

			switch (_bubbleOne.type)
			{
			case Bubble.Type.Color36:
				{
					bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);

					AddBull(_indexList[i]);
				}
				break;
			}
		}
	}


	/// <summary>
	/// 2016/04/18-增加必殺技:
	/// </summary>
	private void AddBull(Index startIndex)
	{
		// Fills each empty hex neighbour of the Color36 cell with a new bubble of the shooter's
		// type. Example for the even cell (2, 4): left (2, 3), right (2, 5), below (3, 4) and (3,
		// 3), above (1, 3) and (1, 4).
		int row = 0;
		int col = 0;
		int colLength = 0;

		// Nothing is added without a shooter, and most CheckFixedBull handlers clear it before
		// this runs.
		if (bullmanger._shooter == null) {
			return;
		}

		// The right-edge limit here is 10 for even rows and 11 for odd rows, and it is applied to
		// every neighbour according to the start row's parity.
		if (startIndex.row % 2 == 0) {
			colLength = 10;
		} else {
			colLength = 11;
		}


		Bubble _bubbleOne1;
		GameObject square;

		// Each filled cell follows the same steps: position from GetSquare, the effect, row and
		// col stored on the bubble, grid Set, then parenting under BallOfContain.
		if (startIndex.col - 1 >= 0) {
			row = startIndex.row;
			col = startIndex.col - 1;
			_bubbleOne1 = boxGrid.Get (new Index (row, col));

			if (_bubbleOne1 == null) {
				square = GetSquare (row, col);

				Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
				bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
				ball.row = row;
				ball.col = col;
				boxGrid.Set (new Index (row, col), ball);

				ball.gameObject.transform.parent = BallOfContain.transform;
			}


		}

		if (startIndex.col + 1 < colLength) {
			row = startIndex.row;
			col = startIndex.col + 1;
			_bubbleOne1 = boxGrid.Get (new Index (row, col));

			if (_bubbleOne1 == null) {
				square = GetSquare (row, col);

				Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
				bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
				ball.row = row;
				ball.col = col;
				boxGrid.Set (new Index (row, col), ball);

				ball.gameObject.transform.parent = BallOfContain.transform;
			}


		}

		// Even rows take the lower and upper neighbours at columns c and c - 1; odd rows, shifted
		// right, take c and c + 1.
		if (startIndex.row % 2 == 0) {

			row = startIndex.row + 1;
			col = startIndex.col;

			if (col < colLength) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			row = startIndex.row + 1;
			col = startIndex.col - 1;

			if (col < colLength && col >= 0) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			// Upper neighbours are skipped when the start is in row 0.
			row = startIndex.row - 1;
			col = startIndex.col - 1;

			if (col < colLength && row >= 0 && col >= 0) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			row = startIndex.row - 1;
			col = startIndex.col;

			if (col < colLength && row >= 0) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}



		} else {
			row = startIndex.row + 1;
			col = startIndex.col;

			if (col < colLength) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			row = startIndex.row + 1;
			col = startIndex.col + 1;

			if (col < colLength && col >= 0) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			row = startIndex.row - 1;
			col = startIndex.col + 1;

			if (col < colLength && col >= 0 && row >= 0) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}

			row = startIndex.row - 1;
			col = startIndex.col;

			if (col < colLength && row >= 0) {
				_bubbleOne1 = boxGrid.Get (new Index (row, col));
				if (_bubbleOne1 == null) {

					square = GetSquare (row, col);

					Bubble ball = bullmanger.GetOneBubbleAtPosition (square.transform.position, bullmanger._shooter.type);
					bullmanger.AddBullBoomEffect (Bubble.Type.Color36, ball.gameObject.transform.position);
					ball.row = row;
					ball.col = col;
					boxGrid.Set (new Index (row, col), ball);

					ball.gameObject.transform.parent = BallOfContain.transform;
				}
			}


		}
	}































	/// <summary>
	/// Freezes up to four cells leftward from the start cell, including the start cell itself.
	/// Empty cells become new ice bubbles. Cells of type 38, 53 and 51 are left alone. An unfired
	/// row or area bomb is set off instead of frozen, but only the last one found. The sweep stops
	/// at column 0.
	/// </summary>
	private void ColdEruptionLeft(Index startIndex){

		// isEffect and effectIndex hold the single bomb to set off after the sweep.
		bool isEffect = false;
		Index effectIndex = new Index (0, 0);


		Bubble _bubbleOne = boxGrid.Get(startIndex);
		// The effect object is placed at the start bubble, slid 120 units left in 0.2 seconds, and
		// destroyed just after, at 0.21 seconds.
		GameObject itemZs = Instantiate(Resources.Load("PlaySpecial/right"), _bubbleOne.gameObject.transform.position, Quaternion.identity) as GameObject;
		itemZs.transform.DOMoveX (itemZs.transform.position.x - 120, 0.2f);
		Destroy (itemZs, 0.21f);

		// The shooter is cleared before the sweep, so AddBull does nothing for this landing.
		bullmanger._shooter = null;

		// Covers the start column and the three columns to its left. Example: starting at column 2
		// visits 2, 1 and 0, and then column -1 ends the loop.
		for (int _loop = startIndex.col; _loop > startIndex.col - 4; --_loop)
		{
			if (_loop < 0) {
				break;
			}

			Bubble bubbleCheck = boxGrid.Get (new Index (startIndex.row, _loop));

			if (bubbleCheck != null){
				if (bubbleCheck.type != Bubble.Type.Color38) {
					if (bubbleCheck.type != Bubble.Type.Color53) {
						if (bubbleCheck.type != Bubble.Type.Color51) {
							// An unfired bomb is remembered instead of being frozen; a fired one
							// is frozen like any other bubble. Each later unfired bomb overwrites
							// the remembered cell.
							if (bubbleCheck.type == Bubble.Type.Color34 || bubbleCheck.type == Bubble.Type.Color35) {
								if (!bubbleCheck.isRanged) {
									isEffect = true;
									effectIndex = new Index (startIndex.row, _loop);
								} else {
									bullmanger.EditBubbleColdType (bubbleCheck);
								}
							} else {
								bullmanger.EditBubbleColdType (bubbleCheck);
							}
						}
					}
				}
			}else if (bubbleCheck == null){
				// An empty cell in the sweep gets a new cold bubble.
				CreateNewColdBubble (startIndex.row, _loop);
			}
                      
		}

		// The bomb fires only after the sweep, so every cell is frozen first.
		if (isEffect) {
			CheckEffectByIndex (effectIndex);
		}


	}


	/// <summary>
	/// Checks the effect by index.
	/// </summary>
	/// <param name="start">Start.</param>
	void CheckEffectByIndex(Index start)
	{
		// Sets off an unfired Color34 or Color35 bubble at the cell. isRanged is set first, so
		// when RemoveBubbles meets this same bubble in its own blast list it removes it plainly
		// instead of firing it again. OnUnlink then drops anything the blast left hanging.
		Bubble _bubbleOne = boxGrid.Get(start);
		if (_bubbleOne == null)
		{
			return;
		}

		if (_bubbleOne.type == Bubble.Type.Color34 && !_bubbleOne.isRanged) {
			_bubbleOne.isRanged = true;
			bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);
			RangeBoom(start);
			OnUnlink();
		}else if (_bubbleOne.type == Bubble.Type.Color35 && !_bubbleOne.isRanged) {
			_bubbleOne.isRanged = true;
			bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);
			HorizontalBoom(start);
			OnUnlink();
		}
	}


	/// <summary>
	/// Places a Color38 bubble at the given row (line_x) and column (line_y), with the position
	/// computed from the manager's bounds. It starts at current_level 2, so SnowBlock needs two
	/// hits: the first lowers it to 1 and swaps its sprite, the second lowers it to 0 and removes
	/// it.
	/// </summary>
	public void CreateNewColdBubble(int line_x, int line_y){
		
		// 產生泡泡
		Bubble bubbleObject = bullmanger.GetOneBubbleAtPosition(Misc.IndexToPosition(bullmanger._boundRect, new Index(line_x, line_y), -1), Bubble.Type.Color38);
		boxGrid.Set(new Index(line_x, line_y), bubbleObject);
		bubbleObject.gameObject.transform.parent = BallOfContain.transform;
		bubbleObject.gameObject.GetComponent<SpriteRenderer>().sprite = bullmanger.getBubbleSprite (Bubble.Type.Color38);
		bubbleObject.current_level = 2;//setp2 to change icon of ball to ice

	}

	/// <summary>
	/// Mirrors ColdEruptionLeft to the right, over four cells. The width limit follows the row:
	/// an even row stops after column 10 and an odd one after column 9.
	/// </summary>
	private void ColdEruptionRight(Index startIndex){
		bool isEffect = false;
		Index effectIndex = new Index (0, 0);

		int rightNumber = 0;

		Bubble _bubbleOne = boxGrid.Get(startIndex);
		// Same timed effect as the left sweep, using the left prefab slid 120 units to the right.
		GameObject itemZs = Instantiate(Resources.Load("PlaySpecial/left"), _bubbleOne.gameObject.transform.position, Quaternion.identity) as GameObject;
		itemZs.transform.DOMoveX (itemZs.transform.position.x + 120, 0.2f);
		Destroy (itemZs, 0.21f);

		bullmanger._shooter = null;

		for (int _loop = startIndex.col; _loop < startIndex.col + 4; _loop++)
		{
			// Example: an odd row starting at column 8 visits 8 and 9, and then 10 ends the loop;
			// an even row starting there visits 8, 9 and 10.
			if (startIndex.row % 2 == 0 && _loop > 10) {
				break;
			}

			if ((startIndex.row % 2) != 0 && _loop > 9) {
				break;
			}


			rightNumber++;



			Bubble bubbleCheck = boxGrid.Get (new Index (startIndex.row, _loop));

			if (bubbleCheck != null){
				if (bubbleCheck.type != Bubble.Type.Color38) {
					if (bubbleCheck.type != Bubble.Type.Color53) {
						if (bubbleCheck.type != Bubble.Type.Color51) {
							if (bubbleCheck.type == Bubble.Type.Color34 || bubbleCheck.type == Bubble.Type.Color35) {
								if (!bubbleCheck.isRanged) {
									isEffect = true;
									effectIndex = new Index (startIndex.row, _loop);
								} else {
									bullmanger.EditBubbleColdType (bubbleCheck);
								}
							} else {
								bullmanger.EditBubbleColdType (bubbleCheck);
							}
						}
					}
				}
			}else if (bubbleCheck == null){

				CreateNewColdBubble (startIndex.row, _loop);
			}

		}

		if (isEffect) {
			CheckEffectByIndex (effectIndex);
		}

	}



	/// <summary>
	/// Freezes a fixed diagonal of four cells running up and to the left from the start cell. Even
	/// start rows use (r, c), (r-1, c-1), (r-2, c-1) and (r-3, c-2); odd start rows use (r, c),
	/// (r-1, c), (r-2, c-1) and (r-3, c-1). Unlike the horizontal sweeps, Color38, Color51 and
	/// Color53 bubbles are not skipped.
	/// </summary>
	private void ColdEruptionLeftOblique(Index startIndex){
		int row = 0;
		int col = 0;
		int colLength = 0;

		bool isEffect = false;
		Index effectIndex = new Index (0, 0);

		// The column limit for every cell comes from the start row's parity: 10 for even rows, 11
		// for odd rows.
		if (startIndex.row % 2 == 0) {
			colLength = 10;
		} else {
			colLength = 11;
		}

		Bubble _bubbleOne = boxGrid.Get(startIndex);
		// The effect slides 80 units left and 160 units up in 0.2 seconds.
		GameObject itemZs = Instantiate(Resources.Load("PlaySpecial/rightToLeft"), _bubbleOne.gameObject.transform.position, Quaternion.identity) as GameObject;
		itemZs.transform.DOMove (new Vector3(itemZs.transform.position.x - 80, itemZs.transform.position.y + 160, 0f), 0.2f);
		Destroy (itemZs, 0.21f);

		bullmanger._shooter = null;

		// Example: the odd start (5, 4) covers (5, 4), (4, 4), (3, 3) and (2, 3). Because odd rows
		// are shifted right by one radius, these sit at x of 9, 8, 7 and 6 radii, a straight
		// diagonal.
		if (startIndex.row % 2 == 0) {

			row = startIndex.row;
			col = startIndex.col;

			if (col < colLength && col >= 0) {
				Bubble _bubbleTest1 = boxGrid.Get (new Index (row, col));
				if (_bubbleTest1 != null){
					if (_bubbleTest1.type == Bubble.Type.Color34 || _bubbleTest1.type == Bubble.Type.Color35) {
						if (!_bubbleTest1.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest1);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest1);
					}
				}else if (_bubbleTest1 == null) {
					CreateNewColdBubble (row, col);
				}
			}


			row = startIndex.row - 1;
			col = startIndex.col - 1;

			if (col < colLength  && col >= 0) {
				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}
			}


			row = startIndex.row - 2;
			col = startIndex.col - 1;

			if (col < colLength && col >= 0) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

			row = startIndex.row - 3;
			col = startIndex.col - 2; 

			if (col < colLength && col >= 0) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

		} else {

			row = startIndex.row;
			col = startIndex.col;

			if (col < colLength && col >= 0) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

			row = startIndex.row - 1;
			col = startIndex.col;

			if (col < colLength && col >= 0) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

			row = startIndex.row - 2;
			col = startIndex.col - 1;

			if (col < colLength && col >= 0) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

			row = startIndex.row - 3;
			col = startIndex.col - 1;

			if (col < colLength && col >= 0) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}
			}

		}

		// As in the horizontal sweeps, the last unfired bomb found is set off after the freezing.
		if (isEffect) {
			CheckEffectByIndex (effectIndex);
		}

		bullmanger._shooter = null;
	}



	/// <summary>
	/// Mirror of the left diagonal, running up and to the right. Even start rows use (r, c), (r-1,
	/// c), (r-2, c+1) and (r-3, c+1); odd start rows use (r, c), (r-1, c+1), (r-2, c+1) and (r-3,
	/// c+2).
	/// </summary>
	private void ColdEruptionRightOblique(Index startIndex){
		int row = 0;
		int col = 0;
		int colLength = 0;
		bool isEffect = false;
		Index effectIndex = new Index (0, 0);

		if (startIndex.row % 2 == 0) {
			colLength = 10;
		} else {
			colLength = 11;
		}

		Bubble _bubbleOne = boxGrid.Get(startIndex);
		GameObject itemZs = Instantiate(Resources.Load("PlaySpecial/leftToRight"), _bubbleOne.gameObject.transform.position, Quaternion.identity) as GameObject;
		itemZs.transform.DOMove (new Vector3(itemZs.transform.position.x + 80, itemZs.transform.position.y + 160, 0f), 0.2f);
		Destroy (itemZs, 0.21f);

		bullmanger._shooter = null;

		// Example: the even start (4, 4) covers (4, 4), (3, 4), (2, 5) and (1, 5), at x of 8, 9,
		// 10 and 11 radii.
		if (startIndex.row % 2 == 0) {
			
			row = startIndex.row;
			col = startIndex.col;

			// Columns only grow along this diagonal, so only the right limit is tested.
			if (col < colLength) {
				Bubble _bubbleTest1 = boxGrid.Get (new Index (row, col));
				if (_bubbleTest1 != null){
					if (_bubbleTest1.type == Bubble.Type.Color34 || _bubbleTest1.type == Bubble.Type.Color35) {
						if (!_bubbleTest1.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest1);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest1);
					}
				}else if (_bubbleTest1 == null) {
					CreateNewColdBubble (row, col);
				}
			}


			row = startIndex.row - 1;
			col = startIndex.col;

			if (col < colLength) {
				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}
			}


			row = startIndex.row - 2;
			col = startIndex.col + 1;

			if (col < colLength) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

			row = startIndex.row - 3;
			col = startIndex.col + 1;

			if (col < colLength) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

		} else {
		
			row = startIndex.row;
			col = startIndex.col;

			if (col < colLength) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}
			}

			row = startIndex.row - 1;
			col = startIndex.col + 1;

			if (col < colLength) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}
			row = startIndex.row - 2;
			col = startIndex.col + 1;

			if (col < colLength) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

			row = startIndex.row - 3;
			col = startIndex.col + 2; 

			if (col < colLength) {

				Bubble _bubbleTest = boxGrid.Get (new Index (row, col));
				if (_bubbleTest != null){
					if (_bubbleTest.type == Bubble.Type.Color34 || _bubbleTest.type == Bubble.Type.Color35) {
						if (!_bubbleTest.isRanged) {
							isEffect = true;
							effectIndex = new Index (row, col);
						} else {
							bullmanger.EditBubbleColdType (_bubbleTest);
						}
					} else {
						bullmanger.EditBubbleColdType (_bubbleTest);
					}
				}else if (_bubbleTest == null) {
					CreateNewColdBubble (row, col);
				}

			}

		}

		if (isEffect) {
			CheckEffectByIndex (effectIndex);
		}

		bullmanger._shooter = null;

	}


	/// <summary>
	/// 此步驟執行代表shoot bubble與此BUBBLE相互撞擊:
	/// 必須以Show bubble 判斷進行
	/// </summary>
	private void ColdEruptionCenter(Index startIndex){

		// Freezes up to four cells to the right, including the start cell, and up to three to the
		// left. Unlike ColdEruptionLeft and ColdEruptionRight, existing Color38 bubbles are not
		// skipped, and the shooter is cleared only at the end.
		bool isEffect = false;
		Index effectIndex = new Index (0, 0);

		Bubble _bubbleOne = boxGrid.Get(startIndex);
		GameObject itemZs = Instantiate(Resources.Load("PlaySpecial/right"), _bubbleOne.gameObject.transform.position, Quaternion.identity) as GameObject;
		itemZs.transform.DOMoveX (itemZs.transform.position.x - 120, 0.2f);
		Destroy (itemZs, 0.21f);

		// Both slide effects play, each moving 120 units in its own direction.
		GameObject itemZsTtt = Instantiate(Resources.Load("PlaySpecial/left"), _bubbleOne.gameObject.transform.position, Quaternion.identity) as GameObject;
		itemZsTtt.transform.DOMoveX (itemZsTtt.transform.position.x + 120, 0.2f);
		Destroy (itemZsTtt, 0.21f);

		//right
		for (int _loop = startIndex.col; _loop <  startIndex.col + 4; _loop++)
		{

			// Example: an even row starting at column 9 freezes 9 and 10 on the right, then 8, 7
			// and 6 on the left.
			if (startIndex.row % 2 == 0 && _loop > 10) {
				break;
			}

			if ((startIndex.row % 2) != 0 && _loop > 9) {
				break;
			}

			Bubble bubbleCheck = boxGrid.Get (new Index (startIndex.row, _loop));
			if (bubbleCheck != null){
				if (bubbleCheck.type != Bubble.Type.Color53) {
					if (bubbleCheck.type != Bubble.Type.Color51) {
						if (bubbleCheck.type == Bubble.Type.Color34 || bubbleCheck.type == Bubble.Type.Color35) {
							if (!bubbleCheck.isRanged) {
								isEffect = true;
								effectIndex = new Index (startIndex.row, _loop);
							} else {
								bullmanger.EditBubbleColdType (bubbleCheck);
							}
						} else {
							
							bullmanger.EditBubbleColdType (bubbleCheck);
						}
					}
				}
			}else if (bubbleCheck == null){

				CreateNewColdBubble (startIndex.row, _loop);
			}

		}


		//left

		for (int _loop = startIndex.col - 1; _loop > startIndex.col - 4; _loop--)
		{
			// The left loop starts one column left of the start, so the start cell is not handled
			// twice.
			if (_loop < 0) {
				break;
			}


			Bubble bubbleCheck = boxGrid.Get (new Index (startIndex.row, _loop));
			if (bubbleCheck != null){
				if (bubbleCheck.type != Bubble.Type.Color53) {
					if (bubbleCheck.type != Bubble.Type.Color51) {
						if (bubbleCheck.type == Bubble.Type.Color34 || bubbleCheck.type == Bubble.Type.Color35) {
							if (!bubbleCheck.isRanged) {
								isEffect = true;
								effectIndex = new Index (startIndex.row, _loop);
							} else {
								bullmanger.EditBubbleColdType (bubbleCheck);
							}
						} else {
							bullmanger.EditBubbleColdType (bubbleCheck);
						}
					}
				}
			}else if (bubbleCheck == null){
				CreateNewColdBubble (startIndex.row, _loop);
			}

		}
			
		if (isEffect) {
			CheckEffectByIndex (effectIndex);
		}

		bullmanger._shooter = null;

	}








	/// <summary>
	/// Removes the bubble at the given cell through RemoveForDespawn instead of the delayed
	/// BeginRemove path, then resets the shooter and both fire flags. IceBlock, SnowBlock,
	/// AddShooterBall and ReduceShooterBall reset the same three fields.
	/// </summary>
	void RainBow(Index startIndex) {

        Bubble bubble = boxGrid.Get(startIndex);
        if (bubble != null)
        {
            bubble.RemoveForDespawn(false);
            boxGrid.Remove(startIndex);
        }

        bullmanger._shooter = null;
        bullmanger._fired = false;
        bullmanger._firedJudge = false;
    }

    void RangeBoom(Index startIndex)
    {
        List<Index> _rowList = GetRange(startIndex);
        // The centre is added after the neighbours. If it is still an unfired Color34,
        // RemoveBubbles reaches it last, fires it through CheckEffectByMoveBall3, and so also runs
        // OnUnlink; if isRanged is already set, it is removed plainly.
        _rowList.Add(startIndex);
        RemoveBubbles(_rowList, RemoveType.OtherRemoval);
        bullmanger._shooter = null;

    }

	/// <summary>
	/// Blasts only the neighbours, for callers that have already destroyed the centre.
	/// </summary>
	void RangeBoomNext(Index startIndex)
	{
		List<Index> _rowList = GetRange(startIndex);
		RemoveBubbles(_rowList, RemoveType.OtherRemoval);
	}

    void HorizontalBoom(Index startIndex)
    {

        List<Index> _rowList = Gethorizontal(startIndex);
        // Gethorizontal already includes the start cell, so the cell is listed twice; the second
        // copy finds an empty cell and RemoveBubbles skips it.
        _rowList.Add(startIndex);
        RemoveBubbles(_rowList, RemoveType.OtherRemoval);
        bullmanger._shooter = null;

    }

	/// <summary>
	/// Row blast without the centre, used after the centre bubble has been destroyed.
	/// </summary>
	void HorizontalBoomNext(Index startIndex)
	{

		List<Index> _rowList = Gethorizontal(startIndex);
		RemoveBubbles(_rowList, RemoveType.OtherRemoval);
	}

    


    /// <summary>
    /// Converts the area around a Color30 bubble. The bubble itself is replaced, or destroyed when
    /// remove is true; other Color30 bubbles in range splash in turn; and bubbles with a type value
    /// from 1 to 8 are recoloured. The new colour is the next shooter's type when that type's value
    /// is from 1 to 8, and a random one otherwise.
    /// </summary>
    void RangeSplash(Index startIndex, float time, bool remove = false)
    {
        List<Index> _rowList = GetDoubleRangeSplash(startIndex);
        for (int i = 0; i < _rowList.Count; ++i)
        {
            // Skips cells emptied by an earlier step, including those emptied by a nested splash.
            if (boxGrid.Get(_rowList[i]) == null) //判斷此Bubble是否還存在，因爲可能已被消除了。
            {
                continue;
            }

            // Entry 0 is always the centre, and it is removed or replaced before the other entries
            // are handled. A neighbouring bomb that recurses therefore finds the centre already
            // replaced or emptied, not the original Color30.
            if (remove && i == 0)
            {
				bullmanger.createEffectByTag(G.effect_ball_30, boxGrid.Get(_rowList[i]).transform.position);
                Destroy(boxGrid.Get(_rowList[i]).gameObject);
                boxGrid.Remove(_rowList[i]);
            }
            else if (i == 0)
            {
				bullmanger.createEffectByTag(G.effect_ball_30, boxGrid.Get(_rowList[i]).transform.position);
				// The new centre bubble takes the old one's parent before the old object is
				// destroyed, and the grid cell is overwritten with it.
				if (bullmanger._next && (int)bullmanger._next.type <= 8 && (int)bullmanger._next.type >= 1)
                {
					Bubble newBubble = bullmanger.GetOneBubbleAtPosition(boxGrid.Get(_rowList[i]).transform.position, bullmanger._next.type);
                    newBubble.transform.SetParent(boxGrid.Get(_rowList[i]).transform.parent);
                    Destroy(boxGrid.Get(_rowList[i]).gameObject);
                    boxGrid.Set(_rowList[i], newBubble);
                }
                else
                {
					// Int Random.Range excludes 7, so the value is 1 to 6; getBullType maps it to
					// a type.
					int ballType = UnityEngine.Random.Range(1, 7);
					Bubble newBubble = bullmanger.GetOneBubbleAtPosition(boxGrid.Get(_rowList[i]).transform.position, bullmanger.getBullType(ballType));
                    newBubble.transform.SetParent(boxGrid.Get(_rowList[i]).transform.parent);
                    Destroy(boxGrid.Get(_rowList[i]).gameObject);
                    boxGrid.Set(_rowList[i], newBubble);
                }
            }
            else if (i != 0 && boxGrid.Get(_rowList[i]).type == Bubble.Type.Color30)
            {
                // A Color30 in range splashes from its own cell without being removed, and its own
                // centre is replaced the same way as this one.
                RangeSplash(_rowList[i], 0.1f);
            }
            else
            {
				if (bullmanger._next && (int)bullmanger._next.type <= 8 && (int)bullmanger._next.type >= 1)
                {
					// A bubble that already has the next shooter's type is left as it is.
					if (bullmanger._next.type == boxGrid.Get(_rowList[i]).type)
                        continue;
					boxGrid.Get(_rowList[i]).type = bullmanger._next.type;
					boxGrid.Get(_rowList[i]).render.sprite = bullmanger._next.render.sprite;
                }
                else
                {
					int ballType = UnityEngine.Random.Range(1, 7);
					boxGrid.Get(_rowList[i]).type = bullmanger.getBullType(ballType);
					boxGrid.Get(_rowList[i]).render.sprite = bullmanger.getBubbleSprite(bullmanger.getBullType(ballType));
                }

            }


        }
    }

    /// <summary>
    /// Returns the start cell first, even when it is empty, followed by every Color30 bubble or
    /// bubble with a type value from 1 to 8 that lies in rows r-2 to r+2 within two diameters of
    /// the start bubble. An empty start returns a list holding only the start cell.
    /// </summary>
    private List<Index> GetDoubleRangeSplash(Index startIndex)
    {
        List<Index> _rowList = new List<Index>();
        _rowList.Add(startIndex);
        Bubble _bubbleOne = boxGrid.Get(startIndex);

        if (_bubbleOne == null)
        {
            return _rowList;
        }

        // Rows are clipped to 0 and G.rows; even rows scan 11 columns and odd rows 10.
        for (int row = startIndex.row - 2; row <= startIndex.row + 2; ++row)
        {

            if (row < 0 || row >= G.rows)
            {
                continue;
            }

            int colLength = 0;
            if (row % 2 == 0)
            {
                colLength = 11;
            }
            else
            {
                colLength = 10;
            }
            for (int col = 0; col < colLength; ++col)
            {

				if (row == startIndex.row && col == startIndex.col)
                {
                    continue;
                }

                Bubble _bubble = boxGrid.Get(new Index(row, col));
                // Example with radius r: the bubble two cells to the right in the same row is 4r
                // away and is included. One in the row two above, shifted by a radius, is about
                // 3.6r away and is also included. Three cells to the right, 6r away, is not.
                if (_bubble != null && IsDoubleRangeCloseEnough(_bubble.gameObject.transform.position, _bubbleOne.gameObject.transform.position) && (_bubble.type == Bubble.Type.Color30 || ((int)_bubble.type >= 1 && (int)_bubble.type <= 8)))
                {
                    _rowList.Add(new Index(row, col));
                    continue;
                }

            }
        }

        return _rowList;
    }


	/// <summary>
	/// Removes the Color37 neighbour and the landing bubble together, each only if still present,
	/// then resets the shooter and the fire flags.
	/// </summary>
	private void IceBlock(Index startIndex, Index startIndex1)
    {
		List<Index> _indexList = new List<Index>();
		Bubble _bubbleOne = boxGrid.Get(startIndex);
		if (_bubbleOne != null)
		{
			_indexList.Add(startIndex);
		}

		Bubble _bubbleOne1 = boxGrid.Get(startIndex1);
		if (_bubbleOne1 != null)
		{
			_indexList.Add(startIndex1);
		}

		RemoveBubbles(_indexList, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;

    }


	private void SnowBlock(Index startIndex, Index startIndex1)
	{
		
		List<Index> _indexList = new List<Index>();

		Bubble _bubbleOne = boxGrid.Get(startIndex);
		if (_bubbleOne != null)
		{
			// The neighbour loses one level. At 0 or below it is removed; otherwise only its
			// sprite changes. The landing bubble is removed either way.
			_bubbleOne.current_level -= 1;
			if (_bubbleOne.current_level <= 0)  {
				_indexList.Add(startIndex);
			} else {
				var bubbleSprite = _bubbleOne.gameObject.GetComponent<SpriteRenderer>();
				bubbleSprite.sprite = bullmanger._bubble_38_0;
			}

		}

		Bubble _bubbleOne1 = boxGrid.Get(startIndex1);
		if (_bubbleOne1 != null)
		{
			_indexList.Add(startIndex1);
		}

		RemoveBubbles(_indexList, RemoveType.OtherRemoval);
		bullmanger._shooter = null;
		bullmanger._fired = false;
		bullmanger._firedJudge = false;


	}


	/// <summary>
	/// Shows a pop label and gives three shots, then removes the neighbour and the shot bubble. No
	/// text is set on the label here.
	/// </summary>
	private void AddShooterBall(Index startIndex, Index startIndex1)
    {
        List<Index> _indexList = new List<Index>();
        
        Bubble _bubbleOne = boxGrid.Get(startIndex);
        if (_bubbleOne != null)
        {
			UILabel addBallNumber = Instantiate(bullmanger.popNumPrefab);
			
            _indexList.Add(startIndex);
            // The shot counter rises by 3 only when the neighbour is still present.
            CommonDataBubble.current_bull_number += 3;
        }

        Bubble _bubbleOne1 = boxGrid.Get(startIndex1);
        if (_bubbleOne1 != null)
        {
            _indexList.Add(startIndex1);
        }

        RemoveBubbles(_indexList, RemoveType.OtherRemoval);
        bullmanger._shooter = null;
        bullmanger._fired = false;
        bullmanger._firedJudge = false;

    }


    private void ReduceShooterBall(Index startIndex, Index startIndex1)
    {
        List<Index> _indexList = new List<Index>();

        Bubble _bubbleOne = boxGrid.Get(startIndex);
        if (_bubbleOne != null)
        {
			UILabel subBallNumber = Instantiate(bullmanger.popNumPrefab);
			// The pop label shows -3.
			subBallNumber.text = "-3";

            _indexList.Add(startIndex);
            // The shot counter drops by 3 and is clamped at 0. Example: 2 shots left become -1,
            // which is then set to 0.
            CommonDataBubble.current_bull_number -= 3;
            if (CommonDataBubble.current_bull_number < 0)
            {
                CommonDataBubble.current_bull_number = 0;
            }
        }

        Bubble _bubbleOne1 = boxGrid.Get(startIndex1);
        if (_bubbleOne1 != null)
        {
            _indexList.Add(startIndex1);
        }

        RemoveBubbles(_indexList, RemoveType.OtherRemoval);
        bullmanger._shooter = null;
        bullmanger._fired = false;
        bullmanger._firedJudge = false;

    }

   


    /// <summary>
    /// Add type 1 shakes with the rotation-aware version; both versions receive the landing cell
    /// and the manager's bounds.
    /// </summary>
    private void BullShake(Index index)
    {
		if (CommonDataBubble.current_game_addType == 1) {
			boxGrid.BullShakeRotate (index, bullmanger._boundRect);
		} else {
			boxGrid.BullShake (index, bullmanger._boundRect);
		}
    }

    /// <summary>
    /// Breadth-first fill from the landing cell over neighbours of the shooter's type, returning
    /// every cell reached in visit order. The start cell is added without a type check.
    /// </summary>
    private List<Index> GetChain(Index startIndex)
    {
        if (bullmanger._shooter == null)
        {
            return null;
        }

        Bubble _bubble = bullmanger._shooter;
        // The match type comes from the shooter, not from the bubble stored at the start cell.
        Bubble.Type startType = _bubble.type;
        List<Index> chain = new List<Index>();

        ClearVisitedList();

        List<Index> newChain = new List<Index>();

        newChain.Add(startIndex);
        // The start is marked before the loop, so its neighbours cannot add it again.
        _visited[startIndex.row, startIndex.col] = true;

        // The list works as a queue: the head is taken with RemoveAt(0) and new cells are
        // appended. Each cell is marked when it is added, so none is added twice.
        while (newChain.Count != 0)
        {
            Index index = newChain[0];
            newChain.RemoveAt(0);
            chain.Add(index);
            // Example: a shot landing next to two touching bubbles of its own colour returns three
            // cells, with the landing cell first.
            Index[] newNeighbours = Misc.GetNeighbours(index);
            foreach (Index neighbour in newNeighbours)
            {
                if (InNewChain(neighbour, startType))
                {
                    newChain.Add(neighbour);
                    _visited[neighbour.row, neighbour.col] = true;
                }
            }
        }

        return chain;
    }

    /// <summary>
    /// Resets every flag. Each flood fill calls this first, which erases the result of the previous
    /// fill.
    /// </summary>
    void ClearVisitedList()
    {

        for (int col = 0; col < G.moverows; ++col)
        {
            for (int line = 0; line < G.movecols; ++line)
            {
                _visited[col, line] = false;
            }
        }
    }

    /// <summary>
    /// True only for an in-bounds, unvisited, occupied cell whose type equals the given one;
    /// Bubble.Type.None never matches.
    /// </summary>
    bool InNewChain(Index next, Bubble.Type type)
    {

        if (IsIndexValid(next))
        {
            if (!_visited[next.row, next.col] && boxGrid.Get(next) != null)
            {
                Bubble _bubbleTwo = boxGrid.Get(next);

                if (type != Bubble.Type.None && _bubbleTwo.type == type)
                {
                    return true;
                }
            }
        }
        return false;

    }

    /// <summary>
    /// The bounds are the full rectangle of G.moverows by G.movecols, which includes column 10 in
    /// odd rows.
    /// </summary>
    bool IsIndexValid(Index index)
    {

        return (index.row >= 0 && index.row < G.moverows && index.col >= 0 && index.col < G.movecols);
    }





    /// <summary>
    /// Selects how RemoveBubbles treats each bubble.
    /// </summary>
    public enum RemoveType
    {
        /// <summary>
        /// Chain removals pop, with a sound chosen by the size of the list.
        /// </summary>
        ChainRemoval,
        /// <summary>
        /// Unlink removals make bubbles fall instead of popping, and skip the friend group
        /// handlers.
        /// </summary>
        UnlinkRemoval,
        /// <summary>
        /// Other removals pop with the same size-based sounds as chains.
        /// </summary>
        OtherRemoval
    }



    /// <summary>
    /// Removes the listed cells one entry at a time. Special types go to their own handlers, and
    /// many of these remove further cells or call RemoveBubbles and OnUnlink again, so later
    /// entries may already be empty when they are reached.
    /// </summary>
    public void RemoveBubbles(List<Index> bubbles, RemoveType type)
    {

		for (int i = 0; i < bubbles.Count; ++i)
		{
			// 針對泡泡種類
			Bubble _bubbleTwo = boxGrid.Get(bubbles[i]);
			// Entries emptied by an earlier entry's blast are skipped.
			if (_bubbleTwo == null) continue;

            // In add type 2, removing the bubble at row 0, column 5 (the cell GetUnlinked starts
            // from) drops the whole board and resets the hinges; the entry is then handled as
            // usual.
            if (bubbles[i].row == 0)
            {
                if (bubbles[i].col == 5 && CommonDataBubble.current_game_addType == 2)
                {
                    dropAllBox();
					resetHinges ();

                }
            }

			//針對泡泡執行的事
			if (_bubbleTwo.type == Bubble.Type.Color30 && !_bubbleTwo.isRanged)
			{
				//爆炸泡泡
				_bubbleTwo.isRanged = true;
				RangeSplash(bubbles[i], 0, true);//remove itself

			}
			else if (_bubbleTwo.type == Bubble.Type.Color34 && !_bubbleTwo.isRanged)
			{
				//橫向，直相爆炸泡泡
				_bubbleTwo.isRanged = true;
				// Color34 and Color35 bubbles are destroyed and blasted by CheckEffectByMoveBall3.
				// This branch does not reach the grid Remove at the end, because that helper
				// empties the cell itself.
				CheckEffectByMoveBall3(bubbles[i]);
			}
			else if (_bubbleTwo.type == Bubble.Type.Color35 && !_bubbleTwo.isRanged)
			{
				//橫向，直相爆炸泡泡
				_bubbleTwo.isRanged = true;
				CheckEffectByMoveBall3(bubbles [i]);
			}
			else if (_bubbleTwo.type == Bubble.Type.Color51)
			{
				//這就是那令人羞恥的柱子 - minus
				bullmanger.setTargetCurNum (1);
				//進行特效
				SaveAnimalFriend ( _bubbleTwo, true, 1);

				// The Color51 bubble shrinks to zero scale, counts one target, and is destroyed
				// and removed at once.
				Destroy (boxGrid.Get (bubbles [i]).gameObject);
				boxGrid.Remove (bubbles [i]);
			}
			else
			{
				// Friend groups are broken only by chain removals and other removals; an unlink
				// removal lets them fall like any other bubble.
				if ((type != RemoveType.UnlinkRemoval) && (_bubbleTwo.type == Bubble.Type.Color55 || _bubbleTwo.type == Bubble.Type.Color58))
				{
					//這就是那會消除自己與周圍五球的泡泡

					RemoveMiddleFriend (bubbles [i]);
					
				}
				else if ((type != RemoveType.UnlinkRemoval) && (_bubbleTwo.type == Bubble.Type.Color56 || _bubbleTwo.type == Bubble.Type.Color57))
				{
					//這就是那會消除自己與周圍五球的泡泡

					RemoveBigFriend (bubbles [i]);
				}
				else if (_bubbleTwo.type == Bubble.Type.Color61
					|| (_bubbleTwo.type == Bubble.Type.Color62
						|| (_bubbleTwo.type == Bubble.Type.Color63
							|| (_bubbleTwo.type == Bubble.Type.Color64)
						|| (_bubbleTwo.type == Bubble.Type.Color65)
						|| (_bubbleTwo.type == Bubble.Type.Color66)
						|| (_bubbleTwo.type == Bubble.Type.Color67)
						|| (_bubbleTwo.type == Bubble.Type.Color68))))
				{
					// A cloud riding on the bubble is detached, destroyed and faded, so it does
					// not fall with the bubble.
					GameObject moveCloudTemp = _bubbleTwo.moveColudCh;
					if (moveCloudTemp) {
						moveCloudTemp.transform.parent = null;
						_bubbleTwo.moveColudCh = null;

						moveCloudTemp.GetComponent<cloudMoveControl> ().DestroySelf ();
						moveCloudTemp.GetComponent<SpriteRenderer> ().material.DOFade (0f, 1f);
					}
				}
	            
				// From here on, every bubble that reaches this point either falls (unlink removal)
				// or pops (any other type), and then reaches the grid Remove below.
				if (type == RemoveType.UnlinkRemoval)
	            {
	                
					// An unranged Color55 or Color56 is rescued: one target is counted, the
					// animation for 3 (Color55) or 7 (Color56) starts, and the object is
					// destroyed.
					if (!_bubbleTwo.isRanged && (_bubbleTwo.type == Bubble.Type.Color55 || _bubbleTwo.type == Bubble.Type.Color56)) {
						_bubbleTwo.isRanged = true;
						bullmanger.setTargetCurNum (1);
						//進行特效

						if (_bubbleTwo.type == Bubble.Type.Color55) {
							
							SaveAnimalFriend ( _bubbleTwo, false, 3);
							
						} else {
							
							SaveAnimalFriend ( _bubbleTwo, false, 7);
							
						}
						
						Destroy (_bubbleTwo.gameObject);
					} else {

						// Color57 and Color58 are made visible again; Color69, Color70, Color71
						// and Color72 are destroyed.
						if (_bubbleTwo.type == Bubble.Type.Color57 || _bubbleTwo.type == Bubble.Type.Color58)
						{
							_bubbleTwo.render.enabled = true;

						}
						else if (_bubbleTwo.type == Bubble.Type.Color70 || _bubbleTwo.type == Bubble.Type.Color72)
							{
								Destroy(_bubbleTwo.gameObject);
							}

						if (_bubbleTwo.type == Bubble.Type.Color69 || _bubbleTwo.type == Bubble.Type.Color71)
						{
							Destroy(_bubbleTwo.gameObject);
						}
						
					}

						// 若沒有則看看此球是不是泡泡其中一員，若是則讓其下垂
						
						if (_bubbleTwo.type != Bubble.Type.Color54) {
							// Every unlinked bubble except Color54 gets a FallEffect. The first
							// entry starts at angle 15 and the last at 165, the others at a random
							// angle from 15 to 175, each with a random speed from 100 to 500. A
							// list with one entry uses 15.
							var fall = _bubbleTwo.gameObject.AddComponent<FallEffect>();
							fall.initialAngle = 0;
							if (i == 0)
							{
								fall.initialAngle = 15;
							}
							else if (i == bubbles.Count - 1)
							{
								fall.initialAngle = 165;
							}
							else
							{
								fall.initialAngle = UnityEngine.Random.Range(15f, 175f);
							}

							fall.initialVelocity = UnityEngine.Random.Range(100f, 500f);
						}



				} else if (type == RemoveType.ChainRemoval && bubbles.Count <= 4) {
					// Popping is staggered by 0.05 seconds per list position, and the sound steps
					// with list size: up to 4 uses boom0, 5 to 6 boom1, 7 to 8 boom2, and more
					// than 8 boom3. Example: a seven-bubble chain uses boom2, and its last bubble
					// starts 0.3 seconds after the first. Chain removals and other removals use
					// the same tiers.
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom0);
				} else if (type == RemoveType.ChainRemoval && bubbles.Count <= 6) {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom1);
				} else if (type == RemoveType.ChainRemoval && bubbles.Count <= 8) {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom2);
				} else if (type == RemoveType.ChainRemoval) {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom3);
				} else if (bubbles.Count <= 4) {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom0);
				} else if (bubbles.Count <= 6) {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom1);
				} else if (bubbles.Count <= 8) {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom2);
				} else {
					_bubbleTwo.BeginRemove (i * 0.05f, bullmanger.boom3);
				}

				// The cell is emptied at once while the pop or fall keeps playing, so later
				// entries and flood fills treat it as gone.
				boxGrid.Remove(bubbles[i]);
			}

		}
    }


	/// <summary>
	/// Fires a Color34 or Color35 bubble met during a removal. It is destroyed and taken out of the
	/// grid first, so the neighbour or row blast that follows does not include it, and OnUnlink
	/// then drops whatever was left hanging.
	/// </summary>
	private void CheckEffectByMoveBall3(Index start)
	{
		Bubble _bubbleOne = boxGrid.Get(start);
		if (_bubbleOne == null)
		{
			return;
		}

		if (_bubbleOne.type == Bubble.Type.Color34) {
		
			bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);
			Destroy (_bubbleOne.gameObject);
			boxGrid.Remove(start);

			RangeBoomNext(start);
			OnUnlink();

		}else if (_bubbleOne.type == Bubble.Type.Color35) {

			bullmanger.AddBullBoomEffect(_bubbleOne.type, _bubbleOne.gameObject.transform.position);
			Destroy (_bubbleOne.gameObject);
			boxGrid.Remove(start);

			HorizontalBoomNext(start);
			OnUnlink();
		}


	}




	/// <summary>
	/// 拯救小動物: 橫行iphone4尺寸:
	/// </summary>
	private void SaveAnimalFriend(Bubble b, bool isScale = false, int type = 1)
	{
		// Starts a rescue animation at the bubble. The type value 1, 3 or 7 picks the prefab, the
		// flight time and the final scale; every caller passes one of these, and any other value
		// leaves saveAni null for the tweens below. With isScale set, the source bubble is shrunk
		// to zero at once.
		float flyTime = 0;
		float sca = 0;
		GameObject saveAni = null;

		if (b) {
			if (isScale) {
				b.transform.localScale = new Vector3 (0f, 0f, 0f);
			}

			if (type == 1) {
				flyTime = 1.4f;
				sca = 0.8f;
				saveAni = Instantiate(Resources.Load("SaveAnimals/SaveOne"), b.transform.position, Quaternion.identity) as GameObject;
			} else if (type == 3) {
				sca = 0.2f;
				flyTime = 1.5f;
				saveAni = Instantiate(Resources.Load("SaveAnimals/SaveThreeImage"), b.transform.position, Quaternion.identity) as GameObject;
			} else if (type == 7) {
				flyTime = 1.6f;
				sca = 0.15f;
				saveAni = Instantiate(Resources.Load("SaveAnimals/SaveSevenImage"), b.transform.position, Quaternion.identity) as GameObject;

			}


			// When the move finishes, BallComeplete plays the arrival sound and destroys the
			// animation object.
			saveAni.transform.DOMove (SavaAnimationEndPos.position, flyTime).SetEase(Ease.InCubic).OnStepComplete( () => BallComeplete(saveAni));
			// The scale tween waits 1 second and lasts flyTime - 1, so it ends together with the
			// flight. Example: type 3 flies for 1.5 seconds and shrinks to 0.2 between 1.0 and 1.5
			// seconds.
			saveAni.transform.DOScale (new Vector3(sca, sca, sca), flyTime-1f).SetDelay(1f).SetEase(Ease.InOutSine);

		}
	}

	private void BallComeplete(GameObject obj) {
		Singleton<AudioManager>.Instance.PlaySound(bullmanger.moveToPoint);

		Destroy (obj);
	}



	/// <summary>
	/// Breaks a group of Color58 and Color55 bubbles. A Color58 removes its unranged Color58 side
	/// neighbours, rescues the Color55 bubbles below it, and then removes itself. A Color55 removes
	/// the Color58 bubbles above it and is then rescued. isRanged marks each handled bubble, so no
	/// bubble is processed twice.
	/// </summary>
	private void RemoveMiddleFriend(Index indexOfb) {
		Bubble bb = boxGrid.Get(indexOfb);
		if (bb != null && bb.type == Bubble.Type.Color58 && !bb.isRanged) {
			bb.isRanged = true;

			// false asks for the side Color58 neighbours and the Color55 cells below; true asks
			// for the Color58 cells above.
			List<Index> _rowList = GetRangeOfMiddleFriend (indexOfb, false);
			for (int i = 0; i < _rowList.Count; ++i) {
				Bubble b = boxGrid.Get (_rowList [i]);
				if (b != null && b.type == Bubble.Type.Color58) {
					Destroy (b.gameObject);
					boxGrid.Remove (_rowList [i]);
				} else if (b != null && b.type == Bubble.Type.Color55) {
					Singleton<AudioManager>.Instance.PlaySound(bullmanger.savedog);
					SaveAnimalFriend (b, false, 3);

					bullmanger.setTargetCurNum (1);
					Destroy (b.gameObject);
					boxGrid.Remove (_rowList [i]);
				}
			}

			Destroy (bb.gameObject);
			boxGrid.Remove (indexOfb);
		} else if (bb != null && bb.type == Bubble.Type.Color55 && !bb.isRanged) {
			bb.isRanged = true;

			List<Index> _rowList = GetRangeOfMiddleFriend (indexOfb, true);
			for (int i = 0; i < _rowList.Count; ++i) {
				Bubble b = boxGrid.Get (_rowList [i]);
				if (b != null && b.type == Bubble.Type.Color58) {
					Destroy (b.gameObject);
					boxGrid.Remove (_rowList [i]);
				}
			}

			Singleton<AudioManager>.Instance.PlaySound(bullmanger.savedog);
			SaveAnimalFriend (bb, false, 3);

			bullmanger.setTargetCurNum (1);
			Destroy (bb.gameObject);
			boxGrid.Remove (indexOfb);
		}

	}


	/// <summary>
	/// Gets the type of the range of middle friend.
	/// </summary>
	/// <returns>The range of middle friend.</returns>
	/// <param name="startIndex">Start index.</param>
	/// <param name="isMiddle">If set to <c>true</c> is middle.</param>
	private List<Index> GetRangeOfMiddleFriend(Index startIndex, bool isMiddle = false) {
		// Collects neighbour cells according to the role of the start cell, marking each bubble
		// isRanged as it is added. Without isMiddle it returns the left and right Color58
		// neighbours and the two lower cells that hold Color55. With isMiddle it returns the two
		// upper cells that hold Color58.
		List<Index> _rowList = new List<Index>();


		if (!isMiddle) {
		
				if (startIndex.col - 1 >= 0) {
					Bubble b = boxGrid.Get(new Index(startIndex.row, startIndex.col - 1));
					if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
						b.isRanged = true;
						_rowList.Add(new Index(startIndex.row, startIndex.col - 1));
					}
				}

				if (startIndex.col + 1 < G.cols) {
					Bubble b = boxGrid.Get(new Index(startIndex.row, startIndex.col + 1));
					if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
						b.isRanged = true;
						_rowList.Add(new Index(startIndex.row, startIndex.col + 1));
					}
				}


			// The lower neighbours are columns c and c - 1 below an even row, and c and c + 1
			// below an odd row; the row below must be less than the grid's MaxRow.
			if (startIndex.row % 2 == 0) {
				

					if (startIndex.col < G.cols && startIndex.row + 1 < boxGrid.MaxRow) {
						Bubble b = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col));
						if (b != null && b.type == Bubble.Type.Color55 && !b.isRanged) {
							b.isRanged = true;
							_rowList.Add(new Index(startIndex.row + 1, startIndex.col));
						}
					}


					if (startIndex.col - 1 >= 0 && startIndex.row + 1 < boxGrid.MaxRow) {
						Bubble b = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col - 1));
						if (b != null && b.type == Bubble.Type.Color55 && !b.isRanged) {
							b.isRanged = true;
							_rowList.Add(new Index(startIndex.row + 1, startIndex.col - 1));
						}
					}


			} else {

				if (startIndex.col < G.cols && startIndex.row + 1 < boxGrid.MaxRow) {
					Bubble b = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col));
					if (b != null && b.type == Bubble.Type.Color55 && !b.isRanged) {
						b.isRanged = true;
						_rowList.Add(new Index(startIndex.row + 1, startIndex.col));
					}
				}


				if (startIndex.col + 1 < G.cols && startIndex.row + 1 < boxGrid.MaxRow) {
					Bubble b = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col + 1));
					if (b != null && b.type == Bubble.Type.Color55 && !b.isRanged) {
						b.isRanged = true;
						_rowList.Add(new Index(startIndex.row + 1, startIndex.col + 1));
					}
				}


			}
		} else {
			// The upper neighbours follow the same parity rule: c - 1 and c above an even row, c
			// and c + 1 above an odd row.
			if (startIndex.row % 2 == 0) {


					if (startIndex.col - 1 >= 0 && startIndex.row - 1 >= 0) {
						Bubble b = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col - 1));
						if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
							b.isRanged = true;
							_rowList.Add(new Index(startIndex.row - 1, startIndex.col - 1));
						}
					}


					if (startIndex.col >= 0 && startIndex.row - 1 >= 0) {
						Bubble b = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col));
						if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
							b.isRanged = true;
							_rowList.Add(new Index(startIndex.row - 1, startIndex.col));
						}
					}


			} else {

					if (startIndex.col >= 0 && startIndex.row - 1 >= 0) {
						Bubble b = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col));
						if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
							b.isRanged = true;
							_rowList.Add(new Index(startIndex.row - 1, startIndex.col));
						}
					}


					if (startIndex.col + 1 < G.cols && startIndex.row - 1 >= 0) {
						Bubble b = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col + 1));
						if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
							b.isRanged = true;
							_rowList.Add(new Index(startIndex.row - 1, startIndex.col + 1));
						}
					}


			}

		}

		return _rowList;

	}


	/// <summary>
	/// Removes the type of the big friend.
	/// </summary>
	/// <param name="indexOfb">Indexof b.</param>
	private void RemoveBigFriend(Index indexOfb) {
		// Breaks a group of Color56 and Color57 bubbles. A Color57 rescues the first unranged
		// Color56 next to it, removes the Color57 bubbles around that Color56 (or around itself if
		// none was found), and finally removes itself. A Color56 removes its Color57 neighbours
		// and is then rescued.
		Bubble bb = boxGrid.Get(indexOfb);

		if (bb != null && bb.type == Bubble.Type.Color57 && !bb.isRanged) {

			bb.isRanged = true;

			List<Index> _rowList = GetRange(indexOfb);

			for (int i = 0; i < _rowList.Count; ++i) {
				Bubble b = boxGrid.Get(_rowList[i]);
				if (b != null && b.type == Bubble.Type.Color56 && !b.isRanged) {
					b.isRanged = true;
					Singleton<AudioManager>.Instance.PlaySound(bullmanger.savedog);
					SaveAnimalFriend (bb, false, 7);

					bullmanger.setTargetCurNum (1);
					Destroy (b.gameObject);
					boxGrid.Remove (_rowList [i]);

					// After a rescue, the search area moves to the rescued cell's neighbours and
					// the loop stops.
					Index searchIndex = _rowList[i];

					_rowList.Clear();
					_rowList = GetRange(searchIndex);
					break;

				}
			}

			for (int i = 0; i < _rowList.Count; ++i) {
				Bubble b = boxGrid.Get (_rowList [i]);
				if (b != null && b.type == Bubble.Type.Color57 && !b.isRanged) {
					b.isRanged = true;
					Destroy (b.gameObject);
					boxGrid.Remove (_rowList [i]);
				}
			}

			if (bb) {
				Destroy (bb.gameObject);
				boxGrid.Remove (indexOfb);
			}

		} else if (bb != null && bb.type == Bubble.Type.Color56 && !bb.isRanged) {
			bb.isRanged = true;
			List<Index> _rowList = GetRange(indexOfb);

			for (int i = 0; i < _rowList.Count; ++i) {
				Bubble b = boxGrid.Get(_rowList[i]);
				if (b != null && b.type == Bubble.Type.Color57 && !b.isRanged) {
					b.isRanged = true;
					Destroy (b.gameObject);
					boxGrid.Remove (_rowList [i]);
				}
			}

			bullmanger.setTargetCurNum (1);

			Singleton<AudioManager>.Instance.PlaySound(bullmanger.savedog);
			SaveAnimalFriend (bb, false, 7);

			Destroy (bb.gameObject);
			boxGrid.Remove (indexOfb);
		}

	}


	/// <summary>
	/// Drops the whole board in add type 2. Move mode is switched off, so GetMaxCol returns early
	/// from then on; the side colliders are disabled and this object's Rigidbody2D is destroyed.
	/// Every occupied cell is collected first and then handled in a second pass.
	/// </summary>
	public void dropAllBox() {

		CommonDataBubble.moveModeAlive = false;
        ColliderOne.SetActive(false);
		ColliderTwo.SetActive(false);
		if (gameObject.GetComponent<Rigidbody2D> ()) {
			Destroy (gameObject.GetComponent<Rigidbody2D> ());
		}

		List<Index> _rowList = new List<Index>();
		for (int i = 0; i < G.moverows; i++) {
			for (int j = 0; j < G.movecols; j++) {
				Bubble bubbleCheck = boxGrid.Get (new Index (i, j));
				if (bubbleCheck != null) {
					_rowList.Add (new Index (i, j));
				}
			}
		}

		for (int i = 0; i < _rowList.Count; ++i) {
			Bubble _bubbleTwo = boxGrid.Get(_rowList[i]);
			// If a cell is already empty in the second pass, the whole method ends and the
			// remaining cells stay in the grid.
			if (_bubbleTwo == null) return;

			// Rescue types are counted and animated the same way as in RemoveBubbles, while
			// Color34 is destroyed without firing.
			if (_bubbleTwo.type == Bubble.Type.Color51)
			{
				//這就是那令人羞恥的柱子 - minus
				bullmanger.setTargetCurNum (1);
				//進行特效
				SaveAnimalFriend ( _bubbleTwo, true, 1);

				Destroy (boxGrid.Get (_rowList [i]).gameObject);
			} else if (!_bubbleTwo.isRanged && (_bubbleTwo.type == Bubble.Type.Color55 || _bubbleTwo.type == Bubble.Type.Color56)) {
				
				_bubbleTwo.isRanged = true;
				bullmanger.setTargetCurNum (1);
				//進行特效

				if (_bubbleTwo.type == Bubble.Type.Color55) {
					
					SaveAnimalFriend ( _bubbleTwo, false, 3);

				} else {

					SaveAnimalFriend ( _bubbleTwo, false, 7);

				}

				Destroy (_bubbleTwo.gameObject);
			} else {
				if (_bubbleTwo.type == Bubble.Type.Color34) {
					Destroy (_bubbleTwo.gameObject);
				} else if (_bubbleTwo.type == Bubble.Type.Color61
				           || (_bubbleTwo.type == Bubble.Type.Color62
				               || (_bubbleTwo.type == Bubble.Type.Color63
				                   || (_bubbleTwo.type == Bubble.Type.Color64)
				                   || (_bubbleTwo.type == Bubble.Type.Color65)
				                   || (_bubbleTwo.type == Bubble.Type.Color66)
				                   || (_bubbleTwo.type == Bubble.Type.Color67)
				                   || (_bubbleTwo.type == Bubble.Type.Color68)))) {
					GameObject moveCloudTemp = _bubbleTwo.moveColudCh;
					if (moveCloudTemp) {
						moveCloudTemp.transform.parent = null;
						_bubbleTwo.moveColudCh = null;

						moveCloudTemp.GetComponent<cloudMoveControl> ().DestroySelf ();
						moveCloudTemp.GetComponent<SpriteRenderer> ().material.DOFade (0f, 1f);
					}
					_bubbleTwo.gameObject.AddComponent<FallEffect> ();
				} else {
					
					if (_bubbleTwo.type == Bubble.Type.Color57 || _bubbleTwo.type == Bubble.Type.Color58)
					{
						_bubbleTwo.render.enabled = true;
					}
                    

					else if (_bubbleTwo.type == Bubble.Type.Color70 || _bubbleTwo.type == Bubble.Type.Color72)
						Destroy(_bubbleTwo.gameObject);

					// All remaining bubbles get a FallEffect; before that, Color57 and Color58 are
					// shown again, and Color70 and Color72 are destroyed.
					_bubbleTwo.gameObject.AddComponent<FallEffect>();
				}
			}

			// Every handled cell is emptied.
			boxGrid.Remove(_rowList[i]);
		}
	}

	/// <summary>
	/// Sets gravity to zero on this object's Rigidbody2D if one is found, and disables both side
	/// colliders.
	/// </summary>
	public void resetHinges() {
		
		Rigidbody2D gmr = gameObject.GetComponent<Rigidbody2D> ();
		if (gmr) {
			gmr.gravityScale = 0f;
		}

		ColliderOne.SetActive (false);
		ColliderTwo.SetActive (false);
	}




	/// <summary>
	/// Drops every bubble that is not connected to the anchor and scores each one. Example: three
	/// dropped bubbles at combo 2 add drops_fraction[2] three times, and the score label is
	/// refreshed after each.
	/// </summary>
	public void OnUnlink()
    {

		List<Index> _rowList;

		// Add type 1 fills from cell (4, 5); the other types fill from (0, 5).
		if (CommonDataBubble.current_game_addType == 1) {
			_rowList = GetUnlinkedRotate ();
		} else {
			_rowList = GetUnlinked();
		}


        // UnlinkRemoval makes these bubbles fall and skips the friend group handlers.
        RemoveBubbles(_rowList, RemoveType.UnlinkRemoval);

		for (int i=0; i < _rowList.Count; ++i) {
			bullmanger.ChangeFraction (G.drops_fraction[CommonDataBubble.Combo_number]);
			bullmanger.levelScore.GetComponent<UILabel> ().text = CommonDataBubble.current_Fraction.ToString();
		}

    }
  


    /// <summary>
    /// Flood fill from cell (0, 5) across occupied neighbours; every occupied cell that is not
    /// reached is returned. The start is marked even when it is empty, and its occupied neighbours
    /// still seed the fill, so bubbles next to an empty anchor stay attached.
    /// </summary>
    private List<Index> GetUnlinked()
    {
        List<Index> unlinkedCandidates = new List<Index>();
        ClearVisitedList();

        unlinkedCandidates.Add(new Index(0, 5));
       
        _visited[0, 5] = true;

        while (unlinkedCandidates.Count != 0)
        {
            Index index = unlinkedCandidates[0];
            unlinkedCandidates.RemoveAt(0);

            Index[] newNeighbours = Misc.GetNeighbours(index);
            foreach (Index neighbour in newNeighbours)
            {
                if (IsIndexValid(neighbour) && !_visited[neighbour.row, neighbour.col] && boxGrid.Get(neighbour) != null)
                {
                    unlinkedCandidates.Add(neighbour);
                    _visited[neighbour.row, neighbour.col] = true;
                }
            }
        }

        // After the fill, the scan covers the whole rectangle.
        List<Index> unlinkedBubbles = new List<Index>();

        for (int row = 0; row < G.moverows; ++row)
        {
            for (int col = 0; col < G.movecols; ++col)
            {
                if (boxGrid.Get(row, col) != null && _visited[row, col] == false)
                {
                    unlinkedBubbles.Add(new Index(row, col));
                }
            }
        }

        return unlinkedBubbles;
    }

	/// <summary>
	/// Same flood fill for rotating boards, starting from cell (4,5), which is not marked: a bubble
	/// there is kept only through a filled neighbour.
	/// </summary>
	public List<Index> GetUnlinkedRotate(){
		List<Index> unlinkedCandidates = new List<Index>();
		ClearVisitedList();

		unlinkedCandidates.Add(new Index(4, 5));

		while (unlinkedCandidates.Count != 0)
		{
			Index index = unlinkedCandidates[0];
			unlinkedCandidates.RemoveAt(0);

			Index[] newNeighbours = Misc.GetNeighbours(index);
			foreach (Index neighbour in newNeighbours)
			{
				if (IsIndexValid(neighbour) && !_visited[neighbour.row, neighbour.col] && boxGrid.Get(neighbour) != null)
				{
					unlinkedCandidates.Add(neighbour);
					_visited[neighbour.row, neighbour.col] = true;
				}
			}
		}

		List<Index> unlinkedBubbles = new List<Index>();

		for (int row = 0; row < G.moverows; ++row)
		{
			for (int col = 0; col < G.movecols; ++col)
			{
				if (boxGrid.Get(row, col) != null && _visited[row, col] == false)
				{
					unlinkedBubbles.Add(new Index(row, col));
				}
			}
		}

		return unlinkedBubbles;
	}





    /// <summary>
    /// 比對bullmanager shooter type做相對應的蔘數
    /// </summary>
    /// <returns>The type to boom command.</returns>
    /// <param name="index">Index.</param>
    /// <param name="pos">Position.</param>
    private bool CheckShootBull(Index index, Vector3 pos)
    {
        // Runs the shooter's power. Color11 clears a vertical strip, Color12 clears the same-type
        // groups around the landing cell, Color13 blasts a radius, and Color14 clears the row.
        // Returns true when the power hit at least one cell; Color12 always returns true, and
        // every other shooter type returns false.
        bool isBullBomb = false;//有無產生必殺技
        if (bullmanger._shooter == null)
        {
            return isBullBomb;
        }
        switch (bullmanger._shooter.type)
        {

            //type of bullets
		case Bubble.Type.Color11:
		{
			// Color11's strip leaves out Color15 bubbles.
			List<Index> _rowList = GetClearobstacles(index);
			Singleton<AudioManager>.Instance.PlaySound(bullmanger.boom_clean);
			RemoveBubbles(_rowList, RemoveType.OtherRemoval);
			if (_rowList.Count > 0)
			{
				isBullBomb = true;
			}

		}
		break;
		case Bubble.Type.Color12:
		{
			GetWithball(index);
			Singleton<AudioManager>.Instance.PlaySound(bullmanger.boom_color);
            isBullBomb = true;
		}
		break;
		case Bubble.Type.Color13:
		{
			// The area is computed before the landing bubble is destroyed, because GetDoubleRange
			// measures from that bubble's position. The landing cell itself is in range, but it is
			// already empty when RemoveBubbles reaches it.
			List<Index> _rowList = GetDoubleRange(index);

			if (boxGrid.Get(index))
			{
				Destroy(boxGrid.Get(index).gameObject);
				boxGrid.Remove(index);
			}
			bullmanger.createEffect(G.effect_boom3, pos);
			Singleton<AudioManager>.Instance.PlaySound(bullmanger.boom_blast);
			RemoveBubbles(_rowList, RemoveType.OtherRemoval);
			if (_rowList.Count > 0)
			{
                isBullBomb = true;
			}
		}
		break;
		case Bubble.Type.Color14:
		{
			List<Index> _rowList = Gethorizontal(index);
			Singleton<AudioManager>.Instance.PlaySound(bullmanger.boom_transverse);
			RemoveBubbles(_rowList, RemoveType.OtherRemoval);
			if (_rowList.Count > 0)
			{
				isBullBomb = true;
			}
		}
		break;
            
        }

        return isBullBomb;
	}





	/// <summary>
	/// Gets the clearobstacles.
	/// </summary>
	/// <returns>The clearobstacles.</returns>
	/// <param name="startIndex">Start index.</param>
	private List<Index> GetClearobstacles(Index startIndex)
	{
		// Collects a vertical strip above the landing cell: up to ten rows, from the landing row
		// to row - 9, stopping at row 0, and leaving out Color15. Rows with the landing row's
		// parity take the one cell in the same column; the other rows take the two cells on either
		// side of it. Example: a landing at (6, 4) takes (6, 4), (4, 4), (2, 4) and (0, 4), plus
		// both (r, 4) and (r, 3) for rows 5, 3 and 1.
		List<Index> _rowList = new List<Index>();
		if (startIndex.row % 2 == 0)
		{
			for (int row = startIndex.row; row >= startIndex.row - 9; --row)
			{
				if (row < 0)
				{
					break;
				}
				
				if (row % 2 == 0)
				{
				
					// In this method, even rows accept columns below 10 and odd rows columns below
					// 11.
					if (startIndex.col < 10)
					{
						Bubble _bubbleTwo = boxGrid.Get(new Index(row, startIndex.col));
						if (_bubbleTwo != null) {
							if (_bubbleTwo.type != Bubble.Type.Color15) {
								_rowList.Add(new Index(row, startIndex.col));
							}

						}
					}
					
				}
				else
				{
					if (startIndex.col < 11)
					{
						Bubble _bubbleTwo = boxGrid.Get(new Index(row, startIndex.col));
						if (_bubbleTwo!= null) {
							if (_bubbleTwo.type != Bubble.Type.Color15) {
								_rowList.Add(new Index(row, startIndex.col));
							}
						}
					}
					
					if (startIndex.col - 1 >= 0 && startIndex.col - 1 < 11)
					{
						Bubble _bubbleTwo = boxGrid.Get(new Index(row, startIndex.col - 1));
						if (_bubbleTwo != null) {
							if (_bubbleTwo.type != Bubble.Type.Color15) {
								_rowList.Add(new Index(row, startIndex.col - 1));
							}
						}
					}
				}
			}
		}
		else
		{
			for (int row = startIndex.row; row >= startIndex.row - 9; --row)
			{
				if (row < 0)
				{
					break;
				}
				if (row % 2 == 0)
				{
					
					if (startIndex.col < 10)
					{
						Bubble _bubbleTwo = boxGrid.Get(new Index(row, startIndex.col));
						if (_bubbleTwo!= null) {
							if (_bubbleTwo.type != Bubble.Type.Color15) {
								_rowList.Add(new Index(row, startIndex.col));
							}
						}
					}
					
					// For an odd landing row, even rows take columns c and c + 1.
					if (startIndex.col + 1 < 10)
					{
						Bubble _bubbleTwo = boxGrid.Get(new Index(row, startIndex.col + 1));
						if (_bubbleTwo != null) {
							if (_bubbleTwo.type != Bubble.Type.Color15) {
								_rowList.Add(new Index(row, startIndex.col + 1));
							}
						}
					}
				}
				else
				{
					if (startIndex.col < 11)
					{
						Bubble _bubbleTwo = boxGrid.Get(new Index(row, startIndex.col));
						if (_bubbleTwo!= null) {
							if (_bubbleTwo.type != Bubble.Type.Color15) {
								_rowList.Add(new Index(row, startIndex.col));
							}
						}
					}
				}
			}
		}
        
		return _rowList;
	}

	/// <summary>
	/// For each neighbour of the landing cell, removes the whole same-type group connected to it,
	/// then removes the landing cell itself. Neighbours of type Color55, Color56 or Color57 start
	/// no group.
	/// </summary>
	private void GetWithball (Index startIndex) {
		List<Index> _indexList = GetRange(startIndex);
		for (int i = 0; i < _indexList.Count; ++i)
		{
			// Neighbours emptied by an earlier group's removal are skipped.
			if (boxGrid.Get(_indexList[i]) != null)
			{

                Bubble.Type bubbleType = boxGrid.Get(_indexList[i]).type;

                if (bubbleType == Bubble.Type.Color55
                    || bubbleType == Bubble.Type.Color56
                    || bubbleType == Bubble.Type.Color57)
                {
					continue;
                }


				// Every GetWithChain call clears _visited first, so each group is found
				// independently.
				List<Index> _rowList = GetWithChain(_indexList[i]);
				if (_rowList != null)
				{
					RemoveBubbles(_rowList, RemoveType.OtherRemoval);
				}
			}
		}

		// The landing cell is removed last, in a one-entry list of its own.
		List<Index> _indexList2 = new List<Index>();
		_indexList2.Add(startIndex);
		RemoveBubbles(_indexList2, RemoveType.OtherRemoval);
	}


    /// <summary>
    /// 取得FALSE DRAW需範圍需要刪除以及爆破者
    /// </summary>
    /// <returns>The range.</returns>
    /// <param name="startIndex">Start index.</param>
    private List<Index> GetRange(Index startIndex)
    {
        // Returns the occupied hex neighbours of a cell, leaving out Color15, in the order left,
        // right, lower diagonal, lower, upper diagonal, upper. The diagonals depend on parity:
        // column c - 1 next to an even row, c + 1 next to an odd row. Example for the even cell
        // (2, 4): (2, 3), (2, 5), (3, 3), (3, 4), (1, 3), (1, 4).
        List<Index> _rowList = new List<Index>();
        
        if (startIndex.col - 1 >= 0) {

            Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row, startIndex.col - 1));
            if (_bubbleTwo != null) {
                if (_bubbleTwo.type != Bubble.Type.Color15) {
                    _rowList.Add(new Index(startIndex.row, startIndex.col - 1));
                }
            }
        }

        if (startIndex.col + 1 < G.movecols) {

            Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row, startIndex.col + 1));
            if (_bubbleTwo != null) {
                if (_bubbleTwo.type != Bubble.Type.Color15) {
                    _rowList.Add(new Index(startIndex.row, startIndex.col + 1));
                }
            }
        }
        
        if (startIndex.row % 2 == 0) {

            if (startIndex.col - 1 >= 0) {

                Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col - 1));
                if (_bubbleTwo != null) {
                    if (_bubbleTwo.type != Bubble.Type.Color15) {
                        _rowList.Add(new Index(startIndex.row + 1, startIndex.col - 1));
                    }
                }
            }
        } else {

            if (startIndex.col + 1 < G.movecols) {

                Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col + 1));
                if (_bubbleTwo != null) {
                    if (_bubbleTwo.type != Bubble.Type.Color15) {
                        _rowList.Add(new Index(startIndex.row + 1, startIndex.col + 1));
                    }
                }
            }
        }

		Bubble _bubbleT = boxGrid.Get(new Index(startIndex.row + 1, startIndex.col));
		if (_bubbleT != null) {
			if (_bubbleT.type != Bubble.Type.Color15) {
				_rowList.Add(new Index(startIndex.row + 1, startIndex.col));
			}
		}

        if (startIndex.row % 2 == 0) {

            if (startIndex.col - 1 >= 0 && startIndex.row - 1 >= 0) {

                Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col - 1));
                if (_bubbleTwo != null) {
                    if (_bubbleTwo.type != Bubble.Type.Color15) {
                        _rowList.Add(new Index(startIndex.row - 1, startIndex.col - 1));
                    }
                }
            }
        } else {

            if (startIndex.col + 1 < G.movecols && startIndex.row - 1 >= 0) {

                Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col + 1));
                if (_bubbleTwo != null) {
                    if (_bubbleTwo.type != Bubble.Type.Color15) {
                        _rowList.Add(new Index(startIndex.row - 1, startIndex.col + 1));
                    }
                }
            }
        }

        if (startIndex.row - 1 >= 0) {

            Bubble _bubbleTwo = boxGrid.Get(new Index(startIndex.row - 1, startIndex.col));
            if (_bubbleTwo != null) {
                if (_bubbleTwo.type != Bubble.Type.Color15) {
                    _rowList.Add(new Index(startIndex.row - 1, startIndex.col));
                }
            }
        }

        return _rowList;
    }


    /// <summary>
    /// 用於清除只要連結到bullshooter且同一色系
    /// </summary>
    /// <returns>The with chain.</returns>
    /// <param name="startIndex">Start index.</param>
    private List<Index> GetWithChain(Index startIndex)
    {
        // Same breadth-first fill as GetChain, but it matches the type of the bubble at the start
        // cell, and it returns null for an empty start.
        Bubble bubble = boxGrid.Get(startIndex);
        if (bubble == null)
        {
            return null;
        }
        Bubble.Type startType = bubble.type;
        List<Index> chain = new List<Index>();
        ClearVisitedList();
        List<Index> newChain = new List<Index>();
        newChain.Add(startIndex);
        _visited[startIndex.row, startIndex.col] = true;

        while (newChain.Count != 0)
        {
            Index index = newChain[0];
            newChain.RemoveAt(0);
            chain.Add(index);
            Index[] newNeighbours = Misc.GetNeighbours(index);
            foreach (Index neighbour in newNeighbours)
            {
                if (InNewChain(neighbour, startType))
                {
                    newChain.Add(neighbour);
                    _visited[neighbour.row, neighbour.col] = true;
                }
            }
        }

        return chain;

    }

    /// <summary>
    /// Gets the double range.
    /// </summary>
    /// <returns>The double range.</returns>
    /// <param name="startIndex">Start index.</param>
    private List<Index> GetDoubleRange(Index startIndex)
    {
        // Returns every non-Color15 bubble within two diameters of the landing bubble in rows r -
        // 2 to r + 2, including the landing bubble itself at distance 0. The landing cell must be
        // occupied, because its position is read in every comparison.
        List<Index> _rowList = new List<Index>();
        Bubble _bubbleOne = boxGrid.Get(startIndex);

        // Rows are clipped to 0 and G.moverows; even rows scan 11 columns and odd rows 10.
        for (int row = startIndex.row - 2; row <= startIndex.row + 2; ++row)
        {
            if (row < 0 || row >= G.moverows)
            {
                continue;
            }

            int colLength = 0;
            if (row % 2 == 0)
            {
                colLength = 11;
            }
            else
            {
                colLength = 10;
            }
            for (int col = 0; col < colLength; ++col)
            {
                Bubble _bubble = boxGrid.Get(new Index(row, col));
                if (_bubble != null && IsDoubleRangeCloseEnough(_bubble.gameObject.transform.position, _bubbleOne.gameObject.transform.position) && _bubble.type != Bubble.Type.Color15)
                {
                    _rowList.Add(new Index(row, col));
                }

            }
        }

        return _rowList;
    }


    /// <summary>
    /// Determines whether this instance is double range close enough the specified pos1 pos2.
    /// </summary>
    /// <returns><c>true</c> if this instance is double range close enough the specified pos1 pos2; otherwise, <c>false</c>.</returns>
    /// <param name="pos1">Pos1.</param>
    /// <param name="pos2">Pos2.</param>
    private bool IsDoubleRangeCloseEnough(Vector3 pos1, Vector3 pos2)
    {
        // Compares squared distances, so no square root is needed. Example with radius 10: a
        // bubble 30 to the right and 20 up gives 900 + 400 = 1300, within 40 squared = 1600.
        float dx = pos1.x - pos2.x;
        float dy = pos1.y - pos2.y;

        return dx * dx + dy * dy <= 4 * G.radius * (4 * G.radius);
    }


    /// <summary>
    /// 橫行消除index以外與index同一行的泡泡
    /// </summary>
    /// <returns>The horizonta lindex.</returns>
    /// <param name="startIndex">Start index.</param>
    List<Index> Gethorizontal(Index startIndex)
    {
        // Collects every non-Color15 bubble in the start row, including the start cell.
        List<Index> _rowList = new List<Index>();
        for (int col = 0; col < G.movecols; ++col)
        {
			Bubble _bubbleTwo = boxGrid.Get (new Index (startIndex.row, col));
			if (_bubbleTwo != null) {
				if (_bubbleTwo.type != Bubble.Type.Color15) {
					_rowList.Add (new Index (startIndex.row, col));
				}
			}
        }
        
        return _rowList;
    }

	/// <summary>
	/// Reports whether a shooter position lies within 2 * G.radius * epsilon of any bubble in the
	/// manager's grid, checking rows from MaxRow down to MaxRow - 12 (clamped at 0) and returning
	/// at the first hit. It reads bullmanger._grid, not boxGrid.
	/// </summary>
	public bool IsCollidingOthers(Vector3 shooterPosition, float epsilon)
	{
		int startRow = bullmanger._grid.MaxRow - 12 < 0 ? 0 : bullmanger._grid.MaxRow - 12;
        for (int col = bullmanger._grid.MaxRow; col >= startRow; --col)
        {
            for (int line = 0; line < G.cols; ++line)
            {
				Bubble _bubbleOne = bullmanger._grid.Get(col, line);
                if (_bubbleOne != null)
                {
					Vector3 thisPosition = _bubbleOne.transform.position;
                    if (IsCloseEnough(shooterPosition, thisPosition, epsilon))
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

        // Squared form of the threshold. Example: radius 10 and epsilon 0.9 give a threshold of
        // 18, so a bubble 10 to the right and 14 down (100 + 196 = 296, at most 324) counts as
        // colliding.
        return dx * dx + dy * dy <= 2 * G.radius * collisionEpsilon * (2 * G.radius * collisionEpsilon);
    }



	/// <summary>
	/// In add type 2 only, logs a message when row 0 holds no bubble; it changes no state.
	/// </summary>
	void checkTop(){

		bool checkBoom = false;
		if (CommonDataBubble.current_game_addType == 2) {

			for (int i = 0; i < G.movecols; i++) {
				Bubble _bubbleTwo = boxGrid.Get (new Index (0, i));
				if (_bubbleTwo == null) {
					continue;
				}

				checkBoom = true;
				break;
			}

			if (!checkBoom) {
				Debug.Log ("Top is clean");
			}

		}
	}

	/// <summary>
	/// Returns one more than the deepest row that holds a visited cell from the last flood fill,
	/// and stores that value in G.rowsMoveData unless the deepest row is 0. Example: visited cells
	/// down to row 6 return 7 and store 7; visited cells only in row 0, or none at all, return 1
	/// and store nothing.
	/// </summary>
	public int GetMax_boxCross() {


		int cols = 0; //為了讓板塊第二波移動
		for (int cow =0; cow < G.moverows; cow++) {
			for (int line =0; line < G.movecols; line++) {
				if (_visited [cow, line] && cols < cow) {
					cols = cow;
				}
			}
		}
		if (cols != 0) {
			G.rowsMoveData = cols + 1;
		}
		return cols + 1;
	}

	/// <summary>
	/// Sizes the two side colliders to the width of the attached board in add type 2. It reads
	/// _visited from the last flood fill, so it must run after OnUnlink, as it does in StopBubble.
	/// </summary>
	public void GetMaxCol()
	{
		// After dropAllBox switches move mode off, nothing here changes any more, not even whether
		// the colliders are active.
		if (!CommonDataBubble.moveModeAlive) {
			return;
		}


		if (CommonDataBubble.current_game_addType == 2) {

			maxCol = 0;
			minCol = 11;
			maxRow = 0;
			minRow = 0;

			for (int i = 0; i < G.moverows; i++) {
				for (int j = 0; j < G.movecols; j++) {
					
					if (_visited [i, j]) {
						// Finds the rightmost and leftmost visited columns. On a tie the rightmost
						// prefers an odd row and the leftmost an even row, since odd rows sit one
						// radius further right.
						if (maxCol < j || (maxCol == j && i % 2 != 0)) {
							maxCol = j;
							maxRow = i;
						} 

						if (minCol > j || (minCol == j && i % 2 == 0))
						{
							minCol = j;
							minRow = i;
						}
					}

				}
			}

			// Converts the extreme columns into distances beyond the board centre in cell units,
			// clamped at 0. For the right side, an even row subtracts 5.5 from the column and an
			// odd row 5.0; for the left side, the distance is 4.5 or 4.0 minus the column.
			if (maxRow % 2 == 0) {
				maxCol = maxCol - 5.5f;
			} else {
				maxCol = maxCol - 5.0f;
			}

			if (maxCol < 0) {
				maxCol = 0;
			}
			
			if (minRow % 2 == 0) {
				minCol = 4.5f - minCol;
			} else {
				minCol = 4.0f - minCol;
			}

			if (minCol < 0) {
				minCol = 0;
			}

			// Example: a rightmost cell of (3, 9) in an odd row gives 9 - 5 = 4 cells, which is 8
			// radii; a leftmost cell of (2, 2) in an even row gives 4.5 - 2 = 2.5 cells, which is
			// 5 radii. With nothing visited, both widths come to 0 and are then raised to one
			// radius.
			maxCol = maxCol * G.radius * 2;
			minCol = minCol * G.radius * 2;

			if (!ColliderOne.activeSelf) {
				ColliderOne.SetActive (true);
				ColliderTwo.SetActive (true);
			}

			if (minCol < G.radius) {
				minCol = G.radius;
			}

			if (maxCol < G.radius) {
				maxCol = G.radius;
			}

			// Each collider is one unit tall with the computed width, and its offset puts its
			// inner edge one radius from this object's centre: the left one is centred at -width/2
			// - radius, the right one at width/2 + radius.
			minCollide.Set (minCol, 1);
			Box2D1.size = minCollide;
			minCollide.Set (-minCol / 2 - G.radius, 0f);
			Box2D1.offset = minCollide;

			maxCollide.Set (maxCol, 1);
			Box2D2.size = maxCollide;
			maxCollide.Set (maxCol / 2 + G.radius, 0f);
			Box2D2.offset = maxCollide;
		} else {
			// In other add types both colliders are kept off.
			if (ColliderOne.activeSelf) {
				ColliderOne.SetActive (false);
				ColliderTwo.SetActive (false);
			}
		}
	}

	/// <summary>
	/// In add type 1, once the manager's grid MaxRow is at most rowOfMoveR + 4, adds to the given
	/// list each type with a value of 8 or less found in a band of rows of this board, skipping
	/// types already in the list. The list passed in is changed and then returned.
	/// </summary>
	public List<Bubble.Type> getBoxType(List<Bubble.Type> all) {
		
		if (CommonDataBubble.current_game_addType == 1 && bullmanger._grid.MaxRow <= bullmanger.rowOfMoveR + 4) {
			int posA;
			int posB;
			// gameTypeFour scans every row. Other game types scan the 3 rows (level 5 or below) or
			// 7 rows (higher levels) below boxGrid.MaxRow, clamped at row 0. Example: MaxRow 10 at
			// level 8 scans rows 9 down to 3.
			if (CommonDataBubble.current_game_type == G.gameTypeFour) {
				posA = G.moverows;
				posB = 0;
			} else {
				posA = boxGrid.MaxRow;
				if (CommonDataBubble.level_number <= 5) {
					posB = posA - 3 >= 0 ? posA - 3 : 0;
				} else {
					posB = posA - 7 >= 0 ? posA - 7 : 0;
				}
			}
			
			for (int col = posA - 1;
				col >= posB; --col)
			{
				
				for (int line = 0; line < G.movecols; ++line)
				{
					// 針對大於col的背板進行走訪，查看即將會到min列的背板是否有球，則就將球邊顏色
					Bubble _bubbleOne = boxGrid.Get(col, line);
					if (_bubbleOne != null) {

						Bubble.Type bubbleType = _bubbleOne.type;
						if (!all.Contains (bubbleType)) {
							if ((int)_bubbleOne.type <= 8) {
								all.Add (bubbleType);
							}
						}

					}
				}
			}
		}


		return all;
	}

}
