/*
 * Finds neighbours and areas on the staggered bubble grid `_grid`, and handles the scoring,
 * effects and clean-up that go with them. Judging by the offsets used, each odd row sits half a
 * cell to the right of the even rows around it. So the diagonal neighbours of (r,c) are at columns
 * c-1 and c when r is even, and at c and c+1 when r is odd. The Get* methods mostly just build
 * lists of indices for callers such as RemoveBubbles. Several of them also set isRanged on the
 * pieces they find, so a multi-cell piece is collected once. RemoveBounce, GetWithball and
 * RangeSplash act on the grid directly, destroying, removing or replacing bubbles in both the
 * scene and `_grid`.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class BubbleManager : MonoBehaviour {

	/// <summary>
	/// When one half of a two-cell piece at indexOfb is hit, removes the other half. A Color69
	/// looks for its Color70 in the row above, and a Color71 looks for its Color72 in the row
	/// above. Color70 and Color72 each look for their partner in the row below. The bubble at
	/// indexOfb stays in place; only the partner is destroyed and taken out of `_grid`. An empty
	/// cell, or any other type, does nothing.
	/// </summary>
	void RemoveBounce(Index indexOfb)
	{	
		Bubble curBubble = _grid.Get(indexOfb);

		if (curBubble == null) {
			
			return;
		}

		if (curBubble.type == Bubble.Type.Color69) {
			
			// Example: a Color69 at (4,3) on an even row looks for its Color70 at (3,2). From that
			// Color70 on odd row 3, the odd-row branch further down looks at (4,3), so the two
			// offsets mirror each other.
			if (indexOfb.row % 2 == 0) {
				
				Bubble partner = _grid.Get(indexOfb.row - 1,indexOfb.col - 1);
				
				if (partner != null && partner.type == Bubble.Type.Color70 && partner.isRanged == false) {
					
					// isRanged is set first because a destroyed object stays alive until the end
					// of the frame. Other passes in the same frame that check the flag therefore
					// skip this partner.
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row - 1 ,indexOfb.col - 1);
				}
			} else {
				
				Bubble partner = _grid.Get(indexOfb.row - 1,indexOfb.col);
				
				if (partner != null && partner.type == Bubble.Type.Color70 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row - 1 ,indexOfb.col);
				}
			}
		}
		else if (curBubble.type == Bubble.Type.Color70) {
			
			if (indexOfb.row % 2 == 0) {
				
				Bubble partner = _grid.Get(indexOfb.row + 1,indexOfb.col);
				
				if (partner != null && partner.type == Bubble.Type.Color69 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row + 1 ,indexOfb.col);
				}
			} else {
				
				Bubble partner = _grid.Get(indexOfb.row + 1,indexOfb.col + 1);
				
				if (partner != null && partner.type == Bubble.Type.Color69 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row + 1 ,indexOfb.col + 1);
				}
			}
		}
		else if (curBubble.type == Bubble.Type.Color71) {
			
			// Color71 pairs the other way round. On an even row its Color72 partner is the
			// upper-right neighbour (row-1, col), so (4,3) looks at (3,3).
			if (indexOfb.row % 2 == 0) {
				
				Bubble partner = _grid.Get(indexOfb.row - 1,indexOfb.col);
				
				if (partner != null && partner.type == Bubble.Type.Color72 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row - 1 ,indexOfb.col);
				}
			} else {
				
				Bubble partner = _grid.Get(indexOfb.row - 1,indexOfb.col + 1);
				
				if (partner != null && partner.type == Bubble.Type.Color72 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row - 1 ,indexOfb.col + 1);
				}
			}
		}
		else if (curBubble.type == Bubble.Type.Color72) {
			
			// Inverse of the Color71 offsets: a Color72 at odd-row (3,3) takes the odd-row branch
			// and looks at (4,3).
			if (indexOfb.row % 2 == 0) {
				
				Bubble partner = _grid.Get(indexOfb.row + 1,indexOfb.col - 1);
				
				if (partner != null && partner.type == Bubble.Type.Color71 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row + 1 ,indexOfb.col - 1);
				}
			} else {
				
				Bubble partner = _grid.Get(indexOfb.row + 1,indexOfb.col);
				
				if (partner != null && partner.type == Bubble.Type.Color71 && partner.isRanged == false) {
					
					partner.isRanged = true;
					
					Destroy(partner.gameObject);
					
					_grid.Remove(indexOfb.row + 1 ,indexOfb.col);
				}
			}
		}
	}

	/// <summary>
	/// Updates the level's target counter after a removal, depending on the game type. Type 2
	/// recounts the empty cells of row 0. Type 4 adds one for every Color53 still found at the
	/// given indices. Types 3, 5 and any other value leave the counter unchanged.
	/// </summary>
	void updataWinNumber(List<Index> bubbles)
	{
		switch (CommonDataBubble.current_game_type) {
			case 2:
				// Example: if G.cols were 11 and four cells of row 0 were empty, the counter would
				// become 4. This case overwrites the previous value instead of adding to it.
				int num = 0;
				for (int i = 0; i < G.cols; ++i) {
					Bubble curBubble = _grid.Get(new Index(0,i));
					if(curBubble == null)
					{
						num = num + 1;
					}
				}
				Target_current_number = num;
				// Adding zero changes nothing; it only makes setTargetCurNum redraw the label
				// through n_change.
				setTargetCurNum(0);
				break;
			case 3:
				break;
			case 4:
				for (int j = 0; j < bubbles.Count; ++j) {
					// Indices whose cell is already empty are skipped, so a Color53 is counted
					// only while it is still in `_grid`. An index that appears twice in the list
					// counts twice.
					Bubble curBubble = _grid.Get(bubbles[j]);
					if(curBubble == null) {
						continue;
					}
					if(curBubble.type == Bubble.Type.Color53)
					{
						setTargetCurNum(1);
						Singleton<AudioManager>.Instance.PlaySound(dropMonster);
					}
				}
				break;
			case 5:
				break;
		}
	}

	/// <summary>
	/// Adds num, which may be zero or negative, to Target_current_number, then redraws the
	/// on-screen number through n_change.
	/// </summary>
	public void setTargetCurNum(int num)
	{
		Target_current_number = Target_current_number + num;
		n_change.ChangeNumLabel();
	}

	public int getTargetCurNum()
	{
		return Target_current_number;
	}

	/// <summary>
	/// Plays the burst effect and/or sound that belongs to a removed bubble's type, at the given
	/// position. Color1 to Color8, Color31, Color51 and Color52 get only the boom2 effect. Color11
	/// and Color12 get only a sound. The covered types Color21 to Color28 share one sound and the
	/// cover effect. Types not listed produce nothing.
	/// </summary>
	public void AddBullBoomEffect(Bubble.Type type, Vector3 position)
	{	
		switch (type) {
		case Bubble.Type.Color1:
		case Bubble.Type.Color2:
		case Bubble.Type.Color3:
		case Bubble.Type.Color4:
		case Bubble.Type.Color5:
		case Bubble.Type.Color6:
		case Bubble.Type.Color7:
		case Bubble.Type.Color8:
			createEffect(G.effect_boom2, position);
			break;
		case Bubble.Type.Color11:
			Singleton<AudioManager>.Instance.PlaySound(cleanball);
			break;
		case Bubble.Type.Color12:
			Singleton<AudioManager>.Instance.PlaySound(clourball);
			break;
		case Bubble.Type.Color21:
		case Bubble.Type.Color22:
		case Bubble.Type.Color23:
		case Bubble.Type.Color24:
		case Bubble.Type.Color25:
		case Bubble.Type.Color26:
		case Bubble.Type.Color27:
		case Bubble.Type.Color28:
			Singleton<AudioManager>.Instance.PlaySound(boom_covering);
			createEffect(G.effect_Cover, position);
			break;
		case Bubble.Type.Color31:
			createEffect(G.effect_boom2, position);
			break;
		case Bubble.Type.Color32:
			createEffect(G.effect_boom2, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_vortext);
			break;
		case Bubble.Type.Color33:
			createEffect(G.effect_changeColorBull, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_turncolor);
			break;
		case Bubble.Type.Color34:
			createEffect(G.effect_boom3, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_blast);
			break;
		case Bubble.Type.Color35:
			createEffect(G.effect_Lightning, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_transverse);
			break;
		case Bubble.Type.Color36:
			createEffect(G.effect_addBull, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_bubbleball);
			break;
		case Bubble.Type.Color37:
			createEffect(G.effect_binboom, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_ice);
			break;
		case Bubble.Type.Color38:
			createEffect(G.effect_xueboom, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_snow);
			break;
		case Bubble.Type.Color39:
			createEffect(G.effect_zengjiabushuboom, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_zengjia);
			break;
		case Bubble.Type.Color40:
			createEffect(G.effect_jianshaobushuboom, position);
			Singleton<AudioManager>.Instance.PlaySound(boom_jianshao);
			break;
		case Bubble.Type.Color51:
			createEffect(G.effect_boom2, position);
			break;
		case Bubble.Type.Color52:
			createEffect(G.effect_boom2, position);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Returns every occupied cell in startIndex's row, scanning columns 0 to G.cols-1 from left to
	/// right. It leaves out Color53 and Color50 in every game type; GetRange excludes them only in
	/// game types four and seven. The start cell itself is included if it is occupied.
	/// </summary>
	List<Index> Gethorizontal(Index startIndex)
	{
		List<Index> horizontalList = new List<Index>();
		
		for (int i = 0; i < G.cols; ++i) {
			Bubble curBubble = _grid.Get(new Index(startIndex.row,i));
			if(curBubble != null && curBubble.type != Bubble.Type.Color53 && curBubble.type != Bubble.Type.Color50)
			{
				horizontalList.Add(new Index(startIndex.row, i));
			}
		}
		
		return horizontalList;
	}

	/// <summary>
	/// Collects the occupied hex neighbours of startIndex, up to six. The order is left, right,
	/// lower diagonal, lower same column, upper diagonal, upper same column. Any occupied neighbour
	/// is kept unless the game-type exclusion below applies.
	/// </summary>
	List<Index> GetRange(Index startIndex)
	{
		List<Index> results = new List<Index>();
		
		if (startIndex.col - 1 >= 0)
		{
			Bubble neighbour = _grid.Get(new Index(startIndex.row, startIndex.col - 1));
			if(neighbour != null)
			{
				// Exclusion rule repeated for each neighbour: Color53 is dropped only in
				// gameTypeFour and Color50 only in gameTypeSeven. In any other mode both are
				// returned like ordinary bubbles.
				if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
					!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
				{
					results.Add(new Index(startIndex.row, startIndex.col - 1));
				}
			}
		}
		if (startIndex.col + 1 < G.cols)
		{
			Bubble neighbour = _grid.Get(new Index(startIndex.row, startIndex.col + 1));
			if(neighbour != null)
			{
				if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
					!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
				{
					results.Add(new Index(startIndex.row, startIndex.col + 1));
				}
			}
		}
		
		// On an even row the lower diagonal is (row+1, col-1); on an odd row it is (row+1, col+1).
		// Example: even (2,5) yields (3,4) and (3,5) below, and (1,4) and (1,5) above.
		if (startIndex.row % 2 == 0)
		{
			
			if (startIndex.col - 1 >= 0)
			{
				Bubble neighbour = _grid.Get(new Index(startIndex.row + 1, startIndex.col - 1));
				if(neighbour != null)
				{
					if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
						!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
					{
						results.Add(new Index(startIndex.row + 1, startIndex.col - 1));
					}
				}
			}
			
		}
		else
		{
			
			if (startIndex.col + 1 < G.cols)
			{
				Bubble neighbour = _grid.Get(new Index(startIndex.row + 1, startIndex.col + 1));
				if(neighbour != null)
				{
					if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
						!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
					{
						results.Add(new Index(startIndex.row + 1, startIndex.col + 1));
					}
				}
			}
		}
		
		// The same column one row down is a lower neighbour on either parity, so it is checked
		// outside the parity branch.
		Bubble below = _grid.Get(new Index(startIndex.row + 1, startIndex.col));
		if(below != null)
		{
			if(!(CommonDataBubble.current_game_type == G.gameTypeFour && below.type == Bubble.Type.Color53) &&
				!(CommonDataBubble.current_game_type == G.gameTypeSeven && below.type == Bubble.Type.Color50))
			{
				results.Add(new Index(startIndex.row + 1, startIndex.col));
			}
		}
		
		if (startIndex.row % 2 == 0)
		{
			
			if (startIndex.col - 1 >= 0 && startIndex.row - 1 >= 0)
			{
				Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col - 1));
				if(neighbour != null)
				{
					if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
						!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
					{
						results.Add(new Index(startIndex.row - 1, startIndex.col - 1));
					}
				}
			}
		}
		else
		{
			
			if (startIndex.col + 1 < G.cols && startIndex.row - 1 >= 0)
			{
				Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col + 1));
				if(neighbour != null)
				{
					if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
						!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
					{
						results.Add(new Index(startIndex.row - 1, startIndex.col + 1));
					}
				}
			}
		}
		
		// Upper neighbour in the same column; it is never looked for on row 0.
		if (startIndex.row - 1 >= 0)
		{
			Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col));
			if(neighbour != null)
			{
				if(!(CommonDataBubble.current_game_type == G.gameTypeFour && neighbour.type == Bubble.Type.Color53) &&
					!(CommonDataBubble.current_game_type == G.gameTypeSeven && neighbour.type == Bubble.Type.Color50))
				{
					results.Add(new Index(startIndex.row - 1, startIndex.col));
				}
			}
		}
		
		return results;
	}

	/// <summary>
	/// Builds the area list used by RangeSplash, with startIndex always as entry 0, even when its
	/// cell is empty. In that case nothing else is added. Otherwise it scans rows row-2 to row+2
	/// that lie within 0..G.rows-1. A cell is added when its bubble is within 4*G.radius of the
	/// start bubble in world space, and is Color30 or has a type value from 1 to 8. The start cell
	/// is skipped in the scan so it appears only once.
	/// </summary>
	List<Index> GetDoubleRangeSplash(Index startIndex)
	{
		List<Index> aroundBubblesList = new List<Index>();
		aroundBubblesList.Add(startIndex);
		Bubble startBubble = _grid.Get(startIndex);
		
		if (startBubble == null) {
			
			return aroundBubblesList;
		}
		
		for (int i = startIndex.row - 2; i <= startIndex.row + 2; ++i) {
			if(i < 0 || i >= G.rows)
			{
				continue;
			}
			//cal the cols
			int curMaxCol = 0;
			// Row widths here are fixed at 11 cells on even rows and 10 on odd rows, not taken
			// from G.cols.
			if(i % 2 == 0)
			{
				curMaxCol = 11;
			} else {
				curMaxCol = 10;
			}
			
			for (int j = 0; j < curMaxCol; ++j) {
				if(i == startIndex.row && j == startIndex.col)
				{
					continue;
				}
				Bubble curBubble = _grid.Get(new Index(i,j));
				// Membership is decided by world distance, not by grid steps. The five-row band
				// only limits the search, and cells inside it can still fall outside the
				// 4*G.radius limit.
				if(curBubble != null && IsDoubleRangeCloseEnough(curBubble.gameObject.transform.position, startBubble.gameObject.transform.position))
				{
					if(curBubble.type == Bubble.Type.Color30 || ((int)curBubble.type >= 1 && (int)curBubble.type <= 8))
					{
						aroundBubblesList.Add(new Index(i,j));
					}
				}
			}
		}
		
		return aroundBubblesList;
	}

	/// <summary>
	/// Finds the other two pieces of a three-cell group made of Color97, Color98 and Color99.
	/// ballNumber (97, 98 or 99) says which piece sits at startIndex. The offsets place 97 and 99
	/// side by side, with 98 in the row above touching both. Each piece found is marked isRanged
	/// before it is added, so a group is gathered once. The starting piece is neither added nor
	/// marked. Any other ballNumber, including the default 0, returns an empty list.
	/// </summary>
	List<Index> GetRangeOfCreateBomb(Index startIndex, int ballNumber = 0)
	{
		List<Index> aroundBubblesList = new List<Index>();

		if(ballNumber == 97)
		{
			Bubble piece99 = _grid.Get(new Index(startIndex.row, startIndex.col + 1));
			if(piece99 != null && piece99.type == Bubble.Type.Color99 && piece99.isRanged == false)
			{
				piece99.isRanged = true;
				aroundBubblesList.Add(new Index(startIndex.row, startIndex.col + 1));
			}

			// Example: a 97 at even-row (4,3) expects its 99 at (4,4) and its 98 at (3,3). On odd
			// row 5 it would expect the 98 at (4,4).
			if(startIndex.row % 2 == 0)
			{
				Bubble piece98 = _grid.Get(new Index(startIndex.row - 1, startIndex.col));
				if(piece98 != null && piece98.type == Bubble.Type.Color98 && piece98.isRanged == false)
				{
					piece98.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row - 1, startIndex.col));
				}
			}
			else
			{
				Bubble piece98 = _grid.Get(new Index(startIndex.row - 1, startIndex.col + 1));
				if(piece98 != null && piece98.type == Bubble.Type.Color98 && piece98.isRanged == false)
				{
					piece98.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row - 1, startIndex.col + 1));
				}
			}
		}
		else if(ballNumber == 98)
		{
			// A 98 sits above the pair, so both partners are at its two lower neighbours. On an
			// even row these are (row+1, col-1) and (row+1, col); on an odd row, (row+1, col) and
			// (row+1, col+1). So odd (3,3) checks (4,3) and (4,4).
			if(startIndex.row % 2 == 0) 
			{
				Bubble piece97 = _grid.Get(new Index(startIndex.row + 1, startIndex.col - 1));
				if(piece97 != null && piece97.type == Bubble.Type.Color97 && piece97.isRanged == false)
				{
					piece97.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row + 1, startIndex.col - 1));
				}

				Bubble piece99 = _grid.Get(new Index(startIndex.row + 1, startIndex.col));
				if(piece99 != null && piece99.type == Bubble.Type.Color99 && piece99.isRanged == false)
				{
					piece99.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row + 1, startIndex.col));
				}
			}
			else
			{
				Bubble piece97 = _grid.Get(new Index(startIndex.row + 1, startIndex.col));
				if(piece97 != null && piece97.type == Bubble.Type.Color97 && piece97.isRanged == false)
				{
					piece97.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row + 1, startIndex.col));
				}

				Bubble piece99 = _grid.Get(new Index(startIndex.row + 1, startIndex.col + 1));
				if(piece99 != null && piece99.type == Bubble.Type.Color99 && piece99.isRanged == false)
				{
					piece99.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row + 1, startIndex.col + 1));
				}
			}
		}
		else if(ballNumber == 99)
		{
			// A 99 is the right-hand piece, so its 97 is directly to the left and its 98 is the
			// upper-left neighbour for the row's parity.
			Bubble piece97 = _grid.Get(new Index(startIndex.row, startIndex.col - 1));
			if(piece97 != null && piece97.type == Bubble.Type.Color97 && piece97.isRanged == false)
			{
				piece97.isRanged = true;
				aroundBubblesList.Add(new Index(startIndex.row, startIndex.col - 1));
			}

			if(startIndex.row % 2 == 0)
			{
				Bubble piece98 = _grid.Get(new Index(startIndex.row - 1, startIndex.col - 1));
				if(piece98 != null && piece98.type == Bubble.Type.Color98 && piece98.isRanged == false)
				{
					piece98.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row - 1, startIndex.col - 1));
				}
			}
			else
			{
				Bubble piece98 = _grid.Get(new Index(startIndex.row - 1, startIndex.col));
				if(piece98 != null && piece98.type == Bubble.Type.Color98 && piece98.isRanged == false)
				{
					piece98.isRanged = true;
					aroundBubblesList.Add(new Index(startIndex.row - 1, startIndex.col));
				}
			}
		}

		return aroundBubblesList;
	}

	/// <summary>
	/// Returns every occupied cell within 4*G.radius of the bubble at startIndex, in rows row-2 to
	/// row+2. The start cell is included, since its distance is zero. The start cell must hold a
	/// bubble, because its position is read without a null check. Color53 in game type four and
	/// Color50 in game type seven are left out.
	/// </summary>
	List<Index> GetDoubleRange(Index startIndex)
	{
		List<Index> aroundBubblesList = new List<Index>();
		
		Bubble startBubble = _grid.Get(startIndex);
		
		for (int i = startIndex.row - 2; i <= startIndex.row + 2; ++i) {
			if(i < 0 || i >= G.rows)
			{
				continue;
			}
			//cal the cols
			int curMaxCol = 0;
			if(i % 2 == 0)
			{
				curMaxCol = 11;
			} else {
				curMaxCol = 10;
			}
			
			for (int j = 0; j < curMaxCol; ++j) {
				
				Bubble curBubble = _grid.Get(new Index(i,j));
				if(curBubble != null && IsDoubleRangeCloseEnough(curBubble.gameObject.transform.position, startBubble.gameObject.transform.position))
				{
					if(!(CommonDataBubble.current_game_type == G.gameTypeFour && curBubble.type == Bubble.Type.Color53) &&
						!(CommonDataBubble.current_game_type == G.gameTypeSeven && curBubble.type == Bubble.Type.Color50))
					{
						// A Color46 in range is never returned. Instead each one found calls
						// lightningRemove with index (0,0), type None and true, so two such
						// bubbles make two calls.
						if (curBubble.type == Bubble.Type.Color46) {
							
							lightningRemove(new Index(0,0), Bubble.Type.None, true);
						} else {
							aroundBubblesList.Add(new Index(i,j));
						}
					}
				}
			}
		}
		
		return aroundBubblesList;
	}

	/// <summary>
	/// Finds linked pieces next to startIndex and marks each with isRanged before adding it. With
	/// isMiddle false, it checks the left and right cells for Color58 and the two lower neighbours
	/// for Color55. With isMiddle true, it checks only the two upper neighbours for Color58. Pieces
	/// that are already marked are skipped, so a piece is returned by at most one call.
	/// </summary>
	List<Index> GetRangeOfMiddleFriend(Index startIndex, bool isMiddle = false)
	{
		List<Index> results = new List<Index>();

		if (isMiddle == false)
		{
			if (startIndex.col - 1 >= 0)
			{
				Bubble neighbour = _grid.Get(new Index(startIndex.row, startIndex.col - 1));
				if(neighbour != null && neighbour.type == Bubble.Type.Color58 && neighbour.isRanged == false)
				{
					neighbour.isRanged = true;
					results.Add(new Index(startIndex.row, startIndex.col - 1));
				}
			}
			if (startIndex.col + 1 < G.cols)
			{
				Bubble neighbour = _grid.Get(new Index(startIndex.row, startIndex.col + 1));
				if(neighbour != null && neighbour.type == Bubble.Type.Color58 && neighbour.isRanged == false)
				{
					neighbour.isRanged = true;
					results.Add(new Index(startIndex.row, startIndex.col + 1));
				}
			}
			
			// Lower neighbours, limited by `_grid.MaxRow`. On an even row these are (row+1, col)
			// and (row+1, col-1); on an odd row, (row+1, col) and (row+1, col+1).
			if (startIndex.row % 2 == 0)
			{
				
				if (startIndex.col < G.cols && startIndex.row + 1 < _grid.MaxRow)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row + 1, startIndex.col));
					if(neighbour != null && neighbour.type == Bubble.Type.Color55 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row + 1, startIndex.col));
					}
				}

				if (startIndex.col - 1 >= 0 && startIndex.row + 1 < _grid.MaxRow)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row + 1, startIndex.col - 1));
					if(neighbour != null && neighbour.type == Bubble.Type.Color55 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row + 1, startIndex.col - 1));
					}
				}
				
			}
			else
			{
				if (startIndex.col < G.cols && startIndex.row + 1 < _grid.MaxRow)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row + 1, startIndex.col));
					if(neighbour != null && neighbour.type == Bubble.Type.Color55 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row + 1, startIndex.col));
					}
				}
				
				if (startIndex.col + 1 < G.cols && startIndex.row + 1 < _grid.MaxRow)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row + 1, startIndex.col + 1));
					if(neighbour != null && neighbour.type == Bubble.Type.Color55 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row + 1, startIndex.col + 1));
					}

				}
			}
		}
		else
		{
			// Upper neighbours: (row-1, col-1) and (row-1, col) on even rows, (row-1, col) and
			// (row-1, col+1) on odd rows. Nothing is found when startIndex is on row 0.
			if (startIndex.row % 2 == 0)
			{
				if (startIndex.col - 1 >= 0 && startIndex.row - 1 >= 0)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col - 1));
					if(neighbour != null && neighbour.type == Bubble.Type.Color58 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row - 1, startIndex.col - 1));
					}
				}
				if (startIndex.col >= 0 && startIndex.row - 1 >= 0)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col));
					if(neighbour != null && neighbour.type == Bubble.Type.Color58 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row - 1, startIndex.col));
					}
				}
			}
			else
			{
				if (startIndex.col >= 0 && startIndex.row - 1 >= 0)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col));
					if(neighbour != null && neighbour.type == Bubble.Type.Color58 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row - 1, startIndex.col));
					}
				}
				
				if(startIndex.col + 1 < G.cols && startIndex.row - 1 >= 0)
				{
					Bubble neighbour = _grid.Get(new Index(startIndex.row - 1, startIndex.col + 1));
					if(neighbour != null && neighbour.type == Bubble.Type.Color58 && neighbour.isRanged == false)
					{
						neighbour.isRanged = true;
						results.Add(new Index(startIndex.row - 1, startIndex.col + 1));
					}
				}
			}
		}
		return results;
	}

	/// <summary>
	/// Compares the squared x/y distance with the square of 4*G.radius, so no square root is
	/// needed. z is ignored and the bound is inclusive. Example with G.radius 0.5: the limit is 2,
	/// squared 4. Offsets of 1.5 and 1.2 give 2.25 + 1.44 = 3.69, which is within range.
	/// </summary>
	bool IsDoubleRangeCloseEnough(Vector3 pos1, Vector3 pos2)
	{
		float xdiv = pos1.x - pos2.x;
		float ydiv = pos1.y - pos2.y;
		
		return xdiv * xdiv + ydiv * ydiv <= (4 * G.radius) * (4 * G.radius);
	}

	/// <summary>
	/// Collects a vertical strip of occupied cells going upward from startIndex, through at most
	/// ten rows (startIndex.row down to row-9). It stops after row 0 and leaves out Color53 and
	/// Color50 in every game type. Because the rows are staggered, rows of the other parity add the
	/// two cells that straddle the start column, so the strip zig-zags straight up.
	/// </summary>
	List<Index> GetClearobstacles(Index startIndex)
	{
		List<Index> results = new List<Index>();
		
		//向上
		if (startIndex.row % 2 == 0) {
			
			// Example: from even-row (4,3), the cells checked are (4,3), (3,3), (3,2), (2,3),
			// (1,3), (1,2) and (0,3), and each is added if occupied.
			for (int i = startIndex.row; i >= startIndex.row - 9; --i) {
				if(i < 0)
				{
					break;
				}
				// In this method a column is accepted on even rows only below 10, and on odd rows
				// only below 11.
				if(i % 2 == 0)
				{
					if (startIndex.col < 10)
					{
						Bubble curClearBubble = _grid.Get(new Index(i,startIndex.col));
						if(curClearBubble!= null && curClearBubble.type != Bubble.Type.Color53 && curClearBubble.type != Bubble.Type.Color50)
						{
							results.Add(new Index(i, startIndex.col));
						}
					}
				}
				else
				{
					if (startIndex.col < 11)
					{
						Bubble curClearBubble = _grid.Get(new Index(i,startIndex.col));
						if(curClearBubble!= null && curClearBubble.type != Bubble.Type.Color53 && curClearBubble.type != Bubble.Type.Color50)
						{
							results.Add(new Index(i, startIndex.col));
						}
					}
					if (startIndex.col - 1 >= 0 && startIndex.col - 1 < 11)
					{
						Bubble curClearBubble = _grid.Get(new Index(i,startIndex.col - 1));
						if(curClearBubble != null && curClearBubble.type != Bubble.Type.Color53 && curClearBubble.type != Bubble.Type.Color50)
						{
							results.Add(new Index(i, startIndex.col - 1));
						}
						
					}
				}
			}
		} else {
			// From an odd start row, each even row contributes col and col+1, and each odd row
			// contributes col alone. Example: (5,3) checks (5,3), (4,3), (4,4), (3,3), (2,3),
			// (2,4) and so on up to row 0.
			for (int i = startIndex.row; i >= startIndex.row - 9; --i) {
				if(i < 0)
				{
					break;
				}
				if(i % 2 == 0)
				{
					if (startIndex.col < 10)
					{
						Bubble curClearBubble = _grid.Get(new Index(i,startIndex.col));
						if(curClearBubble!= null && curClearBubble.type != Bubble.Type.Color53 && curClearBubble.type != Bubble.Type.Color50)
						{
							results.Add(new Index(i, startIndex.col));
						}
						
					}
					if (startIndex.col + 1 < 10)
					{
						Bubble curClearBubble = _grid.Get(new Index(i,startIndex.col + 1));
						if(curClearBubble!= null && curClearBubble.type != Bubble.Type.Color53 && curClearBubble.type != Bubble.Type.Color50)
						{
							results.Add(new Index(i, startIndex.col + 1));
						}
					}
				}
				else
				{
					if (startIndex.col < 11)
					{
						Bubble curClearBubble = _grid.Get(new Index(i,startIndex.col));
						if(curClearBubble!= null && curClearBubble.type != Bubble.Type.Color53 && curClearBubble.type != Bubble.Type.Color50)
						{
							results.Add(new Index(i, startIndex.col));
						}
					}
				}
			}
		}

		
		return results;
	}

	/// <summary>
	/// Clears the area around startIndex. Each neighbour from GetRange is handled first, then the
	/// start cell is removed with RemoveType.OtherRemoval. Multi-cell piece types (Color55 to
	/// Color58, Color69 to Color72, Color97 to Color99) are skipped. Type values 61 to 68 are
	/// passed to the CheckMoveCloud coroutine. Any other neighbour is expanded with GetWithChain
	/// and removed as a group.
	/// </summary>
	void GetWithball(Index startIndex)
	{
		List<Index> aroundBubblesList = GetRange(startIndex);
		for (int i = 0; i < aroundBubblesList.Count; ++i) {
			// Each entry is read fresh from `_grid`, so a neighbour whose cell an earlier removal
			// in this loop has already emptied is skipped.
			Bubble curBubble = _grid.Get(aroundBubblesList[i]);
			if(curBubble == null || curBubble.type == Bubble.Type.Color55 || curBubble.type == Bubble.Type.Color56 || curBubble.type == Bubble.Type.Color57 || 
			   curBubble.type == Bubble.Type.Color58  || curBubble.type == Bubble.Type.Color69 || curBubble.type == Bubble.Type.Color70 ||
			   curBubble.type == Bubble.Type.Color71 || curBubble.type == Bubble.Type.Color72 || curBubble.type == Bubble.Type.Color97 ||
			   curBubble.type == Bubble.Type.Color98 || curBubble.type == Bubble.Type.Color99)
			{
				continue;
			}
			if(_grid.Get(aroundBubblesList[i]) == null || ((int)_grid.Get(aroundBubblesList[i]).type >= 61 && (int)_grid.Get(aroundBubblesList[i]).type <= 68))
			{
				// Started as a coroutine, so this handling can continue over later frames after
				// GetWithball has returned.
				StartCoroutine(CheckMoveCloud(aroundBubblesList[i]));
			}
			else
			{
				List<Index> matches = GetWithChain(aroundBubblesList[i]);
				if (matches != null) {
					
					RemoveBubbles(matches, BubbleManager.RemoveType.OtherRemoval);
				}
			}
		}
		
		// The start cell is removed last, after all its neighbours, as a one-entry list.
		List<Index> matches1 = new List<Index>();
		matches1.Add(startIndex);
		
		RemoveBubbles(matches1, BubbleManager.RemoveType.OtherRemoval);
	}

	/// <summary>
	/// Repaints the area that GetDoubleRangeSplash returns around startIndex. Entry 0, the start
	/// cell, is destroyed when remove is true and otherwise replaced by a new bubble. Other
	/// plain-coloured cells are recoloured in place, and each other Color30 in range starts its own
	/// RangeSplash. The target colour is `_next`'s type when `_next` exists and has a type value 1
	/// to 8. Otherwise it is one random colour chosen per call.
	/// </summary>
	void RangeSplash(Index startIndex, float time, bool remove = false)
	{
		List<Index> aroundBubblesList = GetDoubleRangeSplash(startIndex);
		// Random.Range with int arguments excludes the upper bound, so randomcolor is 1 to 6. The
		// same value is used for every cell this call touches, while a nested call picks its own.
		int randomcolor = UnityEngine.Random.Range(1, 7);
		for (int i = 0; i < aroundBubblesList.Count; ++i) {
			if(_grid.Get(aroundBubblesList[i]) == null)
			{
				continue;
			}
			// remove affects only entry 0, and only in the outermost call, because nested calls
			// pass false.
			if(remove != false && i == 0)
			{
				createEffectByTag(G.effect_ball_30, _grid.Get(aroundBubblesList[i]).transform.position);
				Destroy(_grid.Get(aroundBubblesList[i]).gameObject);
				_grid.Remove(aroundBubblesList[i]);
			}
			else if(i == 0)
			{
				createEffectByTag(G.effect_ball_30, _grid.Get(aroundBubblesList[i]).transform.position);

				// The start bubble is replaced by a new object at the same position and under the
				// same parent, rather than recoloured. The old object is destroyed and the new one
				// is stored in `_grid` at the same index.
				if (_next && (int)_next.type >= 1 && (int)_next.type <= 8) {

					Bubble replacement = GetOneBubbleAtPosition(_grid.Get(aroundBubblesList[i]).transform.position, _next.type);
					replacement.transform.SetParent(_grid.Get(aroundBubblesList[i]).transform.parent);

					Destroy(_grid.Get(aroundBubblesList[i]).gameObject);
					_grid.Set(aroundBubblesList[i],replacement);
				}
				else
				{
					Bubble replacement = GetOneBubbleAtPosition(_grid.Get(aroundBubblesList[i]).transform.position, getBullType(randomcolor));
					replacement.transform.SetParent(_grid.Get(aroundBubblesList[i]).transform.parent);
					
					Destroy(_grid.Get(aroundBubblesList[i]).gameObject);
					_grid.Set(aroundBubblesList[i], replacement);
				}
				
			}
			else if (i != 0 && _grid.Get(aroundBubblesList[i]).type == Bubble.Type.Color30) {
				
				// Each nested call replaces its own start cell first. When `_next` is a plain
				// colour, that cell is then no longer Color30 if another call reaches it, which
				// ends the chain.
				RangeSplash(aroundBubblesList[i], 0.1f, false);
			}
			else  if (_next && (int)_next.type >= 1 && (int)_next.type <= 8) {
				
				// A cell that already has `_next`'s colour is left as it is. The random-colour
				// branch below reassigns every cell it reaches.
				if (_next.type == _grid.Get(aroundBubblesList[i]).type) {
					
					continue;
				}
				// Recolouring changes the type and sprite of the existing bubble, so its object
				// and grid index stay the same.
				_grid.Get(aroundBubblesList[i]).type = _next.type;
				_grid.Get(aroundBubblesList[i]).render.sprite = _next.render.sprite;
			}
			else{
				_grid.Get(aroundBubblesList[i]).type = getBullType(randomcolor);
				_grid.Get(aroundBubblesList[i]).render.sprite = getBubbleSprite(getBullType(randomcolor));
			}
		}
	}
}
