/*
 * Builds and runs a bubble-shooter level on BubbleManager's shared fields and the static
 * CommonDataBubble settings. LoadNextLevel recycles the old shooter balls and reads the level
 * grid. Depending on game type and add type, it spawns bubbles, square tiles, rotating anchors or
 * hinged chains, then sets the score target and where the board sits. During play, UpdateTouch
 * turns touch phases into aiming calls, and ResetLineArrayPoint rotates the launcher and draws the
 * dotted aim line with a short stub where it crosses a side wall. StartFire launches the shooter
 * and charges shots, hearts and items, while UpdateUnderpressure moves the board as rows clear and
 * ends the game when the lowest row reaches the pressure line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using BehaviorDesigner.Runtime;
using UnityEngine.Advertisements;

public partial class BubbleManager : MonoBehaviour {

        /// <summary>
        /// Starts the aim-line dots scrolling upward. Dot i starts at local y = i*40 and tweens to
        /// 800 in (linepoint_numner - i)*0.3 seconds. With linepoint_numner = 20, dot 0 covers 800
        /// units in 6 s and dot 19 covers 40 units in 0.3 s, so every dot moves at about 133
        /// units/s. That matches the 800-in-6-seconds loop set up by complete.
        /// </summary>
        private  void lineOfBull(){
            for (int i = 0; i < linepoint_numner; i++) {
				
				SetLine.Set(0,i*40,0);
				linearray[i].transform.localPosition=SetLine;

				float up_move = 800f;
				float move_time = (linepoint_numner - i) * 0.3f;
				GameObject set_object = linearray[i].gameObject;
				// Dot 19 is flagged so that, when it finishes, it re-enters behind dot 0 instead
				// of at the origin.
				if(i == 19){
					set_object.transform.
					DOLocalMoveY(up_move,move_time).
					SetEase(Ease.Linear).
					SetLoops(1).
					OnComplete(()=>{
						complete(set_object, 19);
					}).SetAutoKill();
				}else{
					set_object.transform.
					DOLocalMoveY(up_move,move_time).
					SetEase(Ease.Linear).
					SetLoops(1).
					OnComplete(()=>{
						complete(set_object, 0);
					}).SetAutoKill();
				}
            }
        }
        /// <summary>
        /// Runs when a dot's first tween ends. It resets the dot's start point, then loops it
        /// forever from that point to y = 800 over 6 seconds. With SetLoops(-1) each loop restarts
        /// from the start position, so the dot keeps cycling upward.
        /// </summary>
        private void complete(GameObject obj, int index = 0)
        {
			if(index == 19){
				// Places dot 19 35 units below dot 0's current height, so it rejoins the column
				// just behind it.
				obj.transform.localPosition = new Vector3(0 , linearray[0].transform.localPosition.y - 35, 0);
			}else{
				obj.transform.localPosition = Vector3.zero;
			}
            obj.transform.
            DOLocalMoveY(800f,6f).
            SetEase(Ease.Linear).
            SetLoops(-1);
        }

        /// <summary>
        /// Hides the whole aim line and its wall stubs and stops any running stub tweens. Setting
        /// both bounce flags to true keeps ResetLineArrayPoint from spawning a new stub until a dot
        /// has been seen inside the bounds again. The counters and isRight are reset as well.
        /// </summary>
        private void ClearLingArrayPoint() {
            for (var i = 0; i < linepoint_numner; i++)
            {
                linearray_render[i].enabled = false;
                linearray_mRender[i].enabled = false;
                linearray_middle_bool[i] = true;
                linearray_middle[i].transform.DOKill();
                linearray_eRender[i].enabled = false;
                linearray_end_bool[i] = true;
                linearray_end[i].transform.DOKill();
            }
            current_line_point = 0;
            left_point = 0;
            right_point = 0;
            left_is_canRecord = false;
            right_is_canRecord = false;
            isRight = false;
            
        }
        /// <summary>
        /// Turns a finger position into a launcher angle, then updates which aim dots and wall
        /// stubs are visible. If the finger is below the shooter, the angle and stub offsets keep
        /// their previous values and only the visibility pass runs.
        /// </summary>
        private void ResetLineArrayPoint(Finger f) {
            
            SetPoint.Set(f.x,f.y,0);
            Vector3 point =  Camera.main.ScreenToWorldPoint(SetPoint);
            Vector3 shooterPoint = GetShooterPosition();

            if((point.y) >= shooterPoint.y){
                // Angle in degrees from the shooter to the finger. For example, a finger 100 right
                // and 173 up gives about 60 degrees.
                _shootingAngle = Mathf.Rad2Deg * Mathf.Atan2((point.y - shooterPoint.y),(point.x - shooterPoint.x));
                // Keeps the shot at least G.shootingMinAngle away from horizontal on both sides.
                _shootingAngle = Mathf.Clamp(_shootingAngle, G.shootingMinAngle, 180.0f - G.shootingMinAngle);
                // The -90 turns the line mesh and the port, which are drawn pointing up at zero
                // rotation, so that they face along _shootingAngle.
                lineMesh.transform.rotation = Quaternion.Euler(new Vector3(0,0,_shootingAngle - 90));
                ShootPort.transform.rotation = Quaternion.Euler(new Vector3(0,0,_shootingAngle - 90));
                // Doubled angle that sets the direction of the short stub drawn past the wall.
                angleOfLine = _shootingAngle * 2 ;

                if(isRight){
                    // Stub step of length 40. For a 60 degree shot, angleOfLine is 120, so xPoint
                    // is 40*cos(30) ≈ 34.64 and yPoint is 20. The isRight branch below subtracts
                    // xPoint, so the stub points back left and up.
                    xPoint = 40 * Mathf.Cos((angleOfLine - 90) * (Mathf.PI/ 180));
                    yPoint = 40 * Mathf.Sin((angleOfLine - 90) * (Mathf.PI/ 180));
                    x1Point = xPoint * 2;
                    y1Point = yPoint * 2;
                }else{
                    // For a 60 degree shot, 270 - 120 = 150 gives xPoint ≈ -34.64 and yPoint = 20.
                    // The stub's second point is twice as far out (x1Point, y1Point).
                    xPoint = 40 * Mathf.Cos((270 - angleOfLine) * (Mathf.PI/ 180));
                    yPoint = 40 * Mathf.Sin((270 - angleOfLine) * (Mathf.PI/ 180));
                    x1Point = xPoint * 2;
                    y1Point = yPoint * 2;
                }

            }
            for (var i = 0; i < linepoint_numner; i++)
            {
                // Once a position has been recorded, any dot above the latest recorded point is
                // hidden and skipped.
                if(current_line_point > 0){
                    if(linearray[i].transform.position.y > linearray_position[current_line_point - 1].y){
                        linearray_render[i].enabled = false;
                        continue;                        
                    }   
                }
                // A dot whose centre is within one radius of either side wall counts as past the
                // wall. It is hidden, and it may start a bounce stub.
                if(linearray[i].transform.position.x > _boundRect.right - G.radius || linearray[i].transform.position.x < _boundRect.left + G.radius){
                    // Both flags are false only if this dot was inside the bounds on an earlier
                    // pass, so a stub starts once per crossing rather than every frame.
                    if(!linearray_middle_bool[i] && !linearray_end_bool[i])
                    { 
                        linearray_middle_bool[i] = true;
                        linearray_middle[i].transform.position = linearray[i].transform.position;
                        linearray_mRender[i].enabled = true;
                        linearray_end_bool[i] = true;
                        linearray_end[i].transform.position = linearray[i].transform.position;
                        linearray_eRender[i].enabled = true;
                        float pointxone, pointyone, pointxtwo, pointytwo;
                        if(isRight){
                            pointxone = linearray[i].transform.localPosition.x - xPoint;
                            pointyone = linearray[i].transform.localPosition.y + yPoint;
                            pointxtwo = linearray[i].transform.localPosition.x - x1Point;
                            pointytwo = linearray[i].transform.localPosition.y + y1Point;
                        }else{
                            pointxone = linearray[i].transform.localPosition.x + xPoint;
                            pointyone = linearray[i].transform.localPosition.y + yPoint;
                            pointxtwo = linearray[i].transform.localPosition.x + x1Point;
                            pointytwo = linearray[i].transform.localPosition.y + y1Point;
                        }
                        // C# for-loop closures share the loop variable, so i is copied. Without
                        // the copy, every callback would receive the final value of i.
                        int setIndex = i;
                        SetPoint.Set(pointxone,pointyone,0);
                        // The middle marker slides to the first stub point over 0.3 s with
                        // snapping to whole units. Once it arrives it is hidden again.
                        linearray_middle[i].transform.DOLocalMove(SetPoint, 0.3f, true).
						OnComplete(()=>{
							completelineMiddle(setIndex);
						});
                        Vector3[] pointTemp= new Vector3[2];
                        pointTemp[0].Set(pointxone,pointyone,0);
                        pointTemp[1].Set(pointxtwo,pointytwo,0);
                        int setIndex2 = i;
                        // The end marker travels a straight two-point path past the middle point
                        // over the same 0.3 s, then hides.
                        linearray_end[i].transform.DOLocalPath(pointTemp,0.3f, PathType.Linear).
                        OnComplete(()=>
                        {
                            completelineEnd(setIndex2);
                            
                        });

                        // Only the newest crossing keeps its stub visible; stubs on every other
                        // dot are hidden.
                        for (var j = 0; j < linepoint_numner; j++)
                        {
                            if(j != i){
                                linearray_mRender[j].enabled = false;
                                linearray_eRender[j].enabled = false;
                            } 
                        }

                    }
                    linearray_render[i].enabled = false;

                }else{
                    // Inside the bounds, the dot is shown, its stubs are hidden and its flags are
                    // cleared so a later crossing can trigger a stub.
                    linearray_render[i].enabled = true;
                    linearray_mRender[i].enabled = false;
                    linearray_middle_bool[i] = false;
                    linearray_eRender[i].enabled = false;
                    linearray_end_bool[i] = false;
                }
            }
        }
        private void completelineMiddle(int i){
            linearray_mRender[i].enabled = false;
        }
        private void completelineEnd(int i){
            linearray_eRender[i].enabled = false;
        }

        /// <summary>
        /// Keeps a fixed pool of 11 objects under ball_parent. On a restart the pool is only
        /// deactivated, which assumes it already holds at least 11 entries.
        /// </summary>
        private void initTopNum() {
            if(top_nume.Count > 0){//关卡重开
                for (var i = 0; i < 11; i++){
                    top_nume[i].SetActive(false);
                }
            }else{//第一次进入
                for (var i = 0; i < 11; i++){
                    GameObject set = Instantiate(SavaAnimation_dogbone);
                    set.transform.parent = ball_parent.transform;
                    top_nume.Add(set);
                    set.SetActive(false);
                }
            }
        }

        public void playBgAndMusic(){
           Singleton<AudioManager>.Instance.PlayMusic(gamebgclip1, 1f); 
        }
        
        
        /// <summary>
        /// Rebuilds the board for CommonDataBubble.level_number. It resets state, recycles the
        /// current and next shooter balls, lays out the grid bounds, spawns every cell, and then
        /// sets the score target, row limits and the features of the game type.
        /// </summary>
        public void LoadNextLevel() {
            //重置参数
            initData();
            // 回收旧球
            if (_next != null) {
                // Balls tagged "poolBall" came from ballPool and go back to it; any other ball is
                // destroyed.
                if (_next.gameObject.tag == "poolBall") {
                    ballPool.Despawn(_next.transform, ballPool.transform);
                }
                else {
                    Destroy(_next.gameObject);
                }
                _next = null;
            }
            if (_shooter != null) {
                if (_shooter.gameObject.tag == "poolBall") {
                    ballPool.Despawn(_shooter.transform, ballPool.transform);
                }
                else {
                    Destroy(_shooter.gameObject);
                }
                _shooter = null;
            }
            Singleton<Levels>.Instance.LoadLevelData(CommonDataBubble.level_number);
            // Only the first entry of the freshly loaded level data is used.
            LevelData level = Singleton<Levels>.Instance.GetLevel(0);
            // 格子数据
            float rectWidth = G.cols * G.radius * 2;
            // Hex rows sit sqrt(3)*radius apart, plus one radius of margin top and bottom. With 11
            // columns, 12 rows and radius 20, the rect is 440 wide and about 381 + 40 = 421 tall,
            // centred on the origin.
            float rectHeight = Mathf.Sqrt(3) * (G.rows - 1) * G.radius + 2 * G.radius;
            _boundRect = new LBRect(-rectWidth / 2f, -rectHeight / 2f, rectWidth, rectHeight);

            if(CommonDataBubble.current_game_type != G.gameTypeFour && CommonDataBubble.current_game_type != G.gameTypeSeven){
                ball_parent.transform.position = new Vector3(ball_parent.transform.position.x,_boundRect.top,ball_parent.transform.position.z);
            }

            _visited = new bool[G.rows, G.cols];
            ShowLevelTarget();
            //初始化移动块

            if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){//方格图
                // Square-grid modes look up their board roots by scene name. ball_is_move is
                // enabled here so that touch input is accepted.
                Meshes = GameObject.Find("-Ball");
                _Meshes = GameObject.Find("-Meshes");
                ball_is_move = true;
            }
            // 格子数据
            rectWidth = G.cols * G.radius * 2;
            rectHeight = Mathf.Sqrt(3) * (G.rows - 1) * G.radius + 2 * G.radius;
            if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){
                // Square-grid modes shift the bounds up by four radii. _Meshes is then placed on
                // the cell at row 4, column 5.
                _boundRect = new LBRect(-rectWidth / 2f, -rectHeight / 2f + 4 * G.radius, rectWidth, rectHeight);
            }else{
                _boundRect = new LBRect(-rectWidth / 2f, -rectHeight / 2f, rectWidth, rectHeight);
            }
            if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){
                _Meshes.transform.position = Misc.IndexToPosition(_boundRect, new Index(4,5), -1);
            }

            Target_quantity =  CommonDataBubble.current_target_quliity;
            _grid.Reset();
            if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){
                ResetSquare();
            }
            // CreateParent is detached first; it is re-parented under ball_parent below if the
            // level places it.
            CreateParent.transform.parent = null;
            // Add type 1 uses rotating move anchors and add type 2 uses the falling chain parent.
            // Any other value switches the chain parent off.
            if(CommonDataBubble.current_game_addType == 1){
                CommonDataBubble.moveModeAlive = true;
                ResetMoveList();
            }else if(CommonDataBubble.current_game_addType == 2){
                CreateParent.SetActive(true);
                Rigidbody2D temp = CreateParent.gameObject.GetComponent<Rigidbody2D>();
                if(temp){
                   temp.gravityScale = 2f;  
                }
                CommonDataBubble.moveModeAlive = true;
            }
            else{
                CreateParent.SetActive(false);
            }
            int ballCountTemp = 0;
            if(level != null) {
                //按照行列遍历
                for (int row = 0; row < G.rows; row++) {
                    for (int col = 0; col < G.cols; col++) {
                        if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){//方格图
                            // Square tiles are built row by row. Odd rows skip column 10, so they
                            // hold one tile fewer; GetSquare relies on this order.
                            Vector3 setMesh = Misc.IndexToPosition(_boundRect, new Index(row, col), -1);
                            if(row % 2 == 0){
                                GameObject square = Instantiate(thePrefab);
                                square.transform.position = setMesh;
                                square.transform.parent = _Meshes.transform;
                                GameObject[] gameobjs = GameObject.FindGameObjectsWithTag("Mesh");
                                square.name = square.name + gameobjs.Length.ToString();
                                squares.Add(square);
                            }else if( col != 10){
                                GameObject square = Instantiate(thePrefab);
                                square.transform.position = setMesh;
                                square.transform.parent = _Meshes.transform;
                                GameObject[] gameobjs = GameObject.FindGameObjectsWithTag("Mesh");
                                square.name = square.name + gameobjs.Length.ToString();
                                squares.Add(square);
                            }
                        }

                        string type = level.data[row, col];
                        // "-" and empty cells stay empty; any other cell spawns a bubble at its
                        // grid position.
                        if (type != "-" && type != "-" && type != string.Empty) {
                            Vector3 pos;
                            Bubble next;
                            if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){//方格图
                                pos = Misc.IndexToPosition(_boundRect, new Index(row, col), -1);
                            }else{
                                pos = Misc.IndexToPosition(_boundRect, new Index(row, col), -1);
                            }
                            next = GetOneBubbleAtPosition(pos, Bubble.CharToType(type));
                            // int.Parse requires the cell to be an integer string, otherwise it
                            // throws FormatException. A cell equal to moveEditType is only a
                            // placeholder for an anchor: its bubble is destroyed and is not
                            // counted.
                            if(CommonDataBubble.current_game_addType > 0 && int.Parse(type) == moveEditType){
                                if(CommonDataBubble.current_game_addType == 1){
                                    GameObject MoveParentTemp;
                                    MoveParentTemp = Instantiate(Resources.Load("MoveRotate/MoveRotateParent")) as GameObject;
                                    MoveParentTemp.gameObject.transform.position = next.transform.position;
                                    MoveParentTemp.gameObject.transform.parent = ball_parent.transform;
                                    moveList.Add(MoveParentTemp);
                                    MoveControlList.Add(MoveParentTemp.GetComponent<MoveRotateControl>());
                                    moveListEdit.Add(row);
                                    rowOfMoveR = row;
                                }else{
                                    CreateParent.gameObject.transform.position = next.transform.position;
                                    CreateParent.gameObject.transform.parent = ball_parent.transform;
                                }
                                Destroy(next.gameObject);
                                if(CommonDataBubble.current_game_addType == 1){
                                    rowOfMoveR = row;
                                }
                            }
                            else{
                                // In chain mode, bubbles of types Color81 to Color88 track the
                                // widest column span. A span of 9 or more sets AddLine to 2, and a
                                // span of 6 to 8 sets it to 3. Each such bubble also gets a hinge
                                // one second later.
                                if(CommonDataBubble.current_game_addType == 2 && next.type >= Bubble.Type.Color81 && next.type <= Bubble.Type.Color88){
                                    if(colMax < col){
                                        colMax = col;
                                    }
                                    if(colMin > col){
                                        colMin = col;
                                    }
                                    if(colMax - colMin >= 9){
                                        AddLine = 2;
                                    }else if(colMax - colMin >= 6){
                                        AddLine = 3;
                                    }

                                    hingeNumber ++;
                                    rowOfMoveR = row;
                                    StartCoroutine(setCreater(next));
                                }
                                // Type 98 bubbles record their own grid index in CreateBombControl
                                // and are collected in ball_98_list.
                                if(int.Parse(type) == 98){
                                    CreateBombControl temp = next.gameObject.GetComponent<CreateBombControl>();
                                    if(temp){
                                        temp.selfIndex.row = row; 
                                        temp.selfIndex.col = col;
                                        ball_98_list.Add(temp);
                                    }
                                }
                                if(CommonDataBubble.current_game_type == G.gameTypeFive || CommonDataBubble.current_game_type == G.gameTypeFiveLeft ||CommonDataBubble.current_game_type == G.gameTypeFiveRight ){
                                    // In the type-five modes, types 101 to 200 get a circle
                                    // collider of radius 20. Color54, Color59 and Color60 are kept
                                    // in the monster list instead of the grid.
                                    if(int.Parse(type) > 100 && int.Parse(type) <= 200){
                                        CircleCollider2D circle = next.gameObject.AddComponent<CircleCollider2D>();
                                        circle.radius = 20;
                                    }
                                    if(next.type == Bubble.Type.Color54 || next.type == Bubble.Type.Color59 || next.type == Bubble.Type.Color60){
                                        ball_monster_list.Add(next);
                                    }else{
                                        _grid.Set(row, col, next);
                                    }
                                    
                                }else{
                                   _grid.Set(row, col, next);
                                }
                                // Square-mode bubbles store their row and column and move with
                                // Meshes; other bubbles hang under ball_parent.
                                if(CommonDataBubble.current_game_type == G.gameTypeFour || CommonDataBubble.current_game_type == G.gameTypeSeven){
                                    next.row = row;
                                    next.col = col;
                                   next.transform.parent = Meshes.transform;
                                }else{
                                    next.gameObject.transform.parent = ball_parent.transform;
                                }
                                ballCountTemp = ballCountTemp + 1;
                                // Rows are scanned in increasing order, so rowsInData ends as the
                                // last row holding a bubble.
                                if(CommonDataBubble.moveModeAlive){
                                    G.rowsInData = row;
                                }
                            }
                        }
                    }
                }
            }

            if(CommonDataBubble.current_game_addType == 1){
                for (int k = 0; k < MoveControlList.Count; k++)
                {
                    MoveControlList[k].startCreate(k);
                }
            }else if(CommonDataBubble.current_game_addType == 2){
                createMesh.startCreate();
            }
            if(CommonDataBubble.current_game_type != G.gameTypeFour && CommonDataBubble.current_game_type != G.gameTypeSeven){
                // Sets the board top from show_rows. With radius 20 and show_rows 10, this is
                // -sqrt(3)*40*12 + 40 ≈ -791.4.
                _boundRect.top = - Mathf.Sqrt(3) * 2 * G.radius * (show_rows + 2) + 2 * G.radius;
                ball_parent.transform.position = new Vector3(ball_parent.transform.position.x,_boundRect.top,ball_parent.transform.position.z);
            }
            //二发球 预存第一个泡泡
            sprite_animation.Shoot_begin();
            setMaxFraction(ballCountTemp);
            is_first_loader = true;
            // The row limit starts at the last filled row. In chain mode it is raised to
            // rowsMoveData + rowOfMoveR + AddLine when that is larger.
            current_max_rows = G.rowsInData;
            if(CommonDataBubble.current_game_addType == 2){
                numberTemp = G.rowsMoveData + rowOfMoveR + AddLine;
                if(numberTemp > current_max_rows){
                    current_max_rows = numberTemp;
                }

            }
            if(CommonDataBubble.current_game_type == G.gameTypeFive || CommonDataBubble.current_game_type == G.gameTypeFiveLeft || CommonDataBubble.current_game_type == G.gameTypeFiveRight){
                 setColliderTrigger();
             }
             else if(CommonDataBubble.current_game_type == G.gameTypeSix){
                pressLine.SetActive(true);
                TopParent.SetActive(true);
                redLine.SetActive(false);
                blueLine.SetActive(true);
            }
            // Matching last_row_count to current_max_rows keeps UpdateUnderpressure from moving
            // the board on its first call.
            last_row_count = current_max_rows;
            if(CommonDataBubble.current_game_type != G.gameTypeFour){
                // Game type seven turns _Meshes into a physics body: a circle collider and a
                // Rigidbody2D with gravity scale 0.5 on the move-rotate layer.
                if(CommonDataBubble.current_game_type == G.gameTypeSeven){
                    CircleCollider2D circleCollider_set = _Meshes.GetComponent<CircleCollider2D>();
                    if(circleCollider_set){
                        circleCollider_set.enabled = true;
                    }else{
                        circleCollider_set = _Meshes.AddComponent<CircleCollider2D>();
                    }
                    Rigidbody2D rig_set = _Meshes.GetComponent<Rigidbody2D>();
                    if(rig_set){
                        rig_set.gravityScale = 0.5f;
                    }else{
                        rig_set = _Meshes.AddComponent<Rigidbody2D>();
                        rig_set.gravityScale = 0.5f;
                    }
                    _Meshes.layer = G.MoveRotateLayer;
                    energyField.SetActive(true);
                }else{
                    StartCoroutine(resetLayer(2f));
                }
            }
            CommonDataBubble.top_target_show = true;
            
            for (var i = 1; i < 4; i++){
                setStarImage(i, false);
            }
            levelTarget.GetComponent<target>().changgeAcivae();
            ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString();
        }

    /// <summary>
    /// Target score = adjusted per-bubble score × number of bubbles placed. The per-bubble score is
    /// lowered by 100 for levels below 10, raised by 100 for game type one and lowered by 50
    /// otherwise. For example, a base of 300 at level 12 in another game type gives 250 per bubble,
    /// so 50 bubbles give 12500.
    /// </summary>
    private void setMaxFraction(int bull_num_set){// 关卡总目标分数
            float tempFraction = G.each_bull_fraction;
            if(CommonDataBubble.level_number < 10){ //前10关
                tempFraction -= 100;
            }else if(CommonDataBubble.current_game_type == G.gameTypeOne){
                tempFraction += 100;
            }else{
                tempFraction -= 50;
            }
            CommonDataBubble.max_Fraction =  tempFraction * bull_num_set;
        }
        private void ShowLevelTarget() {
        }

        /// <summary>
        /// After one second, hangs a chain from the given bubble. Its last link is connected to
        /// CreateParent's Rigidbody2D, which is created with mass 600 and frozen rotation if
        /// CreateParent has none.
        /// </summary>
        private IEnumerator setCreater(Bubble one){

            yield return new WaitForSeconds(1f);
            GameObject hinge = Instantiate(Resources.Load("PlaySpecial/HingeSet"),one.transform.position, Quaternion.identity) as GameObject;
            hinge.transform.parent = one.transform;
            createMesh.hinges.Add(hinge);
            Rigidbody2D rig = CreateParent.GetComponent<Rigidbody2D>();
            if(rig == null)
            {
               rig = CreateParent.AddComponent<Rigidbody2D>();
               rig.mass = 600;
               rig.freezeRotation = true;
            }
            HingeJoint2D jin = hinge.transform.Find("chainlast").gameObject.GetComponent<HingeJoint2D>();
            jin.connectedBody = rig;
        }


        /// <summary>
        /// Maps a grid cell to its tile in squares, which is stored row by row with odd rows one
        /// tile shorter. The loop counts the odd rows before row. For row 3, column 2 with 11
        /// columns, one odd row gives index 33 + 2 - 1 = 34, which follows rows 0, 1 and 2 holding
        /// 11 + 10 + 11 = 32 tiles.
        /// </summary>
        public  GameObject GetSquare(int row, int col){
            int fushu = 0;
            for (int i = row - 1; i >= 0; i--)
            {
                if(i % 2 != 0){
                    fushu ++;
                }
            }
            return squares[row * G.cols + col - fushu];
        }
        /// <summary>
        /// Drops the tile list, destroys every object tagged "Mesh" and resets the RoundedLevel on
        /// "-Meshes".
        /// </summary>
        public void ResetSquare(){
            squares =  new List<GameObject>();
            GameObject[] gameobjs = GameObject.FindGameObjectsWithTag("Mesh");
            foreach (GameObject gb in gameobjs)
            {
                Destroy(gb);
            }
            GameObject.Find("-Meshes").GetComponent<RoundedLevel>().Reset();
        }
        private void ResetMoveList()
        {
            // The Unity truth check skips entries whose objects are already destroyed.
            for (int i = 0; i < moveList.Count; i++)
            {
                if(moveList[i])
                {
                    Destroy(moveList[i]);
                }
            }
            moveList.Clear();
            MoveControlList.Clear();
            moveListEdit.Clear();
        }
        
        /// <summary>
        /// Called during play. It moves the board when the row count drops, and it warns or ends
        /// the game as the lowest row nears underPressTrans. It returns at once once the game is
        /// won or lost.
        /// </summary>
        private void UpdateUnderpressure() {
            if(iswinorlose){
                return;
            }
            if(last_row_count > current_max_rows){
                last_row_count = current_max_rows;
                float temp1;
                // The board top only ever moves down to the computed height, never back up. It
                // then tweens there over 0.2 s.
                if(current_max_rows >= show_rows){
                    temp1 = Mathf.Sqrt(3) * G.radius * (current_max_rows + 2) + 2 * G.radius;
                    if(_boundRect.top > temp1){
                        _boundRect.top = temp1;
                    }
                    ball_parent.transform.DOMoveY(_boundRect.top,0.2f).SetEase(Ease.Linear);
                }else{
                    temp1 = Mathf.Sqrt(3) * G.radius * show_rows + 2 * G.radius;
                    if(_boundRect.top >= temp1){
                        _boundRect.top = temp1;
                    }
                    ball_parent.transform.DOMoveY(_boundRect.top,0.2f).SetEase(Ease.Linear);
                }
            }
            // Height of the bottom edge of the lowest filled row, found by measuring
            // current_max_rows hex rows and one margin down from the top.
            float line_line = _boundRect.top - Mathf.Sqrt(3) * G.radius * current_max_rows - 2 * G.radius;

            // Reaching the pressure line ends the game: iswinorlose is set so later calls return
            // early, and the pressure UI is hidden.
            if(line_line < (underPressTrans.position.y) ){
                iswinorlose = true;
                pressLine.SetActive(false);
                TopParent.SetActive(false);
                CancerPlayBuy();
            }else if(line_line < underPressTrans.position.y + 80){
                // Within 80 units of the line, the warning line swaps between blue and red every
                // 0.3 s. pressAudio grows every frame but is only checked on a swap. At swaps near
                // 0.3, 0.6 and 0.9 s, the alert sound plays on the third swap.
                pressTime += Time.deltaTime;
                pressAudio += Time.deltaTime;
                if(pressTime > 0.3f){
                    if(pressAudio > 0.8f){
                        pressAudio = 0;
                        Singleton<AudioManager>.Instance.PlaySound(pressAlert);
                    }
                    pressTime = 0;
                    if(pressColor){
                        blueLine.SetActive(true);
                        redLine.SetActive(false);
                        pressColor = false;
                    }else{
                        blueLine.SetActive(false);
                        redLine.SetActive(true);
                        pressColor = true;
                    }
                }
            }
            else{
                if(!blueLine.activeSelf){
                    blueLine.SetActive(true);
                }
                if(redLine.activeSelf){
                    redLine.SetActive(false);
                }
            }
            last_row_count = current_max_rows;
        }


        /// <summary>
        /// Reads touch 0 each frame. fingerSet starts from the mouse position and is overwritten by
        /// the touch when one exists.
        /// </summary>
        void UpdateTouch() {
            fingerSet.x = Input.mousePosition.x;
            fingerSet.y = Input.mousePosition.y;
            Finger finger = null;
            // While line touch is on and a shooter exists, aiming runs every frame for a touch
            // above shoot_point_move.y, whatever its phase.
            if(Input.touchCount > 0 && isLineTouch && _shooter != null){
                Touch t0 = Input.GetTouch(0);
                finger = new Finger();
                finger.x = t0.position.x;
                finger.y = t0.position.y;
                if(finger.y > shoot_point_move.y){
                    HandleTouchBegan(finger);
                    SetPoint.Set(finger.x,finger.y,0);
                    Begin_point = SetPoint;
                }
            }else if(Input.touchCount == 0 && isCancleTouch){
                ClearLingArrayPoint();
                isCancleTouch = false;
            }

            // While a guide finger is shown, touches are ignored until isCanTouch allows them;
            // then the guide is hidden.
            if (!_fired && ball_is_move && Input.touchCount > 0) {//玩家没有发射炮弹&&有触控
                if (isFingerTouch && isCanTouch) {
                    panelFinger.SetActive(false);
                    isFingerTouch = false;
                } 
                else if (isFingerTouch) {//未触控发射区域
                    return;
                }
                Touch t0 = Input.GetTouch(0);
                fingerSet.x = t0.position.x;
                fingerSet.y = t0.position.y;
                // Touches at or below shoot_point_move.y never aim. They clear the aim line
                // instead, as ended and cancelled touches do.
                if(fingerSet.y > shoot_point_move.y){
                    if (t0.phase == TouchPhase.Began){
                        HandleTouchBegan(fingerSet);
                        SetPoint.Set(fingerSet.x,fingerSet.y,0);
                        Begin_point = SetPoint;
                    }
                    if (t0.phase == TouchPhase.Moved){
                        HandleTouchMoved(fingerSet);
                    }
                    if (t0.phase == TouchPhase.Ended){
                        HandleTouchEnded(fingerSet);
                        ClearLingArrayPoint();
                    }
                    if (t0.phase == TouchPhase.Canceled){
                        HandleTouchCanceled(fingerSet);
                        ClearLingArrayPoint();
                    }
                }else{
                    ClearLingArrayPoint();
                }

            }
        }

        /// <summary>
        /// Launches the current shooter along _shootingAngle and applies its costs. The second null
        /// check stays after the switch.
        /// </summary>
        public void StartFire() {
            if(!_shooter){
                return;
            }
            gamecanstar = true;
            isLineTouch = false;
            // These game types charge one shot per launch through startFireTypeTwo.
            switch(CommonDataBubble.current_game_type ){
            case G.gameTypeTwo:
            case G.gameTypeThree:
            case G.gameTypeFour:
            case G.gameTypeFive:
            case G.gameTypeSeven:
            case G.gameTypeFiveLeft:
            case G.gameTypeFiveRight:
                startFireTypeTwo();
                break;
                default:
                break;
            }
            if(CommonDataBubble.current_bull_number < 0){
                CommonDataBubble.current_bull_number = 0;
                ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString();
            }
            if (_shooter == null) {
                return;
            }
            _fired = true;
            _firedJudge = true;
            _shooter.transform.DOKill();
            tuoweiEffect = ballPool.Spawn(tuowei).gameObject;
            tuoweiEffect.transform.parent = _shooter.gameObject.transform;
            tuoweiEffect.transform.position = _shooter.gameObject.transform.position;
            tuoweiEffect.SetActive(true);
            // Unit direction of flight. For example, 60 degrees gives about (0.5, 0.866).
            _dx = Mathf.Cos(_shootingAngle * Mathf.Deg2Rad);
            _dy = Mathf.Sin(_shootingAngle * Mathf.Deg2Rad);
            // Random.Range with ints excludes 4, giving 0 to 3. Values 1 and 2 pick shoot01 and
            // shoot02, while 0 and 3 both play shoot03, so shoot03 has half the chance.
            int randomTemp = UnityEngine.Random.Range(0, 4);
            if(randomTemp == 1){
                Singleton<AudioManager>.Instance.PlaySound(shoot01);
            }else if(randomTemp == 2){
                Singleton<AudioManager>.Instance.PlaySound(shoot02);
            }else{
                Singleton<AudioManager>.Instance.PlaySound(shoot03);
            }
            // Item balls use up their own stock and are reported to GameDataManager. Color13 and
            // Color14 lower the reward only while it has not moved out.
            if(_shooter.type == Bubble.Type.Color11){
                ChangeCleanBallNum(-1, 0);
                
                Singleton<GameDataManager>.Instance.setCleanNumber();
            }else if(_shooter.type == Bubble.Type.Color12){
                ChangeClourBallNum(-1, 0);
                Singleton<GameDataManager>.Instance.setRainbowNumber();
            }else if(_shooter.type == Bubble.Type.Color13 || _shooter.type == Bubble.Type.Color14){
                if(!rewardChangeScri.moveOut){
                    rewardChangeScri.decreaseReaward();
                }
            }
            if(_shooter){
                // With bounce, energy or scheme features, the shooter becomes a physics body so it
                // can collide. It gets no gravity, no rotation, continuous collision and a
                // collider radius of 18, and its start point is saved in BouncePosition.
                if(haveBounce || haveEnergy || haveScheme){//有反弹  多一种二发球
                    _shooter.gameObject.layer = G.ShooterLayer;
                    if(_shooter.gameObject.GetComponent<Rigidbody2D>() == null){
                        _shooter.gameObject.AddComponent<Rigidbody2D>();
                    }
                    Rigidbody2D rig2dShooter = _shooter.gameObject.GetComponent<Rigidbody2D>();
                    rig2dShooter.isKinematic = false;
                    rig2dShooter.gravityScale = 0;
                    rig2dShooter.mass = 0;
                    rig2dShooter.freezeRotation  = true;
                    rig2dShooter.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
                    CircleCollider2D crcShooter = _shooter.gameObject.GetComponent<CircleCollider2D>();
                    if(crcShooter == null){
                        crcShooter = _shooter.gameObject.AddComponent<CircleCollider2D>();
                    }
                    crcShooter.radius = 18;
                    _shooter.isShooter = true;
                    BouncePosition = GetShooterPosition();
                }
            }
            // A heart is deducted only on the first shot while costCoin is false.
            if(!costCoin){
                costCoin = true;
                Singleton<GameDataManager>.Instance.AddHeartNumber(-1);
            }
            Singleton<GameDataManager>.Instance.setShootNumber();
            
        }
        /// <summary>
        /// Takes one shot from the counter and refreshes the label. Shooters of types Color11 to
        /// Color14 are not charged.
        /// </summary>
        private void startFireTypeTwo(){
            if(_shooter.type == Bubble.Type.Color11 || _shooter.type == Bubble.Type.Color12 || _shooter.type == Bubble.Type.Color13 || _shooter.type == Bubble.Type.Color14 ){
                return;
            }
            CommonDataBubble.current_bull_number --;
            ShootBallNumber.text = CommonDataBubble.current_bull_number.ToString();
        }
}
