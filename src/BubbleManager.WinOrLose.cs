/*
 * Handles what follows a landed shot and decides when a level ends. CheckFixedBull fires the
 * special behaviour of bubbles around the landing cell, OnChain removes matched groups and drives
 * the combo counter shared through CommonDataBubble, and OnUnlink drops hanging bubbles. WinOrLose
 * dispatches on the game type to a per-mode check that calls winCallback or loseCallback.
 * winCallback schedules showNext0 to showNext3 with Invoke, and showNext3 scores stars through
 * Manipulationdata. loseCallback offers buying time or bubbles when a rewarded video is ready;
 * otherwise it goes to the plain lose screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Easing;
using DG.Tweening.Core.Enums;
using DG.Tweening.Core.Surrogates;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Plugins.Surrogates;
using DG.Tweening.Plugins.Targets;
using UnityEngine.Advertisements;

public partial class BubbleManager : MonoBehaviour
{
    /// <summary>
    /// Runs for the cell where the shooter stuck: each cell from GetRange is looked up and its
    /// bubble's type picks the effect, while curType keeps the shooter's type for lightningRemove.
    /// A null cell ends the whole scan with return, so the cells after it in the list are not
    /// handled.
    /// </summary>
    private void CheckFixedBull(Index index)
    {
        Bubble.Type curType = _shooter.type;
        List<Index> indexList = GetRange(index);
        for (int i = 0; i < indexList.Count; i++)
        {
            Bubble bullTemp = _grid.Get(indexList[i]);
            if (bullTemp == null)
            {
                return;
            }
            switch (bullTemp.type)
            {
                
                case Bubble.Type.Color30:
                    RangeSplash(indexList[i], 0);
                    break;
                case Bubble.Type.Color32:
                    // RainBow receives the landing index, while the other effects in this switch
                    // receive the neighbour's index.
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    RainBow(index);
                    break;
                case Bubble.Type.Color34:
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    RangeBoom(indexList[i]);
                    break;
                case Bubble.Type.Color35:
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    HorizontalBoom(indexList[i]);
                    break;
                case Bubble.Type.Color37:
                    // For the two block types the grid effect runs before the boom effect is
                    // spawned, and both get the neighbour's index and the landing index.
                    IceBlock(indexList[i], index);
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    break;
                case Bubble.Type.Color38:
                    SnowBlock(indexList[i], index);
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    break;
                case Bubble.Type.Color39:
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    AddShooterBall(indexList[i], index);
                    break;
                case Bubble.Type.Color40:
                    AddBullBoomEffect(bullTemp.type, bullTemp.gameObject.transform.position);
                    ReduceShooterBall(indexList[i], index);
                    break;
                case Bubble.Type.Color41:
                    ColdEruptionLeft(indexList[i]);
                    break;
                case Bubble.Type.Color42:
                    ColdEruptionRight(indexList[i]);
                    break;
                case Bubble.Type.Color43:
                    ColdEruptionCenter(indexList[i]);
                    break;
                case Bubble.Type.Color44:
                    ColdEruptionLeftOblique(indexList[i]);
                    break;
                case Bubble.Type.Color45:
                    ColdEruptionRightOblique(indexList[i]);
                    break;
                case Bubble.Type.Color46:
                    lightningRemove(indexList[i], curType);
                    break;
                case Bubble.Type.Color61:
                case Bubble.Type.Color62:
                case Bubble.Type.Color63:
                case Bubble.Type.Color64:
                case Bubble.Type.Color65:
                case Bubble.Type.Color66:
                case Bubble.Type.Color67:
                case Bubble.Type.Color68:
                    // Each cloud type starts its own coroutine, so several clouds next to the
                    // landing point wait and move independently.
                    StartCoroutine(CheckMoveCloud(indexList[i]));
                    break;
                // Color97, Color98 and Color99 decide where a bomb is made: the first match sets
                // HitCreateBomb and HitIndex, and every later match is skipped while the flag
                // stays set. Color97 checks the row above at the same column, then at column + 1.
                // Example: a Color97 at (5,3) with a Color98 at (4,3) sets HitIndex to (4,3).
                case Bubble.Type.Color97:
                    //达到触发条件立马制造xxx泡泡
                    if (HitCreateBomb) break;
                    Bubble tempRightTop97 = _grid.Get(indexList[i].row -1, indexList[i].col);
                    if (tempRightTop97 != null && tempRightTop97.type == Bubble.Type.Color98)
                    {
                        HitCreateBomb = true;
                        HitIndex.row = indexList[i].row -1;
                        HitIndex.col = indexList[i].col;
                    }
                    else {
                        Bubble tempLeftTop97 = _grid.Get(indexList[i].row - 1, indexList[i].col + 1);
                        if (tempLeftTop97 != null)
                        {
                            if (tempLeftTop97.type == Bubble.Type.Color98)
                            {
                                HitCreateBomb = true;
                                HitIndex.row = indexList[i].row - 1;
                                HitIndex.col = indexList[i].col +1;
                            }
                        }
                    }
                    break;
                case Bubble.Type.Color98:
                    // A Color98 hit directly records its own index.
                    if (HitCreateBomb) break;
                    HitCreateBomb = true;
                    HitIndex.row = indexList[i].row;
                    HitIndex.col = indexList[i].col;
                    break;
                case Bubble.Type.Color99:
                    if (HitCreateBomb) break;
                    // Mirrors Color97, except the second cell checked is at column - 1. Example: a
                    // Color99 at (5,3), with (4,3) not Color98 and (4,2) Color98, sets HitIndex to
                    // (4,2).
                    Bubble tempRightTop99 = _grid.Get(indexList[i].row - 1, indexList[i].col );
                    if (tempRightTop99 != null && tempRightTop99.type == Bubble.Type.Color98)
                    {
                        HitCreateBomb = true;
                        HitIndex.row = indexList[i].row - 1;
                        HitIndex.col = indexList[i].col ;
                    }
                    else
                    {
                        Bubble tempLeftTop99 = _grid.Get(indexList[i].row - 1, indexList[i].col - 1);
                        if (tempLeftTop99 != null)
                        {
                            if (tempLeftTop99.type == Bubble.Type.Color98)
                            {
                                HitCreateBomb = true;
                                HitIndex.row = indexList[i].row - 1;
                                HitIndex.col = indexList[i].col - 1;
                            }
                        }
                    }
                    break;
            }
        }

    }
    private void lightningRemove(Index indexTemp,Bubble.Type typeTemp = Bubble.Type.None,bool boom = false)
    {
    }

    //制造炸弹泡泡
    public void GiveBombBubble(Vector3 up, Vector3 left, Vector3 right)
    {
        // Picks up to three distinct bubbles at random from GetAllBubbleCanGiveBomb; each pick is
        // removed from tempList so it can't be picked twice, and the loop stops early when fewer
        // than three are available.
        createEffectByTag(G.effect_ball_98, up);
        List<Bubble> tempList = _grid.GetAllBubbleCanGiveBomb();
        List<Bubble> needGiveBubble = new List<Bubble>();
        for (int i = 0; i < 3; i++)
        {
            if (tempList.Count <= 0) break;
            int randomIndex = Random.Range(0, tempList.Count);
            needGiveBubble.Add(tempList[randomIndex]);
            tempList.RemoveAt(randomIndex);
        }

        for (int i = 0; i < needGiveBubble.Count; i++)
        {
            // Each pick gets its own flying effect loaded from Resources; the first starts at up,
            // the second at left, and the third at right.
            GameObject bulllMove98 = Instantiate(Resources.Load("PlaySpecial/ball_98_effect")) as GameObject;
            if (i == 0)
            {
                bulllMove98.transform.position = up;
            }
            else if (i == 1)
            {
                bulllMove98.transform.position = left;
            }
            else
            {
                bulllMove98.transform.position = right;
            }
            // tempBubble is declared inside the loop, so each completion callback captures its own
            // bubble and not the last one.
            Bubble tempBubble = needGiveBubble[i];
            // The type becomes Color34 at once, while the sprite only changes when the flight ends
            // in GiveBombComplete.
            tempBubble.type = Bubble.Type.Color34;
            // The effect first drifts over 0.6 s to a random point offset by -50..50 in x and
            // -50..-10 in y, and the second tween waits 0.6 s, so the two moves run one after the
            // other. Example: from (100, 200) with offsets 20 and -30 it drifts to (120, 170),
            // then flies to the bubble in 0.5 s.
            float randomX = Random.Range(-50f, 50f);
            float randomY = Random.Range(-50f, -10f);
            setCreateVec.Set(bulllMove98.transform.position.x + randomX, bulllMove98.transform.position.y + randomY, 0);
            bulllMove98.transform.DOMove(setCreateVec, 0.6f).SetEase(Ease.Linear).SetAutoKill(true);
            bulllMove98.transform.DOMove(needGiveBubble[i].transform.position, 0.5f).SetDelay(0.6f).SetEase(Ease.InCubic).SetAutoKill(true).OnComplete(() =>
            {
                GiveBombComplete(tempBubble, bulllMove98);
            });
        }
        needGiveBubble.Clear();
    }
    /// <summary>
    /// Called when a flying effect reaches its bubble. The Unity null checks return false for
    /// objects destroyed during the 1.1 s flight, so a destroyed effect or renderer is skipped.
    /// </summary>
    private void GiveBombComplete(Bubble bubble,GameObject flyingEffect)
    {
        if (flyingEffect)
        {
            Destroy(flyingEffect);
        }
        if (bubble.render)
        {
            bubble.render.sprite = getBubbleSprite(Bubble.Type.Color34);
        }
    }
    //移动云朵泡泡
    IEnumerator CheckMoveCloud(Index index)
    {
        // Waits 0.5 s, then reads the cell again; if the bubble is gone by then, the coroutine
        // ends without touching any type.
        yield return new WaitForSeconds(0.5f);
        Bubble bull = _grid.Get(index);
        if (bull == null)
        {
            yield break;
        }
        GameObject moveCloudTemp = bull.moveColudCh;
        if (moveCloudTemp != null)
        {
            // While the cloud has lives left it spends one and moves to a new host; with none left
            // it is detached, destroyed through its controller and faded out over 1 s.
            if (moveCloudTemp.GetComponent<cloudMoveControl>().lives > 0)
            {
                bull.moveColudCh = null;
                moveCloudTemp.GetComponent<cloudMoveControl>().lives--;
                //随机取得前7个可以到达的地方 
                List<Bubble> BubbleCanTo = _grid.GetAllBubbleCanMoveTo();
                //随机取得 可以到达的泡泡
                int randomIndex = Random.Range(0, (BubbleCanTo.Count - 7 > 0) ? 7 : BubbleCanTo.Count);
                // The pick comes from the first seven candidates, or from all of them when there
                // are seven or fewer. Example: 10 candidates give an index of 0..6, 4 candidates
                // give 0..3.
                Bubble randomBubble = BubbleCanTo[randomIndex];
                moveCloudTemp.transform.parent = randomBubble.transform;
                randomBubble.moveColudCh = moveCloudTemp;
                // The target's type is raised by EditType, and the source's type is lowered by the
                // same offset later in EditTypeOfBubble.
                randomBubble.type = randomBubble.type + EditType;
                Vector3 Ori = bull.transform.position, ToV = randomBubble.transform.position;
                // The waypoints lie on the line from source to target: x at 3/8 and 5/8 of the
                // way, y at 1/8 and 7/8. Example: from (0,0) to (80,160) they are (30,20) and
                // (50,140).
                float UPX = Ori.x + ((ToV.x - Ori.x) * 3) / 8, UPY = Ori.y + (ToV.y - Ori.y) / 8;
                float downX = Ori.x + ((ToV.x - Ori.x) * 5) / 8, downY = Ori.y + ((ToV.y - Ori.y) * 7) / 8;
                //确保三个相等的点不同
                if (Mathf.Approximately(UPX, Ori.x))
                {
                    // On a straight vertical or horizontal move, a waypoint coordinate equals the
                    // source's. Both waypoints are shifted 10 units on that axis.
                    UPX += 10f;
                    downX += 10f;
                }
                if (Mathf.Approximately(UPY, Ori.y))
                {
                    UPY += 10f;
                    downY += 10f;
                }

                Vector3[] paths = new Vector3[4];
                paths[0] = Ori;
                paths[1].Set(UPX, UPY, 2);
                paths[2].Set(downX, downY, 2);
                paths[3] = ToV;
                // A linear path over 0.6 s; when it ends, onMoveCloudEnd snaps the cloud onto its
                // new parent.
                moveCloudTemp.transform.DOPath(paths, 0.6f, PathType.Linear, PathMode.Ignore, 5).OnComplete(()=>onMoveCloudEnd(moveCloudTemp));
            }
            else
            {
                bull.moveColudCh = null;
                moveCloudTemp.transform.parent = null;
                moveCloudTemp.GetComponent<cloudMoveControl>().DestroySelf();
                moveCloudTemp.GetComponent<SpriteRenderer>().material.DOFade(0f, 1f);
            }
        }
        // Runs whenever the bubble still exists, whether or not it held a cloud, so its type is
        // lowered by EditType 0.7 s later.
        StartCoroutine(EditTypeOfBubble(bull));
    }
    IEnumerator EditTypeOfBubble(Bubble bull)
    {
        // The 0.7 s wait ends 0.1 s after the 0.6 s cloud path that CheckMoveCloud starts at the
        // same moment.
        yield return new WaitForSeconds(0.7f);
        bull.type = bull.type - EditType;
    }
    private void onMoveCloudEnd(GameObject moveCloud)
    {
        // A zero local position places the cloud exactly on the bubble it was reparented to.
        moveCloud.transform.localPosition = Vector3.zero;
    }
    private void OnChain(Index index)//连接后操作
    {
        // A group of three or more is removed and scored, and any smaller group ends the streak.
        // Combo_number lives in CommonDataBubble and rises by one per successful shot up to 5. It
        // indexes destroy_fraction, additional_reward and drops_fraction, so those tables are read
        // at indices 0 to 5.
        List<Index> chain = GetChain(index); //获取连接的个数
        if (chain == null)
        {
            return;
        }
        if (chain.Count >= 3)//如果连接大于等于3
        {
            // A chain of eight or more also spawns the perfect-pop prefab at the shooter for one
            // second.
            if (chain.Count >= 8 && _shooter)
            {
                GameObject pp = Instantiate(PrefectPopPrefab, _shooter.transform.position, Quaternion.identity);
                Destroy(pp, 1f);
            }
            // Example: a third matching shot in a row moves the combo from 2 to 3, so the reward
            // display shows 3 and the cool sound plays.
            if (CommonDataBubble.Combo_number < 5)
            {
                CommonDataBubble.Combo_number++;
            }
            if (CommonDataBubble.Combo_number >= 2)
            {
                rewardChangeScri.setValue(CommonDataBubble.Combo_number);
            }

            // Reaching 5 sets Combo_RewardBull from level 3 on, which holds off the lose checks
            // until it is 0 again, and scares the monster in the monster modes. The reset to 0
            // happens only after scoring, so this shot still scores with entry 5.
            if (CommonDataBubble.Combo_number == 5)
            {
                if (CommonDataBubble.level_number >= 3)
                {
                    CommonDataBubble.Combo_RewardBull = 1;
                    Singleton<GameDataManager>.Instance.setBatterNumber();
                }
                if (CommonDataBubble.current_game_type == G.gameTypeFour)
                {
                    // The monster is found by name each time it reacts.
                    GameObject ms = GameObject.Find("monsterAC");
                    RotateMonster = ms.GetComponent<BigMonsterAnimMashineController>();
                    RotateMonster.scared();
                }
                else if (CommonDataBubble.current_game_type == G.gameTypeFive || CommonDataBubble.current_game_type == G.gameTypeFiveLeft || CommonDataBubble.current_game_type ==G.gameTypeFiveRight)
                {
                    GameObject ms = GameObject.Find("monsterAC");
                    DropMonster = ms.GetComponent<MonsterAnimMashineController>();
                    DropMonster.scared();
                }
            }
            if (CommonDataBubble.Combo_number == 3)
            {
                Singleton<AudioManager>.Instance.PlaySound(cool);
            }
            else if (CommonDataBubble.Combo_number == 4)
            {
                Singleton<AudioManager>.Instance.PlaySound(good);
            }
            else if (CommonDataBubble.Combo_number > 4)
            {
                Singleton<AudioManager>.Instance.PlaySound(greate);
            }
            //先检查是否有需要修改的bull
            for (int j = 0; j < chain.Count; j++)
            {
                // Every chain cell goes through CheckbundleBull before RemoveBubbles takes the
                // group out of the grid.
                CheckbundleBull(chain[j]);
            }
            RemoveBubbles(chain, RemoveType.ChainRemoval);
            // Scoring is per removed bubble plus one bonus. Example: a chain of 4 at combo 3 adds
            // destroy_fraction[3] four times and additional_reward[3] once.
            for (int i = 0; i < chain.Count; i++)
            {
                ChangeFraction(G.destroy_fraction[CommonDataBubble.Combo_number]);
            }
            ChangeFraction(G.additional_reward[CommonDataBubble.Combo_number]);
            if (CommonDataBubble.Combo_number == 5)
            {
                CommonDataBubble.Combo_number = 0;
            }
        }
        else
        {
            //连消动画
            if (CommonDataBubble.current_game_type == G.gameTypeFour)
            {
                // After a run of four or more, a miss makes the monster play its happy animation
                // before the combo is cleared.
                if (CommonDataBubble.Combo_number >= 4)
                {
                    GameObject ms = GameObject.Find("monsterAC");
                    RotateMonster = ms.GetComponent<BigMonsterAnimMashineController>();
                    RotateMonster.happy();
                }
            }
            else if (CommonDataBubble.current_game_type == G.gameTypeFive || CommonDataBubble.current_game_type == G.gameTypeFiveLeft || CommonDataBubble.current_game_type == G.gameTypeFiveRight)
            {
                if (CommonDataBubble.Combo_number >= 4)
                {
                    GameObject ms = GameObject.Find("monsterAC");
                    DropMonster = ms.GetComponent<MonsterAnimMashineController>();
                    DropMonster.happy();
                }
            }
            // Any shot that joins fewer than three ends the streak, and the reward display goes
            // back to 0.
            CommonDataBubble.Combo_number = 0;
            rewardChangeScri.setValue(CommonDataBubble.Combo_number);

            BullShake(index);
            Singleton<AudioManager>.Instance.PlaySound(stickClip);
        }
    }
    //宠物的抖动和关卡4,7做区别
    void BullShake(Index index)
    {
        // Modes four and seven use BullShakeRotate and all other modes use BullShake, both bounded
        // by _boundRect.
        if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven)
            _grid.BullShakeRotate(index, _boundRect);
        else
            _grid.BullShake(index, _boundRect);
    }

    public void OnUnlink()//不连接 操作
    {
        //获取未连接 的个数
        List<Index> unlinked;
        // Modes four and seven find loose bubbles with GetUnlinkedRotate and the rest with
        // GetUnlinked. Each dropped bubble scores drops_fraction at the current combo. Example: 6
        // drops at combo 2 add drops_fraction[2] six times.
        if (CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven)
        {
            unlinked = GetUnlinkedRotate();
        }
        else
        {
            unlinked = GetUnlinked();
        }
        //消除多余的
        RemoveBubbles(unlinked, RemoveType.UnlinkRemoval);
        for (int i = 0; i < unlinked.Count; i++)
        {
            ChangeFraction(G.drops_fraction[CommonDataBubble.Combo_number]);
        }
    }
    void WinOrLose(float time = 0)//win or lose condition
    {

        // Only mode one uses time; every other mode ignores it, and game types not listed do
        // nothing.
        switch (CommonDataBubble.current_game_type)
        {
            case G.gameTypeOne:
                winorlose_one(time);
                break;
            case G.gameTypeTwo:
                winorlose_two();
                break;
            case G.gameTypeThree:
                winorlose_three();
                break;
            case G.gameTypeFour:
                winorlose_four();
                break;
            case G.gameTypeFive:
            case G.gameTypeFiveLeft:
            case G.gameTypeFiveRight:
                winorlose_five();
                break;
            case G.gameTypeSix:
                winorlose_six();
                break;
            case G.gameTypeSeven:
                winorlose_seven();
                break;
        }
    }
    void winorlose_one(float timeSet)
    {
        // Time adds up until a full second has passed, then setTargetCurNum(1) is called and the
        // total resets to 0, so any fraction over the second is dropped. Example: calls with 0.6
        // and 0.5 reach 1.1, count one second and restart at 0. The countdown sound plays once ten
        // or fewer remain to Target_quantity.
        Target_current_time += timeSet;
        if (Target_current_time >= 1)
        {
            setTargetCurNum(1);
            Target_current_time = 0f;
            CommonDataBubble.current_game_time = Target_current_number;
            if(Target_quantity - Target_current_number <=10)
            {
                Singleton<AudioManager>.Instance.PlaySound(daojishi);
            }
        }
        // The empty-grid win is checked before the time limit, so clearing the grid on the final
        // second still wins.
        if (_grid.Count == 0)
        {
            winCallback();
            return;
        }
        if (Target_current_number >= Target_quantity)
        {
            Singleton<AudioManager>.Instance.PlaySound(timeover);
            loseCallback();
            return;
        }
    }

    void winorlose_two()
    {
        // Wins on reaching the target or emptying the grid. The lose branch needs no shots left,
        // no loaded or next bubble and no pending combo reward, then waits until more than 0.2 s
        // of frame time has built up in type_5_wait_time, which resets to 0 when the lose fires.
        if (Target_current_number >= Target_quantity)
        {
            winCallback();
            return;
        }
        if (_grid.Count == 0)
        {
            winCallback();
            return;
        }
        if ((CommonDataBubble.current_bull_number <= 0) && (_shooter == null) && (_next == null) && (CommonDataBubble.Combo_RewardBull == 0))
        {
            type_5_wait_time += Time.deltaTime;
            if (type_5_wait_time > 0.2f)
            {
                type_5_wait_time = 0f;
                loseCallback();
            }
            return;
        }
    }

    void winorlose_three()
    {
        // Same rules as mode two, with a 0.3 s lose delay.
        if (Target_current_number >= Target_quantity)
        {
            winCallback();
            return;
        }
        if (_grid.Count == 0)
        {
            winCallback();
            return;
        }
        if ((CommonDataBubble.current_bull_number <= 0) && (_shooter == null) && (_next == null) && (CommonDataBubble.Combo_RewardBull == 0))
        {
            type_5_wait_time += Time.deltaTime;
            if (type_5_wait_time > 0.3f)
            {
                type_5_wait_time = 0f;
                loseCallback();
            }
            return;
        }
    }


    void winorlose_four()
    {
        // A grid holding one bubble or none counts as cleared; the dropMonster sound plays and
        // winCallback runs at once after win_type4 is started, without waiting for it.
        if (_grid.Count <= 1)
        {
            Singleton<AudioManager>.Instance.PlaySound(dropMonster);
            StartCoroutine("win_type4");
            winCallback();
            return;
        }
        // The lose rule matches the other shot-limited modes, with a 0.3 s delay.
        if ((CommonDataBubble.current_bull_number <= 0) && (_shooter == null) && (_next == null) && (CommonDataBubble.Combo_RewardBull == 0))
        {
            type_5_wait_time += Time.deltaTime;
            if (type_5_wait_time > 0.3f)
            {
                type_5_wait_time = 0f;
                loseCallback();
            }
            return;
        }
    }

    void winorlose_five()
    {
        // Mode five and its left and right variants win only on reaching the target; an empty grid
        // does not win here, and the lose delay is 0.5 s.
        if (Target_current_number >= Target_quantity)
        {
            winCallback();
            return;
        }
        if ((CommonDataBubble.current_bull_number <= 0) && (_shooter == null) && (_next == null) && (CommonDataBubble.Combo_RewardBull == 0))
        {
            type_5_wait_time += Time.deltaTime;
            if (type_5_wait_time > 0.5f)
            {
                type_5_wait_time = 0f;
                loseCallback();
            }
            return;
        }
    }
    void winorlose_six()
    {
        // Mode six only checks for a win: on an empty grid it hides pressLine, moves ball_parent
        // to (0, 500, 0) over 2 s and then hides TopParent in hidePressTop.
        if (_grid.Count == 0)
        {
            winCallback();
            pressLine.SetActive(false);

            pressVec.Set(0, 500, 0);
            ball_parent.transform.DOMove(pressVec, 2).OnComplete(hidePressTop);
            return;
        }
    }

    void winorlose_seven()
    {
        // Same win and lose rules as mode four.
        if (_grid.Count <= 1)
        {
            Singleton<AudioManager>.Instance.PlaySound(dropMonster);
            StartCoroutine("win_type4");
            winCallback();
            return;
        }
        if ((CommonDataBubble.current_bull_number <= 0) && (_shooter == null) && (_next == null) && (CommonDataBubble.Combo_RewardBull == 0))
        {
            type_5_wait_time += Time.deltaTime;
            if (type_5_wait_time > 0.3f)
            {
                type_5_wait_time = 0f;
                loseCallback();
            }
            return;
        }
    }
    void hidePressTop()
    {
        TopParent.SetActive(false);
    }

    IEnumerator win_type4()
    {
        yield return new WaitForSeconds(1f);
    }
    public void resetbuyTimeData()
    {
        // Restarts a time-mode attempt after the buy-time offer: elapsed count 0, with the limit
        // and current_target_quliity both set to 20, which shooterAllBull later reads.
        DestroyAdsView();
        Target_current_number = 0;
        Target_quantity = 20;
        CommonDataBubble.current_target_quliity = 20;
        CommonDataBubble.time_model_show = true;
    }
    public void resetbuyBallData()
    {
        // Grants five shots, refreshes the shot label and reloads the shooter through
        // LoadShooterBubble.
        DestroyAdsView();
        CommonDataBubble.current_bull_number = 5;
        ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString();
        LoadShooterBubble();
    }
    void winCallback()
    {
        // Marks the result, clears the reward display and turns the shoot port back to zero
        // rotation. It then schedules showNext0 to showNext3 by name with Invoke, with delays set
        // per mode. Example: in mode one the flash comes at 0 s, the shoot-out at 0.5 s, fireworks
        // at 4 s and the win panel at 7 s.
        iswinorlose = true;
        CommonDataBubble.game_win_or_lose = true;

        rewardChangeScri.setValue(0);
        ShootPort.transform.DOLocalRotate(Vector3.zero, 0.3f).SetAutoKill(true);
        if (CommonDataBubble.current_game_type == G.gameTypeFour)
        {
            Invoke("showNext0", 0f);
            Invoke("showNext1", 3.5f);
            Invoke("showNext2", 6f);
            Invoke("showNext3", 9f);
        }
        else if (CommonDataBubble.current_game_type == G.gameTypeOne)
        {
            Invoke("showNext0", 0f);
            Invoke("showNext1", 0.5f);
            Invoke("showNext2", 4f);
            Invoke("showNext3", 7f);
        }
        else if (CommonDataBubble.current_game_type == G.gameTypeFive 
            || CommonDataBubble.current_game_type == G.gameTypeFiveLeft 
            || CommonDataBubble.current_game_type == G.gameTypeFiveRight)
        {
            Invoke("showNext0", 0.8f);
            Invoke("showNext1", 1.2f);
            Invoke("showNext2", 5f);
            Invoke("showNext3", 9f);
        }
        else if (CommonDataBubble.current_game_type == G.gameTypeSix)
        {
            Invoke("showNext0", 0.8f);
            Invoke("showNext1", 1.2f);
            Invoke("showNext2", 5f);
            Invoke("showNext3", 9f);
        }
        else if (CommonDataBubble.current_game_type == G.gameTypeSeven)
        {
            Invoke("showNext0", 0.8f);
            Invoke("showNext1", 1.2f);
            Invoke("showNext2", 5f);
            Invoke("showNext3", 9f);
        }
        else
        {
            Invoke("showNext0", 0f);
            Invoke("showNext1", 4.5f);
            Invoke("showNext2", 10f);
            Invoke("showNext3", 13f);
        }
        Singleton<AudioManager>.Instance.PlaySound(win);
        Singleton<AudioManager>.Instance.PauseMusic();

        // A trail effect in use is returned to ballPool, and the field is cleared so a later call
        // finds nothing to despawn.
        if (tuoweiEffect)
        {
            ballPool.Despawn(tuoweiEffect.transform, ballPool.transform);
            tuoweiEffect = null;
        }
    }

    void showNext0()
    {
        // Flashes a white overlay for 0.3 s, marks the game paused and ended, switches to the win
        // music, drops all remaining bubbles and plays the shooter's win animation. Mode two also
        // shows its top markers and starts the firework chain.
        GameObject winWhite = GameObject.Instantiate<GameObject>(winWhitePrefab, new Vector3(0, 0, 10), Quaternion.identity);
        winWhite.SetActive(true);
        Destroy(winWhite, 0.3f);
        CommonDataBubble.game_is_pause = true;
        CommonDataBubble.game_is_end = true;
        Singleton<AudioManager>.Instance.PlayMusic(win_end_bg, 1f);
        DropAllBull();
        sprite_animation.Shoot_win();
        if (CommonDataBubble.current_game_type == G.gameTypeTwo)
        {
            if (top_nume.Count > 0)
            {
                for (int i = 0; i < top_nume.Count; i++)
                {
                    top_nume[i].gameObject.SetActive(true);
                }
            }
            StartCoroutine(GameComplateFireWorkChain());
        }
    }
    void showNext1()
    {
        // Shows ads, fades mode two's top markers one after another 0.15 s apart, then fires off
        // the leftover shots.
        showAds();
        if (CommonDataBubble.current_game_type == G.gameTypeTwo)
        {
            if (top_nume.Count > 0)
            {
                for (int i = 0; i < top_nume.Count; i++)
                {
                    StartCoroutine(TopBallANimtion(top_nume[i], i * 0.15f));
                }
            }
        }
        shooterAllBull();
    }
    IEnumerator TopBallANimtion(GameObject obj, float wait)
    {
        yield return new WaitForSeconds(wait);

        // The tweens are set up again on every call and played once: scale from 1 to 0 over 0.8 s,
        // and alpha from 1 to 0.4 over 2 s.
        TweenScale scal = obj.GetComponent<TweenScale>();
        scal.from = Vector3.one;
        scal.to = Vector3.zero;
        scal.duration = 0.8f;
        scal.style = UITweener.Style.Once;
        scal.PlayForward();

        TweenAlpha alpha = obj.GetComponent<TweenAlpha>();
        alpha.from = 1;
        alpha.to = 0.4f;
        alpha.duration = 2;
        alpha.style = UITweener.Style.Once;
        alpha.PlayForward();
    }
    void showNext2()
    {
        // Fires randomPlayFireWord at once and every 0.5 s after, until showNext3 cancels it.
        // Example: mode one runs it from 4 s to 7 s, about six fireworks.
        Singleton<AudioManager>.Instance.PlaySound(winhecai);
        InvokeRepeating("randomPlayFireWord", 0, 0.5f);
    }
    void showNext3()
    {
        // Stars and coins are computed before the panel opens, so RewardLabelNum shows the value
        // Manipulationdata just set.
        CancelInvoke("randomPlayFireWord");
        Manipulationdata();
        planwin.SetActive(true);
        RewardLabelNum.text = CommonDataBubble.current_level_add_coin.ToString();
        CommonDataBubble.UI_win_isvisble = true;
        planbg.SetActive(true);
    }
    void randomPlayFireWord()
    {
        // Colour and anchor are drawn independently, so any colour can appear at any of the four
        // anchors, which are found by name on every call.
        int[] randomFire = { G.effect_firework_blue, G.effect_firework_orange, G.effect_firework_green, G.effect_firework_red };
        int random1 = Random.Range(0, 4);
        Vector3 tempFirework1 = GameObject.Find("FireWork1").gameObject.transform.position;
        Vector3 tempFirework2 = GameObject.Find("FireWork2").gameObject.transform.position;
        Vector3 tempFirework3 = GameObject.Find("FireWork3").gameObject.transform.position;
        Vector3 tempFirework4 = GameObject.Find("FireWork4").gameObject.transform.position;
        Vector3[] randomVecFireWork = { tempFirework1, tempFirework2, tempFirework3, tempFirework4 };
        int random2 = Random.Range(0, 4);
        createEffect(randomFire[random1], randomVecFireWork[random2]);
        Singleton<AudioManager>.Instance.PlaySound(winflower);
    }
    IEnumerator GameComplateFireWorkChain()
    {
        // Five steps run 0.1 s apart. At step i the first anchor moves 40 units right for one
        // firework, and the second anchor moves 40 units left before each of 5 - i shots of the
        // same firework. Example: 5 + 4 + 3 + 2 + 1 gives fifteen shots, ending 600 units left of
        // the second anchor.
        int[] fireworks = { G.effect_small_firework1, G.effect_small_firework2, G.effect_small_firework3, G.effect_small_firework4, G.effect_small_firework1 };
        Vector3 fireWork1 = GameObject.Find("FireworkChani").gameObject.transform.position;
        Vector3 fireWork2 = GameObject.Find("FireworkChani2").gameObject.transform.position;
        for (int i = 0; i < fireworks.Length; i++)
        {
            fireWork1.x += 40;
            createEffect(fireworks[i], fireWork1);
            for (int j = i; j < fireworks.Length; j++)
            {
                fireWork2.x -= 40;
                createEffect(fireworks[i],fireWork2);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
    void Manipulationdata()
    {//设置数据
        // Stars come from the share of max_Fraction reached: below a third gives 0, below two
        // thirds 1, below the max 2, and the max or more 3. Example: with a max of 900, a score of
        // 500 gives 1 star and 650 gives 2.
        if (CommonDataBubble.current_Fraction < CommonDataBubble.max_Fraction / 3f)
        {
            CommonDataBubble.current_game_star = 0;
        }
        else if (CommonDataBubble.current_Fraction < CommonDataBubble.max_Fraction * 2f / 3f)
        {
            CommonDataBubble.current_game_star = 1;
        }
        else if (CommonDataBubble.current_Fraction < CommonDataBubble.max_Fraction)
        {
            CommonDataBubble.current_game_star = 2;
        }
        else
        {
            CommonDataBubble.current_game_star = 3;
        }
        // A heart is added on every win, and coins are computed from the new and stored star
        // counts before either is saved.
        Singleton<GameDataManager>.Instance.AddHeartNumber(1);
        int oldStar = Singleton<GameDataManager>.Instance.getLevelStar(CommonDataBubble.level_number);
        CommonDataBubble.current_level_add_coin = Singleton<GameDataManager>.Instance.getCanAddCoin(CommonDataBubble.current_game_star, oldStar);
        // On an already unlocked level, coins and stars are saved only when the star count
        // improves; a level beyond saved progress instead records that level number and sets
        // dogcan_move.
        if (CommonDataBubble.level_number <= Singleton<GameDataManager>.Instance.getLevelNumber())
        {
            if (CommonDataBubble.current_game_star > oldStar)
            {
                Singleton<GameDataManager>.Instance.AddCoinNumber(CommonDataBubble.current_level_add_coin);
                Singleton<GameDataManager>.Instance.setLevelStar(CommonDataBubble.level_number, CommonDataBubble.current_game_star);
            }
        }
        else
        {
            CommonDataBubble.dogcan_move = true;
            Singleton<GameDataManager>.Instance.setLevelNumber(CommonDataBubble.level_number);
        }
        // The level advances and wraps from 20 back to 1, and every win adds 10 coins through
        // PlayerPrefsKey.
        CommonDataBubble.level_number++;

        if (CommonDataBubble.level_number > 20)
            CommonDataBubble.level_number = 1;

        PlayerPrefsKey.AddGameCoins(10);
    }
    void loseCallback()
    {
        // Time mode opens the buy-time panel, picks between its two buttons by whether a rewarded
        // video is ready, and shows _grid.MaxRow + 1. Other modes open the buy-bubbles panel only
        // when a video is ready, and otherwise go straight to CancerPlayBuy. Every path shows the
        // background and pauses the game.
        CommonDataBubble.game_win_or_lose = false;
        if (CommonDataBubble.current_game_type == G.gameTypeOne)
        {
            planbuytime.SetActive(true);
            if (Advertisement.IsReady("rewardedVideo"))
            {
                BuyTimeSet.SetActive(true);
                BuyTimeOk.SetActive(false);
            }
            else
            {
                BuyTimeSet.SetActive(false);
                BuyTimeOk.SetActive(true);
            }
            loseText1.SetActive(true);
            loseText1.transform.Find("TextEdit").GetComponent<UILabel>().text = (_grid.MaxRow +1).ToString();
        }
        else
        {
            if (Advertisement.IsReady("rewardedVideo"))
            {
                BuyBubbleSet.SetActive(true);
                planbuybubble.SetActive(true);
                // Example: a target of 30 with 24 reached shows 6, and only mode two displays it.
                int Target = Target_quantity - Target_current_number;
                loseText2.SetActive(false);
                switch (CommonDataBubble.current_game_type)
                {
                    case G.gameTypeTwo:
                        loseText2.SetActive(true);
                        loseText2.transform.Find("TextEdit").GetComponent<UILabel>().text = Target.ToString();
                        break;
                }
            }
            else
            {
                CancerPlayBuy();
            }
        }
        planbg.SetActive(true);
        CommonDataBubble.game_is_pause = true;
    }
    public void CancerPlayBuy()
    {
        // The final lose screen: ads, fail sound, paused music, the shooter's fail animation and
        // the reward display reset to 0.
        showAds();
        Singleton<AudioManager>.Instance.PlaySound(faild);
        Singleton<AudioManager>.Instance.PauseMusic();
        planlose.SetActive(true);
        sprite_animation.Shoot_faild();
        rewardChangeScri.setValue(0);
    }

    void shooterAllBull()
    {
        // The loaded bubble and the next bubble are cleared first. Pooled ones tagged poolBall go
        // back through RemoveForDespawn, the loaded one after DOKill stops its tweens, and the
        // others are destroyed.
        if (_shooter != null && _shooter.gameObject.activeSelf)
        {
            if (_shooter.gameObject.tag == "poolBall")
            {
                _shooter.DOKill();
                _shooter.RemoveForDespawn();
            }
            else
            {
                Destroy(_shooter.gameObject);
            }
            _shooter = null;
        }
        if (_next != null && _next.gameObject.activeSelf)
        {
            if (_next.gameObject.tag == "poolBall")
            {
                _next.RemoveForDespawn();
            }
            else
            {
                Destroy(_next.gameObject);
            }
            _next = null;
        }
        // all counts the bubbles to fire: the time left in mode one, a fixed 10 in mode six, and
        // the remaining shots otherwise, which are then zeroed on screen. Example: a limit of 60
        // with 45 used gives 15, and current_game_time is set to the limit.
        int all = 0;
        if (CommonDataBubble.current_game_type == G.gameTypeOne)
        {
            all = CommonDataBubble.current_target_quliity - CommonDataBubble.current_game_time;
            if (all <= 0)
                all = 0;
            CommonDataBubble.current_game_time = CommonDataBubble.current_target_quliity;
        }
        else if (CommonDataBubble.current_game_type == G.gameTypeSix)
        {
            all = 10;
        }
        else
        {
            all = CommonDataBubble.current_bull_number;
            CommonDataBubble.current_bull_number = 0;
            ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString();
        }
        ShooterBegin();
        StartCoroutine(ShooterIng(0.8f, all));


        // ShooterEnd waits for the 0.8 s start delay, then 0.07 s per bubble capped at 3 s, then
        // 0.5 s more. Example: 15 bubbles give 0.8 + 1.05 + 0.5 = 2.35 s, and 50 bubbles reach the
        // cap and give 4.3 s.
        float tempTime = 0.8f;
        if (all * 0.07f > 3f)
        {
            tempTime = 3f;
        }
        else
        {
            tempTime = all * 0.07f;
        }
        StartCoroutine(ShooterEnd(0.8f + tempTime + 0.5f));

    }
    void ShooterBegin()
    {
    }

}
