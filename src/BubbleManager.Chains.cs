/*
 * Finds chains and detached bubbles on the board, resolves special bubble types, and loads, swaps
 * and replaces the shooter bubbles. The breadth-first searches over _grid share one _visited
 * matrix, and each search clears it first, so two searches must never run interleaved. Some grid
 * types revert to plain colours or hand off to ChangeColors, and types Color34 and Color35 trigger
 * RangeBoom or HorizontalBoom variants followed by OnUnlink. LoadShooterBubble picks a loader by
 * game type; the loaders fill _shooter and _next at the bull_path spawn point. The swap methods
 * then exchange those two bubbles or replace the shooter with a special type, remembering the
 * replaced type in bubble_tag.
 */
using DG.Tweening; using PathologicalGames; using System.Collections.Generic; using UnityEngine; using System; using System.Collections; using System.Runtime.CompilerServices; using Behavior = BehaviorDesigner.Runtime.Behavior; using AM = Singleton<AudioManager>; using GDM = Singleton<GameDataManager>;

public partial class BubbleManager : MonoBehaviour
{
#region private methods
    /// <summary>
    /// Handles each occupied cell in the range around startIndex. Color21 to Color28 each become
    /// their plain counterpart Color1 to Color8: the "child" object is hidden, the sprite is
    /// swapped, x and y scale are set to 1.08 (z scale 0) and a burst effect plays. Color33 cells
    /// are passed to ChangeColors instead; other types are left untouched.
    /// </summary>
    void CheckbundleBull(Index startIndex)
    {
        // GetRange supplies the cells around startIndex. An empty cell is skipped, so the cells
        // after a gap are still handled.
        var range = GetRange(startIndex);
        for (int j = 0; j < range.Count; j++)
        {
            var bubble = _grid.Get(range[j]);
            if (bubble == null) continue;
            // The effect position copies the bubble's x and y but is pinned at z = -2 whatever the
            // bubble's depth.
            Vector3 pos = bubble.gameObject.transform.position; pos.z = -2;
            SpriteRenderer bullletter = bubble.GetComponent<SpriteRenderer>();
            switch (bubble.type)
            {
                case Bubble.Type.Color21:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    // The type is reassigned before AddBullBoomEffect, so the effect is keyed to
                    // the plain colour; for example, a Color21 bubble plays the Color1 effect.
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color1); bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    bubble.type = Bubble.Type.Color1;
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color22:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color2); bubble.type = Bubble.Type.Color2;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color23:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color3); bubble.type = Bubble.Type.Color3;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color24:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color4); bubble.type = Bubble.Type.Color4;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color25:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color5); bubble.type = Bubble.Type.Color5;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color26:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color6); bubble.type = Bubble.Type.Color6;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color27:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color7); bubble.type = Bubble.Type.Color7;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color28:
                    bubble.transform.Find("child").gameObject.SetActive(false);
                    bullletter.sprite = getBubbleSprite(Bubble.Type.Color8); bubble.type = Bubble.Type.Color8;
                    bubble.transform.localScale = new Vector3(1.08f, 1.08f, 0);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                case Bubble.Type.Color33:
                    // Unlike the cases above, the effect here uses whatever type the bubble holds
                    // after ChangeColors returns.
                    ChangeColors(range[j]);
                    AddBullBoomEffect(bubble.type, pos);
                    break;
                default: break;
            }
        }
    }
    /// <summary>
    /// Coroutine form of CheckEffectByMoveBall3 that waits `time` seconds first. The cell is read
    /// only after the wait, so a bubble cleared during the delay makes it stop with no effect.
    /// </summary>
    IEnumerator CheckEffectByMoveBall2(Index start, float time)
    {
        yield return new WaitForSeconds(time);
        var bubble = _grid.Get(start);
        if (bubble == null) yield break;
        if (bubble.type == Bubble.Type.Color34)
        {
            AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
            Destroy(bubble.gameObject);
            // The cell is removed from _grid before RangeBoomNext runs, so that call already sees
            // this cell as empty.
            _grid.Remove(start);
            RangeBoomNext(start);
            OnUnlink();
        }
        else if (bubble.type == Bubble.Type.Color35)
        {
            AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
            Destroy(bubble.gameObject);
            _grid.Remove(start);
            HorizontalBoomNext(start);
            OnUnlink();
        }
    }
    /// <summary>
    /// Immediate check on a cell: a Color34 bubble is destroyed, removed and followed by
    /// RangeBoomNext, and a Color35 bubble by HorizontalBoomNext; both then call OnUnlink. Any
    /// other type or an empty cell does nothing.
    /// </summary>
    void CheckEffectByMoveBall3(Index start)
    {
        var bubble = _grid.Get(start);
        if (bubble == null) return;
        if (bubble.type == Bubble.Type.Color34)
        {
            AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
            Destroy(bubble.gameObject);
            _grid.Remove(start);
            RangeBoomNext(start);
            OnUnlink();
        }
        else if (bubble.type == Bubble.Type.Color35)
        {
            AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
            Destroy(bubble.gameObject);
            _grid.Remove(start);
            HorizontalBoomNext(start);
            OnUnlink();
        }
    }
    /// <summary>
    /// Unlike the MoveBall variants, this keeps the special bubble in the grid and calls RangeBoom
    /// or HorizontalBoom. It uses isRanged so each bubble fires at most once.
    /// </summary>
    void CheckEffectByIndex(Index start)
    {
        var bubble = _grid.Get(start);
        if (bubble == null) return;
        if (bubble.type == Bubble.Type.Color34 && !bubble.isRanged)
        {
            // The flag is set before RangeBoom runs, so any later call for this same cell returns
            // without effect.
            bubble.isRanged = true;
            AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
            RangeBoom(start);
            OnUnlink();
        }
        else if (bubble.type == Bubble.Type.Color35 && !bubble.isRanged)
        {
            bubble.isRanged = true;
            AddBullBoomEffect(bubble.type, bubble.gameObject.transform.position);
            HorizontalBoom(start);
            OnUnlink();
        }
    }
    /// <summary>
    /// Breadth-first search from startIndex that collects connected cells matching the shooter's
    /// type, as tested by InNewChain. Returns null when there is no shooter, so callers must check.
    /// The start cell is always included, whatever it holds.
    /// </summary>
    List<Index> GetChain(Index startIndex)
    {
        if (_shooter == null) return null;
        Bubble bubble = _shooter;
        Bubble.Type type = bubble.type; // bubble colour we are looking for
        List<Index> chain = new List<Index>();
        ClearVisitedList();
        List<Index> list = new List<Index>();
        list.Add(startIndex);
        _visited[startIndex.row, startIndex.col] = true;
        // The list works as a FIFO queue. Cells are marked visited when queued, not when taken
        // out, so each cell enters the chain at most once.
        while (list.Count != 0)
        {
            Index index = list[0];
            list.RemoveAt(0);
            chain.Add(index);
            Index[] neighbours = Misc.GetNeighbours(index);
            foreach (Index next in neighbours)
            {
                if (InNewChain(next, type))
                {
                    list.Add(next);
                    _visited[next.row, next.col] = true;
                }
            }
        }
        return chain;
    }
    /// <summary>
    /// Same search as GetChain, but the colour comes from the bubble at startIndex. Returns null if
    /// that cell is empty.
    /// </summary>
    List<Index> GetWithChain(Index startIndex)
    {
        Bubble bubble = _grid.Get(startIndex);
        if (bubble == null) return null;
        Bubble.Type type = bubble.type; // bubble colour we are looking for
        List<Index> chain = new List<Index>();
        ClearVisitedList();
        List<Index> list = new List<Index>();
        list.Add(startIndex);
        _visited[startIndex.row, startIndex.col] = true;
        while (list.Count != 0)
        {
            Index index = list[0];
            list.RemoveAt(0);
            chain.Add(index);
            Index[] neighbours = Misc.GetNeighbours(index);
            foreach (Index next in neighbours)
            {
                if (InNewChain(next, type))
                {
                    list.Add(next);
                    _visited[next.row, next.col] = true;
                }
            }
        }
        return chain;
    }
    /// <summary>
    /// Resets every G.rows × G.cols entry; each search below calls this before marking cells.
    /// </summary>
    void ClearVisitedList()
    {
        for (int r = 0; r < G.rows; r++)
            for (int c = 0; c < G.cols; c++) _visited[r, c] = false;
    }
    /// <summary>
    /// Returns the occupied cells with no path to row 0. Every occupied top-row cell seeds the
    /// flood, which spreads through occupied neighbours. Any occupied cell left unvisited is
    /// detached. For example, a lone bubble at (3,2) with all neighbours empty is returned. An
    /// empty grid gives an empty list.
    /// </summary>
    List<Index> GetUnlinked()
    {
        List<Index> queue = new List<Index>();
        ClearVisitedList();
        for (int i = 0; i < G.cols; i++)
        {
            if (_grid.Get(0, i) != null)
            {
                queue.Add(new Index(0, i));
                _visited[0, i] = true;
            }
        }
        while (queue.Count != 0)
        {
            Index index = queue[0];
            queue.RemoveAt(0);
            Index[] neighbours = Misc.GetNeighbours(index);
            foreach (Index next in neighbours)
            {
                // IsIndexValid comes first so the && short-circuits before _visited is indexed out
                // of range.
                if (IsIndexValid(next) && _visited[next.row, next.col] == false && _grid.Get(next) != null)
                {
                    queue.Add(next);
                    _visited[next.row, next.col] = true;
                }
            }
        }
        List<Index> unlinked = new List<Index>();
        for (int row = 0; row < G.rows; row++)
            for (int col = 0; col < G.cols; col++)
                if (_grid.Get(row, col) != null && _visited[row, col] == false)
                    unlinked.Add(new Index(row, col));
        return unlinked;
    }
    /// <summary>
    /// Variant of GetUnlinked anchored at the fixed cell (4,5) instead of the top row. The seed
    /// itself is neither occupancy-checked nor marked visited; the flood starts from its occupied
    /// neighbours.
    /// </summary>
    public List<Index> GetUnlinkedRotate()
    {
        List<Index> queue = new List<Index>();
        ClearVisitedList();
        queue.Add(new Index(4, 5));
        while (queue.Count != 0)
        {
            Index index = queue[0];
            queue.RemoveAt(0);
            Index[] neighbours = Misc.GetNeighbours(index);
            foreach (Index next in neighbours)
            {
                if (IsIndexValid(next) && _visited[next.row, next.col] == false && _grid.Get(next) != null)
                {
                    queue.Add(next);
                    _visited[next.row, next.col] = true;
                }
            }
        }
        List<Index> unlinked = new List<Index>();
        for (int row = 0; row < G.rows; row++)
            for (int col = 0; col < G.cols; col++)
                if (_grid.Get(row, col) != null && _visited[row, col] == false)
                    unlinked.Add(new Index(row, col));
        return unlinked;
    }
    /// <summary>
    /// Bounds check against G.rows and G.cols; neighbour lists can hold indexes off the board.
    /// </summary>
    bool IsIndexValid(Index index)
    {
        return (index.row >= 0 && index.row < G.rows && index.col >= 0 && index.col < G.cols);
    }
    /// <summary>
    /// A cell joins a chain only if it is on the board, not yet visited, occupied, and of matching
    /// type. Type None never matches, so a search for None returns just the start cell.
    /// </summary>
    bool InNewChain(Index next, Bubble.Type type)
    {
        if (IsIndexValid(next) && _visited[next.row, next.col] == false && _grid.Get(next) != null)
        {
            Bubble bubble = _grid.Get(next);
            if (type != Bubble.Type.None)
            {
                // A bubble also matches when its enum value is the searched type's value plus
                // moveEditType. With hypothetical values 3 and 10, bubbles of value 3 or 13 both
                // join.
                if (bubble.type == type || (int)bubble.type == (int)type + moveEditType)
                    return true;
            }
        }
        return false;
    }
