/*
 * Handles the flying shooter bubble from contact to settlement. IsCollidingOthers and
 * IsCollidingOthers2 test it against the top rows of the main grid and then against the moving box
 * grids picked by CommonDataBubble.current_game_addType, recording the hit in collider_ball,
 * AddCollider and indexMoveList. ParkBubble snaps the shooter into a grid cell, runs match, unlink
 * and bomb logic, then calls GetMoveDistance, which may start resetLayer and checkMove to slide
 * ball_parent and re-enable ball_is_move. RemoveBubbles clears a list of cells, with per-type
 * cleanup and an animation chosen by RemoveType.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ClockStone;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using Dreamteck.Splines;
using YoYo;
using I2.TextAnimation;
using StansAssets.Foundation.Async;
public partial class BubbleManager : MonoBehaviour
{

		/// <summary>
		/// Scans the main grid from MaxRow down to MaxRow - 12 and returns true at the first bubble
		/// within epsilon, storing it in collider_ball. Bounce bubbles (Color69–72, when
		/// haveBounce) only use the tighter 0.3 test: a close one sets Bounce and returns false
		/// instead of reporting a hit. That is skipped when the shooter is Color11, 13 or 14, which
		/// then go on to the normal test. Energy track types (Color73–78) are passed through while
		/// an energy shot is flying. The Color47–49 and Color201–208 types are never hit.
		/// </summary>
		private bool IsCollidingOthers (Vector3 shooterPosition, float epsilon)
		{

				// Limits the scan to at most 13 rows, clamped at 0. With MaxRow 20 rows 20..8 are
				// checked; with MaxRow 5 rows 5..0 are checked.
				var baseRow = _grid.MaxRow - 12 < 0 ? 0 : _grid.MaxRow - 12;
				var topRow = _grid.MaxRow;
				for (int row = topRow; row >= baseRow; row--) {
						for (int col = 0; col < G.cols; col++) {
								var bubble = _grid.Get (row, col);
								if (bubble != null) {
										var bubblePosition = bubble.transform.position;
										if (haveBounce && (bubble.type == Bubble.Type.Color69 || bubble.type == Bubble.Type.Color70 || bubble.type == Bubble.Type.Color71 || bubble.type == Bubble.Type.Color72)) { //弹跳道具
												if (_shooter.type != Bubble.Type.Color11 && _shooter.type != Bubble.Type.Color13 && _shooter.type != Bubble.Type.Color14) {
														if (IsCloseEnoughBounce (shooterPosition, bubblePosition, 0.3f)) {
																Bounce = true;
																return false;
														} else {
																continue;
														}
												}
										} else {
												if (haveEnergy && _shooterEnergy) {
														if (bubble.type >= Bubble.Type.Color73 && bubble.type <= Bubble.Type.Color78) {
																continue;
														}
												}
												if (bubble.type == Bubble.Type.Color47 || bubble.type == Bubble.Type.Color48 || bubble.type == Bubble.Type.Color49 || bubble.type == Bubble.Type.Color201 || bubble.type == Bubble.Type.Color202 || bubble.type == Bubble.Type.Color203 || bubble.type == Bubble.Type.Color204 || bubble.type == Bubble.Type.Color205 || bubble.type == Bubble.Type.Color206 || bubble.type == Bubble.Type.Color207 || bubble.type == Bubble.Type.Color208) {
														continue;
												}
										}
										if (IsCloseEnough (shooterPosition, bubblePosition, epsilon)) {
												collider_ball = bubble;
												return true;
										}
								}
						}
				}
				// In add type 1, each moving box in moveListEdit is walked from the last entry. It
				// is tested only when its row value is non-negative and that value + 11 exceeds
				// the grid's MaxRow. A hit also sets AddCollider and records the box in
				// indexMoveList.
				if (CommonDataBubble.current_game_addType == 1) {
						if (CommonDataBubble.current_game_addType == 1) {
								MoveBubbleGrid _boxGrid;
								for (int i = moveListEdit.Count - 1; i >= 0; i--) {
										if (moveListEdit [i] >= 0 && ((moveListEdit [i] + 11) > _grid.MaxRow)) {
												_boxGrid = MoveControlList [i].boxGrid;
												var baseRow2 = _boxGrid.MaxRow - 12 < 0 ? 0 : _boxGrid.MaxRow - 12;
												var topRow2 = _boxGrid.MaxRow;
												for (int row = topRow2; row >= baseRow2; row--) {
														for (int col = 0; col < G.movecols; col++) {
																var bubble = _boxGrid.Get (row, col);
																if (bubble != null) {
																		var bubblePosition = bubble.transform.position;
																		if (IsCloseEnough (shooterPosition, bubblePosition, epsilon)) {
																				collider_ball = bubble;
																				AddCollider = true;
																				indexMoveList = i;
																				return true;
																		}
																}
														}
												}
										}
								}
						}
				} else if (CommonDataBubble.current_game_addType == 2) {
						// Add type 2 has a single box grid on createMesh. A hit sets AddCollider
						// but leaves indexMoveList unchanged.
						var _boxGrid = createMesh.boxGrid;
						var baseRow4 = _boxGrid.MaxRow - 12 < 0 ? 0 : _boxGrid.MaxRow - 12;
						var topRow4 = _boxGrid.MaxRow;
						for (int row = topRow4; row >= baseRow4; row--) {
								for (int col = 0; col < G.movecols; col++) {
										var bubble = _boxGrid.Get (row, col);
										if (bubble != null) {
												var bubblePosition = bubble.transform.position;
												if (IsCloseEnough (shooterPosition, bubblePosition, epsilon)) {
														collider_ball = bubble;
														AddCollider = true;
														return true;
												}
										}
								}
						}
				}
				return false;
		}
		/// <summary>
		/// Same search as IsCollidingOthers but with no bounce, energy or pass-through filtering,
		/// so every occupied cell can be hit. It also reads each box grid from the
		/// MoveRotateControl on moveList[i] rather than from MoveControlList.
		/// </summary>
		private bool IsCollidingOthers2 (Vector3 shooterPosition, float epsilon)
		{

				var baseRow = _grid.MaxRow - 12 < 0 ? 0 : _grid.MaxRow - 12;
				var topRow = _grid.MaxRow;
				for (int row = topRow; row >= baseRow; row--) {
						for (int col = 0; col < G.cols; col++) {
								var bubble = _grid.Get (row, col);
								if (bubble != null) {
										var bubblePosition = bubble.transform.position;
										if (IsCloseEnough (shooterPosition, bubblePosition, epsilon)) {
												collider_ball = bubble;
												return true;
										}
								}
						}
				}
				if (CommonDataBubble.current_game_addType == 1) {
						if (CommonDataBubble.current_game_addType == 1) {
								MoveBubbleGrid _boxGrid;
								for (int i = moveListEdit.Count - 1; i >= 0; i--) {
										if (moveListEdit [i] >= 0 && ((moveListEdit [i] + 11) > _grid.MaxRow)) {
												_boxGrid = moveList [i].GetComponent<MoveRotateControl> ().boxGrid;
												var baseRow2 = _boxGrid.MaxRow - 12 < 0 ? 0 : _boxGrid.MaxRow - 12;
												var topRow2 = _boxGrid.MaxRow;
												for (int row = topRow2; row >= baseRow2; row--) {
														for (int col = 0; col < G.movecols; col++) {
																var bubble = _boxGrid.Get (row, col);
																if (bubble != null) {
																		var bubblePosition = bubble.transform.position;
																		if (IsCloseEnough (shooterPosition, bubblePosition, epsilon)) {
																				collider_ball = bubble;
																				AddCollider = true;
																				indexMoveList = i;
																				return true;
																		}
																}
														}
												}
										}
								}
						}
				} else if (CommonDataBubble.current_game_addType == 2) {
						var _boxGrid = createMesh.boxGrid;
						var baseRow4 = _boxGrid.MaxRow - 12 < 0 ? 0 : _boxGrid.MaxRow - 12;
						var topRow4 = _boxGrid.MaxRow;
						for (int row = topRow4; row >= baseRow4; row--) {
								for (int col = 0; col < G.movecols; col++) {
										var bubble = _boxGrid.Get (row, col);
										if (bubble != null) {
												var bubblePosition = bubble.transform.position;
												if (IsCloseEnough (shooterPosition, bubblePosition, epsilon)) {
														collider_ball = bubble;
														AddCollider = true;
														return true;
												}
										}
								}
						}
				}
				return false;
		}
		/// <summary>
		/// Settles the shooter at the cell it reached. If the cell is taken, a bounce bubble
		/// reverses _dx/_dy; any other bubble makes the shooter pop and a new one load. Either way
		/// it returns without parking. Otherwise the shooter loses its shot physics, is written
		/// into _grid, and the match, unlink, bomb, layout and reload steps run in that order.
		/// </summary>
		private void ParkBubble (Vector3 currentPosition)
		{

				Index index;
				// Game types Four and Seven (rotating boards) use park_index, which must already
				// be set. All other types derive the cell from the world position through
				// _boundRect.
				if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven) {
						index = park_index;
				} else {
						index = Misc.PositionToIndex (_boundRect, currentPosition);
				}

				Vector3 center;
				if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven) {
						center = Misc.IndexToRotalPosition (index, this);
				} else {
						center = Misc.IndexToPosition (_boundRect, index);
				}
				Bubble other_bubble = _grid.Get (index);

				if (other_bubble != null) {
						if (other_bubble.type >= Bubble.Type.Color69 && other_bubble.type <= Bubble.Type.Color72) {
								_dx = -_dx;
								_dy = -_dy;
						} else {
								// The occupied-cell case clears the trail effect and energy state
								// before dropping the shooter. LoadShooterBubble can then start
								// from a fresh _shooter with _fired reset.
								if (haveEnergy) {
										if (tuoweiEffect) {
												ballPool.Despawn (tuoweiEffect.transform, ballPool.transform);
												tuoweiEffect = null;
										}
										_shooter.isEnergyCollision = false;
										_shooterEnergy = false;
										_shooter.BeginRemove (0.01f, boom0);
										_shooter = null;
										_fired = false;
										LoadShooterBubble ();
								} else {
										if (tuoweiEffect) {
												ballPool.Despawn (tuoweiEffect.transform, ballPool.transform);
												tuoweiEffect = null;
										}

										_shooter.isEnergyCollision = false;
										_shooterEnergy = false;
										_shooter.BeginRemove (0.01f, boom0);
										_shooter = null;
										_fired = false;
										LoadShooterBubble ();
								}
						}
						return;
				}
				// Without haveScheme the Rigidbody2D is destroyed and the layer reset to default.
				// With haveScheme the body is kept and the bubble moves to SchemeParkLayer. Game
				// type Five variants always end with a CircleCollider2D of radius 20, adding one
				// if missing.
				if (_shooter) {
						_shooter.isEnergyCollision = false;
						Rigidbody2D rigidbody2D = _shooter.GetComponent<Rigidbody2D> ();
						CircleCollider2D circle = _shooter.GetComponent<CircleCollider2D> ();
						if (rigidbody2D) {
								if (!haveScheme) {
										Destroy (rigidbody2D);
								} else {
										_shooter.gameObject.layer = G.SchemeParkLayer;
								}
						}
						if (CommonDataBubble.current_game_type == G.gameTypeFive || CommonDataBubble.current_game_type == G.gameTypeFiveLeft || CommonDataBubble.current_game_type == G.gameTypeFiveRight) {
								if (circle == null) {
										circle = _shooter.gameObject.AddComponent<CircleCollider2D> ();
								}
								circle.radius = 20;
						} else if (circle && !haveScheme) {
								Destroy (circle);
						}
						if (!haveScheme) {
								_shooter.gameObject.layer = G.DefaultLayer;
						}
						_shooter.isShooter = false;
				}
				if (tuoweiEffect) {
						ballPool.Despawn (tuoweiEffect.transform, ballPool.transform);
						tuoweiEffect = null;
				}
				_shooter.transform.position = center;
				// The grid entry is written before any match logic runs, because OnChain and the
				// Check calls look the shooter up by index.
				_grid.Set (index, _shooter);
				// Rotating boards parent the bubble to Meshes so it turns with the board, and then
				// RoundedLevel rotates around the new position.
				if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven) {
						_shooter.SetGrid (index.row, index.col);
						_shooter.transform.parent = Meshes.transform;
				} else {
						if (haveScheme) {
								_shooter.SetGrid (index.row, index.col);
						}
						_shooter.gameObject.transform.parent = ball_parent.transform;
				}
				if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven) {
						RoundedLevel.Instance.Rotate (shoot_point_move, center, _boundRect, _grid);
				}
				RemoveHitEffect ();
				// Cleared here so that CreateBombSet, at the end, reads only a value set by the
				// calls in between.
				HitCreateBomb = false;
				// Chain matching and fixed-bubble checks run only when CheckShootBull returns
				// false and _shooter is still set after it.
				if (!CheckShootBull (index, currentPosition)) {
						if (_shooter != null) {
								OnChain (index);
								CheckFixedBull (index);
								CheckFixedSpecialBull (index);
						}
				}
				// Bomb creation, unlinking of floating bubbles and the layout update follow the
				// removals, and the next shooter is loaded last.
				CreateBombSet ();
				OnUnlink ();
				GetMoveDistance ();
				LoadShooterBubble ();
				if (CommonDataBubble.moveModeAlive && CommonDataBubble.current_game_addType == 2) {
						createMesh.GetMaxCol ();
				}
		}
		/// <summary>
		/// Holds only the most recently spawned hit ring; setDeSpawn despawns it only while it
		/// still exists and is active.
		/// </summary>
		private GameObject subEffect;
		private void RemoveHitEffect ()
		{
				// The ring follows the shooter because it is parented to it. It is returned to the
				// pool after 0.5 s through Invoke by method name, so renaming setDeSpawn would
				// silently stop the despawn.
				subEffect = ballPool.Spawn (baiquan).gameObject;
				subEffect.transform.parent = _shooter.gameObject.transform;
				subEffect.transform.position = _shooter.gameObject.transform.position; 
				Invoke ("setDeSpawn", 0.5f);
		}
		private void setDeSpawn ()
		{
				if (subEffect && subEffect.activeSelf) {
						ballPool.Despawn (subEffect.transform, ballPool.transform);
				}
		}
		/// <summary>
		/// Does nothing with no Color98-style creators listed. If the shot flagged HitCreateBomb,
		/// every creator gets HitCreate(HitIndex). Otherwise a plain colour shooter (Color1–Color8)
		/// makes every creator start a bomb. Destroyed entries test false and are skipped.
		/// </summary>
		private void CreateBombSet ()
		{
				if (ball_98_list.Count == 0) {
						return;
				}
				if (HitCreateBomb) {
						for (int i = 0; i < ball_98_list.Count; i++) {
								if (ball_98_list [i]) {
										ball_98_list [i].HitCreate (HitIndex);
								}
						}
				} else if (_shooter && (_shooter.type >= Bubble.Type.Color1 && _shooter.type <= Bubble.Type.Color8)) {
						for (int i = 0; i < ball_98_list.Count; i++) {
								if (ball_98_list [i]) {
										ball_98_list [i].CreateBombStart ();
								}
						}
				}
		}
		/// <summary>
		/// Recomputes how many rows the non-rotating board needs and slides the board only when
		/// that count changed. GetMax_Cross gives the deepest occupied row, and a result of 0 falls
		/// back to G.rowsInData. In add type 2 the box height is added on top. For example,
		/// rowOfMoveR 3, box rows 5 and AddLine 1 give 9, which replaces a smaller count such as 7.
		/// </summary>
		public void GetMoveDistance ()
		{
				if (CommonDataBubble.current_game_type != G.gameTypeFour && CommonDataBubble.current_game_type != G.gameTypeSeven) {
						GetMax_Cross ();
						if (current_max_rows == 0) {
								current_max_rows = G.rowsInData;
						}
						numberTemp = 0;
						if (CommonDataBubble.moveModeAlive && CommonDataBubble.current_game_addType == 2) {
								// A box reporting 1 row uses G.rowsMoveData instead of its own
								// count.
								if (createMesh.GetMax_boxCross () == 1) {
										numberTemp = rowOfMoveR + G.rowsMoveData + AddLine;
								} else {
										numberTemp = rowOfMoveR + createMesh.GetMax_boxCross () + AddLine;
								}
								if (current_max_rows < numberTemp) {
										current_max_rows = numberTemp;
								}				
						}
						// Game type Six never moves the layer or refreshes the top markers here.
						if (CommonDataBubble.current_game_type != G.gameTypeSix) {
								if (last_row_count != current_max_rows) {
										StartCoroutine (resetLayer (0.2f));		
								}
								resetTop ();
						}
				}
		}
		/// <summary>
		/// Variant of GetMoveDistance used after a purchase. The box height is added whenever
		/// moveModeAlive is set, whatever the add type, and GetMax_boxCross is used even when it is
		/// 1. It never calls resetTop.
		/// </summary>
		public void resetLayerBuyAdd ()
		{
				if (CommonDataBubble.current_game_type != G.gameTypeFour && CommonDataBubble.current_game_type != G.gameTypeSeven) {
						numberTemp = 0;
						if (CommonDataBubble.moveModeAlive) {
								numberTemp = rowOfMoveR + createMesh.GetMax_boxCross () + AddLine;
						}
						GetMax_Cross ();
						if (current_max_rows == 0) {
								current_max_rows = G.rowsInData;
						}
						if (CommonDataBubble.moveModeAlive && current_max_rows < numberTemp) {
								current_max_rows = numberTemp;
						}
						if (last_row_count != current_max_rows) {
								StartCoroutine (resetLayer (0.2f));
						}
				}
		}
		/// <summary>
		/// ball_is_move stays false from the start until checkMove finishes, so shooting waits for
		/// the slide. After wait_time, ball_parent tweens to the new top. The duration is 2.5 s on
		/// first load, otherwise 0.2 s per changed row; going from 10 to 13 rows gives 0.6 s.
		/// </summary>
		private IEnumerator resetLayer (float wait_time)
		{
				ball_is_move = false;
				yield return new WaitForSeconds (wait_time);
				float distance = 0;
				if (is_first_loader) {
						distance = 2.5f;
				} else {
						distance = 0.2f * Mathf.Abs (last_row_count - current_max_rows);
				}

				// Rows are hex-packed circles, so each row adds √3·radius of height, plus 2·radius
				// of margin. The count used is never below show_rows.
				if (current_max_rows < show_rows) {
						_boundRect.top = Mathf.Sqrt (3) * G.radius * show_rows + 2 * G.radius;
				} else {
						_boundRect.top = Mathf.Sqrt (3) * G.radius * current_max_rows + 2 * G.radius;
				}
				ball_parent.transform.DOMoveY (_boundRect.top, distance).SetEase (Ease.OutQuad);
				StartCoroutine (checkMove (distance + 0.1f));
				// last_row_count is updated only after the wait, when the tween has been started.
				last_row_count = current_max_rows;
				
		}
		/// <summary>
		/// Runs 0.1 s after the slide tween's duration. Refreshes colliders, progress bar and
		/// counters, and shows monster_54 in game type Five.
		/// </summary>
		IEnumerator checkMove (float dt)
		{
				yield return new WaitForSeconds (dt);
				if (CommonDataBubble.current_game_type == G.gameTypeFive || CommonDataBubble.current_game_type == G.gameTypeFiveLeft || CommonDataBubble.current_game_type == G.gameTypeFiveRight) {
						monster_54.SetActive (true);
				}
				setColliderCloseTrigger ();
				p_change.ChangeProgressBar ();
				n_change.ChangeNumLabel ();
				// On first load only, each monster bubble gets a dynamic Rigidbody2D with mass 1
				// and gravity scale 60. is_first_loader is cleared so this happens once.
				if (is_first_loader) {
						is_first_loader = false;
						for (int i = 0; i < ball_monster_list.Count; i++) {
								Rigidbody2D rigidbody2D = ball_monster_list [i].gameObject.GetComponent<Rigidbody2D> ();
								if (rigidbody2D == null) {
										rigidbody2D = ball_monster_list [i].gameObject.AddComponent<Rigidbody2D> ();
								}
								rigidbody2D.isKinematic = false;
								rigidbody2D.mass = 1;
								rigidbody2D.gravityScale = 60;
						}
				}
				// A pending special reward plays its 1.9 s flight first and leaves ball_is_move
				// false; RewardBallComplete sets it back.
				if (reward_is_special_ball) {
						reward_is_special_ball = false;
						StartCoroutine (playSpcialBallAnimation (1.9f));
				} else {
						ball_is_move = true;
				}
		}

		/// <summary>
		/// Plays the reward sound, waits dt, then spawns a Color14 bubble in game type One or a
		/// Color13 bubble otherwise at the origin. It flies along a Catmull-Rom path to the shooter
		/// position, and sortingOrder 2 draws it above the board during the flight.
		/// </summary>
		IEnumerator playSpcialBallAnimation (float dt)
		{
				Singleton<AudioManager>.Instance.PlaySound (reward_sound);
				yield return new WaitForSeconds (dt);
			switch (CommonDataBubble.current_game_type) {
			case G.gameTypeOne:
				reward_ball = GetShooterBubbleAtPosition (Vector3.zero, Bubble.Type.Color14);
				break;
			default:
				reward_ball = GetShooterBubbleAtPosition (Vector3.zero, Bubble.Type.Color13);
				break;
			}
				SpriteRenderer reward_order = reward_ball.gameObject.GetComponent<SpriteRenderer> ();
				reward_order.sortingOrder = 2;
				// Path points are the start, 200 units straight up, the midpoint between start and
				// shooter pushed 130 units right, and the shooter position.
				Vector3[] path = new Vector3[4];
				path [0] = reward_ball.gameObject.transform.position;
				path [1].Set (reward_ball.gameObject.transform.position.x, reward_ball.gameObject.transform.position.y + 200, reward_ball.gameObject.transform.position.z);
				path [3] = GetShooterPosition ();
				path [2].Set ((path [0].x + path [3].x) / 2 + 130, (path [0].y + path [3].y) / 2, 0);
				reward_ball.transform.DOPath (path, 1.9f, PathType.CatmullRom, PathMode.Ignore, 5).OnStepComplete (RewardBallComplete);
		}

		/// <summary>
		/// Removes the current shooter and creates a new shooter of the reward type at the shooter
		/// position, then re-enables shooting.
		/// </summary>
		private void RewardBallComplete ()
		{
				ball_is_move = true;
				_shooter.RemoveForDespawn (false);
				_shooter = null;
			switch (CommonDataBubble.current_game_type) {
			case G.gameTypeOne:
				_shooter = GetShooterBubbleAtPosition (GetShooterPosition (), Bubble.Type.Color14);
				break;
			default:
				_shooter = GetShooterBubbleAtPosition (GetShooterPosition (), Bubble.Type.Color13);
				break;
			}
		}
		/// <summary>
		/// Game type Two only. Each top_nume marker is shown when its row-0 cell is empty and
		/// hidden when occupied. It is re-placed on that cell because _boundRect can move.
		/// </summary>
		private void resetTop ()
		{
				if (CommonDataBubble.current_game_type == G.gameTypeTwo) {
						for (int i = 0; i < top_nume.Count; i++) {
								Bubble bubble = _grid.Get (new Index (0, i));
								if (bubble != null) {
										top_nume [i].SetActive (false);
								} else {
										top_nume [i].SetActive (true);
								}
								top_nume [i].transform.position = Misc.IndexToPosition (_boundRect, new Index (0, i));
						}
				}
		}
		/// <summary>
		/// Sets current_max_rows to the highest row index holding any _visited cell; the inner loop
		/// stops at the first hit in a row. Visited rows 0..7 give 7. G.rowsInData takes that value
		/// unless the result is 0 and AddCollider is set, in which case the previous value is kept.
		/// In add type 1 with moveModeAlive the result is raised to at least rowOfMoveR + 2.
		/// </summary>
		private void GetMax_Cross ()
		{
				current_max_rows = 0;
				for (int row = 0; row < G.rows; row++) {
						for (int col = 0; col < G.cols; col++) {
								if (_visited [row, col]) {
										if (current_max_rows < row) {
												current_max_rows = row;
										}
										break;
								}
						}
				}
				if (current_max_rows != 0) {
						G.rowsInData = current_max_rows;
				} else if (!AddCollider) {
						G.rowsInData = current_max_rows;
				}
				if (CommonDataBubble.moveModeAlive && CommonDataBubble.current_game_addType == 1) {
						if (current_max_rows < rowOfMoveR + 2) {
								current_max_rows = rowOfMoveR + 2;
						}
				}

		}
		/// <summary>
		/// Updates the win count with the whole list first, then handles each cell; already empty
		/// cells are skipped.
		/// </summary>
		public void RemoveBubbles (List<Index> bubbles, RemoveType type)
		{
				updataWinNumber (bubbles);
				for (int i = 0; i < bubbles.Count; i++) {
						Bubble b = _grid.Get (bubbles [i]);
						if (b == null) {
								continue;
						}
						// Color30, 34 and 35 trigger their area effect once, guarded by isRanged.
						// These branches neither remove the cell nor animate it. If a later call
						// reaches the same cell with isRanged set, it falls through to the general
						// removal below.
						if (b.type == Bubble.Type.Color30 && !b.isRanged) {
								b.isRanged = true;
								RangeSplash (bubbles [i], 0, true);
						} else if (b.type == Bubble.Type.Color34 && !b.isRanged) {
								b.isRanged = true;
								CheckEffectByMoveBall3 (bubbles [i]);
						} else if (b.type == Bubble.Type.Color35 && !b.isRanged) {
								b.isRanged = true;
								CheckEffectByMoveBall3 (bubbles [i]);
						} else if (b.type == Bubble.Type.Color51) {
								setTargetCurNum (1);
								Singleton<AudioManager>.Instance.PlaySound (savedog);
								SaveAnimalFriend (b, true, 1);
								Destroy (_grid.Get (bubbles [i]).gameObject);
								_grid.Remove (bubbles [i]);
						} else {
								// Type-specific teardown of multi-cell or attached objects. The
								// windmill, friend, bounce, energy and bomb-creator branches run
								// only for non-unlink removal; the cloud, hinge, laser and Color50
								// branches run for any type.
								if (type != RemoveType.UnlinkRemoval && (b.type == Bubble.Type.Color48 || b.type == Bubble.Type.Color49 || b.type == Bubble.Type.Color201 || b.type == Bubble.Type.Color202 || b.type == Bubble.Type.Color203 || b.type == Bubble.Type.Color204 || b.type == Bubble.Type.Color205)) {
										//消除风车
										RemoveWindMill (bubbles [i]);
								} else if (type != RemoveType.UnlinkRemoval && (b.type == Bubble.Type.Color55 || b.type == Bubble.Type.Color58)) {
										RemoveMiddleFriend (bubbles [i]);
								} else if (type != RemoveType.UnlinkRemoval && (b.type == Bubble.Type.Color56 || b.type == Bubble.Type.Color57)) {
										RemoveBigFriend (bubbles [i]);
								} else if (b.type >= Bubble.Type.Color61 && b.type <= Bubble.Type.Color68) {
										//销毁云朵
										GameObject cloud = b.moveColudCh;
										if (cloud) {
												cloud.transform.parent = null;
												b.moveColudCh = null;
												cloud.GetComponent<cloudMoveControl> ().DestroySelf ();
												cloud.GetComponent<SpriteRenderer> ().material.DOFade (0, 1f);
										}
								} else if (type != RemoveType.UnlinkRemoval && (b.type == Bubble.Type.Color69 || b.type == Bubble.Type.Color70 || b.type == Bubble.Type.Color71 || b.type == Bubble.Type.Color72)) {
										//消除弹跳道具
										RemoveBounce (bubbles [i]);
								} else if (type != RemoveType.UnlinkRemoval && (b.type >= Bubble.Type.Color73 && b.type <= Bubble.Type.Color78)) {
										RemoveEnergyTrack (bubbles [i]);
								} else if (b.type >= Bubble.Type.Color81 && b.type <= Bubble.Type.Color88) {
										// hingeNumber counts the remaining hinge bubbles. When the
										// last one goes, every box is dropped and the hinges are
										// reset.
										hingeNumber--;
										if (hingeNumber == 0) {
												createMesh.dropAllBox ();
												createMesh.resetHinges ();
										}
								} else if (b.type >= Bubble.Type.Color91 && b.type <= Bubble.Type.Color96) {
										//激光道具
										if (type != RemoveType.UnlinkRemoval) {
												RemoveLaser (b, bubbles [i].row, bubbles [i].col, false);
										} else {
												RemoveLaser (b, bubbles [i].row, bubbles [i].col, true);
										}
								} else if (b.type == Bubble.Type.Color50) {
										CircleCollider2D collider2D = _Meshes.GetComponent<CircleCollider2D> ();
										if (collider2D) {
												collider2D.enabled = false;
										}
										Rigidbody2D rigidbody2D = _Meshes.GetComponent<Rigidbody2D> ();
										if (rigidbody2D) {
												Destroy (rigidbody2D);
										}
										Destroy (b.gameObject);
										energyField.SetActive (false);
										setTargetCurNum (1);
								} else if (type != RemoveType.UnlinkRemoval && (b.type == Bubble.Type.Color97 || b.type == Bubble.Type.Color98 || b.type == Bubble.Type.Color99)) {
										//消除特殊球
										RemoveCreateBomb (bubbles [i]);
								}
								// In game type Two each removed row-0 bubble launches a bone
								// animation from its position, staggered by 0.06 s per list
								// position.
								if (CommonDataBubble.current_game_type == G.gameTypeTwo) {
										if (bubbles [i].row == 0) {
												StartCoroutine (showAfterRemove (b.gameObject.transform.position, i * 0.06f));
										}
								}
								// Unlink removal makes bubbles fall. Friend types 55/56 are
								// counted and saved with argument 3 or 7 and destroyed at once.
								// The listed types are simply destroyed. The rest shed their
								// attached children and get a FallEffect, except Color54.
								if (type == RemoveType.UnlinkRemoval) {
										if (!b.isRanged && (b.type == Bubble.Type.Color55 || b.type == Bubble.Type.Color56)) {
												b.isRanged = true;
												setTargetCurNum (1);
												if (b.type == Bubble.Type.Color55) {
														SaveAnimalFriend (b, false, 3);
												} else {
														SaveAnimalFriend (b, false, 7);
												}
										
												Destroy (b.gameObject);
										} else if (b.type == Bubble.Type.Color49 || b.type == Bubble.Type.Color70 || b.type == Bubble.Type.Color72 || b.type == Bubble.Type.Color73 || b.type == Bubble.Type.Color75 || b.type == Bubble.Type.Color76 || b.type == Bubble.Type.Color78 || b.type == Bubble.Type.Color97 || b.type == Bubble.Type.Color98 || b.type == Bubble.Type.Color99) {
												Destroy (b.gameObject);
										} else {
												if (b.type >= Bubble.Type.Color81 && b.type <= Bubble.Type.Color88) {
														Transform hingeSet = b.gameObject.transform.Find ("HingeSet(Clone)");
														if (hingeSet) {
																Destroy (hingeSet.gameObject);
														}
												} else if (b.type == Bubble.Type.Color48 || b.type == Bubble.Type.Color201 || b.type == Bubble.Type.Color202 || b.type == Bubble.Type.Color203 || b.type == Bubble.Type.Color204 || b.type == Bubble.Type.Color205) {
														Transform child = b.transform.Find ("child");
														Transform child2 = b.transform.Find ("child2");
														if (child && child2) {
																child.gameObject.SetActive (false);
																child2.gameObject.SetActive (true);
														}
												} else if (b.type == Bubble.Type.Color57 || b.type == Bubble.Type.Color58) {
														b.render.enabled = true;
												} else if (b.type == Bubble.Type.Color69 || b.type == Bubble.Type.Color71) {
														BounceControl bounceControl = b.gameObject.GetComponent<BounceControl> ();
														if (bounceControl) {
																Destroy (bounceControl);
														}
												} else if (b.type == Bubble.Type.Color74 || b.type == Bubble.Type.Color77) {
														Transform child = b.transform.Find ("EnergyCon");
														if (child) {
																Destroy (child.gameObject);
														}
												} else if (b.type == Bubble.Type.Color47 || b.type == Bubble.Type.Color206 || b.type == Bubble.Type.Color207 || b.type == Bubble.Type.Color208) {
														Transform child = b.transform.Find ("setOne/muban/child");
														if (child) {
																Destroy (child.gameObject);
														}
												}
												if (b.type != Bubble.Type.Color54) {
														FallEffect _falling = b.gameObject.AddComponent<FallEffect> ();
														if (b.type == Bubble.Type.Color32) {
																_falling.SetCollidRange (24);
														}
														_falling.initialAngle = 0;
														// The first bubble falls at 15°, the last at 165°,
														// and the rest at random angles in 15–175. A single
														// bubble takes 15 because i is 0.
														if (i == 0) {
																_falling.initialAngle = 15;
														} else if (i == bubbles.Count - 1) {
																_falling.initialAngle = 165;
														} else {
																_falling.initialAngle = Random.Range (15f, 175f);
														}
														_falling.initialVelocity = Random.Range (100f, 500f);
												}
										}
								} else if (type == RemoveType.ChainRemoval) {
										if (bubbles.Count <= 4) {
												b.BeginRemove (i * 0.05f, boom0);
										} else if (bubbles.Count <= 6) {
												b.BeginRemove (i * 0.05f, boom1);
										} else if (bubbles.Count <= 8) {
												b.BeginRemove (i * 0.05f, boom2);
										} else {
												b.BeginRemove (i * 0.05f, boom3);
										}
								} else if (type == RemoveType.lightning) {
										if (bubbles.Count <= 4) {
												b.BeginRemove (0.7f + i * 0.04f, boom0);
										} else if (bubbles.Count <= 6) {
												b.BeginRemove (0.7f + i * 0.04f, boom1);
										} else if (bubbles.Count <= 8) {
												b.BeginRemove (0.7f + i * 0.04f, boom2);
										} else {
												b.BeginRemove (0.7f + i * 0.04f, boom3);
										}
								} else {
										if (bubbles.Count <= 4) {
												b.BeginRemove (i * 0.05f, boom0);
										} else if (bubbles.Count <= 6) {
												b.BeginRemove (i * 0.05f, boom1);
										} else if (bubbles.Count <= 8) {
												b.BeginRemove (i * 0.05f, boom2);
										} else {
												b.BeginRemove (i * 0.05f, boom3);
										}
								}
								// The cell is freed right away, even while the bubble is still
								// animating or falling.
								_grid.Remove (bubbles [i]);
						}
				}
		}
		/// <summary>
		/// The start position is captured when the call is made, so the flight starts where the
		/// bubble was even after it is gone. The copy shrinks to 0.6 scale while it moves to
		/// SavaAnimationEndPos over 1.5 s.
		/// </summary>
		IEnumerator showAfterRemove (Vector3 position, float time)
		{
				yield return new WaitForSeconds (time);
				var saveAni_dog = Instantiate (SavaAnimation_dogbone2);
				saveAni_dog.SetActive (true);
				saveAni_dog.transform.position = position;
				saveAni_dog.transform.DOMove (SavaAnimationEndPos.position, 1.5f).SetEase (Ease.InOutSine).OnComplete (delegate() {
						BallComeplete (saveAni_dog);
				});
				saveAni_dog.transform.DOScale (new Vector3 (0.6f, 0.6f, 1), 1.5f).SetEase (Ease.InOutSine);
		}
		/// <summary>
		/// Plays the arrival sound and destroys the finished bone copy.
		/// </summary>
		private void BallComeplete (GameObject obj)
		{
				Singleton<AudioManager>.Instance.PlaySound (moveToPoint);
				Destroy (obj.gameObject);
		}

}
