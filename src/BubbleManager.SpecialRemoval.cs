/*
 * Removes special bubbles from the hex grid in _grid, each taking some partner or neighbouring
 * cells with it: bombs clear a computed range, laser pieces stretch and fade a light strip,
 * animal-friend pieces play a rescue animation and advance the target count, windmill pieces
 * remove their partner pieces, and energy-track pieces remove their two partners. Most handlers
 * read the bubble at an index, set isRanged before touching neighbours so a bubble already being
 * handled is not taken again, then destroy GameObjects and clear grid cells. Even and odd rows use
 * different column offsets for the same diagonal neighbour.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;



public partial class BubbleManager:MonoBehaviour{

	#region Create Bomb Bubble Methods


	/// <summary>
	/// Acts only on an unmarked bubble of type 97, 98 or 99 and does nothing for an empty cell or
	/// any other type. The type's number is passed to GetRangeOfCreateBomb as the second argument,
	/// and every occupied cell in the returned range is cleared whatever its type, then the bomb
	/// itself.
	/// </summary>
	void RemoveCreateBomb(Index indexOfb)
	{
		Bubble b = _grid.Get (indexOfb);
		if (b != null && b.type == Bubble.Type.Color97 && !b.isRanged) {
			// Marked before the range is walked, so a later call for this same bubble fails the
			// !isRanged test in the condition above.
			b.isRanged = true;
			List<Index> rangeList = GetRangeOfCreateBomb (indexOfb,97);
			for (int i = 0; i < rangeList.Count; i++) {
				// Like the 98 and 99 branches, empty cells in the 97 range are skipped.
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball != null){
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}
			}
			// The bomb's own object and cell are cleared only after its whole range has been
			// processed.
			Destroy (b.gameObject);
			_grid.Remove (indexOfb);
		} else if (b != null && b.type == Bubble.Type.Color98 && !b.isRanged) {
			b.isRanged = true;
			List<Index> rangeList = GetRangeOfCreateBomb (indexOfb,98);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball != null){
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}

			}

			Destroy (b.gameObject);
			_grid.Remove (indexOfb);
		} else if (b != null && b.type == Bubble.Type.Color99 && !b.isRanged) {
			b.isRanged = true;
			List<Index> rangeList = GetRangeOfCreateBomb (indexOfb,99);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball != null){
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}

			}

			Destroy (b.gameObject);
			_grid.Remove (indexOfb);
		}
	}

	/// <summary>
	/// Types 92, 94 and 96 look for a partner at a fixed offset, e.g. a Color92 at (5, 10) checks
	/// (5, 6). If the partner has the matching type, its "schemeLight" child is stretched to 1.5 on
	/// X over 0.5 s with InCubic easing and destroyed once that tween ends. When fall is true the
	/// bubble is left in the grid for the caller to handle.
	/// </summary>
	public void RemoveLaser(Bubble b,int row,int col,bool fall=false)
	{
		if (b.type == Bubble.Type.Color92) {
			Bubble last = _grid.Get (row, col-4);
			if (last && last.type == Bubble.Type.Color91) {
				Transform trans = last.transform.Find ("schemeLight");
				trans.DOScaleX (1.5f, 0.5f).SetEase (Ease.InCubic).SetAutoKill ();
				Destroy (trans.gameObject, 0.5f);
			}
			if (!fall) {
				Destroy (b.gameObject);
				_grid.Remove (row, col);
			}

		} else if (b.type == Bubble.Type.Color94) {
			// Color94 pairs with a Color93 four rows down and two columns left; Color96 below
			// mirrors this to the right with Color95.
			Bubble last = _grid.Get (row + 4, col-2);
			if (last && last.type == Bubble.Type.Color93) {
				Transform trans = last.transform.Find ("schemeLight");
				trans.DOScaleX (1.5f, 0.5f).SetEase (Ease.InCubic).SetAutoKill ();
				Destroy (trans.gameObject, 0.5f);
			}
			if (!fall) {
				Destroy (b.gameObject);
				_grid.Remove (row, col);
			}

		} else if (b.type == Bubble.Type.Color96) {
			Bubble last = _grid.Get (row + 4, col + 2);
			if (last && last.type == Bubble.Type.Color95) {
				Transform trans = last.transform.Find ("schemeLight");
				trans.DOScaleX (1.5f, 0.5f).SetEase (Ease.InCubic).SetAutoKill ();
				Destroy (trans.gameObject, 0.5f);
			}
			if (!fall) {
				Destroy (b.gameObject);
				_grid.Remove (row, col);
			}
		} else {
			// Any other type handles its own light instead of a partner's; the fall and non-fall
			// paths differ only in whether the bubble is then destroyed and removed.
			if (fall) {
				Transform trans = b.transform.Find ("schemeLight");
				if (trans) {
					if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven) {
						// Reparenting takes the light out from under the bubble, so destroying the
						// bubble below does not destroy the light before its 0.5 s stretch
						// finishes. Game types four and seven use _Meshes as the parent; all
						// others use ball_parent.
						trans.parent = _Meshes.transform;
					} else {
						trans.parent = ball_parent.transform;
					}
					trans.DOScaleX (1.5f, 0.5f).SetEase (Ease.InCubic).SetAutoKill ();
					Destroy (trans.gameObject, 0.5f);
				}
			} else {
				Transform trans = b.transform.Find ("schemeLight");
				if (trans) {
					if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven) {
						trans.parent = _Meshes.transform;
					} else {
						trans.parent = ball_parent.transform;
					}
					trans.DOScaleX (1.5f, 0.5f).SetEase (Ease.InCubic).SetAutoKill ();
					Destroy (trans.gameObject, 0.5f);
				}
				Destroy (b.gameObject);
				_grid.Remove (row, col);
			}


		}



	}

	#endregion






	#region Save Animal Friend Method

	/// <summary>
	/// Spawns a rescue animation at the bubble's position and sends it to SavaAnimationEndPos. type
	/// picks the prefab and timing: 1 gives SaveOne, 1.4 s, scale 0.8; 3 gives SaveThreeImage, 1.5
	/// s, scale 0.2; 7 gives SaveSevenImage, 1.6 s, scale 0.15. A null bubble does nothing. isScale
	/// shrinks the source bubble to zero at once.
	/// </summary>
	private void SaveAnimalFriend(Bubble b,bool isScale=false,int type=1)
	{
		float endYPos = 0f;
		float endScale = 0f;
		GameObject saveAni = default(GameObject);
		if (b) {
			if (isScale) {
				b.transform.localScale = new Vector3 (0, 0, 0);
			}

			if (type == 1) {
				endYPos = 1.4f;
				endScale = 0.8f;
				saveAni = Instantiate (Resources.Load ("SaveAnimals/SaveOne"), b.transform.position, Quaternion.identity) as GameObject;
			} else if (type == 3) {
				endScale = 0.2f;
				endYPos = 1.5f;
				saveAni = Instantiate (Resources.Load ("SaveAnimals/SaveThreeImage"), b.transform.position, Quaternion.identity) as GameObject;
			} else if (type == 7) {
				endYPos = 1.6f;
				endScale = 0.15f;
				saveAni = Instantiate (Resources.Load ("SaveAnimals/SaveSevenImage"), b.transform.position, Quaternion.identity) as GameObject;
			}
			// endYPos serves as the move duration. OnStepComplete hands the spawned object to
			// BallComeplete when the move ends.
			saveAni.transform.DOMove (SavaAnimationEndPos.position, endYPos, false).SetEase (Ease.InCubic).OnStepComplete(()=>{
				BallComeplete(saveAni);
			});
			// The scale tween waits 1 s, then runs for endYPos - 1 s, so it ends with the move.
			// For type 3 it runs from 1.0 s to 1.5 s.
			saveAni.transform.DOScale (new Vector3 (endScale, endScale, endScale), endYPos-1).SetDelay (1f).SetEase (Ease.InOutSine);
		}


	}

	#endregion

	#region Remove Middle Friend Bubble
	/// <summary>
	/// Handles the Color58/Color55 group. Starting from a 58, the range is fetched with false;
	/// every 58 in it is removed, and every 55 found is rescued: sound, type-3 animation, target
	/// count +1. Starting from a 55, the range is fetched with true; only 58s are removed, then the
	/// 55 itself is rescued once.
	/// </summary>
	void RemoveMiddleFriend(Index indexOfb)
	{
		Bubble b = _grid.Get (indexOfb);
		if (b != null && b.type == Bubble.Type.Color58 && !b.isRanged) {
			b.isRanged = true;
			List<Index> rangeList = GetRangeOfMiddleFriend (indexOfb,false);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				// Pieces in the range are not checked or marked with isRanged here, so each 55
				// present adds one to the target count.
				if(ball!=null && ball.type == Bubble.Type.Color58){
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}else if(ball!=null && ball.type == Bubble.Type.Color55){

					Singleton<AudioManager>.Instance.PlaySound(savedog);
					SaveAnimalFriend (ball, false, 3);
					setTargetCurNum (1);
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}

			}

			Destroy (b.gameObject);
			_grid.Remove (indexOfb);
		} else if (b != null && b.type == Bubble.Type.Color55 && !b.isRanged) {
			b.isRanged = true;
			List<Index> rangeList = GetRangeOfMiddleFriend (indexOfb,true);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball!=null && ball.type == Bubble.Type.Color58){
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}
			}
			Singleton<AudioManager>.Instance.PlaySound(savedog);
			SaveAnimalFriend (b, false, 3);
			setTargetCurNum (1);
			Destroy (b.gameObject);
			_grid.Remove (indexOfb);
		}
	}
	#endregion

	#region Remove Big Friend Bubble Methods

	/// <summary>
	/// Handles the Color57/Color56 group. Starting from a 57, the first unmarked 56 in range is
	/// rescued and removed. Its range then replaces the original one, and every unmarked 57 in that
	/// new range is removed. If no 56 is found, the original range is used. The rescue animation
	/// and target increment come from this path.
	/// </summary>
	void RemoveBigFriend(Index indexOfb)
	{
		Bubble b = _grid.Get (indexOfb);
		if (b != null && b.type == Bubble.Type.Color57 && !b.isRanged) {
			b.isRanged = true;

			List<Index> rangeList = GetRange (indexOfb);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if (ball != null && ball.type == Bubble.Type.Color56 && !ball.isRanged) {
					ball.isRanged = true;
					Singleton<AudioManager>.Instance.PlaySound(savedog);
					// The animation is spawned at the position of b, the triggering 57, not at the
					// rescued 56.
					SaveAnimalFriend (b, false, 7);
					setTargetCurNum (1);
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
					Index tempIndex = rangeList [i];
					// The list is rebuilt around the 56's cell, so the 57 pieces around the animal
					// are removed rather than those around the tapped piece. break stops at the
					// first 56, so one 57 trigger rescues at most one animal.
					rangeList.Clear ();
					rangeList = GetRange (tempIndex);
					break;
				}
			}
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball!=null && ball.type == Bubble.Type.Color57 && !ball.isRanged){
					ball.isRanged = true;
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}
			}
			if (b) {
				Destroy (b.gameObject);
				_grid.Remove (indexOfb);
			}

		} else if (b != null && b.type == Bubble.Type.Color56 && !b.isRanged) {
			b.isRanged = true;
			List<Index> rangeList = GetRange (indexOfb);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball!=null && ball.type == Bubble.Type.Color57 && !ball.isRanged){
					ball.isRanged = true;

					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}
			}

			setTargetCurNum (1);
			Singleton<AudioManager>.Instance.PlaySound(savedog);
			SaveAnimalFriend (b, false, 7);
			Destroy (b.gameObject);
			_grid.Remove (indexOfb);

		}


	}
	#endregion

	#region  Remove WindMill Bubble Methods

	/// <summary>
	/// Works like RemoveBigFriend with Color49 as the outer piece and Color48 or Color201–205 as
	/// the centre. A centre piece found from a 49 is removed and plays the savedog sound. It adds
	/// no target count and plays no animation, and the range then moves to that centre's cell for
	/// the 49 sweep.
	/// </summary>
	void RemoveWindMill(Index indexOfb)
	{
		Bubble b = _grid.Get (indexOfb);
		if (b != null && b.type == Bubble.Type.Color49 && !b.isRanged) {
			b.isRanged = true;
			List<Index> rangeList = GetRange (indexOfb);
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if (ball != null && (ball.type == Bubble.Type.Color48 || ball.type== Bubble.Type.Color201 || ball.type== Bubble.Type.Color202 || ball.type == Bubble.Type.Color203
					|| ball.type== Bubble.Type.Color204 || ball.type== Bubble.Type.Color205) && !ball.isRanged) {
					ball.isRanged = true;
					Singleton<AudioManager>.Instance.PlaySound(savedog);
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
					Index tempIndex = rangeList [i];
					rangeList.Clear ();
					rangeList = GetRange (tempIndex);
					break;
				}
			}
			for (int i = 0; i < rangeList.Count; i++) {
				Bubble ball = _grid.Get (rangeList [i]);
				if(ball!=null && ball.type == Bubble.Type.Color49 && !ball.isRanged){
					ball.isRanged = true;
					Destroy (ball.gameObject);
					_grid.Remove (rangeList [i]);
				}
			}
			if (b) {
				Destroy (b.gameObject);
				_grid.Remove (indexOfb);
			}


		} else if (b != null && (b.type == Bubble.Type.Color48 || b.type== Bubble.Type.Color201 || b.type== Bubble.Type.Color202 || b.type== Bubble.Type.Color203 || b.type== Bubble.Type.Color204 || b.type== Bubble.Type.Color205)) {
			if (!b.isRanged) {
				b.isRanged = true;
				List<Index> rangeList = GetRange (indexOfb);
				for (int i = 0; i < rangeList.Count; i++) {
					Bubble ball = _grid.Get (rangeList [i]);
					if(ball!=null && ball.type == Bubble.Type.Color49 && !ball.isRanged){
						ball.isRanged = true;
						Destroy (ball.gameObject);
						_grid.Remove (rangeList [i]);
					}
				}
				Destroy (b.gameObject);
				_grid.Remove (indexOfb);
			}

		}

	}

	#endregion

	#region Remove Energy Track Bubble

	/// <summary>
	/// Handles two three-piece tracks, 73/74/75 and 76/77/78. Whichever piece is removed looks up
	/// its two partners, removes each one that has the expected type and is unmarked, then removes
	/// itself. An empty cell returns at once, and any other type does nothing. The triggering piece
	/// is not marked isRanged.
	/// </summary>
	void RemoveEnergyTrack(Index indexOfb)
	{
		Bubble tempBall = _grid.Get (indexOfb);

		if (tempBall == null) {
			return;
		}
		//*************************************************************************************** remove right top
		if (tempBall.type == Bubble.Type.Color73) {
			// Row parity picks the offsets. A 73 at even row (4, 6) looks for its 74 at (5, 5) and
			// its 75 at (6, 6); at odd row (5, 6) it looks at (6, 6) and (7, 6).
			if (indexOfb.row % 2 == 0) {
				Bubble right_bottom = _grid.Get (indexOfb.row + 1, indexOfb.col -1);
				if (right_bottom != null && right_bottom.type == Bubble.Type.Color74 && !right_bottom.isRanged) {
					right_bottom.isRanged = true;
					Destroy (right_bottom .gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col -1);
				}

				Bubble right_bottom_ = _grid.Get (indexOfb.row +2, indexOfb.col);
				if (right_bottom_ != null && right_bottom_.type == Bubble.Type.Color75 && !right_bottom_.isRanged) {
					right_bottom_.isRanged = true;
					Destroy (right_bottom_ .gameObject);
					_grid.Remove (indexOfb.row + 2, indexOfb.col );
				}
			} else {
				Bubble right_bottom = _grid.Get (indexOfb.row + 1, indexOfb.col );
				if (right_bottom != null && right_bottom.type == Bubble.Type.Color74 && !right_bottom.isRanged) {
					right_bottom.isRanged = true;
					Destroy (right_bottom .gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col );
				}

				Bubble right_bottom_ = _grid.Get (indexOfb.row + 2, indexOfb.col );
				if (right_bottom_ != null && right_bottom_.type == Bubble.Type.Color75 && !right_bottom_.isRanged) {
					right_bottom_.isRanged = true;
					Destroy (right_bottom_ .gameObject);
					_grid.Remove (indexOfb.row +2, indexOfb.col );
				}

			}

			Destroy (tempBall.gameObject);
			_grid.Remove (indexOfb);
		} 
		//***********************************************************************************right bottom
		else if (tempBall.type == Bubble.Type.Color74) {
			// These offsets mirror the 73 table. A 73 at even (4, 6) puts its 74 at odd (5, 5),
			// and from there this odd branch checks (4, 6) for the 73 and (6, 6) for the 75, so
			// every piece finds the same set.
			if (indexOfb.row % 2 == 0) {
				Bubble rigth_top = _grid.Get (indexOfb.row - 1, indexOfb.col);
				if (rigth_top != null && rigth_top.type == Bubble.Type.Color73 && !rigth_top.isRanged) {
					rigth_top.isRanged = true;
					Destroy (rigth_top.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col );
				}
				Bubble rigth_top_ = _grid.Get (indexOfb.row + 1, indexOfb.col);
				if (rigth_top_ != null && rigth_top_.type == Bubble.Type.Color75 && !rigth_top_.isRanged) {
					rigth_top_.isRanged = true;
					Destroy (rigth_top_.gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col);
				}
			}else {
				Bubble rigth_top = _grid.Get (indexOfb.row - 1, indexOfb.col + 1);
				if (rigth_top != null && rigth_top.type == Bubble.Type.Color73 && !rigth_top.isRanged) {
					rigth_top.isRanged = true;
					Destroy (rigth_top.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col + 1);
				}
				Bubble rigth_top_ = _grid.Get (indexOfb.row + 1, indexOfb.col + 1);
				if (rigth_top_ != null && rigth_top_.type == Bubble.Type.Color75 && !rigth_top_.isRanged) {
					rigth_top_.isRanged = true;
					Destroy (rigth_top_.gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col +1 );
				}

			}
			Destroy (tempBall.gameObject);
			_grid.Remove (indexOfb);
		}
		//***********************************************************************************left bottom
		else if (tempBall.type == Bubble.Type.Color75) {
			// For a 75, the 74 is one row up and the 73 two rows up in the same column, so the
			// lookups match the two tables above.
			if (indexOfb.row % 2 == 0) {
				Bubble left_top = _grid.Get (indexOfb.row - 1, indexOfb.col - 1);
				if (left_top != null && left_top.type == Bubble.Type.Color74 && !left_top.isRanged) {
					left_top.isRanged = true;
					Destroy (left_top.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col - 1);
				}
				Bubble left_top_ = _grid.Get (indexOfb.row - 2, indexOfb.col);
				if (left_top_ != null && left_top_.type == Bubble.Type.Color73 && !left_top_.isRanged) {
					left_top_.isRanged = true;
					Destroy (left_top_.gameObject);
					_grid.Remove (indexOfb.row -2, indexOfb.col );
				}
			}else {
				Bubble left_top = _grid.Get (indexOfb.row - 1, indexOfb.col );
				if (left_top != null && left_top.type == Bubble.Type.Color74 && !left_top.isRanged) {
					left_top.isRanged = true;
					Destroy (left_top.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col );
				}
				Bubble left_top_ = _grid.Get (indexOfb.row - 2, indexOfb.col );
				if (left_top_ != null && left_top_.type == Bubble.Type.Color73 && !left_top_.isRanged) {
					left_top_.isRanged = true;
					Destroy (left_top_.gameObject);
					_grid.Remove (indexOfb.row - 2, indexOfb.col );
				}

			}
			Destroy (tempBall.gameObject);
			_grid.Remove (indexOfb);
		}

		//------------------------------------------------------ left top
		else if (tempBall.type == Bubble.Type.Color76) {
			// The second track runs the other way. A 76 at even (4, 6) expects its 77 at (5, 6)
			// and its 78 at (6, 6). At odd row (5, 6), the 77 is at (6, 7) and the 78 at (7, 6).
			if (indexOfb.row % 2 == 0) {
				Bubble left_bottm = _grid.Get (indexOfb.row + 1, indexOfb.col);
				if (left_bottm != null && left_bottm.type == Bubble.Type.Color77 && !left_bottm.isRanged) {
					left_bottm.isRanged = true;
					Destroy (left_bottm.gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col );
				}
				Bubble left_bottm_ = _grid.Get (indexOfb.row + 2, indexOfb.col);
				if (left_bottm_ != null && left_bottm_.type == Bubble.Type.Color78 && !left_bottm_.isRanged) {
					left_bottm_.isRanged = true;
					Destroy (left_bottm_.gameObject);
					_grid.Remove (indexOfb.row + 2, indexOfb.col);
				}
			}else {
				Bubble left_bottm = _grid.Get (indexOfb.row + 1, indexOfb.col + 1);
				if (left_bottm != null && left_bottm.type == Bubble.Type.Color77 && !left_bottm.isRanged) {
					left_bottm.isRanged = true;
					Destroy (left_bottm.gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col + 1);
				}
				Bubble left_bottm_ = _grid.Get (indexOfb.row + 2, indexOfb.col);
				if (left_bottm_ != null && left_bottm_.type == Bubble.Type.Color78 && !left_bottm_.isRanged) {
					left_bottm_.isRanged = true;
					Destroy (left_bottm_.gameObject);
					_grid.Remove (indexOfb.row + 2, indexOfb.col );
				}

			}
			Destroy (tempBall.gameObject);
			_grid.Remove (indexOfb);
		}

		//------------------------------------------- right top
		else if (tempBall.type == Bubble.Type.Color77) {
			// A 77 at odd (5, 6) reached from an even-row 76 at (4, 6) uses the odd branch. It
			// checks (4, 6) for the 76 and (6, 6) for the 78, which agree with the 76 table.
			if (indexOfb.row % 2 == 0) {
				Bubble right_top = _grid.Get (indexOfb.row - 1, indexOfb.col - 1);
				if (right_top != null && right_top.type == Bubble.Type.Color76 && !right_top.isRanged) {
					right_top.isRanged = true;
					Destroy (right_top.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col - 1);
				}
				Bubble right_top_ = _grid.Get (indexOfb.row + 1, indexOfb.col -1 );
				if (right_top_ != null && right_top_.type == Bubble.Type.Color78 && !right_top_.isRanged) {
					right_top_.isRanged = true;
					Destroy (right_top_.gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col -1 );
				}
			}else {
				Bubble right_top = _grid.Get (indexOfb.row - 1, indexOfb.col );
				if (right_top != null && right_top.type == Bubble.Type.Color76 && !right_top.isRanged) {
					right_top.isRanged = true;
					Destroy (right_top.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col );
				}
				Bubble right_top_ = _grid.Get (indexOfb.row + 1, indexOfb.col  );
				if (right_top_ != null && right_top_.type == Bubble.Type.Color78 && !right_top_.isRanged) {
					right_top_.isRanged = true;
					Destroy (right_top_.gameObject);
					_grid.Remove (indexOfb.row + 1, indexOfb.col   );
				}

			}
			Destroy (tempBall.gameObject);
			_grid.Remove (indexOfb);
		}

		//------------------------------------------- right bottom
		else if (tempBall.type == Bubble.Type.Color78) {
			// The 76 is always two rows up in the same column. The 77 sits one row up, in the same
			// column on even rows and one column right on odd rows.
			if (indexOfb.row % 2 == 0) {
				Bubble right_top = _grid.Get (indexOfb.row - 2, indexOfb.col );
				if (right_top != null && right_top.type == Bubble.Type.Color76 && !right_top.isRanged) {
					right_top.isRanged = true;
					Destroy (right_top.gameObject);
					_grid.Remove (indexOfb.row - 2, indexOfb.col );
				}
				Bubble right_top_ = _grid.Get (indexOfb.row - 1, indexOfb.col);
				if (right_top_ != null && right_top_.type == Bubble.Type.Color77 && !right_top_.isRanged) {
					right_top_.isRanged = true;
					Destroy (right_top_.gameObject);
					_grid.Remove (indexOfb.row - 1, indexOfb.col);
				}
			}else {
				Bubble right_top = _grid.Get (indexOfb.row - 2, indexOfb.col );
				if (right_top != null && right_top.type == Bubble.Type.Color76 && !right_top.isRanged) {
					right_top.isRanged = true;
					Destroy (right_top.gameObject);
					_grid.Remove (indexOfb.row - 2, indexOfb.col );
				}
				Bubble right_top_ = _grid.Get (indexOfb.row - 1, indexOfb.col + 1 );
				if (right_top_ != null && right_top_.type == Bubble.Type.Color77 && !right_top_.isRanged) {
					right_top_.isRanged = true;
					Destroy (right_top_.gameObject);
					_grid.Remove (indexOfb.row -1, indexOfb.col + 1 );
				}

			}
			Destroy (tempBall.gameObject);
			_grid.Remove (indexOfb);
		}
	}
	#endregion




}
