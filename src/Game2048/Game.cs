using UnityEngine;
using System.Collections.Generic;

namespace Game2048
{
    /// <summary>
    /// Drives a 2048 board as a per-frame state machine: loaded, then waitingForInput, then
    /// checkAnimation, then check, then back to waitingForInput or on to over. The logical board
    /// lives in grid, and the visible tiles are GameObjects named "x_y" that are looked up by that
    /// name.
    /// </summary>
    public class Game : MonoBehaviour
    {
        private enum GameStates
        {
            loaded,
            waitingForInput,
            checkAnimation,
            check,
            over
        }

        private enum Movement
        {
            none,
            left,
            right,
            up,
            down
        }

        public int SIZE = 4;
        public GameObject slider;
        public GameObject cell;
        GameObject[] cells; //the grid of game areas
        int[,] grid; //the grid where new tiles are created/tracked as the game runs
        private int score = 0; //score, the value of the resulting tile is added for each joining of two tiles
        private int best = 0;
        private int coin = 0;
        private int[] MOVES = { 2, 4 }; //allowable tiles
        private double[] PROBABILITIES = { 0.9, 0.1 }; //probability for each tile to appear
        private int lowestNewTileValue = 2; //used for tracking the range of new tiles 
        private int highestNewTileValue = 4;
        private float horizontalSpacing = -1.9f; //the placement and appearance of the grid
        private float verticalSpacing = 3f;
        private float tileSize = 1f;
        private float spacing = 0.3f;
        private GameObject slider1;
        private GameStates gameState; //current state of the game
        private Movement movement; //the player's current movement command
        private Game.DPad oldDPad; //the DPad on an XBox controller
        private struct DPad //the struct we use for the DPad on an XBox controller
        {
            public float leftRight;
            public float upDown;
        }
        private bool success = false;
        private bool animationFinished = false;
        private Vector2 firstPressPos; //the start of a touch/swipe motion
        private Vector2 secondPressPos;
        private Vector2 currentSwipe;
        private bool solver;
        private float solverInterval = 0.2f;
        private float elapsed = 0;
        private float sliderDepth;
        /// <summary>
        /// Indexed [r, x, y]. It holds the on-screen coordinate that sits at (x, y) after the board
        /// has been turned r quarter-turns by rotateBoard. slideArray uses it to find the visible
        /// tile to animate while it works on a rotated grid.
        /// </summary>
        private Vector2[,,] rotMatrix;
        public UILabel _text_Best; //for when displaying the game on screen, this is the label that shows the best score
        public UILabel _text_coin;
        public UILabel _text_Score; //for when displaying the game on screen, this is the label that shows the player's current score
        public GameObject Game_Over; //a game over screen, just hidden by default
        public GameObject Game_IsExit;
        public UILabel _text_over_coin;
        public UILabel _text_over_score; //for when displaying the game on screen, this is the label that shows the player's current score
        public UILabel _text_over_bestscore;
        private int move;
        private int[,,] weight_matrices = new int[,,] { { { 3, 2, 1, 0 }, { 2, 1, 0, -1 }, { 1, 0, -1, -2 }, { 0, -1, -2, -3 } }, //matrices used for evaluating the next move
                                                        { { 0, 1, 2, 3 }, { -1, 0, 1, 2 }, { -2, -1, 0, 1 }, { -3, -2, -1, 0 } } };
        void Start()
        {
            move = 0; //track move
            movement = Movement.none;
            grid = new int[SIZE, SIZE];
            score = 0; //score is 0 when the game starts
            coin = 0;
            best = PlayerPrefs.GetInt("hiscore", 0);
            // The grid is sized from SIZE, but the 16 here and the 4s in rotMatrix and the solver
            // assume SIZE stays 4.
            cells = new GameObject[16]; //instantiate the game area
            int iterator = 0;
            for (int y = 0; y < SIZE; y++) //will create 16 squares
            {
                for (int x = 0; x < SIZE; x++)
                {
                    grid[x, y] = 0; //each square starts empty
                    // Cells use z -0.1 and tiles use z -0.2, so tiles are drawn in front of the
                    // background squares.
                    cells[iterator] = Instantiate(cell, new Vector3(horizontalSpacing + (tileSize + spacing) * x, verticalSpacing - (tileSize + spacing) * y, -0.1f), Quaternion.identity);
                    cells[iterator].name += (x + "_" + y);
                    iterator++;
                }
            }
            solver = false;
            sliderDepth = 1f;
            rotMatrix = new Vector2[4, 4, 4];
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    rotMatrix[0, x, y] = new Vector2(x, y);
                    rotMatrix[1, x, y] = new Vector2(x, y);
                    rotMatrix[2, x, y] = new Vector2(x, y);
                    rotMatrix[3, x, y] = new Vector2(x, y);
                }
            }
            // Slot r is rotated r times, once for 1, twice for 2 and three times for 3, so it
            // matches the rotateBoard count used in moveLeft (1), moveDown (2) and moveRight (3).
            // Slot 0 stays the identity for moveUp(0).
            rotateMatrix(rotMatrix, 1);
            rotateMatrix(rotMatrix, 2);
            rotateMatrix(rotMatrix, 2);
            rotateMatrix(rotMatrix, 3);
            rotateMatrix(rotMatrix, 3);
            rotateMatrix(rotMatrix, 3);
            gameState = GameStates.loaded;
            ChangeLabel();
        }

        /// <summary>
        /// Uses the same index swaps as rotateBoard. If the two ever differ, tiles animate to the
        /// wrong cells.
        /// </summary>
        public void rotateMatrix(Vector2[,,] grid, int index)
        {

            for (int i = 0; i < SIZE / 2; i++)
            {
                for (int j = i; j < SIZE - i - 1; j++)
                {

                    Vector2 temp = grid[index, i, j];
                    grid[index, i, j] = grid[index, j, SIZE - i - 1];
                    grid[index, j, SIZE - i - 1] = grid[index, SIZE - i - 1, SIZE - j - 1];
                    grid[index, SIZE - i - 1, SIZE - j - 1] = grid[index, SIZE - j - 1, i];
                    grid[index, SIZE - j - 1, i] = temp;
                }
            }
        }
        void Update()
        {
            // Escape works in every state, including during an animation.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ButtonIsExitGame();
            }
            switch (gameState)
            {
                // Runs for one frame only. It clears any leftover tiles, places the two opening
                // tiles, then waits for input.
                case GameStates.loaded:
                    resetGrid(); //clears the grid
                    generateRandomTile(); //spawn 2 new tiles
                    generateRandomTile();
                    gameState = GameStates.waitingForInput;
                    break;
                case GameStates.waitingForInput:
                    // The solver and player input are exclusive. While solver is set, keys and
                    // swipes are ignored.
                    if (solver)
                    {
                        elapsed += Time.deltaTime;
                        // Subtracting the interval instead of zeroing keeps the pace steady.
                        // Example: with 0.2 s, an elapsed of 0.25 leaves 0.05 toward the next
                        // move.
                        if (elapsed > solverInterval)
                        {
                            elapsed -= (solverInterval);
                            KI(grid);
                        }
                    }
                    else
                        checkInput();
                    // movement is cleared only in the check state, so each command runs exactly
                    // once per move cycle.
                    switch (movement)
                    {
                        case Movement.left:
                            success = moveLeft();
                            // Starts the iTween moves queued by slideArray via setPosition. Tiles
                            // without a queued move do not animate.
                            animateTiles();
                            gameState = GameStates.checkAnimation;
                            break;
                        case Movement.right:
                            success = moveRight();
                            animateTiles();
                            gameState = GameStates.checkAnimation;
                            break;
                        case Movement.up:
                            success = moveUp(0);
                            animateTiles();
                            gameState = GameStates.checkAnimation;
                            break;
                        case Movement.down:
                            success = moveDown();
                            animateTiles();
                            gameState = GameStates.checkAnimation;
                            break;
                    }
                    break;
                case GameStates.checkAnimation:
                    // Stays in this state until every tagged tile reports that it has finished, so
                    // new input cannot interleave with a running slide.
                    if (checkForAnimation())
                    {
                        gameState = GameStates.check;
                    }
                    break;
                case GameStates.check:
                    if (success) //if a move was a successful move
                    {
                        // The tiles are rebuilt from grid only after the animation. This removes
                        // merged duplicates and renames every tile to its "x_y" cell, which
                        // slideArray relies on for the next move.
                        showTheGrid();  //redraws the tiles
                        // A tile spawns only when the move changed the board. A blocked move
                        // spawns nothing.
                        generateRandomTile(); //spawn a new tile
                        success = false;
                    }
                    movement = Movement.none; //waits for another movement input
                    if (gameEnded()) //if the game has ended
                    {
                        gameState = GameStates.over;
                    }
                    else
                    {
                        gameState = GameStates.waitingForInput;
                    }
                    break;
                // This is re-entered every frame while over, so the panel is re-activated and the
                // best score is re-checked each frame. The saved best changes only when score
                // exceeds it.
                case GameStates.over:
                    if (Game_Over != null)
                    {
                        Game_Over.SetActive(true);
                    }
                    if (score > best)
                    {
                        PlayerPrefs.SetInt("hiscore", score);
                        best = score;
                        ChangeLabel();
                    }
                    break;
            }
        }
        public void animateTiles() //animate tiles on finished movement
        {
            animationFinished = false;
            GameObject[] visibleTiles;
            // This relies on every visible tile carrying the "Tile" tag and a TileAnimator
            // component.
            visibleTiles = GameObject.FindGameObjectsWithTag("Tile"); //tiles are visible game objects

            foreach (GameObject tileObj in visibleTiles) //for every tile generated
            {
                tileObj.GetComponent<TileAnimator>().animatePositionChange();
            }
        }

        public bool checkForAnimation()
        {
            // This local shadows the field of the same name. The result comes only from the tiles'
            // own flags.
            bool animationFinished = true;

            GameObject[] visibleTiles;
            visibleTiles = GameObject.FindGameObjectsWithTag("Tile"); //tiles are visible game objects

            foreach (GameObject tileObj in visibleTiles) //for every tile generated
            {
                animationFinished = (animationFinished && tileObj.GetComponent<TileAnimator>().isFinished());
            }
            return animationFinished;
        }
        public void checkInput() //checks keyboard, touch and mouse input
        {
            checkKeyboardInput();
            checkSwipeTouch();
            checkSwipeClick();
        }

        private void checkKeyboardInput() //registers keyboard input to change the player's current movement
        {
            if (Input.GetKeyUp(KeyCode.UpArrow))
            {
                movement = Movement.up;
            }
            if (Input.GetKeyUp(KeyCode.DownArrow))
            {
                movement = Movement.down;
            }
            if (Input.GetKeyUp(KeyCode.LeftArrow))
            {
                movement = Movement.left;
            }
            if (Input.GetKeyUp(KeyCode.RightArrow))
            {
                movement = Movement.right;
            }
        }

        private void checkXBoxButtons() //see above, except for XBox controllers
        {
            if (Input.GetButtonUp("XBox_Y_Button"))
            {
                movement = Movement.up;
            }
            if (Input.GetButtonUp("XBox_A_Button"))
            {
                movement = Movement.down;
            }
            if (Input.GetButtonUp("XBox_B_Button"))
            {
                movement = Movement.right;
            }
            if (Input.GetButtonUp("XBox_X_Button"))
            {
                movement = Movement.left;
            }
        }

        private void checkXBoxDPad()
        {
            DPad newDPad;
            newDPad.leftRight = Input.GetAxis("XBox_DPad_Horizontal");
            newDPad.upDown = Input.GetAxis("XBox_DPad_Vertical");
            // Equals on the struct compares both axis values, so any axis change counts as a new
            // press.
            if (!newDPad.Equals(oldDPad)) //only need to register a change in the dpad once
            {
                // The later checks win, so a diagonal press resolves to up or down rather than
                // left or right.
                if (newDPad.leftRight < -0.1f)
                {
                    movement = Movement.left;
                }
                if (newDPad.leftRight > 0.1f)
                {
                    movement = Movement.right;
                }
                if (newDPad.upDown > 0.1f)
                {
                    movement = Movement.up;
                }
                if (newDPad.upDown < -0.1f)
                {
                    movement = Movement.down;
                }
            }
            oldDPad = newDPad; //to check further changes on the DPad
        }

        private void checkXBoxStartButton() //function to restart the game with the start button of an XBox controller
        {
            if (Input.GetButtonUp("XBox_Start_Button"))
            {
                resetGrid(); //resets the field
                gameState = GameStates.loaded; //reloads the game
            }
        }

        private void checkSwipeTouch() //here the game checks for swipes on the touch screen
        {
            if (Input.touches.Length > 0) //registers if the screen has been touched
            {
                Touch t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Began) //at the start of the touch, the player's starting position is considered
                {
                    firstPressPos = new Vector2(t.position.x, t.position.y);
                }
                if (t.phase == TouchPhase.Ended) //at the end of the touch, the movement is considered, then finally the player's current movement is decided
                {
                    secondPressPos = new Vector2(t.position.x, t.position.y);
                    // Normalizing maps the swipe onto the unit circle. An axis counts only when
                    // the other component is under 0.5, meaning within 30 degrees of it. Diagonal
                    // swipes between these bands set no movement. A zero-length tap normalizes to
                    // zero and matches nothing.
                    currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                    currentSwipe.Normalize();
                    if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                    {
                        movement = Movement.up;
                    }
                    if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                    {
                        movement = Movement.down;
                    }
                    if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                    {
                        movement = Movement.left;
                    }
                    if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                    {
                        movement = Movement.right;
                    }
                }
            }
        }

        private void checkSwipeClick() //here the game checks for drags with the mouse
        {
            if (Input.GetMouseButtonDown(0)) //registers if the mouse button has been pressed
            {
                firstPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            }
            if (Input.GetMouseButtonUp(0))  //at the end of the drag, the movement is considered, then finally the player's current movement is decided
            {
                secondPressPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                // Uses the same 30-degree bands as checkSwipeTouch. The mouse and a touch share
                // firstPressPos.
                currentSwipe = new Vector2(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
                currentSwipe.Normalize();
                if (currentSwipe.y > 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    movement = Movement.up;
                }
                if (currentSwipe.y < 0 && currentSwipe.x > -0.5f && currentSwipe.x < 0.5f)
                {
                    movement = Movement.down;
                }
                if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    movement = Movement.left;
                }
                if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
                {
                    movement = Movement.right;
                }
            }
        }

        /// <summary>
        /// This is the inverse of gridToWorldPosition. Example: world x = -1.9 + 1.3*2 = 0.7 gives
        /// grid x 2.
        /// </summary>
        public Vector2 worldToGridPosition(Vector3 position) //function to convert a position relative to the world to a position relative to the grid
        {
            return new Vector2
            {
                x = (position.x - horizontalSpacing) / (tileSize + spacing),
                y = -(position.y - verticalSpacing) / (tileSize + spacing)
            };
        }

        public Vector3 gridToWorldPosition(int x, int y) //function to convert a position relative to the grid to a position relative to the world
        {
            return new Vector3(horizontalSpacing + (tileSize + spacing) * x, verticalSpacing - (tileSize + spacing) * y, -0.2f);
        }

        public GameObject getObjectAtGridPosition(int x, int y) //returns with a specified tile, given its grid position; raycast is used to find the tile object
        {
            RaycastHit hit;
            Vector3 startPos = gridToWorldPosition(x, y);
            // Starting the ray 0.4 in front of the tile plane and casting toward +z lets it hit
            // the tile collider rather than start inside it.
            startPos.z -= 0.2f;
            if (Physics.Raycast(startPos, new Vector3(0, 0, 1), out hit))
            {
                Tile tileObj = hit.collider.GetComponent<Tile>();
                if (tileObj != null)
                {
                    return hit.collider.gameObject;
                }
            }
            return null;
        }

        public int getCurrentTiles() //counts how many tiles are currently placed on the game board, lets game know if the board is full
        {
            int count = 0;
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    if (grid[x, y] != 0)
                    {
                        count++;
                    }
                }
            }
            return count;
        }
        public void showTheGrid() //recreates the visible tile objects from the values held in the grid
        {
            GameObject[] visibleTiles;
            visibleTiles = GameObject.FindGameObjectsWithTag("Tile"); //tiles are visible game objects

            foreach (GameObject tileObj in visibleTiles) //destroy tiles as needed, while grid information remains held within the grid
            {
                Destroy(tileObj);
            }
            //Refresh tiles
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    if (grid[x, y] != 0) //if the grid is > 0 there is a map tile, so create a new one accordingly
                    {
                        // The 180-degree Z rotation matches generateRandomTile, so rebuilt tiles
                        // face the same way as newly spawned ones.
                        slider1 = Instantiate(slider, gridToWorldPosition(x, y), Quaternion.Euler(new Vector3(0, 0, 180)));
                        // The name must stay "x_y" in screen coordinates, because slideArray finds
                        // tiles with GameObject.Find on exactly this form.
                        slider1.name = x + "_" + y;
                        slider1.GetComponent<Tile>().setValue(grid[x, y]);
                    }
                }
            }
        }
        public void generateRandomTile()
        {
            if (getCurrentTiles() < SIZE * SIZE) //only generate a new tile if the game board is not full
            {
                int toUse;
                // Values at or above 0.9 give the high tile. With the range capped at 0.99, the
                // high tile comes up slightly less than 10% of the time.
                float randomNumber = Random.Range(0.0f, 0.99f); //percentage chance to generate the lower value
                if (randomNumber >= 0.9f)
                {
                    toUse = highestNewTileValue;
                }
                else
                {
                    toUse = lowestNewTileValue;
                }
                List<Vector2> availableTiles = new List<Vector2>(); //all tiles that are not currently on the game board are found
                for (int y = 0; y < SIZE; y++)
                {
                    for (int x = 0; x < SIZE; x++)
                    {
                        if (grid[x, y] == 0)
                        {
                            Vector2 tileToAdd = new Vector2(x, y);
                            availableTiles.Add(tileToAdd);
                        }
                    }
                }
                // availableTiles is never empty here, because the guard above ensures at least one
                // zero cell.
                Vector2 randomGridPosition = availableTiles[Random.Range(0, availableTiles.Count)]; //a random available tile is chosen to spawn a new tile on
                GameObject tileToUse = Instantiate(slider, gridToWorldPosition((int)randomGridPosition.x, (int)randomGridPosition.y),
                    Quaternion.Euler(new Vector3(0, 0, 180)));
                // Whole-number floats print without decimals, so the name comes out as "x_y", such
                // as "1_3".
                tileToUse.name = randomGridPosition.x + "_" + randomGridPosition.y; //gets the name of the tile, uses it to find visible tiles
                tileToUse.GetComponent<Tile>().setValue(toUse);
                // Starting at scale zero lets entryAnimation grow the tile in.
                tileToUse.transform.localScale = Vector3.zero;
                tileToUse.GetComponent<TileAnimator>().entryAnimation();
                grid[(int)randomGridPosition.x, (int)randomGridPosition.y] = toUse; //set grid to include the new tile, update the game board with new tile
            }
        }
        public void resetGrid() //clears the grid and destroys all tile game objects
        {
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    grid[x, y] = 0;
                }
            }
            GameObject[] visibleTiles;
            visibleTiles = GameObject.FindGameObjectsWithTag("Tile");//tiles are visible game objects

            foreach (GameObject tileObj in visibleTiles) //destroy both tile object, and tile on the grid
            {
                Destroy(tileObj);
            }
        }
        /// <summary>
        /// Searches from rows-1 toward 0 and returns where the tile at (col, rows) should land. It
        /// never goes below stop. Because of that bound, a cell that already merged this move
        /// cannot merge again.
        /// </summary>
        public int findTarget(int col, int rows, int stop)
        {
            //from rows towards 0, finds the furthest the tile can move until it hits another tile or a wall
            if (rows == 0) //stop if the end of the y-axis of the board is reached already
            {
                return rows;
            }
            for (int row = rows - 1; row >= 0; row--)
            {
                if (grid[col, row] != 0) //look for another tile in the way of the original tile
                {
                    if (grid[col, row] != grid[col, rows]) //check if found tile is the same as the original tile
                    {
                        return row + 1; //if the tiles are not the same, return 1 after the found tile
                    }
                    return row; //if the tiles are the same, return the position of the found tile
                }
                // Example: column 2,2,4 merges the 2s into row 0 and sets merged to 1. The 4 then
                // lands at row 1 and does not join the new 4.
                if (row == stop) //stop decreasing the row if it decreases the search to the members of the grid that are already moved
                {
                    return row; //indicate that the row is covered
                }
            }
            return rows;
        }
        /// <summary>
        /// Slides one column toward row 0 in the current rotation, merging equal pairs once each.
        /// rot says how many quarter-turns the grid is currently rotated, so tiles can be mapped
        /// back to screen cells.
        /// </summary>
        public bool slideArray(int col, int rot)
        {
            bool success = false;
            int target;
            int merged = 0;
            //from 0 until size of board, slide tiles down, if they meet the same tile, combine to create a higher value tile
            for (int row = 0; row < SIZE; row++)
            {
                if (grid[col, row] != 0) //cycle through all cells, move one cell that is != 0
                {
                    // Rows are processed from 0 upward, so cells nearer the target edge are
                    // already settled when later ones are moved.
                    target = findTarget(col, row, merged); //find how far the chosen cell can move
                    if (target != row)
                    {
                        //means the tile moved
                        if (grid[col, target] != 0) //the tile hit another tile of the same value
                        {
                            // The score gain is the new tile's value, twice the value before
                            // doubling. Example: merging two 8s adds 16 points and 0 coins, and
                            // makes a 16.
                            score += grid[col, target] * 2; //only add to score when collided with a tile
                            if (grid[col, target] == 2)
                                coin += 0;
                            else if (grid[col, target] == 4)
                                coin += 0;
                            else if (grid[col, target] == 8)
                                coin += 0;
                            else if (grid[col, target] == 16)
                                coin += 1;
                            else if (grid[col, target] == 32)
                                coin += 2;
                            else if (grid[col, target] == 64)
                                coin += 2;
                            else if (grid[col, target] == 128)
                                coin += 4;
                            else if (grid[col, target] == 256)
                                coin += 5;
                            else if (grid[col, target] == 512)
                                coin += 20;
                            else if (grid[col, target] == 1024)
                                coin += 40;
                            else if (grid[col, target] == 2048)
                                coin += 80;
                            else if (grid[col, target] == 4096)
                                coin += 160;
                            else if (grid[col, target] == 8192)
                                coin += 320;
                            // From here on, nothing in this move may merge into rows up to and
                            // including the target.
                            merged = target + 1; //tile has merged
                            ChangeLabel();
                        }
                        grid[col, target] += grid[col, row]; //sets the value at the new cell to the combination of the two old cells
                        // grid is rotated, so (col, row) is translated through rotMatrix to find
                        // the tile's real screen cell.
                        Vector2 dest = rotMatrix[rot, col, target];
                        Vector2 org = rotMatrix[rot, col, row];
                        GameObject tileObj = GameObject.Find(org.x + "_" + org.y);
                        if (tileObj != null)
                        {
                            tileObj.GetComponent<TileAnimator>().setPosition(gridToWorldPosition((int)org.x, (int)org.y), gridToWorldPosition((int)dest.x, (int)dest.y));
                        }
                        grid[col, row] = 0;                                //resets old cell
                        success = true;                                    //move was a success, allows for generation of new tile
                    }
                }
            }
            return success;
        }

        private void ChangeLabel()
        {
            //set labels to the current score, coins and saved best score
            if (_text_Score != null)
            {
                _text_Score.text = score.ToString();
                // The game-over labels are set only when the main label is set, so each pair must
                // be assigned together.
                _text_over_score.text = score.ToString();
            }
            if (_text_coin != null)
            {
                _text_coin.text = coin.ToString();
                _text_over_coin.text = coin.ToString();
            }
            if (_text_Best != null)
            {
                _text_Best.text = (PlayerPrefs.GetInt("hiscore", 0)).ToString();
                _text_over_bestscore.text = (PlayerPrefs.GetInt("hiscore", 0)).ToString();
            }
        }

        /// <summary>
        /// Only checks vertical neighbours. gameEnded rotates the board to cover horizontal ones.
        /// On a full board no zeros remain, so only real tiles can match.
        /// </summary>
        public bool findPairs() //looks for neighbouring tiles along the y-axis that share the same value (after movement, if not then Game Over)
        {
            for (int y = 0; y < SIZE - 1; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    if (grid[x, y] == grid[x, y + 1]) //tiles that are the same could be joined
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool gameEnded()
        {
            bool ended = true;
            // A board with any empty cell can always be moved, so pairs are only checked when it
            // is full.
            if (getCurrentTiles() < SIZE * SIZE) //if the game board is not full, the game can't end
            {
                return false;
            }
            if (findPairs()) //if it finds pairs, the game can't end
            {
                return false;
            }
            // After one quarter-turn, columns become rows, so the second findPairs covers
            // horizontal neighbours.
            rotateBoard();
            if (findPairs()) //if when rotated it finds pairs, the game can't end
            {
                ended = false;
            }
            // Three more turns make four in total, which restores the live grid. Without them, the
            // board would stay rotated on screen.
            rotateBoard();
            rotateBoard();
            rotateBoard();
            if (ended)
            {
                Debug.Log("Game Over");
            }
            return ended;
        }
        public void rotateBoard() //rotate the game board by a quarter turn
        {
            for (int i = 0; i < SIZE / 2; i++)
            {
                for (int j = i; j < SIZE - i - 1; j++)
                {

                    int temp = grid[i, j];
                    grid[i, j] = grid[j, SIZE - i - 1];
                    grid[j, SIZE - i - 1] = grid[SIZE - i - 1, SIZE - j - 1];
                    grid[SIZE - i - 1, SIZE - j - 1] = grid[SIZE - j - 1, i];
                    grid[SIZE - j - 1, i] = temp;
                }
            }
        }

        /// <summary>
        /// Rotates the board so that a left slide becomes a slide toward row 0, reuses moveUp, and
        /// then turns the board back. The 1 matches the single rotation for rotMatrix.
        /// </summary>
        public bool moveLeft()
        {
            rotateBoard();
            bool success = moveUp(1);
            rotateBoard();
            rotateBoard();
            rotateBoard();
            return success;
        }

        public bool moveRight()
        {
            rotateBoard();
            rotateBoard();
            rotateBoard();
            // Three turns before the slide and one after make four in total, so the board ends
            // unrotated. The 3 tells rotMatrix the rotation count.
            bool success = moveUp(3);
            rotateBoard();
            return success;
        }

        public bool moveUp(int rot)
        {
            //tells each tile to attempt to move up the y-axis
            move += 1;
            bool success = false;
            for (int x = 0; x < SIZE; x++)
            {
                // OR-ing the results across all columns means any single column moving makes the
                // whole move successful.
                success |= slideArray(x, rot);
            }
            return success;
        }
        public bool moveDown()
        {
            rotateBoard();
            rotateBoard();
            // A half turn makes down into up. The two turns after it restore the board, and the 2
            // selects the matching rotMatrix slot.
            bool success = moveUp(2);
            rotateBoard();
            rotateBoard();
            return success;
        }

        public void RestartGame()
        {
            score = 0;
            coin = 0;
            resetGrid();
            // The next Update clears the grid again and spawns the two opening tiles.
            gameState = GameStates.loaded;
            ChangeLabel();
            if (Game_Over != null)
            {
                if (Game_Over.activeSelf) //hide game over
                {
                    Game_Over.SetActive(false);
                }
            }
        }

        public void ExitGame()
        {
            ExitLittleGame();
        }

        private void ExitLittleGame()
        {
            // best is not updated here, only the stored value.
            if (score > best) //save the last score if it beats the previous best score
            {
                PlayerPrefs.SetInt("hiscore", score);
            }
            AddHappyValue();
            // Coins earned in this round are passed to the main game on exit.
            PlayerPrefsKey.AddGameCoins(coin);
            MobileAdsManager.main.ShowInterstitialAds("Games");
        }

        private void AddHappyValue()
        {

        }

        public void ButtonIsExitGame()
        {
            // After game over, exit happens without the confirmation prompt.
            if (Game_Over.activeSelf)
            {
                ExitGame();
            }
            else
            {
                Game_IsExit.SetActive(true);
            }
        }

        public void ButtonYes()
        {
            Game_IsExit.SetActive(false);
            // Confirming exit goes through the over state, which shows the game-over panel and
            // saves the best score. It does not exit directly.
            gameState = GameStates.over;
        }

        public void ButtonNo()
        {
            Game_IsExit.SetActive(false);
        }

        /// <summary>
        /// Picks a move for the solver on a copy of the board, so the search never changes the live
        /// grid. If bestDirection returns -1, meaning no move changes the board, movement is left
        /// as it was.
        /// </summary>
        public void KI(int[,] _grid)
        {
            int[,] tempgrid;
            tempgrid = (int[,])_grid.Clone();
            // The direction numbers map the same way as moveKI: 0 up, 1 right, 2 down, 3 left.
            switch (bestDirection(tempgrid, (int)sliderDepth))
            {
                case (0):
                    movement = Movement.up;
                    break;
                case (1):
                    movement = Movement.right;
                    break;
                case (2):
                    movement = Movement.down;
                    break;
                case (3):
                    movement = Movement.left;
                    break;
            }
        }

        /// <summary>
        /// Expectimax root. It skips directions that leave the board unchanged. The 2*depth-1
        /// counts the plies left after this player move. Using &gt;= with a starting best of 0
        /// means a legal move scoring 0 can still be picked.
        /// </summary>
        public int bestDirection(int[,] _grid, int depth)
        {
            double best = 0;
            int bestDir = -1;
            for (int i = 0; i < 4; i++)
            {
                int[,] board_copy = (int[,])_grid.Clone();
                moveKI(board_copy, i);
                if (compareGrids(board_copy, _grid))
                {
                    continue;
                }
                // With sliderDepth 1, this is computerMove at 1, then playerMove at 0, which leads
                // straight to the heuristic.
                double dirValue = computerMove(board_copy, 2 * depth - 1);
                if (dirValue >= best)
                {
                    best = dirValue;
                    bestDir = i;
                }
            }
            return bestDir;
        }

        /// <summary>
        /// The chance node. It averages over every empty cell and both spawn values, weighted 0.9
        /// for a 2 and 0.1 for a 4. Example: one empty cell scored 100 for a 2 and 40 for a 4 gives
        /// (90+4)/1.0 = 94. A full board returns 0.
        /// </summary>
        public double computerMove(int[,] _grid, int _depth)
        {
            double scoreSum = 0;
            double n = 0;
            // This cache is shared only by the player nodes under this one chance node and is
            // rebuilt on each call.
            Dictionary<string, double> htable = new Dictionary<string, double>();
            for (int i = 0; i < SIZE; i++)
            {
                for (int j = 0; j < SIZE; j++)
                {
                    if (_grid[j, i] == 0)
                    {
                        for (int k = 0; k < 2; k++)
                        {
                            int[,] testBoard = (int[,])_grid.Clone();
                            testBoard[j, i] = MOVES[k];
                            double dirValue = playerMove(testBoard, (_depth - 1), htable);
                            scoreSum += PROBABILITIES[k] * dirValue;
                            n += PROBABILITIES[k];
                        }
                    }
                }
            }
            return n == 0 ? 0 : scoreSum / n;
        }

        public double playerMove(int[,] _grid, int _depth, Dictionary<string, double> _htable)
        {
            // At the leaf, a board with no legal move scores 0, so dead ends are avoided.
            if (_depth == 0)
            {
                return hasMove(_grid) ? evaluateHeuristic(_grid) : 0;
            }
            // The max node. It returns 0 when no direction changes the board.
            double best = 0;
            for (int i = 0; i < 4; i++)
            {
                int[,] board_copy = (int[,])_grid.Clone();
                moveKI(board_copy, i);
                if (compareGrids(board_copy, _grid))
                {
                    continue;
                }
                double dirValue = 0;
                if (_htable.ContainsKey(calcHash(board_copy)))
                {
                    dirValue = _htable[calcHash(board_copy)];
                }
                else
                {
                    dirValue = computerMove(board_copy, _depth - 1);
                    _htable.Add(calcHash(board_copy), dirValue);
                }
                if (dirValue > best)
                {
                    best = dirValue;
                }
            }
            return best;
        }

        public bool hasMove(int[,] _grid)
        {
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    if (_grid[i, j] == 0)
                    {
                        return true;
                    }
                    if (i < 3 && _grid[i, j] == _grid[i + 1, j])
                    {
                        return true;
                    }
                    if (j < 3 && _grid[i, j] == _grid[i, j + 1])
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scores the board against two diagonal gradients. Taking the absolute value also rewards
        /// the two opposite corners, so all four corner orderings count. The higher of the two
        /// gradients is returned.
        /// </summary>
        public int evaluateHeuristic(int[,] _grid)
        {
            int best = 0;
            for (int i = 0; i < 2; i++)
            {
                int sum = 0;
                for (int j = 0; j < 4; j++)
                {
                    for (int k = 0; k < 4; k++)
                    {
                        // The weights are read [row j, column k] against grid[x=k, y=j]. Example:
                        // only a 4 at (0,0) gives 3*4 = 12 on the first matrix.
                        sum += weight_matrices[i, j, k] * _grid[k, j];
                    }
                }
                sum = Mathf.Abs(sum);
                if (sum > best)
                {
                    best = sum;
                }
            }
            return best;
        }

        private void moveKI(int[,] _grid, int direction)
        {
            switch (direction)
            {
                case 0:
                    shift_up(_grid);
                    break;
                case 1:
                    shift_right(_grid);
                    break;
                case 2:
                    shift_down(_grid);
                    break;
                case 3:
                    shift_left(_grid);
                    break;
            }
        }

        /// <summary>
        /// Shifts toward y = 0, matching the direction of the live game's moveUp.
        /// </summary>
        private void shift_up(int[,] _grid)
        {
            for (int x = 0; x < 4; ++x)
            {
                int[] col = new int[4];
                for (int y = 0; y < 4; ++y)
                {
                    col[y] = _grid[x, y];
                }
                moveCells(col);
                for (int y = 0; y < 4; ++y)
                {
                    _grid[x, y] = col[y];
                }
            }
        }

        /// <summary>
        /// Reverses each column so the same compaction toward index 0 moves tiles toward y = 3,
        /// then writes it back reversed.
        /// </summary>
        private void shift_down(int[,] _grid)
        {
            for (int x = 0; x < 4; ++x)
            {
                int[] col = new int[4];
                for (int y = 0; y < 4; ++y)
                {
                    col[y] = _grid[x, 3 - y];
                }
                moveCells(col);
                for (int y = 0; y < 4; ++y)
                {
                    _grid[x, 3 - y] = col[y];
                }
            }
        }

        private void shift_left(int[,] _grid)
        {
            for (int y = 0; y < 4; ++y)
            {
                int[] row = new int[4];
                for (int x = 0; x < 4; ++x)
                {
                    row[x] = _grid[x, y];
                }
                moveCells(row);
                for (int x = 0; x < 4; ++x)
                {
                    _grid[x, y] = row[x];
                }
            }
        }

        private void shift_right(int[,] _grid)
        {
            for (int y = 0; y < 4; ++y)
            {
                int[] row = new int[4];
                for (int x = 0; x < 4; ++x)
                {
                    row[x] = _grid[3 - x, y];
                }
                moveCells(row);
                for (int x = 0; x < 4; ++x)
                {
                    _grid[3 - x, y] = row[x];
                }
            }
        }

        /// <summary>
        /// Compacts a row of four toward index 0 in place, merging each equal pair once. last marks
        /// the first cell that may still change. Example: [2,2,2,0] gives [4,2,0,0], and [2,0,2,4]
        /// gives [4,4,0,0].
        /// </summary>
        private void moveCells(int[] cells)
        {
            int last = 0;
            for (int i = 1; i < 4; ++i)
            {
                int current = cells[last];
                int next = cells[i];
                if (next != 0)
                {
                    if (current == 0)
                    {
                        cells[last] = next;
                        cells[i] = 0;
                    }
                    else if (current == next)
                    {
                        cells[i] = 0;
                        // Shifting left by one doubles the value. Moving last past the merged cell
                        // keeps it from merging again.
                        cells[last] <<= 1;
                        last++;
                    }
                    else
                    {
                        cells[i] = 0;
                        // The tile moves up next to a different value. When i is already last+1,
                        // this only rewrites the same cell after clearing it.
                        cells[last + 1] = next;
                        last++;
                    }
                }
            }
        }

        public bool compareGrids(int[,] grid1, int[,] grid2)
        {
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    if (grid1[x, y] != grid2[x, y])
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the string key for the playerMove cache. The arithmetic is done in long.
        /// </summary>
        public string calcHash(int[,] _grid)
        {
            long rtn = 2166136261;
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    rtn ^= (_grid[x, y] * 16777619);
                }
            }
            return rtn.ToString();
        }

        public int highestTile(int[,] _grid)
        {
            int toReturn = 0;
            for (int y = 0; y < SIZE; y++)
            {
                for (int x = 0; x < SIZE; x++)
                {
                    if (_grid[x, y] > toReturn)
                    {
                        toReturn = _grid[x, y];
                    }
                }
            }
            return toReturn;
        }
    }
}