#endregion

#region methods
    // Get the position of where the bubbles will be spawned
    public Vector3 GetShooterPosition()
    {
        return bullend.transform.position;
    }
    /// <summary>
    /// New shooter and preview bubbles are spawned at this point (bullbegin) and then moved by
    /// bull_path.move: argument 1 for the shooter, 2 for the preview during a swap.
    /// </summary>
    public Vector3 GetNextPosition()
    {
        return bullbegin.transform.position;
    }
    // Load a bubble as the shooter bubble. If next is not null that one is used.
    // Otherwise a random bubble is loaded from the remaining colours
    public void LoadShooterBubble()
    {
        // Stops any further loading once iswinorlose is set.
        if (iswinorlose) return;
        // Game types one and six use the loader with no shot limit; the listed others use the
        // counted loader; an unlisted type loads nothing but still resets the flags below.
        switch (CommonDataBubble.current_game_type)
        {
            case G.gameTypeOne:
                LoadShoottype_one();
                break;
            case G.gameTypeTwo:
            case G.gameTypeThree:
            case G.gameTypeFour:
            case G.gameTypeFive:
            case G.gameTypeSeven:
            case G.gameTypeFiveLeft:
            case G.gameTypeFiveRight:
                LoadShoottype_two();
                break;
            case G.gameTypeSix:
                LoadShoottype_one();
                break;
            default:
                break;
        }
        // These flags are reset after every load, including when LoadShoottype_two returns early.
        _fired = false;
        _firedJudge = false;
        isLineTouch = true;
    }
    /// <summary>
    /// Runs only while the grid holds bubbles, and ensures _next exists first. A pending combo
    /// reward is consumed and becomes a Color14 shooter. Otherwise the shooter takes _next's type
    /// if that colour is still on the board, or a random one if not. The old preview is then
    /// recycled and a new random one drawn.
    /// </summary>
    void LoadShoottype_one()
    {
        if (_grid.Count > 0)
        {
            if (_next == null) _next = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
            if (CommonDataBubble.Combo_RewardBull == 1)
            {
                CommonDataBubble.Combo_RewardBull = 0;
                rewardChangeScri.setValue(5);
                _shooter = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.Color14);
                sprite_animation.Shoot_Five();
                fiveshooteffect.gameObject.SetActive(true);
                changeBullEffect(_shooter, effect27);
                AM.Instance.PlaySound(fiveShoot);
            }
            else
            {
                List<Bubble.Type> types = _grid.GetAllUniqueTypes();
                // GetAllUniqueTypes keeps the player from being handed a colour that no longer
                // exists on the board.
                if (types.Contains(_next.type)) _shooter = GetShooterBubbleAtPosition(GetNextPosition(), _next.type);
                else _shooter = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
                fiveshooteffect.gameObject.SetActive(false);
            }
            // Special shooter types Color11 to Color14 each spawn their own announce effect at
            // hugePopEffectpos.
            if (_shooter.type == Bubble.Type.Color11) createEffect(G.getCleanboom, hugePopEffectpos.transform.position);
            else if (_shooter.type == Bubble.Type.Color12) createEffect(G.getColorboom, hugePopEffectpos.transform.position);
            else if (_shooter.type == Bubble.Type.Color13) createEffect(G.getsmallboom, hugePopEffectpos.transform.position);
            else if (_shooter.type == Bubble.Type.Color14) createEffect(G.getlineboom, hugePopEffectpos.transform.position);
            bull_path.move(_shooter.gameObject, 1);
            _next.RemoveForDespawn(); _next = null; _next = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
            // The ad reward is one-shot: AdsReward is cleared, and isGuide stays set until
            // OnAdsRewardComplete clears it.
            if (AdsReward)
            {
                isGuide = true;
                AdsReward = false;
                GameObject AdsRewardBoxTemp = Instantiate(AdsRewardBox);
                StartCoroutine(RewardAdsGiveBubble(AdsRewardBoxTemp));
            }
        }
    }
    /// <summary>
    /// Waits 2 s, destroys the reward box 0.5 s later, and flies a RewardBubble: up 200 units over
    /// 0.2 s, then after a 0.8 s delay to 40 units above the shooter over 0.8 s. The second tween's
    /// delay outlasts the first, so the two never overlap. Both tweens add 800 to z.
    /// </summary>
    IEnumerator RewardAdsGiveBubble(GameObject obj)
    {
        yield return new WaitForSeconds(2f);
        Destroy(obj, 0.5f);
        GameObject BallTemp = Instantiate(RewardBubble);
        BallTemp.transform.DOMove(BallTemp.transform.position + new Vector3(0f, 200f, 800f), 0.2f).SetEase(Ease.Linear);
        BallTemp.transform.DOMove(GetShooterPosition() + new Vector3(0f, 40f, 800f), 0.8f).SetEase(Ease.Linear).SetDelay(0.8f).OnComplete(() =>
         {
             OnAdsRewardComplete(BallTemp.gameObject);
             return;
         }
        );
    }
    /// <summary>
    /// Grants the reward once the flying bubble arrives. ExchangeColorBull(11) swaps the shooter
    /// for the tag-11 type, with effect24 attached.
    /// </summary>
    void OnAdsRewardComplete(GameObject obj)
    {
        Destroy(obj);
        isGuide = false;

        ChangeCleanBallNum(1, 0);
        ExchangeColorBull(11);
    }
    /// <summary>
    /// Counted-shot loader. When _next is missing and shots remain, it draws one, decrements
    /// current_bull_number and refreshes the label. A pending combo reward yields a Color13 shooter
    /// even with no _next left. Otherwise the shooter copies _next's type as in LoadShoottype_one.
    /// </summary>
    void LoadShoottype_two()
    {
        if (_grid.Count > 0)
        {
            if (_next == null)
            {
                if (CommonDataBubble.current_bull_number > 0)
                {
                    if (CommonDataBubble.level_number == 1)
                    {
                        // The PlayerPrefs key is set to 1 at once, so only the first level-1 load
                        // on a device gets the fixed Color3 bubble.
                        if (PlayerPrefs.GetInt("guide_shooter_ball", 0) == 0)
                        {
                            PlayerPrefs.SetInt("guide_shooter_ball", 1);
                            _next = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.Color3);
                        }
                        else
                        {
                            _next = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
                        }
                    }
                    else
                    {
                        _next = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
                    }
                    CommonDataBubble.current_bull_number--;
                    ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString();
                }
                // Clears the shooter reference in this branch; a shooter is set again below only
                // when a preview or a combo reward is available.
                _shooter = null;
            }
            bool isNextNull = true;
            if (_next)
            {
                if (CommonDataBubble.Combo_RewardBull == 1)
                {
                    CommonDataBubble.Combo_RewardBull = 0;
                    rewardChangeScri.setValue(5);
                    isNextNull = false;
                    _shooter = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.Color13);
                    changeBullEffect(_shooter, effect26);
                    sprite_animation.Shoot_Five();
                    fiveshooteffect.gameObject.SetActive(true);
                    AM.Instance.PlaySound(fiveShoot);
                }
                else
                {
                    List<Bubble.Type> types = _grid.GetAllUniqueTypes();
                    if (types.Contains(_next.type)) _shooter = GetShooterBubbleAtPosition(GetNextPosition(), _next.type);
                    else _shooter = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
                    fiveshooteffect.gameObject.SetActive(false);
                }
                if (_shooter.type == Bubble.Type.Color11) createEffect(G.getCleanboom, hugePopEffectpos.transform.position);
                else if (_shooter.type == Bubble.Type.Color12) createEffect(G.getColorboom, hugePopEffectpos.transform.position);
                else if (_shooter.type == Bubble.Type.Color13) createEffect(G.getsmallboom, hugePopEffectpos.transform.position);
                else if (_shooter.type == Bubble.Type.Color14) createEffect(G.getlineboom, hugePopEffectpos.transform.position);
                bull_path.move(_shooter.gameObject, 1);
            }
            else if (CommonDataBubble.Combo_RewardBull == 1)
            {
                CommonDataBubble.Combo_RewardBull = 0;
                rewardChangeScri.setValue(5);
                isNextNull = false;
                _shooter = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.Color13);
                changeBullEffect(_shooter, effect26);
                sprite_animation.Shoot_Five();
                fiveshooteffect.gameObject.SetActive(true);
                AM.Instance.PlaySound(fiveShoot);
                if (_shooter.type == Bubble.Type.Color11) createEffect(G.getCleanboom, hugePopEffectpos.transform.position);
                else if (_shooter.type == Bubble.Type.Color12) createEffect(G.getColorboom, hugePopEffectpos.transform.position);
                else if (_shooter.type == Bubble.Type.Color13) createEffect(G.getsmallboom, hugePopEffectpos.transform.position);
                else if (_shooter.type == Bubble.Type.Color14) createEffect(G.getlineboom, hugePopEffectpos.transform.position);
                bull_path.move(_shooter.gameObject, 1);
            }
            // The sound plays when the counter reads exactly 10 at load time.
            if (CommonDataBubble.current_bull_number == 10)
            {
                AM.Instance.PlaySound(reciprocal_tenball);
            }
            // Only after a regular shot taken from _next is the preview recycled and redrawn. This
            // redraw does not change current_bull_number.
            if (isNextNull && _next)
            {
                _next.RemoveForDespawn(); _next = null;
            }
            else
            {
                // A combo-reward shooter or a missing preview returns here, leaving _next in place
                // and skipping the ad-reward check.
                isNextNull = true; return;
            }
            if (CommonDataBubble.current_bull_number > 0)
                _next = GetShooterBubbleAtPosition(GetNextPosition(), Bubble.Type.None);
            else _next = null;
        }
        // This block sits outside the grid-count check, so the ad reward can start even when the
        // grid is empty.
        if (AdsReward)
        {
            isGuide = true;
            AdsReward = false;
            GameObject AdsRewardBoxTemp = Instantiate(AdsRewardBox);
            StartCoroutine(RewardAdsGiveBubble(AdsRewardBoxTemp));
        }
    }
    /// <summary>
    /// Swaps shooter and preview. It is refused while a shot is in flight, when either bubble is
    /// missing, or when the shooter is a special Color11 to Color14. A temporary bubble captures
    /// the preview's type. Both bubbles are rebuilt with exchanged types and moved along bull_path.
    /// The temporary bubble is then despawned, and the swap is counted via setExchangeNumber.
    /// </summary>
    public void ExchangeBull()
    {
        if (ball_is_fire || _fired) return;
        if (_shooter == null || _next == null) return;
        if (_shooter.type == Bubble.Type.Color11 || _shooter.type == Bubble.Type.Color12
            || _shooter.type == Bubble.Type.Color13 || _shooter.type == Bubble.Type.Color14) return;
        Bubble nextshooter = GetShooterBubbleAtPosition(GetNextPosition(), _next.type);
        if (_next == null) return;
        if (_next)
        {
            _next.RemoveForDespawn(); _next = null;
            _next = GetShooterBubbleAtPosition(GetShooterPosition(), _shooter.type);
            if (_next.type == Bubble.Type.Color11) changeBullEffect(_next, effect24);
            else if (_next.type == Bubble.Type.Color12) changeBullEffect(_next, effect25);
            else if (_next.type == Bubble.Type.Color13) changeBullEffect(_next, effect26);
            else if (_next.type == Bubble.Type.Color14) changeBullEffect(_next, effect27);
            bull_path.move(_next.gameObject, 2);
        }
        if (_shooter)
        {
            // Bubbles tagged "poolBall" have their tweens killed and go back to the pool; any
            // other is destroyed outright.
            if (_shooter.gameObject.tag == "poolBall")
            {
                _shooter.transform.DOKill();
                _shooter.RemoveForDespawn(); _shooter = null;
            }
            else Destroy(_shooter.gameObject);
            _shooter = GetShooterBubbleAtPosition(GetNextPosition(), nextshooter.type);
            if (_shooter.type == Bubble.Type.Color11) changeBullEffect(_shooter, effect24);
            else if (_shooter.type == Bubble.Type.Color12) changeBullEffect(_shooter, effect25);
            else if (_shooter.type == Bubble.Type.Color13) changeBullEffect(_shooter, effect26);
            else if (_shooter.type == Bubble.Type.Color14) changeBullEffect(_shooter, effect27);
            bull_path.move(_shooter.gameObject, 1);
        }
        nextshooter.RemoveForDespawn(); nextshooter = null;
        AM.Instance.PlaySound(exchange);
        GDM.Instance.setExchangeNumber();
    }
    /// <summary>
    /// Toggles the shooter between a special and its previous colour. If the shooter is a plain
    /// type, bubble_tag saves it and getBullType(tag) replaces it. If it is Color11 or Color12, the
    /// saved bubble_tag type comes back. For example, a Color2 shooter becomes the special, and a
    /// second call restores Color2.
    /// </summary>
    public void ExchangeShootBull(int tag)
    {
        if (_shooter)
        {
            bubble_tag2 = _shooter.type;
            if (_shooter.gameObject.tag == "poolBall")
            {
                _shooter.transform.DOKill();
                ballPool.Despawn(_shooter.transform, ballPool.transform); _shooter = null;
            }
            else Destroy(_shooter.gameObject);
            if (bubble_tag2 != Bubble.Type.Color11 && bubble_tag2 != Bubble.Type.Color12)
            {
                bubble_tag = bubble_tag2;
                AM.Instance.PlaySound(getballeffect);
                _shooter = GetShooterBubbleAtPosition(GetShooterPosition(), getBullType(tag));
                if (_shooter.type == Bubble.Type.Color11) changeBullEffect(_shooter, effect24);
                else if (_shooter.type == Bubble.Type.Color12) changeBullEffect(_shooter, effect25);
            }
            else _shooter = GetShooterBubbleAtPosition(GetShooterPosition(), bubble_tag);
        }
    }
    /// <summary>
    /// Unconditionally replaces the shooter with getBullType(tag), storing the old type in
    /// bubble_tag. Tag 11 attaches effect24; any other tag attaches effect25.
    /// </summary>
    public void ExchangeColorBull(int tag)
    {
        if (_shooter)
        {
            if (_shooter.gameObject.tag == "poolBall")
            {
                _shooter.transform.DOKill();
                _shooter.RemoveForDespawn();
            }
            else Destroy(_shooter.gameObject);
            bubble_tag = _shooter.type;
            _shooter = GetShooterBubbleAtPosition(GetShooterPosition(), getBullType(tag));
            AM.Instance.PlaySound(getballeffect);
            if (tag == 11) changeBullEffect(_shooter, effect24);
            else changeBullEffect(_shooter, effect25);
        }
    }
    /// <summary>
    /// Blanks the bubble's sprite so only the effect shows, then instantiates the effect as a child
    /// at the bubble's position. It therefore follows the bubble along bull_path and is destroyed
    /// with it.
    /// </summary>
    void changeBullEffect(Bubble shooterbull, GameObject effect)
    {
        SpriteRenderer bullletter = shooterbull.GetComponent<SpriteRenderer>();
        bullletter.sprite = null;
        GameObject bullefface = Instantiate(effect);
        bullefface.transform.parent = shooterbull.transform;
        bullefface.transform.position = shooterbull.transform.position;
        bullefface.SetActive(true);
        if (_shooter.type == Bubble.Type.Color12) bullefface.transform.position = new Vector3(shooterbull.transform.position.x, shooterbull.transform.position.y, shooterbull.transform.position.z);
    }
#endregion
}
