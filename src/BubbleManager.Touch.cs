/*
 * Creates bubble objects and steers a fired bubble for the shooter. GetOneBubbleAtPosition builds
 * grid bubbles from a prefab or sprite chosen by type. GetShooterBubbleAtPosition builds the
 * bubble to be fired, often taken from a pool, and both fall back to GetBubbleTypes for a random
 * colour drawn from the bubbles left on the static grid or a moving group. The touch handlers turn
 * finger positions into a clamped shooting angle, trace an aim line through getLineofsightPoint
 * and, on release, set ball_is_fire and _firedJudge. IsFinalParkingIndex advances a shot by one
 * step, bouncing off walls, discarding shots that leave play and snapping a colliding shot to a
 * free cell, while CheckShootBull and CheckFixedSpecialBull apply special effects after landing.
 * These methods share state through fields of the partial class, such as _shooter, _dx, _dy,
 * current_x, current_y, shouldPark and the line-point counters.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PathologicalGames;
using DG.Tweening;

public partial class BubbleManager : MonoBehaviour
{
    /// <summary>
    /// Returns a Bubble component whose type is always resolved and never None. Special types are
    /// loaded as their own prefabs from Resources, and some of them raise manager flags; every
    /// other type is a clone of the ball prefab with only its sprite changed.
    /// </summary>
    public Bubble GetOneBubbleAtPosition(Vector3 position, Bubble.Type type = Bubble.Type.None)
    {
        // None means the caller wants a random colour from the bubbles now on the board.
        // GetBubbleTypes can itself return None when the lists it tries hold no colour, which is
        // why the check below falls back to Color1.
        if (type == Bubble.Type.None)
        {
            //随机生成
            type = GetBubbleTypes();
        }

        if (type == Bubble.Type.None)
        {
            type = Bubble.Type.Color1;
        }
        GameObject obj;

        // Several branches below also set haveScheme, haveBounce or haveEnergy. This method only
        // ever sets these manager-wide flags to true, so spawning one such bubble leaves its flag
        // raised after the call.
        if (type == Bubble.Type.Color15)
        {
            obj = Instantiate(Resources.Load("MoveRotate/ball_rotate"), position, Quaternion.identity) as GameObject;
        }
        else if (type >= Bubble.Type.Color21 && type <= Bubble.Type.Color28)
        {
            // One shared prefab serves the whole Color21 to Color28 range; the exact type is only
            // recorded on the Bubble component at the end.
            obj = Instantiate(Resources.Load("PlaySpecial/ball_21_26"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color30)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_30"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color32)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_32"), position, Quaternion.identity) as GameObject;

        }
        else if (type == Bubble.Type.Color39)
        {
            obj = Instantiate(Resources.Load("AddOrReduce/ball_39"), position, Quaternion.identity) as GameObject;

        }
        else if (type == Bubble.Type.Color40)
        {
            obj = Instantiate(Resources.Load("AddOrReduce/ball_40"), position, Quaternion.identity) as GameObject;

        }
        else if (type == Bubble.Type.Color46)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_46"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color47)
        {
            obj = Instantiate(Resources.Load("Scheme/ball_47"), position, Quaternion.identity) as GameObject;
            haveScheme = true;
        }
        else if (type == Bubble.Type.Color98)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_98"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color206)
        {
            // The Scheme prefabs 206, 207 and 208 spawn with fixed Z rotations of -180, 120 and 60
            // degrees, while 47 has none, so the same art faces a different direction for each
            // type.
            obj = Instantiate(Resources.Load("Scheme/ball_206"), position, Quaternion.Euler(0, 0, -180)) as GameObject;
            haveScheme = true;
        }
        else if (type == Bubble.Type.Color207)
        {
            obj = Instantiate(Resources.Load("Scheme/ball_207"), position, Quaternion.Euler(0, 0, 120)) as GameObject;
            haveScheme = true;
        }
        else if (type == Bubble.Type.Color208)
        {
            obj = Instantiate(Resources.Load("Scheme/ball_208"), position, Quaternion.Euler(0, 0, 60)) as GameObject;
            haveScheme = true;
        }
        else if (type == Bubble.Type.Color48)
        {
            haveBounce = true;
            obj = Instantiate(Resources.Load("Windmill/ball_48"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color201)
        {
            haveBounce = true;
            obj = Instantiate(Resources.Load("Windmill/ball_201"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color202)
        {
            haveBounce = true;
            obj = Instantiate(Resources.Load("Windmill/ball_202"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color203)
        {
            haveBounce = true;
            obj = Instantiate(Resources.Load("Windmill/ball_203"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color204)
        {
            haveBounce = true;
            obj = Instantiate(Resources.Load("Windmill/ball_204"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color205)
        {
            haveBounce = true;
            obj = Instantiate(Resources.Load("Windmill/ball_205"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color50)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_50"), position, Quaternion.identity) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color53)
        {
            // This monster prefab is the only one placed with an offset: 10 units right and 15
            // units up from the requested position.
            obj = Instantiate(Resources.Load("Monsters/Ball53"), position + new Vector3(10, 15, 0f), Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color54)
        {
            obj = Instantiate(Resources.Load("Monsters/Ball54"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color59)
        {
            obj = Instantiate(Resources.Load("Monsters/Ball59"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color60)
        {
            obj = Instantiate(Resources.Load("Monsters/Ball60"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color51)
        {
            obj = Instantiate(Resources.Load("SaveAnimals/Ball_51"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color55)
        {
            obj = Instantiate(Resources.Load("SaveAnimals/Ball_55"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color56)
        {
            obj = Instantiate(Resources.Load("SaveAnimals/Ball_56"), position, Quaternion.identity) as GameObject;
        }
        else if (type == Bubble.Type.Color69)
        {
            // The left and right bounce bubbles are rotated -60 and -120 degrees. The laser types
            // 91 to 96 below come in pairs at 0, 60 and 120 degrees.
            obj = Instantiate(Resources.Load("PlaySpecial/LeftBounceBall"), position, Quaternion.Euler(0, 0, -60f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color71)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/RightBounceBall"), position, Quaternion.Euler(0, 0, -120f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color74)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_74"), position, Quaternion.identity) as GameObject;
            haveEnergy = true;
        }
        else if (type == Bubble.Type.Color77)
        {
            obj = Instantiate(Resources.Load("PlaySpecial/ball_77"), position, Quaternion.identity) as GameObject;
            haveEnergy = true;
        }
        else if (type == Bubble.Type.Color91)
        {
            obj = Instantiate(Resources.Load("Laser/ball_91"), position, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color92)
        {
            obj = Instantiate(Resources.Load("Laser/ball_92"), position, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color93)
        {
            obj = Instantiate(Resources.Load("Laser/ball_93"), position, Quaternion.Euler(0f, 0f, 60f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color94)
        {
            obj = Instantiate(Resources.Load("Laser/ball_94"), position, Quaternion.Euler(0f, 0f, 60f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color95)
        {
            obj = Instantiate(Resources.Load("Laser/ball_95"), position, Quaternion.Euler(0f, 0f, 120f)) as GameObject;
            haveBounce = true;
        }
        else if (type == Bubble.Type.Color96)
        {
            obj = Instantiate(Resources.Load("Laser/ball_96"), position, Quaternion.Euler(0f, 0f, 120f)) as GameObject;
            haveBounce = true;
        }
        else if (type >= Bubble.Type.Color61 && type <= Bubble.Type.Color68)//月亮云泡泡
        {
            // Cloud types 61 to 68 reuse the plain ball prefab with the sprite of type minus
            // EditType. A moveCloud prefab is parented to it, and the Bubble keeps that child in
            // moveColudCh.
            obj = Instantiate<GameObject>(ball);
            obj.gameObject.transform.position = position;
            SpriteRenderer sprite_ren = obj.GetComponent<SpriteRenderer>();
            sprite_ren.sprite = getBubbleSprite(type - EditType);
            GameObject yueyunobj = Instantiate(Resources.Load("PlaySpecial/moveCloud")) as GameObject;

            yueyunobj.transform.parent = obj.transform;

            Bubble bubble = obj.GetComponent<Bubble>();
            bubble.moveColudCh = yueyunobj;

            // SetPoint is a reused field vector. It is zeroed here so the cloud child sits centred
            // on the bubble.
            SetPoint.Set(0, 0, 0);

            yueyunobj.transform.localPosition = SetPoint;
        }
        else
        {
            // Every remaining type, including the plain colours, clones the ball prefab and only
            // swaps the sprite.
            obj = Instantiate<GameObject>(ball);
            obj.gameObject.transform.position = position;
            SpriteRenderer sprite_ren = obj.GetComponent<SpriteRenderer>();

            if (type >= Bubble.Type.Color81 && type <= Bubble.Type.Color88)
            {
                // Types 81 to 88 draw the sprite of type minus moveEditType, so they reuse the
                // image of a lower type.
                sprite_ren.sprite = getBubbleSprite(type - moveEditType);
            }
            else
            {
                sprite_ren.sprite = getBubbleSprite(type);
                // Types 41 to 45 are drawn at sorting order 0. Types 57 and 58 get a disabled
                // renderer but still exist as bubbles with a type.
                if (type >= Bubble.Type.Color41 && type <= Bubble.Type.Color45)
                {
                    sprite_ren.sortingOrder = 0;
                }

                if (type == Bubble.Type.Color57 || type == Bubble.Type.Color58)
                {
                    sprite_ren.enabled = false;
                }
            }
        }
        // Every branch, whether it used a prefab or a sprite, ends here, so the type is set on the
        // returned component in one place.
        Bubble bubble1 = obj.GetComponent<Bubble>();
        bubble1.type = type;
        return bubble1;
    }

    /// <summary>
    /// Builds the bubble that is about to be fired. Unlike GetOneBubbleAtPosition it never loads
    /// the special prefabs: colours 1 to 8 come from ballPool and are tagged poolBall, any other
    /// type is a fresh clone, and all of them take their sprite from getBubbleSprite(type).
    /// </summary>
    public Bubble GetShooterBubbleAtPosition(Vector3 position, Bubble.Type type = Bubble.Type.None)
    {
        if (type == Bubble.Type.None)
        {
            //随机生成
            type = GetBubbleTypes();
        }
        // Types below Color1 are forced to Color1 as well, so the sprite lookup only ever sees
        // Color1 or higher.
        if (type == Bubble.Type.None || type < Bubble.Type.Color1)
        {
            type = Bubble.Type.Color1;
        }
        GameObject obj;


        if (type >= Bubble.Type.Color1 && type <= Bubble.Type.Color8)
        {
            obj = ballPool.Spawn(ball).gameObject;

            // A pooled object may still have DOTween tweens on its transform from earlier use.
            // DOKill stops them so they cannot move the new shot.
            obj.transform.DOKill();

            // IsFinalParkingIndex checks this tag to choose between RemoveForDespawn and Destroy
            // when a shot is discarded.
            obj.gameObject.tag = "poolBall";

        }
        else
        {
            obj = Instantiate<GameObject>(ball);
        }

        obj.gameObject.transform.position = position;
        Bubble bubble = obj.GetComponent<Bubble>();

        // The renderer is looked up once and then cached on the Bubble, because pooled objects
        // keep it between uses.
        if (bubble.render == null)
        {
            bubble.render = bubble.GetComponent<SpriteRenderer>();
        }
        bubble.render.sprite = getBubbleSprite(type);
        bubble.type = type;
        return bubble;
    }
    /// <summary>
    /// Picks a random colour from the unique types of one or two grids. Game types Four and Seven,
    /// and play with move mode off, use only the static _grid. In move mode, current_max_rows is
    /// compared with the threshold row numberTemp to decide whether the moving grid or the static
    /// grid is tried first. The result is None when no list it tried yields a colour.
    /// </summary>
    Bubble.Type GetBubbleTypes()
    {
        Bubble.Type types = Bubble.Type.None;

        if ((CommonDataBubble.current_game_type != G.gameTypeFour) && (CommonDataBubble.current_game_type != G.gameTypeSeven))
        {
            if (CommonDataBubble.moveModeAlive)
            {
                numberTemp = 0;

                // With addType 2 the threshold is rowOfMoveR plus AddLine plus either
                // G.rowsMoveData, when GetMax_boxCross returns 1, or GetMax_boxCross itself. For
                // example, rowOfMoveR 5, GetMax_boxCross 3 and AddLine 1 give 9.
                if (CommonDataBubble.moveModeAlive == true && CommonDataBubble.current_game_addType == 2)
                {
                    if (createMesh.GetMax_boxCross() == 1)
                    {
                        numberTemp = rowOfMoveR + G.rowsMoveData + AddLine;
                    }
                    else
                    {
                        numberTemp = rowOfMoveR + createMesh.GetMax_boxCross() + AddLine;
                    }


                }
                else
                {
                    // For any other addType the threshold is two rows past rowOfMoveR; for
                    // example, rowOfMoveR 5 gives 7.
                    numberTemp = rowOfMoveR + 2;//动的在下或上方第二行出随机颜色
                }


                if (current_max_rows <= numberTemp)//动中，静的最大行小于动的下一行,则该行发随机泡泡选择动的
                {
                    if (CommonDataBubble.current_game_addType == 1)
                    {
                        MoveRotateControl mot = null;
                        // With addType 1 there are several moving groups. The loop scans
                        // moveListEdit from the end and takes the MoveControlList entry at the
                        // last index whose value is positive, so the two lists must be
                        // index-aligned. If no value is positive, mot stays null and the colour
                        // comes from the static grid.
                        for (int i = moveListEdit.Count - 1; i >= 0; i--)
                        {
                            if (moveListEdit[i] > 0)
                            {
                                mot = MoveControlList[i];
                                break;
                            }
                        }

                        if (mot)
                        {
                            types = Bubble.GetRandomColorFromList(mot.boxGrid.GetAllUniqueTypes());
                        }

                    }
                    else
                    {
                        types = Bubble.GetRandomColorFromList(createMesh.boxGrid.GetAllUniqueTypes());
                    }

                    if (types == Bubble.Type.None)
                    {
                        types = Bubble.GetRandomColorFromList(_grid.GetAllUniqueTypes());
                    }
                }
                else
                {

                    // When the static grid reaches past the threshold it is preferred, and
                    // createMesh.boxGrid is only consulted if the static grid has no colours.
                    types = Bubble.GetRandomColorFromList(_grid.GetAllUniqueTypes());

                    if (types == Bubble.Type.None)
                    {
                        types = Bubble.GetRandomColorFromList(createMesh.boxGrid.GetAllUniqueTypes());
                    }
                }
            }
            else
            {
                types = Bubble.GetRandomColorFromList(_grid.GetAllUniqueTypes());
            }
        }
        else
        {
            types = Bubble.GetRandomColorFromList(_grid.GetAllUniqueTypes());
        }

        return types;
    }
    /// <summary>
    /// Advances a shot one step of speed along (dx, dy) from (x, y). It returns whether to park,
    /// the new position and the possibly reflected direction. A shot that leaves play or reaches
    /// nLineY is removed, the combo is reset, false is returned and _shooter becomes null, so
    /// callers must check _shooter afterwards.
    /// </summary>
    private ParkingStateInfo IsFinalParkingIndex(float speed, float epsilon, float x, float y, float dx, float dy, bool playSound = false)
    {
        // shouldPark and Bounce are fields cleared on every call. Bounce, AddCollider,
        // collider_ball and indexMoveList are read further down after IsCollidingOthers runs, and
        // nothing in this method sets them to true.
        shouldPark = false;
        Bounce = false;

        // The pre-step position is kept so the back-off loops below stop once they return to it.
        float origin_x = x;
        float origin_y = y;

        x += dx * speed;
        y += dy * speed;

        // At the left wall the centre is clamped one radius in from the edge and dx flips sign,
        // for example from 0.6 to -0.6 with dy unchanged, which mirrors the path. BouncePosition
        // stores where the shooter object currently is.
        if (x < _boundRect.left + G.radius)
        {
            x = _boundRect.left + G.radius;
            dx *= -1;

            BouncePosition = _shooter.transform.position;
            if (playSound)
                Singleton<AudioManager>.Instance.PlaySound(reboundClip);

        }

        if (x > _boundRect.right - G.radius)
        {
            x = _boundRect.right - G.radius;
            dx *= -1;

            BouncePosition = _shooter.transform.position;
            if (playSound)
                Singleton<AudioManager>.Instance.PlaySound(reboundClip);

        }
        // Only game type Four reflects at the top bound, and type Seven reflects once y passes the
        // fixed 340. Neither case clamps y, so the next step begins slightly beyond the boundary.
        if (y > _boundRect.top)
        {
            if (CommonDataBubble.current_game_type == G.gameTypeFour)
            {
                dy *= -1;
                BouncePosition = _shooter.transform.position;
            }
        }
        if (y > 340)
        {
            if (CommonDataBubble.current_game_type == G.gameTypeSeven)
            {
                dy *= -1;
                BouncePosition = _shooter.transform.position;
            }
        }

        // In game types Four and Seven, a shot more than eight radii below the bottom is lost. The
        // object is despawned or destroyed according to its poolBall tag, any trail is returned to
        // the pool, a new shooter is loaded and the combo is reset.
        if (y < _boundRect.bottom - (8 * G.radius))
        {
            if ((CommonDataBubble.current_game_type == G.gameTypeFour) || (CommonDataBubble.current_game_type == G.gameTypeSeven))
            {
                if (_shooter.gameObject.tag == "poolBall")
                {
                    _shooter.RemoveForDespawn();
                }
                else
                {
                    Destroy(_shooter.gameObject);
                }

                if (tuoweiEffect)
                {
                    ballPool.Despawn(tuoweiEffect.transform, ballPool.transform);
                    tuoweiEffect = null;
                }

                _shooter = null;
                LoadShooterBubble();
                CommonDataBubble.Combo_number = 0;
                rewardChangeScri.setValue(CommonDataBubble.Combo_number);
                return new ParkingStateInfo(false, x, y, dx, dy);
            }
        }
        // Below y -300 the shot is discarded the same way in every game type, but unlike the
        // branch above, no new shooter is loaded.
        if (y < -300)
        {
            if (_shooter.gameObject.tag == "poolBall")
            {
                _shooter.RemoveForDespawn();
            }
            else
            {
                Destroy(_shooter.gameObject);
            }



            if (tuoweiEffect)
            {
                ballPool.Despawn(tuoweiEffect.transform, ballPool.transform);
                tuoweiEffect = null;
            }

            _shooter = null;

            CommonDataBubble.Combo_number = 0;
            rewardChangeScri.setValue(CommonDataBubble.Combo_number);
            return new ParkingStateInfo(false, x, y, dx, dy);
        }

        // For the other game types the top acts as a ceiling: y is clamped one radius below it,
        // and the shot parks without a collision test.
        if (y > _boundRect.top - G.radius)
        {
            if (CommonDataBubble.current_game_type != G.gameTypeFour && CommonDataBubble.current_game_type != G.gameTypeSeven)
            {
                y = _boundRect.top - G.radius;
                shouldPark = true;
            }



        }

        // nLineY is a limit height. In types Four and Seven it is 24 radii. Otherwise it is the y
        // of the first occupied cell, scanning columns left to right, in row MaxRow - 12, or in
        // row 0 when MaxRow is under 12; for example, MaxRow 20 checks row 8. If that row is
        // empty, nLineY stays 0.
        float nLineY = 0;
        int checkRow = 0;

        if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven)
        {
            nLineY = 24 * G.radius;
        }
        else
        {
            if (_grid.MaxRow - 12 < 0)
            {
                checkRow = 0;
            }
            else
            {
                checkRow = _grid.MaxRow - 12;
            }

            for (int i = 0; i < G.cols; i++)
            {
                if (_grid.Get(checkRow, i) != null)
                {
                    nLineY = _grid.Get(checkRow, i).gameObject.transform.position.y;
                    break;
                }
            }
        }

        if (_shooter)
        {
            // This test uses the shooter object's transform, not the stepped x and y. A shot at or
            // above nLineY is discarded and the combo is reset.
            if (_shooter.gameObject.transform.position.y >= nLineY)
            {

                if (_shooter.gameObject.tag == "poolBall")
                {
                    _shooter.RemoveForDespawn();
                }
                else
                {
                    Destroy(_shooter.gameObject);
                }

                _shooter = null;

                CommonDataBubble.Combo_number = 0;
                rewardChangeScri.setValue(CommonDataBubble.Combo_number);
                return new ParkingStateInfo(false, x, y, dx, dy);
            }
        }

        // In move mode with addType 2, outside game type Four, a shot more than two radii above
        // the top bound is discarded without changing the combo.
        if (y > _boundRect.top + (G.radius * 2))
        {
            if (CommonDataBubble.current_game_type != G.gameTypeFour)
            {
                if (CommonDataBubble.moveModeAlive)
                {
                    if (CommonDataBubble.current_game_addType == 2)
                    {
                        if (_shooter.gameObject.tag == "poolBall")
                        {
                            _shooter.RemoveForDespawn();
                        }
                        else
                        {
                            Destroy(_shooter.gameObject);
                        }


                        _shooter = null;
                        return new ParkingStateInfo(false, x, y, dx, dy);
                    }
                }
            }
        }



        // AddCollider is cleared before the collision test. If it is true afterwards, the hit is
        // handled against a moving group, and the cell is computed in that group's frame.
        AddCollider = false;

        if (!shouldPark)
        {
            if (IsCollidingOthers(new Vector3(x, y), epsilon))
            {
                shouldPark = true;


            }
        }

        // When Bounce is set, the position is pulled back 1.5 steps along the current direction.
        // For example, with speed 10 and dx 0.6, x moves back by 9.
        if (Bounce)
        {
            x -= dx * speed * 1.5f;
            y -= dy * speed * 1.5f;
        }
        Index index;
        if (shouldPark)
        {
            if (AddCollider)
            {
                // With addType 1 the cell comes from the MoveControlList entry at indexMoveList,
                // otherwise from createMesh. If that cell is taken, the shot backs off two units
                // per iteration along its direction until it stops colliding or reaches the start,
                // and the cell is computed again.
                if (CommonDataBubble.current_game_addType == 1)
                {
                    index = Misc.PositionToIndexRotate(collider_ball, new Vector3(x, y), MoveControlList[indexMoveList]);


                    if (MoveControlList[indexMoveList].boxGrid.Get(index) != null)
                    {
                        while (!Mathf.Approximately(x, origin_x) || !Mathf.Approximately(y, origin_y))
                        {
                            x -= dx * 2;
                            y -= dy * 2;
                            if (!IsCollidingOthers(new Vector3(x, y), epsilon))
                            {
                                break;
                            }
                        }
                        index = Misc.PositionToIndexRotate(collider_ball, new Vector3(x, y), MoveControlList[indexMoveList]);
                    }
                }
                else
                {
                    index = Misc.PositionToRotalIndex3(collider_ball, new Vector3(x, y), createMesh);
                    if (createMesh.boxGrid.Get(index) != null)
                    {
                        while (!Mathf.Approximately(x, origin_x) || !Mathf.Approximately(y, origin_y))
                        {
                            x -= dx * 2;
                            y -= dy * 2;
                            if (!IsCollidingOthers(new Vector3(x, y), epsilon))
                            {
                                break;
                            }
                        }
                        index = Misc.PositionToRotalIndex3(collider_ball, new Vector3(x, y), createMesh);
                    }
                }

                // The chosen row and column are written straight onto _shooter, but only on the
                // moving-group path.
                _shooter.row = index.row;
                _shooter.col = index.col;
            }
            else
            {
                // Types Four and Seven map the position to a cell through this manager's own
                // layout. The other types use the standard grid mapping based on _boundRect.
                if ((CommonDataBubble.current_game_type == G.gameTypeFour) || (CommonDataBubble.current_game_type == G.gameTypeSeven))
                {
                    index = Misc.PositionToRotalIndex2(collider_ball, new Vector3(x, y), this);
                }
                else
                {



                    index = Misc.PositionToIndex(_boundRect, new Vector3(x, y));

                }

                // An occupied target cell means the step went past a free spot. The same two-unit
                // back-off finds one, and the position is then snapped to the cell centre with
                // IndexToPosition.
                if (_grid.Get(index) != null)
                {
                    while (!Mathf.Approximately(x, origin_x) || !Mathf.Approximately(y, origin_y))
                    {
                        x -= dx * 2;
                        y -= dy * 2;
                        if (!IsCollidingOthers(new Vector3(x, y), epsilon))
                        {
                            break;
                        }
                    }
                    if ((CommonDataBubble.current_game_type == G.gameTypeFour) || (CommonDataBubble.current_game_type == G.gameTypeSeven))
                    {
                        index = Misc.PositionToRotalIndex2(collider_ball, new Vector3(x, y), this);
                    }
                    else
                    {
                        index = Misc.PositionToIndex(_boundRect, new Vector3(x, y));
                    }
                    Vector3 parkPosition = Misc.IndexToPosition(_boundRect, index, -1);
                    x = parkPosition.x;
                    y = parkPosition.y;
                }

                // In types Four and Seven the final position is the centre of the matching square
                // object, and park_index stores the chosen cell.
                if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven)
                {
                    GameObject square = GetSquare(index.row, index.col);
                    park_index = index;
                    x = square.transform.position.x;
                    y = square.transform.position.y;
                }
            }
        }
        return new ParkingStateInfo(shouldPark, x, y, dx, dy);
    }
    /// <summary>
    /// Determines whether two positions are close enough to count as colliding.
    /// epsilon is our tolerance distance -- 
    /// so instead of both circles made up of ideal infinitesmal points exactly touching,
    /// we allow our "radii" to be a little larger so they don't have to be quite so close when they hit or pass too closely.
    /// epsilon = 1 for exact 2D radii.
    /// </summary>
    /// <returns><c>true</c> if the positions are close enough; otherwise, <c>false</c>.</returns>
    /// <param name="pos1">First position, in pure cartesian coordinates.</param>
    /// <param name="pos2">Second position, in pure cartesian coordinates.</param>
    /// <param name="collisionEpsilon">Distance at which the objects are too close.</param>
    private bool IsCloseEnough(Vector3 pos1, Vector3 pos2, float collisionEpsilon)
    {
        // Squared distances are compared, so no square root is needed. For example, with G.radius
        // 20 and epsilon 1 the limit is 40, which is two touching circles.
        float distX = pos1.x - pos2.x;
        float distY = pos1.y - pos2.y;
        return ((distX * distX) + (distY * distY) <= 2 * G.radius * collisionEpsilon * (2 * G.radius * collisionEpsilon));
    }

    /// <summary>
    /// Uses the same test as IsCloseEnough: true when the centres are at most 2 * G.radius *
    /// collisionEpsilon apart. For example, radius 20 and epsilon 0.8 allow up to 32.
    /// </summary>
    private bool IsCloseEnoughBounce(Vector3 pos1, Vector3 pos2, float collisionEpsilon)
    {
        float distX = pos1.x - pos2.x;
        float distY = pos1.y - pos2.y;
        return ((distX * distX) + (distY * distY) <= 2 * G.radius * collisionEpsilon * (2 * G.radius * collisionEpsilon));
    }

    //aim line
    public void HandleTouchBegan(Finger f)
    {
        // isCancleTouch is set at every touch start. The loop enables every aim dot, and only when
        // the shooter's type differs from the cached LineType does it swap the dot sprites to
        // sprite_qiu at GetTypeNumber(type) - 1, so that number must be at least 1.
        isCancleTouch = true;


        for (int i = 0; i < linepoint_numner; i++)
        {
            linearray_render[i].enabled = true;
            if (_shooter)
            {
                if (LineType != _shooter.type)
                {
                    linearray_mRender[i].sprite = sprite_qiu[GetTypeNumber(_shooter.type) - 1];
                    linearray_eRender[i].sprite = sprite_qiu[GetTypeNumber(_shooter.type) - 1];
                    linearray_render[i].sprite = sprite_qiu[GetTypeNumber(_shooter.type) - 1];
                }
            }

        }

        if (_shooter)
        {
            // LineType is updated after the loop, so the sprites reload only when the shooter type
            // changes. The aim is then traced at the touch point.
            LineType = _shooter.type;
            HandleTouchMoved(f);
        }
        HandleTouchMoved(f);
    }

    public void HandleTouchMoved(Finger f)
    {
        // Aiming is frozen while a shot is in flight.
        if (ball_is_fire)
        {
            return;
        }

        // Unless isLineTouch is set, a move of under 5 pixels on both axes from Begin_point is
        // ignored, so a tap does not re-aim.
        if (isLineTouch)
        {
        }
        else
        {
            if ((Mathf.Abs(f.x - Begin_point.x) < 5)
                && (Mathf.Abs(f.y - Begin_point.y) < 5))
            {
                return;
            }
        }

        TouchMoveSet.Set(f.x, f.y, 0);
        Vector3 touch_location = Camera.main.ScreenToWorldPoint(TouchMoveSet);
        Vector3 pos = GetShooterPosition();

        // The angle is only updated when the touch is at or above the shooter; otherwise the
        // previous _shootingAngle is kept. Atan2 gives degrees from the positive x axis, so a
        // touch straight above gives 90, and the clamp keeps the angle between G.shootingMinAngle
        // and 180 minus it.
        if (touch_location.y >= pos.y)
        {
            _shootingAngle =
                Mathf.Rad2Deg * Mathf.Atan2(touch_location.y - pos.y, touch_location.x - pos.x);

            _shootingAngle = Mathf.Clamp(_shootingAngle, G.shootingMinAngle, 180 - G.shootingMinAngle);

        }



        // This is the unit direction of the aim; for example, 60 degrees gives dx 0.5 and dy about
        // 0.866.
        _dx = Mathf.Cos(_shootingAngle * Mathf.PI / 180.0f);
        _dy = Mathf.Sin(_shootingAngle * Mathf.PI / 180.0f);

        // The trace restarts at the shooter with all wall counters and recording flags cleared.
        // Without this reset, the counters from the previous trace would cut the new line short.
        current_x = pos.x;
        current_y = pos.y;
        current_line_point = 0;
        left_point = 0;
        right_point = 0;
        left_is_canRecord = false;
        right_is_canRecord = false;
        int step = 0;

        // Each call to getLineofsightPoint advances current_x, current_y, _dx and _dy, and it
        // returns false on the stopping step. Only every second step is stored, up to
        // linepoint_numner dots, so 30 steps with room for 20 dots place 15. After the trace, _dx
        // and _dy hold the direction of the last segment, not the aim direction.
        while (getLineofsightPoint(G.bubbleSpeed, collisionEpsilon, current_x, current_y, _dx, _dy))
        {
            if (current_line_point < linepoint_numner)
            {
                if (step % 2 == 0)
                {
                    TouchMoveSet.Set(current_x, current_y, LineQiu.transform.position.z);
                    linearray_position[current_line_point] = TouchMoveSet;
                    current_line_point++;
                }
            }

            step++;
        }
        if (_shooter)
        {
            ResetLineArrayPoint(f);
        }
    }

    /// <summary>
    /// Dry run of IsFinalParkingIndex for the aim line, with wall reflections but no removal or
    /// parking. It always writes the new position and direction into current_x, current_y, _dx and
    /// _dy. Tracing ends at the top bound, on a hit reported by IsCollidingOthers2, or once a
    /// wall's step counter, which starts at that wall's first bounce, exceeds 7.
    /// </summary>
    private bool getLineofsightPoint(float speed, float epsilon, float x, float y, float dx, float dy)
    {
        bool keepTracing = true;
        float origin_x = x;
        float origin_y = y;

        x += dx * speed;
        y += dy * speed;

        if (x < _boundRect.left + G.radius)
        {
            x = _boundRect.left + G.radius;
            dx *= -1;
            //左
            left_is_canRecord = true;
            // isRight records which wall was hit last: false for left, true for right.
            isRight = false;

        }
        // The counter includes the bounce step itself, so tracing stops on the eighth step counted
        // from the left bounce. The right wall below works the same way.
        if (left_is_canRecord)
        {
            left_point++;
            if (left_point > 7)
            {
                keepTracing = false;
            }
        }


        if (x > _boundRect.right - G.radius)
        {
            x = _boundRect.right - G.radius;
            dx *= -1;
            //右
            right_is_canRecord = true;
            isRight = true;
        }
        if (right_is_canRecord)
        {
            right_point++;
            if (right_point > 7)
            {
                keepTracing = false;
            }
        }


        if (y > _boundRect.top - G.radius)
        {
            y = _boundRect.top - G.radius;
            keepTracing = false;
        }


        if (keepTracing)
        {
            if (IsCollidingOthers2(new Vector3(x, y), epsilon))
            {
                keepTracing = false;
            }
        }




        // On the stopping step, if the reached cell is occupied, the point backs off two units per
        // iteration and snaps to a cell centre. This is the same back-off that IsFinalParkingIndex
        // uses for the standard grid.
        if (!keepTracing)
        {
            Index index;

            index = Misc.PositionToIndex(_boundRect, new Vector3(x, y));

            if (_grid.Get(index) != null)
            {

                // Keep iterating, reducing the distance until we've found our "answer".

                while (!Mathf.Approximately(x, origin_x) || !Mathf.Approximately(y, origin_y))
                {
                    x -= dx * 2;
                    y -= dy * 2;
                    if (!IsCollidingOthers2(new Vector3(x, y), epsilon))
                    {
                        break;
                    }
                }

                index = Misc.PositionToIndex(_boundRect, new Vector3(x, y));

                Vector3 snapped = Misc.IndexToPosition(_boundRect, index, -1);
                x = snapped.x;
                y = snapped.y;

            }
        }

        // The parameters are local copies. Writing them back to the fields is how the caller's
        // loop moves forward.
        current_x = x;
        current_y = y;

        _dx = dx;
        _dy = dy;
        return keepTracing;
    }

    /// <summary>
    /// A cancelled touch leaves the aim and firing state unchanged.
    /// </summary>
    public void HandleTouchCanceled(Finger f)
    {
    }

    public void HandleTouchEnded(Finger f)
    {

        // A release while a shot is in flight is ignored.
        if (ball_is_fire)
        {
            return;
        }

        // A shot fires only when the angle lies in one of three bands, each with its own
        // animation: G.shootingMinAngle to 65, above 65 and below 115, and 115 to
        // G.shootingMaxAngle. For example, 90 plays Shoot_middle. ball_is_fire is set even with no
        // shooter, but _firedJudge is set only when one exists.
        if ((_shootingAngle >= G.shootingMinAngle)
            && (_shootingAngle <= 65))
        {
            ball_is_fire = true;
            sprite_animation.Shoot_right();

            if (_shooter)
            {
                _firedJudge = true;
            }
        }
        else if ((_shootingAngle > 65)
            && (_shootingAngle < 115))
        {
            ball_is_fire = true;
            sprite_animation.Shoot_middle();

            if (_shooter)
            {
                _firedJudge = true;
            }
        }
        else if ((_shootingAngle >= 115)
            && (_shootingAngle <= G.shootingMaxAngle))
        {
            ball_is_fire = true;
            sprite_animation.Shoot_left();

            if (_shooter)
            {
                _firedJudge = true;
            }
        }
    }



    /// <summary>
    /// 检查子弹
    /// </summary>
    private bool CheckShootBull(Index index, Vector3 pos)
    {
        // Applies the effect of a special shot landing at index and returns true when something
        // was affected. Color11 clears what GetClearobstacles returns, Color12 starts GetWithball,
        // Color13 clears the GetDoubleRange area, and Color14 clears what Gethorizontal returns.
        // Any other type does nothing and returns false.
        bool isBoom = false;
        if (_shooter == null)
        {
            return isBoom;
        }
        switch (_shooter.type)
        {
            case Bubble.Type.Color11:
                
                List<Index> result = GetClearobstacles(index);
                Singleton<AudioManager>.Instance.PlaySound(boom_clean);
                RemoveBubbles(result, RemoveType.OtherRemoval);

                // Color11, Color13 and Color14 report true only when their removal list is
                // non-empty, while Color12 always reports true.
                if (result.Count > 0)
                {
                    isBoom = true;
                }
                break;
            case Bubble.Type.Color12:
                
                GetWithball(index);//开始收集
                Singleton<AudioManager>.Instance.PlaySound(boom_color);
                isBoom = true;
                break;
            case Bubble.Type.Color13:
                



                // The range is gathered first. The bubble at index is then destroyed and taken out
                // of _grid before the effect plays at pos and the rest are removed.
                List<Index> removed = GetDoubleRange(index);

                if (_grid.Get(index))
                {
                    Destroy(_grid.Get(index).gameObject);
                    _grid.Remove(index);
                }

                createEffect(G.effect_boom3, pos);
                Singleton<AudioManager>.Instance.PlaySound(boom_blast);
                RemoveBubbles(removed, RemoveType.OtherRemoval);
                if (removed.Count > 0)
                {
                    isBoom = true;
                }
                break;
            case Bubble.Type.Color14:


                List<Index> result2 = Gethorizontal(index);
                // The lightning effect keeps the landing height pos.y but takes its x from
                // effect8.
                pos.x = effect8.transform.position.x;
                createEffect(G.effect_Lightning, pos);
                Singleton<AudioManager>.Instance.PlaySound(boom_transverse);
                RemoveBubbles(result2, RemoveType.OtherRemoval);
                if (result2.Count > 0)
                {
                    isBoom = true;
                }

                break;
        }
        return isBoom;
    }

    /// <summary>
    /// 进球区域碰到的球检查
    /// </summary>
    private bool CheckFixedSpecialBull(Index index)
    {
        // Checks the cells from GetRange(index) and skips the empty ones. The first Color36 bubble
        // found plays its effect, and the result of AddBull for that cell is returned at once, so
        // at most one such neighbour is handled per call. With none, false is returned.
        bool isBoom = false;
        List<Index> exploded = GetRange(index);
        for (int i = 0; i < exploded.Count; i++)
        {
            Bubble neighbour = _grid.Get(exploded[i]);
            if (neighbour == null)
            {
                continue;
            }
            switch (neighbour.type)
            {
                case Bubble.Type.Color36:
                    AddBullBoomEffect(neighbour.type, neighbour.gameObject.transform.position);
                    return AddBull(exploded[i]);
            }
        }
        return isBoom;
    }
}
