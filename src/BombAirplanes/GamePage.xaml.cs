/*
 * Runs a single-player guessing game on a 10 by 10 board: initGrid hides three non-overlapping
 * planes, taps become cell guesses, and a GameTimer draws the board with XNA and lays a texture of
 * the page's controls over it. The grid array is the shared state; its first index is the screen
 * row, its second the column, and each cell holds 0 for empty, 1 for body or 2 for head, plus 10
 * once tapped. OnNavigatedTo must run before the timer draws, since it creates the SpriteBatch and
 * loads the textures. Hitting all three heads wins; the button starts a new round.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

#region Added Namespaces
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;
#endregion

namespace BombAirplanes
{
    public partial class GamePage : PhoneApplicationPage
    {
        /// <summary>
        /// Pixel position of the board's top-left corner; with GRID_WIDTH of 40 the 10 cells span
        /// 400 pixels, so the board covers x 55 to 454 and y 85 to 484.
        /// </summary>
        static int BOARDX = 55;
        static int BOARDY = 85;
        static int GRID_WIDTH = 40;
        static int NORMAL_GRID = 0;
        static int BODY_GRID = 1;
        static int HEAD_GRID = 2;

        private ContentManager contentManager;
        private GameTimer timer;
        private SpriteBatch spriteBatch;

        private Texture2D bgTexture;
        private Texture2D nohitTexture;
        private Texture2D hitTexture;
        private Texture2D bodyTexture;
        private Texture2D winTexture;

        /// <summary>
        /// Renders the page's Silverlight controls into a texture that OnDraw lays over the XNA
        /// drawing; it is created once, in GamePage_LayoutUpdated.
        /// </summary>
        private UIElementRenderer elementRenderer;

        /// <summary>
        /// Guess counters: step counts every new cell tapped, hit counts heads and nohit counts
        /// empty cells, so body hits are derived as step minus nohit minus hit.
        /// </summary>
        private int step;
        private int hit;
        private int nohit;
        /// <summary>
        /// True while a finger stays down, so a held touch counts as a single guess.
        /// </summary>
        private bool touching = false;

        private int[,] grid;

        private bool isWin;

        public GamePage()
        {
            InitializeComponent();
            // init writes to the counter text blocks, so it has to run after InitializeComponent
            // creates them.
            init();
            contentManager = (Application.Current as App).Content;
            timer = new GameTimer();
            // 333333 ticks of 100 nanoseconds is about 33.3 ms, giving roughly 30 updates per
            // second.
            timer.UpdateInterval = TimeSpan.FromTicks(333333);
            timer.Update += OnUpdate;
            timer.Draw += OnDraw;
            LayoutUpdated += GamePage_LayoutUpdated;

        }

        /// <summary>
        /// Resets the round: zeroes the counters, clears the win flag, builds a fresh board and
        /// rewrites the four counter texts, the body-hit text being 0 - 0 - 0 = 0.
        /// </summary>
        private void init()
        {
            step = 0;
            hit = 0;
            nohit = 0;
            touching = false;
            isWin = false;
            initGrid();
            stepText.Text = Convert.ToString(step);
            hitText.Text = Convert.ToString(hit);
            nohitText.Text = Convert.ToString(nohit);
            hitbodyText.Text = Convert.ToString(step-nohit-hit);
        }

        /// <summary>
        /// Places three planes so they never overlap: the first fits in rows 0 to 4, the second and
        /// third sit side by side in rows 5 to 9 with the third starting at or right of the column
        /// after the second. The whole board may then be mirrored left-right and top-bottom at
        /// random.
        /// </summary>
        private void initGrid()
        {
            grid = new int[10, 10];
            Random ran = new Random();
            int type,x;
            // Draws a type 0 to 4 and a column; type 2 places a 5-row by 4-column plane in rows 0
            // to 4 at once, picking the direction that keeps its columns inside 0 to 9, while
            // other types repeat until the column is 2 to 7 so a wing row at columns x-2 to x+2
            // fits.
            do{
                type = ran.Next(0, 5);
                x = ran.Next(0, 10);
                if (type == 2){
                    if (x < 3){
                        upPlane(type, x);
                        break;
                    }
                    else if (x > 6){
                        downPlane(type, x);
                        break;
                    }
                    else{
                        if (ran.Next(0, 100) % 2 == 0){
                            upPlane(type, x);
                            break;
                        }
                        else{
                            downPlane(type, x);
                            break;
                        }
                    }
                }
            } while (x > 7 || x < 2) ;
            // Types 0 and 1 put the head at row 0 or 1 with the plane reaching down to row 3 or 4;
            // types 3 and 4 put it at row 3 or 4 reaching up to row 0 or 1, so every type stays in
            // rows 0 to 4.
            if (type <= 1){
                leftPlane(type, x);
            }
            else if (type >= 3){
                rightPlane(type, x);
            }

            // y2 is the top row of a 4-row by 5-column second plane, 5 or 6 so its four rows end
            // by row 9, and choice is its leftmost column; choice 2 instead uses a 5-row by
            // 4-column plane in columns 2 to 5.
            int y2 = ran.Next(5, 7);
            int choice = ran.Next(0, 3 );
            int x3;
            if (choice == 2){
                if (ran.Next(0, 100) % 2 == 0){
                    upPlane(7, 2);
                }
                else{
                    downPlane(7, 5);
                }
                // x3 is the first column right of the second plane, where the third plane may
                // start.
                x3 = 6;
            }
            else{
                // x2 can be 5 only when y2 is 5, so the 5-row shapes below, which need rows 5 to
                // 9, appear only then. Example: y2 5 and choice 1 call Next(4, 6); x2 of 4 places
                // a 4-row plane in columns 1 to 5 and sets x3 to 6.
                int x2 = ran.Next(4 , 10 - y2+1);
                if (x2 == 4){
                    if (ran.Next(0, 100) % 2 == 0){
                        leftPlane(y2, choice + 2);
                        x3 = choice + 5;
                    }
                    else{
                        rightPlane(y2 + 3, choice + 2);
                        x3 = choice + 5;
                    }
                }
                else if (ran.Next(0, 100) % 2 == 0){
                    // A 5-row by 4-column plane headed at row 7 covers rows 5 to 9; upPlane puts
                    // the head in its left column, downPlane in its right column, both spanning
                    // columns choice to choice+3.
                    upPlane(y2 + 2, choice);
                    x3 = choice + 4;
                }
                else{
                    downPlane(y2 + 2, choice + 3);
                    x3 = choice + 4;
                }
            }

            // With the second plane reaching column 5, only columns 6 to 9 remain, which fit just
            // a 5-row by 4-column plane.
            if (x3 == 6){
                if (ran.Next(0, 100) % 2 == 0){
                    upPlane(7, 6);
                }
                else{
                    downPlane(7, 9);
                }
            }
            else{
                // x4 is the third plane's leftmost column, from x3 up to 6; at 6 the same 4-column
                // fit applies.
                int x4 = ran.Next(x3, 7);
                if (x4 == 6){
                    if (ran.Next(0, 100) % 2 == 0){
                        upPlane(7, 6);
                    }
                    else{
                        downPlane(7, 9);
                    }
                }
                else{
                    // y3 and x5 repeat the second plane's shape choice, so a 4-row plane takes
                    // columns x4 to x4+4 and a 5-row plane columns x4 to x4+3; with x4 at most 5
                    // here, both end by column 9.
                    int y3 = ran.Next(5, 7);
                    int x5 = ran.Next(4, 10 - y3 + 1);
                    if (x5 == 4){
                        if (ran.Next(0, 100) % 2 == 0){
                            leftPlane(y3, x4 + 2);
                        }
                        else{
                            rightPlane(y3 + 3, x4 + 2);
                        }
                    }
                    else if (ran.Next(0, 100) % 2 == 0){
                        upPlane(y3 + 2, x4);
                    }
                    else{
                        downPlane(y3 + 2, x4 + 3);
                    }
                }
            }

            // Each mirror runs with even odds, so the lone plane may end up in the bottom half and
            // the layout may be reversed left to right.
            if(ran.Next(0,100)%2==0){
                rotateHorizontally();
            }
            if(ran.Next(0,100)%2==0){
                rotateVertically();
            }
        }

        /// <summary>
        /// Plane headed at grid[x, y] and extending down: wing row x+1 over columns y-2 to y+2,
        /// body at row x+2, tail row x+3 over columns y-1 to y+1; callers keep all ten cells inside
        /// 0 to 9, since an index outside throws IndexOutOfRangeException.
        /// </summary>
        private void leftPlane(int x,int y)
        {
            grid[x, y] = HEAD_GRID;
            for (int j = y - 2; j <= y + 2; j++)
            {
                grid[x + 1, j] = BODY_GRID;
            }
            grid[x + 2, y] = BODY_GRID;                     
            for (int j = y - 1; j <= y + 1; j++)
            {
                grid[x + 3, j] = BODY_GRID;
            }
        }

        /// <summary>
        /// Same shape as leftPlane mirrored along the rows: wings, body and tail at rows x-1, x-2
        /// and x-3, so the plane extends up from its head.
        /// </summary>
        private void rightPlane(int x,int y)
        {
            grid[x, y] = HEAD_GRID;
            for (int j = y - 2; j <= y + 2; j++)
            {
                grid[x-1, j] = BODY_GRID;
            }
            grid[x-2, y] = BODY_GRID;                     
            for (int j = y - 1; j <= y + 1; j++)
            {
                grid[x-3, j] = BODY_GRID;
            }
        }

        /// <summary>
        /// Head at grid[x, y] with the plane extending right: wing column y+1 over rows x-2 to x+2,
        /// body at column y+2, tail column y+3 over rows x-1 to x+1.
        /// </summary>
        private void upPlane(int x, int y)
        {
            grid[x, y] = HEAD_GRID;
            for (int i = x - 2; i <= x + 2; i++)
            {
                grid[i, y + 1] = BODY_GRID;
            }
            grid[x, y + 2] = BODY_GRID;
            for (int i = x - 1; i <= x + 1; i++)
            {
                grid[i, y + 3] = BODY_GRID;
            }
        }

        /// <summary>
        /// Like upPlane but extending left, with wings, body and tail at columns y-1, y-2 and y-3.
        /// </summary>
        private void downPlane(int x, int y)
        {
            grid[x, y] = HEAD_GRID;
            for (int i = x - 2; i <= x + 2; i++)
            {
                grid[i, y - 1] = BODY_GRID;
            }
            grid[x, y - 2] = BODY_GRID;
            for (int i = x - 1; i <= x + 1; i++)
            {
                grid[i, y - 3] = BODY_GRID;
            }
        }

        /// <summary>
        /// Swaps column y with column 9-y for y 0 to 4, mirroring the board left-right; stopping at
        /// 5 keeps each pair from being swapped back.
        /// </summary>
        private void rotateHorizontally()
        {
            for(int x=0;x<10;x++)
            {
                for(int y=0;y<5;y++)
                {
                    int tmp = grid[x,y];
                    grid[x,y] = grid[x,9-y];
                    grid[x,9-y] = tmp;
                }
            }
        }

        /// <summary>
        /// Swaps row x with row 9-x for x 0 to 4, mirroring the board top-bottom.
        /// </summary>
        private void rotateVertically()
        {
            for(int y=0;y<10;y++)
            {
                for(int x=0;x<5;x++)
                {
                    int tmp = grid[x,y];
                    grid[x,y] = grid[9-x,y];
                    grid[9-x,y] = tmp;
                }
            }
        }

        private void GamePage_LayoutUpdated(object sender, EventArgs e)
        {
            // The renderer needs a nonzero size, known only after layout, and is built once; later
            // layout passes leave it unchanged.
            if (this.ActualWidth > 0 && this.ActualHeight > 0 && this.elementRenderer == null)
            {
                this.elementRenderer = new UIElementRenderer(this, (int)this.ActualWidth, (int)this.ActualHeight);
            }
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            // Hands the shared graphics device to XNA rendering for this page, which the
            // SpriteBatch and drawing need; OnNavigatedFrom turns sharing off again.
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(true);
            spriteBatch = new SpriteBatch(SharedGraphicsDeviceManager.Current.GraphicsDevice);
            // Textures load on the first visit only; checking bgTexture covers all five because
            // they load together.
            if (this.bgTexture == null){
                this.bgTexture = contentManager.Load<Texture2D>("SkyBackground");
                this.nohitTexture = contentManager.Load<Texture2D>("nohit");
                this.hitTexture = contentManager.Load<Texture2D>("hit");
                this.bodyTexture = contentManager.Load<Texture2D>("body");
                this.winTexture = contentManager.Load<Texture2D>("win");
            }
            this.timer.Start();
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            this.timer.Stop();
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(false);
            base.OnNavigatedFrom(e);
        }

#region game methods

        void OnUpdate(object sender, GameTimerEventArgs e)
        {
            HandleTouches();
        }

        /// <summary>
        /// Only the change from no touch to a touch counts, and only the first touch point is used;
        /// after a win taps are ignored, and touching resets once every finger lifts.
        /// </summary>
        private void HandleTouches()
        {
            TouchCollection touchCollection = TouchPanel.GetState();
            if (!touching && touchCollection.Count > 0)
            {
                touching = true;
                TouchLocation touch = touchCollection.First();
                if (!isWin){
                    HandleGridTouch(touch);
                }
            }
            else if (touchCollection.Count == 0)
                touching = false;
                
        }

        private void HandleGridTouch(TouchLocation touch)
        {
            // Maps a screen point to a cell: points outside the 400-pixel board are dropped, then
            // integer division by 40 picks the cell. Example: (140, 200) gives column (140-55)/40
            // = 2 and row (200-85)/40 = 2, read as grid[2, 2].
            float x = touch.Position.X;
            float y = touch.Position.Y;
            if (x < BOARDX || x >= BOARDX + 10 * GRID_WIDTH || y < BOARDY || y >= BOARDY + 10 * GRID_WIDTH)
            {
                //touch out of range
                return;
            }
            int x_index = (int)(x - BOARDX)/GRID_WIDTH;
            int y_index = (int)(y - BOARDY)/GRID_WIDTH;
            if (grid[y_index, x_index] < 10 )    //not yet selected
            {
                // A body cell raises only step, which is why body hits are counted as the
                // remainder; each of the three heads can be hit once, so hit reaching 3 ends the
                // round.
                step++;
                if (grid[y_index, x_index] == HEAD_GRID){
                    hit++;
                    isWin = hit == 3;
                }
                else if (grid[y_index, x_index] == NORMAL_GRID){
                    nohit++;
                }
                // Adding 10 marks the cell as tapped while OnDraw can still recover its code by
                // subtracting 10.
                grid[y_index, x_index] = grid[y_index, x_index]+10;
                stepText.Text = Convert.ToString(step);
                hitText.Text = Convert.ToString(hit);
                nohitText.Text = Convert.ToString(nohit);
                hitbodyText.Text = Convert.ToString(step - nohit - hit);
            }
        }

        void OnDraw(object sender, GameTimerEventArgs e)
        {
            // The controls are rendered to a texture first, then background, cell marks and the
            // win image are drawn, and the control texture last so the counters and button stay on
            // top.
            SharedGraphicsDeviceManager.Current.GraphicsDevice.Clear(Color.CornflowerBlue);
            
            elementRenderer.Render();

            this.spriteBatch.Begin();
            
            this.spriteBatch.Draw(bgTexture, Vector2.Zero, Color.White);            
            
            //grid画板
            for (int i = 0; i < 10; i++){
                // i is the column and j the row, so the screen position uses i for x and j for y
                // while the grid is read as grid[j, i]; the 2-pixel offset insets each mark inside
                // its 40-pixel cell.
                for (int j = 0; j < 10; j++){
                    if (grid[j, i] >= 10){
                        int xDraw = i * GRID_WIDTH + BOARDX+2;
                        int yDraw = j * GRID_WIDTH + BOARDY+2;
                        if (grid[j, i] - 10 == NORMAL_GRID){
                            spriteBatch.Draw(nohitTexture, new Vector2(xDraw, yDraw), Color.White);
                        }
                        else if (grid[j, i] - 10 == BODY_GRID) {
                            spriteBatch.Draw(bodyTexture, new Vector2(xDraw, yDraw), Color.White);
                        }
                        else if (grid[j, i]- 10 == HEAD_GRID) {
                            spriteBatch.Draw(hitTexture, new Vector2(xDraw, yDraw), Color.White);
                        }
                    }
                    else if (isWin){
                        int xDraw = i * GRID_WIDTH + BOARDX + 2;
                        int yDraw = j * GRID_WIDTH + BOARDY + 2;
                        if (grid[j, i] == NORMAL_GRID){
                            spriteBatch.Draw(nohitTexture, new Vector2(xDraw, yDraw), Color.White);
                        }
                        else if (grid[j, i] == BODY_GRID){
                            spriteBatch.Draw(bodyTexture, new Vector2(xDraw, yDraw), Color.White);
                        }
                        else if (grid[j, i] == HEAD_GRID){
                            spriteBatch.Draw(hitTexture, new Vector2(xDraw, yDraw), Color.White);
                        }
                    }

                }
            }
            if (isWin){
                spriteBatch.Draw(winTexture, new Vector2(270, 500), Color.White);
            }

            spriteBatch.Draw(elementRenderer.Texture, Vector2.Zero, Color.White);
            this.spriteBatch.End();
        }
#endregion
  

        /// <summary>
        /// Starts a new round on this page by calling init, which replaces the grid and zeroes the
        /// counters.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            init();
        }

    }
}
