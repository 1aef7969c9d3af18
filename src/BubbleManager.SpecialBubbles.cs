/*
 * Applies special-bubble effects to the bubble grid for the BubbleManager partial class. Each
 * method takes the grid Index that set off an effect, and some also take a second Index. Each one
 * then removes, recolours or converts bubbles held in _grid, and most also clear _shooter to end
 * the current shot. Removals go through RemoveBubbles with RemoveType.OtherRemoval. The cold
 * effects turn bubbles into Color38 through EditBubbleColdType, or fill empty cells through
 * CreateNewColdBubble, and run CheckEffectByIndex on a recorded Color34/Color35 bubble only after
 * their scan finishes. AddBull fills empty neighbours of a cell with bubbles of the shooter's
 * type, and the ball counter lives in CommonDataBubble.current_bull_number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public partial class BubbleManager : MonoBehaviour
{
    //20 彩虹球
    private void RainBow (Index startIndex)
    {
        // The bubble is looked up before anything else, because the grid cell is cleared
        // afterwards. If the cell is empty, nothing is removed, but the shot still ends below.
        Bubble _b = _grid.Get (startIndex);

        if (_b != null) {
            // RemoveForDespawn runs on the bubble while the grid still holds it, and only then is
            // the cell emptied with _grid.Remove.
            _b.RemoveForDespawn (false);
            _grid.Remove (startIndex);
        }

        // Of the methods here, only this one also resets _fired and _firedJudge, which fully
        // resets the shot state.
        _shooter = null;
        _fired = false;
        _firedJudge = false;
    }

    //21-28 变球
    private void ChangeColors (Index startIndex)
    {
        // Recolours the bubble at startIndex to the shooter's type. This needs a bubble at
        // startIndex and a non-null _shooter, because both are dereferenced with no check.
        Bubble _b = _grid.Get (startIndex);
        SpriteRenderer spriteRenderer = _b.GetComponent<SpriteRenderer> ();
        // The sprite and the type field are both set, so the bubble's look and its type match.
        // _shooter is left set here, unlike in most methods in this class.
        spriteRenderer.sprite = getBubbleSprite (_shooter.type);
        _b.type = _shooter.type;
    }

    //29-31 范围炸弹
    private void RangeBoom (Index startIndex)
    {
        // GetRange gives the indices around startIndex. The centre index is added so the
        // triggering bubble is removed in the same RemoveBubbles call.
        List<Index> list = GetRange (startIndex);
        list.Add (startIndex);
        RemoveBubbles (list, RemoveType.OtherRemoval);
        _shooter = null;
    }

    /// <summary>
    /// Does the same as RangeBoom but leaves the centre index out of the list and does not clear
    /// _shooter.
    /// </summary>
    private void RangeBoomNext (Index startIndex)
    {
        List<Index> list = GetRange (startIndex);
        RemoveBubbles (list, RemoveType.OtherRemoval);
    }
    
    //32-33 横向消除
    private void HorizontalBoom (Index startIndex)
    {
        // Gethorizontal gives the row indices for startIndex. The start index is appended so the
        // triggering bubble goes in the same removal batch.
        List<Index> list = Gethorizontal (startIndex);
        list.Add (startIndex);
        RemoveBubbles (list, RemoveType.OtherRemoval);
        _shooter = null;
    }

    /// <summary>
    /// Does the same as HorizontalBoom, except that startIndex is not removed and _shooter stays
    /// set.
    /// </summary>
    private void HorizontalBoomNext (Index startIndex)
    {
        List<Index> list = Gethorizontal (startIndex);
        RemoveBubbles (list, RemoveType.OtherRemoval);
    }

    //36 钻球 变颜色 只有钻球的4面（包括钻球）
    private void IceBlock (Index startIndex, Index startIndex1)
    {
        // Collects whichever of the two indices currently holds a bubble and removes them in one
        // call. If both cells are empty, RemoveBubbles gets an empty list.
        List<Index> list = new List<Index> ();
        Bubble _b = _grid.Get (startIndex);

        if (_b != null) {
            list.Add (startIndex);
        }

        Bubble _b1 = _grid.Get (startIndex1);

        if (_b1 != null) {
            list.Add (startIndex1);
        }

        RemoveBubbles (list, RemoveType.OtherRemoval);
        _shooter = null;
    }

    //38 冰球 2次消除之后 自动消除同色球
    private void SnowBlock (Index startIndex, Index startIndex1)
    {
        // The bubble at startIndex loses one level per call. Cold bubbles start at level 2, so the
        // first call takes it from 2 to 1 and swaps the sprite, and the second call takes it from
        // 1 to 0 and removes it.
        List<Index> list = new List<Index> ();
        Bubble _b = _grid.Get (startIndex);

        if (_b != null) {
            _b.current_level--;

            // Using <= 0 rather than == 0 also removes a bubble whose level was already at or
            // below zero before this call.
            if (_b.current_level <= 0) {
                list.Add (startIndex);
            } else {
                SpriteRenderer spriteRenderer = _b.gameObject.GetComponent<SpriteRenderer> ();
                // The bubble stays in the grid with a new sprite, so it can be hit again.
                spriteRenderer.sprite = _bubble_38_0;
            }
        }

        // The second index gets no level check and is removed whenever a bubble is there.
        Bubble _b1 = _grid.Get (startIndex1);

        if (_b1 != null) {
            list.Add (startIndex1);
        }

        RemoveBubbles (list, RemoveType.OtherRemoval);
        _shooter = null;
    }

    //39 增加3个球
    private void AddShooterBall (Index startIndex, Index startIndex1)
    {
        // The +3 bonus applies only when startIndex holds a bubble. The second index is only
        // removed.
        List<Index> list = new List<Index> ();
        Bubble _b = _grid.Get (startIndex);

        if (_b != null) {
            // The popup is instantiated without setting its text here, unlike in
            // ReduceShooterBall.
            Instantiate (popNumPrefab);
            list.Add (startIndex);
            // For example, a count of 10 becomes 13.
            CommonDataBubble.current_bull_number += 3;
        }

        Bubble _b1 = _grid.Get (startIndex1);

        if(_b1 != null) {
            list.Add (startIndex1);
        }

        RemoveBubbles (list, RemoveType.OtherRemoval);
        _shooter = null;
    }

    //40 使用了加子弹道具之后　触发　减去3个球逻辑
    private void ReduceShooterBall (Index startIndex, Index startIndex1)
    {
        // Mirrors AddShooterBall: takes 3 from the shared ball count and removes the triggering
        // bubble together with the bubble at the second index.
        List<Index> list = new List<Index> ();
        Bubble _b = _grid.Get (startIndex);

        if (_b != null) {
            // popNumPrefab's type makes Instantiate return a UILabel, so the popup text can be set
            // directly.
            UILabel obj = Instantiate (popNumPrefab);
            obj.text = "-3";
            list.Add (startIndex);
            CommonDataBubble.current_bull_number -= 3;

            // Clamps the count at zero. For example, 2 - 3 = -1, which is reset to 0.
            if (CommonDataBubble.current_bull_number < 0) {
                CommonDataBubble.current_bull_number = 0;
            }
        }

        Bubble _b1 = _grid.Get (startIndex1);

        if(_b1 != null) {
            list.Add (startIndex1);
        }

        RemoveBubbles (list, RemoveType.OtherRemoval);
        _shooter = null;
    }

    //45 冰河之攻　左
    private void ColdEruptionLeft (Index startIndex)
    {
        // rangeIndex is only read when isRange is set, so its (0, 0) starting value is never used
        // for an effect.
        bool isRange = false;
        Index rangeIndex = new Index (0, 0);
        Bubble _b = _grid.Get (startIndex);
        // Needs a bubble at startIndex, because its position places the effect object. That object
        // is tweened 120 units left over 0.2 s and destroyed at 0.21 s, just after the tween ends.
        GameObject leftObj = Instantiate (Resources.Load ("PlaySpecial/right"), _b.gameObject.transform.position, Quaternion.identity) as GameObject;
        leftObj.transform.DOMoveX (leftObj.transform.position.x - 120, 0.2f);
        Destroy (leftObj, 0.21f);
        _shooter = null;

        // Covers cols start..start-3; with start col 2 the loop reaches col -1 and stops there.
        for (int i = startIndex.col; i > startIndex.col - 4; i--) {
            //超边界判断
            if (i < 0) {
                // Leaving the loop here still lets the range check at the end set off a range
                // bubble already found in this row.
                break;
            }

            // The scan starts at the start column itself, so the triggering cell is converted as
            // well.
            Bubble bub = _grid.Get (new Index (startIndex.row, i));

            // Bubbles of type Color38, Color53, Color51 or Color50 are left unchanged. Any other
            // bubble is converted in place, and an empty cell in range gets a new cold bubble.
            if (bub != null && bub.type != Bubble.Type.Color38 && bub.type != Bubble.Type.Color53 &&
                    bub.type != Bubble.Type.Color51 && bub.type != Bubble.Type.Color50) {
                //范围爆炸之后　该球不发生爆炸
                if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                    // A Color34/Color35 bubble with isRanged false is not converted. Its index is
                    // kept for the range effect instead, and a later match overwrites it, so at
                    // most one range effect runs per call.
                    if (!bub.isRanged) {
                        isRange = true;
                        rangeIndex = new Index (startIndex.row, i);
                        continue;
                    }
                }

                EditBubbleColdType(bub);
            } else if (bub == null) {
                CreateNewColdBubble (startIndex.row, i);
            }
        }

        if (isRange) {
            // The range effect runs only after the whole row has been converted, so it acts on the
            // grid as this method leaves it.
            CheckEffectByIndex (rangeIndex);
        }
    }

    //45 冰河之攻　右
    private void ColdEruptionRight (Index startIndex)
    {
        // row is incremented once per visited cell but is not read in this method.
        bool isRange = false;
        Index rangeIndex = new Index (0, 0);
        int row = 0;
        Bubble _b = _grid.Get (startIndex);
        // The effect object goes the opposite way from ColdEruptionLeft: it is tweened 120 units
        // right.
        GameObject rightObj = Instantiate (Resources.Load ("PlaySpecial/left"), _b.gameObject.transform.position, Quaternion.identity) as GameObject;
        rightObj.transform.DOMoveX (rightObj.transform.position.x + 120, 0.2f);
        Destroy (rightObj, 0.21f);
        _shooter = null;

        // Covers cols start..start+3. The column limit follows the row width: even rows end at
        // col 10, odd rows at col 9.
        for (int i = startIndex.col; i < startIndex.col + 4; i++) {
            // Example: on an even row starting at column 9, columns 9 and 10 are processed, then i
            // = 11 stops the loop.
            if (startIndex.row % 2 == 0 && i > 10) {
                // As on the left side, leaving the loop still lets any pending range effect run.
                break;
            }

            // Example: on an odd row starting at column 8, columns 8 and 9 are processed, then i =
            // 10 stops the loop.
            if (startIndex.row % 2 != 0 && i > 9) {
                break;
            }

            row++;
            Bubble bub = _grid.Get (new Index (startIndex.row, i));

            // Uses the same skip list as the left pass: an existing Color38 bubble keeps its
            // current level.
            if (bub != null && bub.type != Bubble.Type.Color38 && bub.type != Bubble.Type.Color53 &&
                    bub.type != Bubble.Type.Color51 && bub.type != Bubble.Type.Color50) {
                //范围爆炸之后　该球不发生爆炸
                if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                    // As on the left, an untriggered range bubble is skipped and remembered, and
                    // the last one found wins.
                    if (!bub.isRanged) {
                        isRange = true;
                        rangeIndex = new Index (startIndex.row, i);
                        continue;
                    }
                }

                EditBubbleColdType(bub);
            } else if (bub == null) {
                CreateNewColdBubble (startIndex.row, i);
            }
        }

        if (isRange) {
            CheckEffectByIndex (rangeIndex);
        }
    }

    //46 冰河之力　左偏斜
    private void ColdEruptionLeftOblique (Index startIndex)
    {
        // Converts four cells going upward, with column offsets that depend on the start row's
        // parity. An even start row gives (r,c), (r-1,c-1), (r-2,c-1), (r-3,c-2). An odd start row
        // gives (r,c), (r-1,c), (r-2,c-1), (r-3,c-1).
        int line_x = 0;
        int line_y = 0;
        int startIndexMax = 0;
        bool isRange = false;
        Index rangeIndex = new Index (0, 0);

        // The column limit is chosen once from the start row's parity and is then used for all
        // four target cells, whatever their own row parity.
        if (startIndex.row % 2 == 0) {
            startIndexMax = 10;
        } else {
            startIndexMax = 11;
        }

        Bubble _b = _grid.Get (startIndex);
        // The effect object moves 80 units left and 160 up over 0.2 s, and its z is reset to 0.
        GameObject rightObj = Instantiate (Resources.Load ("PlaySpecial/rightToLeft"), _b.gameObject.transform.position, Quaternion.identity) as GameObject;
        rightObj.transform.DOMove (new Vector3 (rightObj.transform.position.x - 80, rightObj.transform.position.y + 160, 0), 0.2f);
        Destroy (rightObj, 0.21f);
        _shooter = null;

        if (startIndex.row % 2 == 0) {
            line_x = startIndex.row;
            line_y = startIndex.col;

            // Each target column must lie in [0, startIndexMax). A cell outside that range is
            // skipped, and the following cells are still tried.
            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    // Unlike the row scans, this path has no type skip list, so any existing
                    // bubble, including Color38, goes through EditBubbleColdType unless it is an
                    // untriggered range bubble.
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            // The goto jumps past the conversion, so the range bubble keeps its
                            // type. It plays the part that continue plays in the loop-based
                            // methods.
                            goto ColdDone0;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone0: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            // Even-row step: the column shifts left by one on the first row up and by one more two
            // rows later.
            line_x = startIndex.row - 1;
            line_y = startIndex.col - 1;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone1;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone1: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 2;
            line_y = startIndex.col - 1;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone2;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone2: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 3;
            line_y = startIndex.col - 2;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸

                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone3;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone3: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }
        } else {
            // Odd-row offsets: column c, c, c-1, c-1 for rows r, r-1, r-2, r-3.
            line_x = startIndex.row;
            line_y = startIndex.col;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone4;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone4: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone5;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone5: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 2;
            line_y = startIndex.col - 1;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone6;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone6: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 3;
            line_y = startIndex.col - 1;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone7;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone7: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }
        }

        // Only the last untriggered range bubble met across all four cells is set off.
        if (isRange) {
            CheckEffectByIndex (rangeIndex);
        }

        // _shooter is cleared both before the conversions and again after the range effect.
        _shooter = null;
    }

    //46 冰河之力　右偏斜
    private void ColdEruptionRightOblique (Index startIndex)
    {
        // Mirrors ColdEruptionLeftOblique to the right. An even start row gives (r,c), (r-1,c),
        // (r-2,c+1), (r-3,c+1). An odd start row gives (r,c), (r-1,c+1), (r-2,c+1), (r-3,c+2).
        int line_x = 0;
        int line_y = 0;
        int startIndexMax = 0;
        bool isRange = false;
        Index rangeIndex = new Index (0, 0);

        if (startIndex.row % 2 == 0) {
            startIndexMax = 10;
        } else {
            startIndexMax = 11;
        }

        Bubble _b = _grid.Get (startIndex);
        // The effect object moves 80 units right and 160 up over 0.2 s.
        GameObject rightObj = Instantiate (Resources.Load ("PlaySpecial/leftToRight"), _b.gameObject.transform.position, Quaternion.identity) as GameObject;
        rightObj.transform.DOMove (new Vector3 (rightObj.transform.position.x + 80, rightObj.transform.position.y + 160, 0), 0.2f);
        Destroy (rightObj, 0.21f);
        _shooter = null;

        if(startIndex.row % 2 == 0) {
            line_x = startIndex.row;
            line_y = startIndex.col;

            // Column offsets on this side are never negative, so only the upper limit is tested.
            // For example, an even row at column 9 with limit 10 converts (r,9) and (r-1,9) and
            // skips the two cells at column 10.
            if (line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone0;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone0: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col;

            //Bubble最大列

            if (line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone1;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone1: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 2;
            line_y = startIndex.col + 1;

            if (line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone2;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone2: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 3;
            line_y = startIndex.col + 1;

            if (line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone3;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone3: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }
        } else {
            line_x = startIndex.row;
            line_y = startIndex.col;

            // The odd-row limit is 11, so for an odd start at column 9 the cells at column 10 pass
            // and the one at column 11 is skipped.
            if(line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    //范围爆炸之后　该球不发生爆炸
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone4;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone4: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col + 1;

            //Bubble最大列

            if(line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone5;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone5: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 2;
            line_y = startIndex.col + 1;

            if(line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone6;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone6: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }

            line_x = startIndex.row - 3;
            line_y = startIndex.col + 2;

            if(line_y < startIndexMax) {
                Bubble bub = _grid.Get (new Index (line_x, line_y));

                if (bub != null) {
                    if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                        if (!bub.isRanged) {
                            isRange = true;
                            rangeIndex = new Index (line_x, line_y);
                            goto ColdDone7;
                        }
                    }

                    EditBubbleColdType(bub);
                    ColdDone7: ;
                } else {
                    CreateNewColdBubble (line_x, line_y);
                }
            }
        }

        if (isRange) {
            CheckEffectByIndex (rangeIndex);
        }

        _shooter = null;
    }

    //47 冰河之力　左右
    private void ColdEruptionCenter (Index startIndex)
    {
        // Runs the right and left row scans together. For example, an even row starting at column
        // 2 converts columns 2 to 5, then 1 and 0, and stops at -1.
        bool isRange = false;
        Index rangeIndex = new Index (0, 0);
        Bubble _b = _grid.Get (startIndex);
        // Two effect objects start at the bubble: "right" is tweened 120 units left and "left" 120
        // units right, each destroyed at 0.21 s.
        GameObject rightObj = Instantiate (Resources.Load ("PlaySpecial/right"), _b.gameObject.transform.position, Quaternion.identity) as GameObject;
        rightObj.transform.DOMoveX (rightObj.transform.position.x - 120, 0.2f);
        Destroy (rightObj, 0.21f);
        GameObject leftObj = Instantiate (Resources.Load ("PlaySpecial/left"), _b.gameObject.transform.position, Quaternion.identity) as GameObject;
        leftObj.transform.DOMoveX (leftObj.transform.position.x + 120, 0.2f);
        Destroy (leftObj, 0.21f);

        // Rightward pass from the start column; if it stops at the edge, the left pass and the
        // range effect still run.
        for (int i = startIndex.col; i < startIndex.col + 4; i++) {
            if (startIndex.row % 2 == 0 && i > 10) {
                break;
            }

            if (startIndex.row % 2 != 0 && i > 9) {
                break;
            }

            Bubble bub = _grid.Get (new Index (startIndex.row, i));

            // Color38 is not in this skip list, unlike in the single-direction scans. An existing
            // cold bubble here is converted again, which resets its level to 2.
            if (bub != null && bub.type != Bubble.Type.Color53 &&
                    bub.type != Bubble.Type.Color51 && bub.type != Bubble.Type.Color50) {
                //范围爆炸之后　该球不发生爆炸
                if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                    if (!bub.isRanged) {
                        isRange = true;
                        rangeIndex = new Index (startIndex.row, i);
                        continue;
                    }
                }

                EditBubbleColdType(bub);
            } else if (bub == null) {
                CreateNewColdBubble (startIndex.row, i);
            }
        }

        // The left pass starts at col - 1, so the start cell is not processed twice.
        for (int i = startIndex.col - 1; i > startIndex.col - 4; i--) {
            //超边界判断
            if (i < 0) {
                break;
            }

            Bubble bub = _grid.Get (new Index (startIndex.row, i));

            if (bub != null && bub.type != Bubble.Type.Color53 &&
                    bub.type != Bubble.Type.Color51 && bub.type != Bubble.Type.Color50) {
                //范围爆炸之后　该球不发生爆炸
                if (bub.type == Bubble.Type.Color34 || bub.type == Bubble.Type.Color35) {
                    // A range bubble found in the left pass replaces one found in the right pass,
                    // because rangeIndex holds only one index.
                    if (!bub.isRanged) {
                        isRange = true;
                        rangeIndex = new Index (startIndex.row, i);
                        continue;
                    }
                }

                EditBubbleColdType(bub);
            } else if (bub == null) {
                CreateNewColdBubble (startIndex.row, i);
            }
        }

        if (isRange) {
            CheckEffectByIndex (rangeIndex);
        }

        _shooter = null;
    }

    /// <summary>
    /// Turns an existing bubble into a Color38 bubble at level 2 in place, so SnowBlock takes two
    /// hits to remove it. The type-range checks rely on the declared order of Bubble.Type, and they
    /// must run before the type is overwritten, because they read the old type.
    /// </summary>
    public void EditBubbleColdType (Bubble bubble)
    {
        // Types Color21 to Color28 carry a child object named "child", which is hidden so it does
        // not show over the cold sprite.
        if (bubble.type >= Bubble.Type.Color21 && bubble.type <= Bubble.Type.Color28) {
            Transform child = bubble.gameObject.transform.Find ("child");

            if (child.gameObject) {
                child.gameObject.SetActive (false);
            }
        } else if (bubble.type == Bubble.Type.Color32) {
            // For Color32 the Animator is disabled and destroyed so it cannot keep driving the
            // sprite after the swap.
            Animator anim = bubble.gameObject.GetComponent<Animator> ();

            if (anim) {
                anim.enabled = false;
                Destroy (anim);
            }
        } else if (bubble.type >= Bubble.Type.Color39 && bubble.type <= Bubble.Type.Color40) {
            Transform child = bubble.gameObject.transform.Find ("child");

            if (child.gameObject) {
                child.gameObject.SetActive (false);
            }
        }

        // This is a separate if, not part of the chain above. It puts Color41 to Color45 bubbles
        // at sortingOrder -1 before they become Color38.
        if (bubble.type >= Bubble.Type.Color41 && bubble.type <= Bubble.Type.Color45) {
            SpriteRenderer spriteRenderer = bubble.gameObject.GetComponent<SpriteRenderer> ();
            spriteRenderer.sortingOrder = -1;
        }

        // The type is written last among the checks, so the branches above all see the original
        // type.
        bubble.type = Bubble.Type.Color38;
        bubble.GetComponent<SpriteRenderer> ().sprite = getBubbleSprite (Bubble.Type.Color38);
        bubble.current_level = 2;
    }

    /// <summary>
    /// Creates a Color38 bubble at the world position of (line_x, line_y), registers it in the
    /// grid, and parents it under ball_parent. It starts at level 2, like a bubble converted by
    /// EditBubbleColdType.
    /// </summary>
    public void CreateNewColdBubble (int line_x, int line_y)
    {
        // Misc.IndexToPosition maps the grid index to a position inside _boundRect, and
        // GetOneBubbleAtPosition supplies a Color38 bubble there.
        Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), Bubble.Type.Color38);
        _grid.Set (new Index (line_x, line_y), b);
        b.gameObject.transform.parent = ball_parent.transform;
        b.gameObject.GetComponent<SpriteRenderer> ().sprite = getBubbleSprite (Bubble.Type.Color38);
        b.current_level = 2;
    }

    /// <summary>
    /// Places bubbles of the shooter's type in each empty neighbour of startIndex and returns true
    /// if at least one was placed. For an even row (4,0): left and (5,-1) and (3,-1) are skipped
    /// for negative columns, so at most (4,1), (5,0) and (3,0) are filled.
    /// </summary>
    private bool AddBull (Index startIndex)
    {
        bool isAdd = false;
        int line_x = 0;
        int line_y = 0;
        int startIndexMax = 0;

        // With no shooter there is no type to copy, so nothing is placed and false is returned.
        // This method leaves _shooter as it is.
        if(_shooter == null) {
            return false;
        }

        // The column limit comes from startIndex's row parity and is used for the neighbour rows
        // too.
        if (startIndex.row % 2 == 0) {
            startIndexMax = 10;
        } else {
            startIndexMax = 11;
        }

        //左
        if (startIndex.col - 1 >= 0) {
            line_x = startIndex.row;
            line_y = startIndex.col - 1;
            Bubble _b = _grid.Get (new Index (line_x, line_y));

            if (_b == null) {
                isAdd = true;
                // Each placed bubble gets a Color36 effect at its position, is registered in
                // _grid, and is parented under ball_parent. This sequence repeats for every filled
                // neighbour.
                Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                _grid.Set (new Index (line_x, line_y), b);
                b.gameObject.transform.parent = ball_parent.transform;
            }
        }

        //右
        if (startIndex.col + 1 < startIndexMax) {
            line_x = startIndex.row;
            line_y = startIndex.col + 1;
            Bubble _b = _grid.Get (new Index (line_x, line_y));

            if (_b == null) {
                isAdd = true;
                Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                _grid.Set (new Index (line_x, line_y), b);
                b.gameObject.transform.parent = ball_parent.transform;
            }
        }

        // Neighbour columns depend on row parity. An even row uses c and c-1 in the rows above and
        // below, while an odd row uses c and c+1.
        if (startIndex.row % 2 == 0) {
            line_x = startIndex.row + 1;
            line_y = startIndex.col;

            if (line_y < startIndexMax) {
                Bubble _b = _grid.Get (new Index (line_x, line_y));

                if (_b == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }

            line_x = startIndex.row + 1;
            line_y = startIndex.col - 1;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble _b1 = _grid.Get (new Index (line_x, line_y));

                if (_b1 == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col - 1;

            // Rows above need line_x >= 0, so a start on row 0 adds nothing upward.
            if (line_y < startIndexMax && line_x >= 0 && line_y >= 0) {
                Bubble _b1 = _grid.Get (new Index (line_x, line_y));

                if (_b1 == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col;

            if (line_y < startIndexMax && line_x >= 0) {
                Bubble _b1 = _grid.Get (new Index (line_x, line_y));

                if (_b1 == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }
        } else {
            // Odd-row neighbours below are (r+1,c) and (r+1,c+1), and above they are (r-1,c+1) and
            // (r-1,c).
            line_x = startIndex.row + 1;
            line_y = startIndex.col;

            if (line_y < startIndexMax) {
                Bubble _b = _grid.Get (new Index (line_x, line_y));

                if (_b == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }

            line_x = startIndex.row + 1;
            line_y = startIndex.col + 1;

            if (line_y < startIndexMax && line_y >= 0) {
                Bubble _b1 = _grid.Get (new Index (line_x, line_y));

                if (_b1 == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col + 1;

            if (line_y < startIndexMax && line_y >= 0 && line_x >= 0) {
                Bubble _b1 = _grid.Get (new Index (line_x, line_y));

                if (_b1 == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }

            line_x = startIndex.row - 1;
            line_y = startIndex.col;

            if (line_y < startIndexMax && line_x >= 0) {
                Bubble _b1 = _grid.Get (new Index (line_x, line_y));

                if (_b1 == null) {
                    isAdd = true;
                    Bubble b = GetOneBubbleAtPosition (Misc.IndexToPosition (_boundRect, new Index (line_x, line_y), -1f), _shooter.type);
                    AddBullBoomEffect(Bubble.Type.Color36, b.gameObject.transform.position);
                    _grid.Set (new Index (line_x, line_y), b);
                    b.gameObject.transform.parent = ball_parent.transform;
                }
            }
        }

        // isAdd is set by any single placement, so the caller can tell whether at least one bubble
        // was placed.
        return isAdd;
    }
}
