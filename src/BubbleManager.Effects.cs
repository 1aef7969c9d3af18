/*
 * Runs the visual and scoring side of the bubble board: a delayed burst of random shots, clearing
 * the board at the end of a level, sprite and type lookups, particle effects and score and item
 * counters. Effects come either from the pool (G.effect_boom2 only) or as new instances, and new
 * instances are listed in onScreenParticles until CheckForDeletedParticles drops the destroyed
 * ones. DropAllBull feeds each removed bubble into AddBullBoomEffect and ChangeFraction, which
 * updates the shared score in CommonDataBubble and the labels, progress bar and stars. Item counts
 * pass through GameDataManager before their labels refresh, and OnDestroy releases the asset
 * references at teardown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.SceneManagement;
using PathologicalGames;


public partial class BubbleManager : MonoBehaviour
{
    public enum RemoveType
    {
        ChainRemoval = 0,    //连带脱落
        UnlinkRemoval = 1,   //失连脱落
        lightning = 2,       //闪电
        OtherRemoval = 3,    //其他
    }

    /// <summary>
    /// Waits, then fires num + 1 bubbles (i runs from num down to 0) in random colours, each one
    /// delayed by i * shootTime. The spacing is 0.07 seconds unless that would stretch the burst
    /// past 3 seconds. For num = 20 that gives 1.4 seconds, so 0.07 is kept. For num = 60 it would
    /// give 4.2 seconds, so shootTime becomes 3 / 60 = 0.05 and the last delay is exactly 3
    /// seconds.
    /// </summary>
    private IEnumerator ShooterIng(float wait, int num)
    {

        yield return new WaitForSeconds(wait);

        float shootTime = 0.07F;

        if (num * 0.07F > 3)
        {
            shootTime = 3F / num;
        }
        else
        {
            shootTime = 0.07F;
        }

        for (int i = num; i >= 0; i--)
        {
            // With int arguments, Random.Range excludes its upper bound, so this picks 1 to 6,
            // which is Color1 to Color6.
            Bubble.Type type = getBullType(UnityEngine.Random.Range(1, 7));
            Bubble bubble1 = GetShooterBubbleAtPosition(GetShooterPosition(), type);
            StartCoroutine(bubble1.ShooterBall(i * shootTime));
        }
    }

    private IEnumerator ShooterEnd(float wait)
    {

        yield return new WaitForSeconds(wait);
    }

    private void xuanwoComplete()
    {
    }

    /// <summary>
    /// WIN结束移动模式之后用到
    /// </summary>
    private void DropAllBull()
    {

        // In move mode the moving parts are dropped first. Add type 2 goes through the single
        // createMesh. Other types drop each active entry of moveList through the MoveControlList
        // entry at the same index, so the two lists must stay aligned.
        if (CommonDataBubble.moveModeAlive)
        {
            if (CommonDataBubble.current_game_addType == 2)
            {
                createMesh.resetHinges();
                createMesh.dropAllBox();
            }
            else
            {
                for (int i = 0; i < moveList.Count; i++)
                {

                    if (moveList[i])
                    {
                        MoveControlList[i].dropAllBox();
                        MoveControlList[i].dropRotateMove();
                    }


                }
            }
        }

        // Every occupied cell is collected before anything is destroyed or made to fall, so the
        // second loop works on a fixed set of positions rather than on a grid that changes while
        // it is read.
        List<Index> all_but = new List<Index>();

        //把棋盘的第一层以上存储进数组
        for (int row = 0; row < G.rows; row++)
        {
            for (int column = 0; column < G.cols; column++)
            {
                Bubble bubble = _grid.Get(new Index(row, column));
                if (bubble != null)
                {
                    all_but.Add(new Index(row, column));
                }
            }
        }

        for (int i = 0; i < all_but.Count; i++)
        {
            Bubble a = _grid.Get(all_but[i]);

            if (a == null)
                return;

            // These listed types get a Color1-style burst and are destroyed at once. They get no
            // FallEffect and add no score.
            if (a.type == Bubble.Type.Color47 || a.type == Bubble.Type.Color206 ||
                a.type == Bubble.Type.Color207 || a.type == Bubble.Type.Color208 || a.type == Bubble.Type.Color69 || a.type == Bubble.Type.Color71
                || a.type == Bubble.Type.Color48 || a.type == Bubble.Type.Color201 || a.type == Bubble.Type.Color202 || a.type == Bubble.Type.Color203 || a.type == Bubble.Type.Color204 || a.type == Bubble.Type.Color205 ||
                a.type == Bubble.Type.Color49 || a.type == Bubble.Type.Color97 || a.type == Bubble.Type.Color98 || a.type == Bubble.Type.Color99)
            {
                AddBullBoomEffect(Bubble.Type.Color1, a.transform.position);
                Destroy(a.gameObject);
                continue;
            }
            // Every other bubble bursts in its own colour, falls through FallEffect and adds
            // G.bull_fraction to the score, so the end-of-level bonus grows with the number of
            // bubbles left.
            AddBullBoomEffect(a.type, a.transform.position);
            a.gameObject.AddComponent<FallEffect>();
            ChangeFraction(G.bull_fraction);
        }
    }

    /// <summary>
    /// Returns the sprite field for a bubble type. Types without a case, for example Color21 or
    /// Color32, return null, so callers must cope with a missing sprite.
    /// </summary>
    public Sprite getBubbleSprite(Bubble.Type type)
    {
        switch (type)
        {
            case Bubble.Type.Color1:
                return _bubble_1;
            case Bubble.Type.Color2:
                return _bubble_2;
            case Bubble.Type.Color3:
                return _bubble_3;
            case Bubble.Type.Color4:
                return _bubble_4;
            case Bubble.Type.Color5:
                return _bubble_5;
            case Bubble.Type.Color6:
                return _bubble_6;
            case Bubble.Type.Color7:
                return _bubble_7;
            case Bubble.Type.Color8:
                return _bubble_8;
            case Bubble.Type.Color11:
                return _bubble_11;
            case Bubble.Type.Color12:
                return _bubble_12;
            case Bubble.Type.Color13:
                return _bubble_13;
            case Bubble.Type.Color14:
                return _bubble_14;

            case Bubble.Type.Color31:
                return _bubble_31;
            case Bubble.Type.Color33:
                return _bubble_33;
            case Bubble.Type.Color34:
                return _bubble_34;
            case Bubble.Type.Color35:
                return _bubble_35;
            case Bubble.Type.Color36:
                return _bubble_36;
            case Bubble.Type.Color37:
                return _bubble_37;
            case Bubble.Type.Color38:
                return _bubble_38;

            case Bubble.Type.Color41:
                return _bubble_41;
            case Bubble.Type.Color42:
                return _bubble_42;
            case Bubble.Type.Color43:
                return _bubble_43;
            case Bubble.Type.Color44:
                return _bubble_44;
            case Bubble.Type.Color45:
                return _bubble_45;
            case Bubble.Type.Color49:
                return _bubble_49;
            case Bubble.Type.Color51:
                return _bubble_51;
            case Bubble.Type.Color52:
                return _bubble_52;
            case Bubble.Type.Color57:
                return _bubble_57;
            case Bubble.Type.Color58:
                return _bubble_58;
            case Bubble.Type.Color70:
                return _bubble_70;
            case Bubble.Type.Color72:
                return _bubble_72;
            case Bubble.Type.Color73:
                return _bubble_73;

            case Bubble.Type.Color75:
                return _bubble_75;

            case Bubble.Type.Color76:
                return _bubble_76;

            case Bubble.Type.Color78:
                return _bubble_78;

            case Bubble.Type.Color97:
                return _bubble_97;
            case Bubble.Type.Color99:
                return _bubble_99;
            default:
                return null;
        }
    }
    /// <summary>
    /// Turns a level-data number into a bubble type. Any number without a case falls back to
    /// Color1, for example 0, 9 or 49. Color49 has a sprite in getBubbleSprite but cannot be
    /// produced here.
    /// </summary>
    public Bubble.Type getBullType(int num)
    {
        switch (num)
        {
            case 1:
                return Bubble.Type.Color1;
            case 2:
                return Bubble.Type.Color2;
            case 3:
                return Bubble.Type.Color3;
            case 4:
                return Bubble.Type.Color4;
            case 5:
                return Bubble.Type.Color5;
            case 6:
                return Bubble.Type.Color6;
            case 7:
                return Bubble.Type.Color7;
            case 8:
                return Bubble.Type.Color8;

            case 11:
                return Bubble.Type.Color11;
            case 12:
                return Bubble.Type.Color12;
            case 13:
                return Bubble.Type.Color13;
            case 14:
                return Bubble.Type.Color14;

            case 21:
                return Bubble.Type.Color21;
            case 22:
                return Bubble.Type.Color22;
            case 23:
                return Bubble.Type.Color23;
            case 24:
                return Bubble.Type.Color24;
            case 25:
                return Bubble.Type.Color25;
            case 26:
                return Bubble.Type.Color26;

            case 31:
                return Bubble.Type.Color31;
            case 32:
                return Bubble.Type.Color32;
            case 33:
                return Bubble.Type.Color33;
            case 34:
                return Bubble.Type.Color34;
            case 35:
                return Bubble.Type.Color35;
            case 36:
                return Bubble.Type.Color36;
            case 37:
                return Bubble.Type.Color37;
            case 38:
                return Bubble.Type.Color38;
            case 39:
                return Bubble.Type.Color39;
            case 40:
                return Bubble.Type.Color40;
            case 51:
                return Bubble.Type.Color51;
            case 52:
                return Bubble.Type.Color52;
            case 55:
                return Bubble.Type.Color55;
            case 56:
                return Bubble.Type.Color56;
            case 57:
                return Bubble.Type.Color57;
            case 58:
                return Bubble.Type.Color58;
            case 69:
                return Bubble.Type.Color69;
            case 70:
                return Bubble.Type.Color70;
            case 71:
                return Bubble.Type.Color71;
            case 72:
                return Bubble.Type.Color72;
            case 97:
                return Bubble.Type.Color97;
            case 99:
                return Bubble.Type.Color99;

            default:
                return Bubble.Type.Color1;
        }
    }
    /// <summary>
    /// Maps only Color1 to Color6 back to 1 to 6, and every other type to 9. Passing 9 back through
    /// getBullType yields Color1, so the round trip is lossy.
    /// </summary>
    private int GetTypeNumber(Bubble.Type type)
    {
        switch (type)
        {
            case Bubble.Type.Color1:
                return 1;
            case Bubble.Type.Color2:
                return 2;
            case Bubble.Type.Color3:
                return 3;
            case Bubble.Type.Color4:
                return 4;
            case Bubble.Type.Color5:
                return 5;
            case Bubble.Type.Color6:
                return 6;
            default:
                return 9;
        }
    }


    // 生产特效的方法
    public void createEffect(int effectIndex, Vector3 effect_pos)
    {
        // effectIndex indexes ParticleExamples directly, so it must be in range. Only G.effect_boom2 comes
        // from the pool; every other effect is a new instance.
        GameObject newParticles;

        if (effectIndex == G.effect_boom2)
        {
            newParticles = ballPool.Spawn(ParticleExamples[effectIndex]).gameObject;
        }
        else
        {
            newParticles = Instantiate(ParticleExamples[effectIndex]);
        }

        // The particle first keeps its prefab height at x = z = 0, and then effect_pos replaces
        // that position at the end of the method.
        particlePosition.Set(0.0f, newParticles.transform.position.y, 0.0f);
        newParticles.transform.position = particlePosition;
        newParticles.SetActive(true);
        if (effectIndex != G.effect_boom2)
        {
            ParticleSystem parSys = newParticles.GetComponent<ParticleSystem>();
            if (parSys != null)
            {
                // A looping system would never end by itself. The two components stop it and then
                // destroy it, and after that CheckForDeletedParticles drops the dead entry from
                // the list.
                if (parSys.main.loop)
                {
                    newParticles.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
                    newParticles.gameObject.AddComponent<CFX_AutoDestructShuriken>();
                }
            }
            onScreenParticles.Add(newParticles);
        }
        else
        {
            // A pooled effect is not listed in onScreenParticles. It returns to the pool after
            // effectSeconds instead of being destroyed.
            StartCoroutine(HideEffect(newParticles));
        }
        newParticles.transform.position = effect_pos;
    }

    /// <summary>
    /// Waits for the shared effectSeconds yield object and then hands the effect back to ballPool,
    /// so a pooled instance can be spawned again.
    /// </summary>
    IEnumerator HideEffect(GameObject effect)
    {
        yield return effectSeconds;
        ballPool.Despawn(effect.transform);
    }


    /// <summary>
    /// 通过tag创建特效
    /// </summary>

    public void createEffectByTag(int tag, Vector3 point)
    {
        // Only the two known tags create anything, and any other tag is ignored. Each call makes a
        // new instance, and nothing here destroys it.
        if (tag == G.effect_ball_30)
        {
            GameObject effect_30 = UnityEngine.Object.Instantiate<GameObject>(effect_ball_30);
            effect_30.transform.position = point;
        }
        else if (tag == G.effect_ball_98)
        {
            // point is a Vector3 struct passed by value, so shifting it 10 units down on y moves
            // only this effect and leaves the caller's vector unchanged.
            point.Set(point.x, point.y - 10, point.z);
            GameObject effect_98 = UnityEngine.Object.Instantiate<GameObject>(effect_ball_98);
            effect_98.transform.position = point;
        }
    }

    IEnumerator CheckForDeletedParticles()//检查并移除场景中已被销毁的特效
    {
        while (true)
        {
            yield return new WaitForSeconds(5);
            // Destroyed Unity objects compare equal to null. Walking backwards lets RemoveAt
            // delete entries without skipping the one that slides into the removed slot.
            for (int i = onScreenParticles.Count - 1; i >= 0; i--)
            {
                if (onScreenParticles[i] == null)
                {
                    onScreenParticles.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// Adds Add_score, which may be negative, to the shared running score and then refreshes every
    /// display that depends on it: the progress bar, the level label, the win label, and the star
    /// check.
    /// </summary>
    public void ChangeFraction(float Add_score)
    {
        CommonDataBubble.current_Fraction += Add_score;

        p_change.ChangeProgressBar();

        levelScore.text = CommonDataBubble.current_Fraction.ToString();

        // The win label is updated only while iswinorlose is set, so it follows the score when the
        // end-of-level panel is in use.
        if (iswinorlose)
        {
            WinLabelscore.text = CommonDataBubble.current_Fraction.ToString();
        }

        starFlySet.GiveStar();
    }

    /// <summary>
    /// GameDataManager adds price to the coins and num to the stored count, clamping the count at
    /// zero. The label refresh runs after that, so it shows the value just saved.
    /// </summary>
    public void ChangeCleanBallNum(int num, int price)
    {
        Singleton<GameDataManager>.Instance.setNumCleanBull(num, price);
        p_clean.ChangeTextnum();
    }
    public void ChangeClourBallNum(int num, int price)
    {
        Singleton<GameDataManager>.Instance.setNumClourBull(num, price);
        p_clour.ChangeTextnum();
    }

    /// <summary>
    /// Releases the sprite, UI, prefab and effect references when the manager is destroyed.
    /// </summary>
    void OnDestroy()
    {
        _bubble_1 = null;
        _bubble_2 = null;
        _bubble_3 = null;
        _bubble_4 = null;
        _bubble_5 = null;
        _bubble_6 = null;
        _bubble_7 = null;
        _bubble_8 = null;
        _bubble_11 = null;
        _bubble_12 = null;
        _bubble_13 = null;
        _bubble_14 = null;
        _bubble_31 = null;
        _bubble_33 = null;
        _bubble_34 = null;
        _bubble_35 = null;
        _bubble_36 = null;
        _bubble_37 = null;
        _bubble_38 = null;
        _bubble_38_0 = null;
        _bubble_41 = null;
        _bubble_42 = null;
        _bubble_43 = null;
        _bubble_44 = null;
        _bubble_45 = null;
        _bubble_49 = null;
        _bubble_51 = null;
        _bubble_52 = null;
        _bubble_57 = null;
        _bubble_58 = null;
        _bubble_70 = null;
        _bubble_72 = null;
        _bubble_73 = null;
        _bubble_75 = null;
        _bubble_76 = null;
        _bubble_78 = null;
        _bubble_97 = null;
        _bubble_99 = null;

        levelScore = null;
        WinLabelscore = null;
        RewardLabelNum = null;
        starFlySet = null;
        popNumPrefab = null;

        PrefectPopPrefab = null;

        p_change = null;

        n_change = null;

        p_clour = null;
        p_clean = null;

        winWhitePrefab = null;
        planwin = null;
        planlose = null;
        planbuytime = null;
        planbuybubble = null;

        StarImageLeft = null;
        StarImageMiddle = null;
        StarImageRight = null;

        levelTarget = null;
        panelFinger = null;

        loseText1 = null;
        loseText2 = null;

        LineQiu = null;

        sprite_qiu = null;

        winWhitePrefab = null;

        xuanwo = null;
        SavaAnimation_dogbone = null;
		SavaAnimation_dogbone2 = null;

        sprite_animation = null;

        sprite_qiu = null;

        top_nume = null;

        ball_monster_list = null;

        onScreenParticles = null;

        ParticleExamples = null;

        baiquan = null;
        tuowei = null;

        lightningControll = null;

        AdsRewardBox = null;
        RewardBubble = null;

        ShootBallNumber = null;
        reward_change = null;

        linearray = null;
        linearray_render = null;
        linearray_position = null;

        linearray_middle = null;
        linearray_mRender = null;
        linearray_middle_bool = null;

        linearray_end = null;
        linearray_eRender = null;
        linearray_end_bool = null;
        SavaAnimation_dogbone = null;
		SavaAnimation_dogbone2 = null;
        // With the references cleared, assets held only by these fields count as unused and can be
        // unloaded here.
        Resources.UnloadUnusedAssets();
    }

}
