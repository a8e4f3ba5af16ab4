/*
 * Drives a menu-based multiplayer game on the XNA framework as a screen state machine. Each Update
 * reads the keyboard and the first gamepad, counts connected pads, and switches on mCurrentScreen
 * to move a menu cursor or change screens. Draw switches on the same field to paint that screen's
 * background and its rows, with the selected row highlighted. From the main menu, a single event
 * goes through game select and then player select, while a tournament goes straight to player
 * select. Once an event runs, Update and Draw are passed on to the IPrueba in mPrueba. When it
 * reports finished, the Ranking singleton is swapped in, and its sigPrueba counter and active flag
 * decide whether the next event loads or play returns to the main menu.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace MiroTro
{
    /// <summary>
    /// All screen and cursor state lives in fields. A value written by Update in a frame is what
    /// Draw paints in that frame and what the next Update reads, so Draw is not only a passive
    /// view: the player-select case can also write a cursor.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor, before the preferred back-buffer size is set on it and
        /// before the device exists, so that size is used when the window is made.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent and passed on to the Ranking singleton and to every event
        /// constructor. Draw opens it once per frame around whichever screen is current.
        /// </summary>
        SpriteBatch spriteBatch;

        //Textures
        private Texture2D mTitleScreen;
        /// <summary>
        /// Full-window background for the main, game-select and player-select screens. It is also
        /// drawn under the pause menu, tinted gray to dim it.
        /// </summary>
        private Texture2D mMainScreen;
        /// <summary>
        /// Drawn full-window only while mCurrentScreen is Inventory.
        /// </summary>
        private Texture2D mInventoryScreen;
        /// <summary>
        /// Pause panel, drawn centred on Screen.Menu. Its Height is also the vertical anchor for
        /// the option rows on every menu screen, including those that never draw the panel.
        /// </summary>
        private Texture2D mMenu;
        /// <summary>
        /// Sprite sheet for the three pause options, cut into 250x50 strips at source y 0, 50 and
        /// 100.
        /// </summary>
        private Texture2D mMenuOptions;
        /// <summary>
        /// Sprite sheet with the labels for the main, game-select and player-select menus. Draw
        /// cuts each row out with a fixed source rectangle, so changing the sheet's layout means
        /// changing those rectangles.
        /// </summary>
        private Texture2D mMainMenuOptions;

        //Screens
        private enum Screen
        {
            /// <summary>
            /// Update and Draw each switch on mCurrentScreen over these values, so a new screen
            /// needs a case in both switches or it will show nothing and ignore input.
            /// </summary>
            Instrucciones,
            Main,
            PlayerSelect,
            GameSelect,
            Inventory,
            Menu,
            Game
        }

        /// <summary>
        /// Cursor of the pause menu. It is set back to Resume after any confirm there and after any
        /// confirm on player select. The pause screen has no other way out, so it opens on Resume
        /// each time.
        /// </summary>
        private MenuOptions mCurrentMenuOption = MenuOptions.Resume;
        /// <summary>
        /// Cursor of the main menu. Player select reads it again on confirm to choose between
        /// starting a tournament and starting the single event picked in game select, so nothing
        /// may change it while those screens are open.
        /// </summary>
        private MainMenu mMainMenuOption = MainMenu.PruebaIndividual;
        /// <summary>
        /// Cursor of player select. It starts on the four-player row. Coming from game select moves
        /// it to Volver, while coming from the tournament row leaves it wherever it was last left.
        /// </summary>
        private PlayerMenu mPlayerMenuOption = PlayerMenu.PlayerFour;
        /// <summary>
        /// Cursor of game select. Player select reads it on a single-event confirm to pick which
        /// event to build.
        /// </summary>
        private GameMenu mGameMenuOption = GameMenu.CarreraSacos;
        /// <summary>
        /// Play starts on the main menu, not on the instructions screen.
        /// </summary>
        private Screen mCurrentScreen = Screen.Main;

        // Keyboard states used to determine key presses
        private KeyboardState mPreviousKeyboardState;

        // Gamepad states used to determine button presses
        private GamePadState mPreviousGamePadState;

        //Numero de mandos conectados seguidos a partir del primero
        private int numMandos;

        //Pruebas
        private IPrueba mPrueba;

        //Enums
        private enum PlayerMenu
        {
            /// <summary>
            /// Player-select rows, top to bottom. The first three set Ranking.numJugadores to 2, 3
            /// or 4 on confirm, and Volver returns to the main menu.
            /// </summary>
            PlayerTwo,
            PlayerThree,
            PlayerFour,
            Volver
        }

        /// <summary>
        /// Game-select rows, top to bottom. Up and Down wrap between CarreraSacos and Volver.
        /// </summary>
        private enum GameMenu
        {
            CarreraSacos,
            LanzamientoCd,
            HackIt,
            Volver
        }

        /// <summary>
        /// Main-menu rows, top to bottom. They match the order of the four strips the Main case of
        /// Draw paints.
        /// </summary>
        private enum MainMenu
        {
            PruebaIndividual,
            Torneo,
            Instrucciones,
            ExitGame
        }

        private enum MainMenu2
        {
            CarreraSacos,
            LanzamientoCd,
            HackIt,
            Gymkana,
            ExitGame
        }

         /// <summary>
         /// Pause-menu rows. Unlike the other menus, Up and Down stop at the ends instead of
         /// wrapping. Confirming the Inventory row goes to the main menu, not to Screen.Inventory.
         /// </summary>
         private enum MenuOptions
        {
            Resume,
            Inventory,
            ExitGame
        }

        /// <summary>
        /// Sets up the graphics manager and the content root before the loop starts. Every menu row
        /// position is computed from the window's client size, so it follows the 1024x768 set here.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Asset names given to Content.Load, such as "MainScreen", are looked up under this
            // folder.
            Content.RootDirectory = "Content";

            //Ventana de 1024x768
            graphics.PreferredBackBufferWidth = 1024;
            graphics.PreferredBackBufferHeight = 768;

            //Inicializas el ranking por defecto
            Ranking.getInstance();
        }

        /// <summary>
        /// base.Initialize is where XNA calls LoadContent. That puts the textures and the Ranking
        /// wiring in place before the first Update or Draw.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

        }

        /// <summary>
        /// Loads every menu texture once for the life of the game and wires the Ranking singleton.
        /// Events load their own content later, at the moment Update creates them.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // The instructions image goes into mTitleScreen, which only the Instrucciones case of
            // Draw uses.
            mTitleScreen = Content.Load<Texture2D>("instrucciones");
            mMainScreen = Content.Load<Texture2D>("MainScreen");
            mInventoryScreen = Content.Load<Texture2D>("Inventory");
            mMenu = Content.Load<Texture2D>("Menu");
            mMenuOptions = Content.Load<Texture2D>("MenuOptions");
            mMainMenuOptions = Content.Load<Texture2D>("MainMenuOptions");


            //El ranking se carga a nivel de juego, no necesitas cargar nada elsewhere
            Ranking r = Ranking.getInstance();
            // These three calls come after spriteBatch is created above. Before that line the
            // field is still null, and that null is what would reach the ranking.
            r.LoadContent(Content);
            r.setSpriteBatch(spriteBatch);
            r.setWindow(Window);

        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Runs once per frame: read input, recount pads, handle the current screen, then keep this
        /// frame's input as the previous state. Nearly every action tests a key or button as down
        /// now but up last frame, so holding it fires once instead of every frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            // Only the first gamepad steers menus and pause, since the literal 0 converts to
            // PlayerIndex.One. The other pads are only checked for a connection below.
            GamePadState gamePadState = GamePad.GetState(0);

            // Recomputed from zero every frame. Unplugging a pad therefore changes, on the very
            // next frame, which player rows Draw grays out and whether Hackit may load.
            numMandos = 0;
            // Each pad is queried only when the one before it is connected, so the count stops at
            // the first gap. With pads One, Two and Four connected, the count is 2: Three breaks
            // the chain and Four is never checked.
            GamePadState padState0 = GamePad.GetState(PlayerIndex.One);
            if (padState0.IsConnected)
            {
                numMandos++;
                GamePadState padState1 = GamePad.GetState(PlayerIndex.Two);
                if (padState1.IsConnected)
                {
                    numMandos++;

                    GamePadState padState2 = GamePad.GetState(PlayerIndex.Three);
                    if (padState2.IsConnected)
                    {
                        numMandos++;

                        GamePadState padState3 = GamePad.GetState(PlayerIndex.Four);
                        if (padState3.IsConnected)
                            numMandos++;
                    }
                }
            }


            // Each case handles only the current screen. A screen change made here is painted by
            // Draw in this same frame, and the new screen's case first runs on the next Update.
            switch (mCurrentScreen)
            {
                #region Menu InstruccionesInitial

                case Screen.Instrucciones:
                    if (keyboardState.IsKeyDown(Keys.Escape) && !mPreviousKeyboardState.IsKeyDown(Keys.Escape))
                    {
                        mCurrentScreen = Screen.Main;
                    }

                    // && binds tighter than ||, so this reads as Enter newly pressed, or Start
                    // newly pressed, or Escape merely held. Any one of them returns to the main
                    // menu.
                    if (keyboardState.IsKeyDown(Keys.Enter) && !mPreviousKeyboardState.IsKeyDown(Keys.Enter) ||
                         (gamePadState.IsButtonDown(Buttons.Start) && !mPreviousGamePadState.IsButtonDown(Buttons.Start) ||
                             (keyboardState.IsKeyDown(Keys.Escape))))
                    {
                        mCurrentScreen = Screen.Main;
                    }
                    break;
                #endregion

                #region Main Menu

                // Main menu: Escape quits, Up and Down wrap through the four rows, and a confirm
                // picks the next screen.
                case Screen.Main:
                    // Exit asks the XNA loop to stop but does not leave this method, so the rest
                    // of this Update still runs.
                    if (keyboardState.IsKeyDown(Keys.Escape) && !mPreviousKeyboardState.IsKeyDown(Keys.Escape))
                    {
                        Exit();
                    }

                    #region Key input Down/Up

                    // Down walks PruebaIndividual, then Torneo, then Instrucciones, then ExitGame,
                    // and wraps back to the top.
                    if (keyboardState.IsKeyDown(Keys.Down) && !mPreviousKeyboardState.IsKeyDown(Keys.Down) ||
                        gamePadState.IsButtonDown(Buttons.DPadDown) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadDown))
                    {
                        switch (mMainMenuOption)
                        {
                            case MainMenu.PruebaIndividual:
                                mMainMenuOption = MainMenu.Torneo;
                                break;
                            case MainMenu.Torneo:
                                mMainMenuOption = MainMenu.Instrucciones;
                                break;
                            case MainMenu.Instrucciones:
                                mMainMenuOption = MainMenu.ExitGame;
                                break;
                            case MainMenu.ExitGame:
                                mMainMenuOption = MainMenu.PruebaIndividual;
                                break;
                        }
                    }

                    // Up walks the same ring backwards, so one press from the top row lands on
                    // ExitGame.
                    if (keyboardState.IsKeyDown(Keys.Up) && !mPreviousKeyboardState.IsKeyDown(Keys.Up) ||
                        gamePadState.IsButtonDown(Buttons.DPadUp) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadUp))
                    {
                        switch (mMainMenuOption)
                        {
                            case MainMenu.PruebaIndividual:
                                mMainMenuOption = MainMenu.ExitGame;
                                break;
                            case MainMenu.Torneo:
                                mMainMenuOption = MainMenu.PruebaIndividual;
                                break;
                            case MainMenu.Instrucciones:
                                mMainMenuOption = MainMenu.Torneo;
                                break;
                            case MainMenu.ExitGame:
                                mMainMenuOption = MainMenu.Instrucciones;
                                break;
                        }
                    }

                    //Enter
                    if (keyboardState.IsKeyDown(Keys.Enter) && !mPreviousKeyboardState.IsKeyDown(Keys.Enter) ||
                           gamePadState.IsButtonDown(Buttons.Start) && !mPreviousGamePadState.IsButtonDown(Buttons.Start) ||
                           gamePadState.IsButtonDown(Buttons.A) && !mPreviousGamePadState.IsButtonDown(Buttons.A))
                    {
                        // Enter, Start and, on this screen only, the A button all confirm. A
                        // single event goes to game select first, while a tournament skips it and
                        // goes straight to player select, because every event in a tournament is
                        // fixed in code.
                        switch (mMainMenuOption)
                        {
                            //Cambiar a la pantalla de "MenuDePruebaIndividua"
                            case MainMenu.PruebaIndividual:
                                mCurrentScreen = Screen.GameSelect;
                                break;
                            case MainMenu.Torneo:
                                mCurrentScreen = Screen.PlayerSelect;
                                break;
                            case MainMenu.Instrucciones:
                                mCurrentScreen = Screen.Instrucciones;
                                break;
                            case MainMenu.ExitGame:
                                Exit();
                                break;
                        }
                    }


                    #endregion

                    break;
                #endregion

                #region Inventory Menu

                // Leaves only on a newly pressed Enter or Start, going back to the main menu.
                case Screen.Inventory:
                    //back to main
                    if (keyboardState.IsKeyDown(Keys.Enter) && !mPreviousKeyboardState.IsKeyDown(Keys.Enter) ||
                           gamePadState.IsButtonDown(Buttons.Start) && !mPreviousGamePadState.IsButtonDown(Buttons.Start))
                    {
                        mCurrentScreen = Screen.Main;
                    }
                    break;
                #endregion

                #region Pause Menu

                // Pause menu. It is reached from Screen.Game with Escape, or with Back on the
                // first pad. It has no Escape handling of its own, so the only ways out are its
                // three confirms.
                case Screen.Menu:
                    #region Key input Down/Up
                    if (keyboardState.IsKeyDown(Keys.Down) && !mPreviousKeyboardState.IsKeyDown(Keys.Down) ||
                        gamePadState.IsButtonDown(Buttons.DPadDown) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadDown))
                    {
                        // Down moves from Resume to Inventory to ExitGame and then stays on
                        // ExitGame.
                        switch (mCurrentMenuOption)
                        {
                            case MenuOptions.Resume:
                                mCurrentMenuOption = MenuOptions.Inventory;
                                break;
                            case MenuOptions.Inventory:
                                mCurrentMenuOption = MenuOptions.ExitGame;
                                break;
                        }
                    }

                    // Up mirrors Down and stays on Resume at the top.
                    if (keyboardState.IsKeyDown(Keys.Up) && !mPreviousKeyboardState.IsKeyDown(Keys.Up) ||
                        gamePadState.IsButtonDown(Buttons.DPadUp) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadUp))
                    {
                        switch (mCurrentMenuOption)
                        {
                            case MenuOptions.Inventory:
                                mCurrentMenuOption = MenuOptions.Resume;
                                break;
                            case MenuOptions.ExitGame:
                                mCurrentMenuOption = MenuOptions.Inventory;
                                break;
                        }
                    }

                    //Enter
                    if (keyboardState.IsKeyDown(Keys.Enter) && !mPreviousKeyboardState.IsKeyDown(Keys.Enter) ||
                           gamePadState.IsButtonDown(Buttons.Start) && !mPreviousGamePadState.IsButtonDown(Buttons.Start))
                    {
                        // Resume goes back to Screen.Game with mPrueba untouched, so the event or
                        // ranking carries on from where it stopped. ExitGame ends the loop, and
                        // the cursor reset below still runs on every branch.
                        switch (mCurrentMenuOption)
                        {
                            case MenuOptions.Resume:
                                mCurrentScreen = Screen.Game;
                                break;
                            case MenuOptions.Inventory:
                                mCurrentScreen = Screen.Main;
                                // Left from the scoreboard, the next event must show it again.
                                Ranking.getInstance().active = false;
                                break;
                            case MenuOptions.ExitGame:
                                Exit();
                                break;
                        }
                        //Reset the current menu option
                        mCurrentMenuOption = MenuOptions.Resume;
                    }
                    #endregion
                    break;
                #endregion

                #region InGameScreen
                // In-game. Pause is checked first, then the case either advances the current stage
                // or, once that stage reports finished, runs the hand-off between events and the
                // ranking. A pause press only changes the screen; the rest of this case still runs
                // in the same frame.
                case Screen.Game:
                    //Abres el limbo de la pausa
                    if (keyboardState.IsKeyDown(Keys.Escape) &&
                        !mPreviousKeyboardState.IsKeyDown(Keys.Escape))
                    {
                        mCurrentScreen = Screen.Menu;
                    }

                    // mPrueba holds either an event or the Ranking itself. Both are driven only
                    // through isTestFinished, Update and Draw, so the ranking is played as a stage
                    // like any event.
                    if (!mPrueba.isTestFinished())
                    {
                        // Here Escape only needs to be held, while Back on the first pad must be
                        // newly pressed. The stage still gets its Update call for this frame after
                        // the pause is set.
                        if (keyboardState.IsKeyDown(Keys.Escape) ||
                               gamePadState.IsButtonDown(Buttons.Back) && !mPreviousGamePadState.IsButtonDown(Buttons.Back))
                        {
                            //Abres la pausa de verdad
                            mCurrentScreen = Screen.Menu;
                        }
                        //La prueba se puede continua en cada update
                        mPrueba.Update(gameTime);
                    }
                    else
                    {
                        // Finished branch. The value of r.active read here picks the path:
                        // inactive shows the ranking, active loads whatever sigPrueba names. The
                        // toggle at the end of the branch flips the flag after either path.
                        Ranking r = Ranking.getInstance();

                        //Si es la primera vez que entras, te pasa al ranking
                        if (!r.active)
                        {
                            // The ranking is activated and becomes the current stage. From the
                            // next frame Update and Draw go to it, and when it reports finished
                            // this branch runs again.
                            r.activar();
                            //El actual para mostrar el ranking es le ranking
                            mPrueba = r;
                        }
                        else
                        {
                            // sigPrueba names the next event and goes up by one after every pass
                            // through this switch. A tournament starts it at 2, so passes go 2 to
                            // LanzamientoCd, 3 to Hackit, and 4 or more to the main menu. A single
                            // event starts it at 0, so the first pass after its ranking goes to
                            // the main menu.
                            switch (r.sigPrueba)
                            {
                                //Las pruebas se cargan recodando cual era la proxima
                                case 3:
                                    // Hackit is skipped when fewer pads are connected in a row
                                    // than the tournament has players. For example, 3 players with
                                    // pads One and Two gives 2 < 3 and a return to the main menu.
                                    // sigPrueba still increases and the flag still flips.
                                    if (numMandos < r.numJugadores)
                                    {
                                        mCurrentScreen = Screen.Main;
                                    }
                                    else
                                    {
                                        // The new event gets the shared batch and window and loads
                                        // its content right here, before the next frame calls its
                                        // Update.
                                        mPrueba = new Hackit(spriteBatch, Window);
                                        mPrueba.LoadContent(Content);
                                    }
                                    break;
                                case 2:
                                    mPrueba = new LanzamientoCd(spriteBatch, Window);
                                    mPrueba.LoadContent(Content);
                                    break;
                                // Value 1, values above 3 and 0 all end the series and return to
                                // the main menu.
                                case 0:
                                default:
                                    //Se termino el torneo
                                    mCurrentScreen = Screen.Main;
                                    break;

                            }
                            //LLamar a la siguiente prueba
                            r.sigPrueba++;
                        }

                        //Alternamos entre prueba y ranking
                        r.active = !r.active;
                    }
                    break;
                #endregion

                #region Player Selection
                // Player select serves both modes. The confirm below writes the player count to
                // the Ranking singleton, then reads mMainMenuOption to decide between a tournament
                // and the single event chosen on game select.
                case Screen.PlayerSelect:
                    //Controles para volver atras -- Back to main menu
                    if (keyboardState.IsKeyDown(Keys.Escape) && !mPreviousKeyboardState.IsKeyDown(Keys.Escape))
                    {
                        mCurrentScreen = Screen.Main;
                    }

                    #region Key input Down/Up

                    // Down and Up wrap through the three player counts and Volver, the same ring
                    // shape as the main menu.
                    if (keyboardState.IsKeyDown(Keys.Down) && !mPreviousKeyboardState.IsKeyDown(Keys.Down) ||
                        gamePadState.IsButtonDown(Buttons.DPadDown) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadDown))
                    {
                        switch (mPlayerMenuOption)
                        {
                            case PlayerMenu.PlayerTwo:
                                mPlayerMenuOption = PlayerMenu.PlayerThree;
                                break;
                            case PlayerMenu.PlayerThree:
                                mPlayerMenuOption = PlayerMenu.PlayerFour;
                                break;
                            case PlayerMenu.PlayerFour:
                                mPlayerMenuOption = PlayerMenu.Volver;
                                break;
                            case PlayerMenu.Volver:
                                mPlayerMenuOption = PlayerMenu.PlayerTwo;
                                break;
                        }
                    }

                    if (keyboardState.IsKeyDown(Keys.Up) && !mPreviousKeyboardState.IsKeyDown(Keys.Up) ||
                        gamePadState.IsButtonDown(Buttons.DPadUp) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadUp))
                    {
                        switch (mPlayerMenuOption)
                        {
                            case PlayerMenu.PlayerTwo:
                                mPlayerMenuOption = PlayerMenu.Volver;
                                break;
                            case PlayerMenu.PlayerThree:
                                mPlayerMenuOption = PlayerMenu.PlayerTwo;
                                break;
                            case PlayerMenu.PlayerFour:
                                mPlayerMenuOption = PlayerMenu.PlayerThree;
                                break;
                            case PlayerMenu.Volver:
                                mPlayerMenuOption = PlayerMenu.PlayerFour;
                                break;
                        }
                    }

                    //Enter
                    if (keyboardState.IsKeyDown(Keys.Enter) && !mPreviousKeyboardState.IsKeyDown(Keys.Enter) ||
                           gamePadState.IsButtonDown(Buttons.Start) && !mPreviousGamePadState.IsButtonDown(Buttons.Start))
                    {
                        //Pillas una referencia en el ranking para guardar los jugadores
                        Ranking r = Ranking.getInstance();
                        // The three count rows only write numJugadores; nothing starts in this
                        // switch. Volver returns to Main and resets the game and player cursors to
                        // their starting rows, leaving numJugadores as it was.
                        switch (mPlayerMenuOption)
                        {
                            case PlayerMenu.PlayerTwo:
                                r.numJugadores = 2;
                                break;
                            case PlayerMenu.PlayerThree:
                                r.numJugadores = 3;
                                break;
                            case PlayerMenu.PlayerFour:
                                r.numJugadores = 4;
                                break;
                            case PlayerMenu.Volver:
                                mCurrentScreen = Screen.Main;
                                mGameMenuOption = GameMenu.CarreraSacos;
                                mPlayerMenuOption = PlayerMenu.PlayerFour;
                                break;

                        }

                        // Main can only be the screen here after Volver, or after Escape was newly
                        // pressed in this same frame, and in both cases no event starts.
                        // mMainMenuOption is always Torneo or PruebaIndividual on this screen,
                        // since those are the only two main rows that lead here.
                        if (mCurrentScreen != Screen.Main)
                        {
                            //Esta pantalla la hemos usado tanto para el juego como el torneo
                            switch (mMainMenuOption)
                            {
                                //Cambiar a la pantalla del torneo
                                case MainMenu.Torneo:
                                    //Setteamos la siguiente prueba para que sepa por donde empezar
                                    r.sigPrueba = 2;
                                    //Borramos el ranking de la anttioguo torneo
                                    r.resetRanking();
                                    //Cargar el 1 nivel
                                    mPrueba = new CarreraSacos(spriteBatch, Window);
                                    // A tournament always opens with CarreraSacos. The ranking is
                                    // cleared before loading and sigPrueba is set to 2, so the
                                    // hand-off in Screen.Game loads LanzamientoCd after the first
                                    // ranking.
                                    mPrueba.LoadContent(Content);
                                    mCurrentScreen = Screen.Game;

                                    break;
                                //Cambiar a la pantalla del juego
                                case MainMenu.PruebaIndividual:
                                    //Selecctionamos un nivel y lo ponemos como el unico de la lista
                                    switch (mGameMenuOption)
                                    {
                                        // Each single event sets sigPrueba to 0, so after its
                                        // ranking the hand-off returns to the main menu. Here the
                                        // ranking is reset after the event's content loads, the
                                        // reverse of the order on the tournament path.
                                        case GameMenu.CarreraSacos:
                                            //Cargar el 1 nivel
                                            r.sigPrueba = 0;
                                            mPrueba = new CarreraSacos(spriteBatch, Window);
                                            mPrueba.LoadContent(Content);
                                            //Borramos el ranking de la anttioguo torneo
                                            r.resetRanking();
                                            mCurrentScreen = Screen.Game;
                                            break;
                                        case GameMenu.LanzamientoCd:
                                            //Cargar el 2 nivel
                                            r.sigPrueba = 0;
                                            mPrueba = new LanzamientoCd(spriteBatch, Window);
                                            mPrueba.LoadContent(Content);
                                            //Borramos el ranking de la anttioguo torneo
                                            r.resetRanking();
                                            mCurrentScreen = Screen.Game;
                                            break;
                                        // Hackit needs at least one pad per player, counted as in
                                        // numMandos. With 4 players and 3 pads the test fails and
                                        // nothing happens: the screen stays on player select and
                                        // the press is spent, with only the cursor reset below
                                        // running.
                                        case GameMenu.HackIt:
                                            //Si no tienes un mando por jugador no puedes jugar
                                            if (numMandos >= r.numJugadores)
                                            {
                                                r.sigPrueba = 0;
                                                mPrueba = new Hackit(spriteBatch, Window);
                                                mPrueba.LoadContent(Content);
                                                //Borramos el ranking de la anttioguo torneo
                                                r.resetRanking();
                                                mCurrentScreen = Screen.Game;
                                            }
                                                
                                          
                                            break;
                                    }
                                    break;
                            }

                        }
                        //Reset the current menu option
                        mCurrentMenuOption = MenuOptions.Resume;
                    }
                    #endregion
                    break;
                #endregion

                #region Game Selection
                // Game select: Escape goes back, Up and Down wrap through the three events and
                // Volver, and confirming an event only moves on to player select, where the event
                // is actually built.
                case Screen.GameSelect:
                    //Controles para volver atras
                    if (keyboardState.IsKeyDown(Keys.Escape) && !mPreviousKeyboardState.IsKeyDown(Keys.Escape))
                    {
                        mCurrentScreen = Screen.Main;
                    }

                    #region Key input Down/Up

                    if (keyboardState.IsKeyDown(Keys.Down) && !mPreviousKeyboardState.IsKeyDown(Keys.Down) ||
                        gamePadState.IsButtonDown(Buttons.DPadDown) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadDown))
                    {
                        switch (mGameMenuOption)
                        {
                            case GameMenu.CarreraSacos:
                                mGameMenuOption = GameMenu.LanzamientoCd;
                                break;
                            case GameMenu.LanzamientoCd:
                                mGameMenuOption = GameMenu.HackIt;
                                break;
                            case GameMenu.HackIt:
                                mGameMenuOption = GameMenu.Volver;
                                break;
                            case GameMenu.Volver:
                                mGameMenuOption = GameMenu.CarreraSacos;
                                break;
                        }
                    }

                    if (keyboardState.IsKeyDown(Keys.Up) && !mPreviousKeyboardState.IsKeyDown(Keys.Up) ||
                        gamePadState.IsButtonDown(Buttons.DPadUp) && !mPreviousGamePadState.IsButtonDown(Buttons.DPadUp))
                    {
                        switch (mGameMenuOption)
                        {
                            case GameMenu.CarreraSacos:
                                mGameMenuOption = GameMenu.Volver;
                                break;
                            case GameMenu.LanzamientoCd:
                                mGameMenuOption = GameMenu.CarreraSacos;
                                break;
                            case GameMenu.HackIt:
                                mGameMenuOption = GameMenu.LanzamientoCd;
                                break;
                            case GameMenu.Volver:
                                mGameMenuOption = GameMenu.HackIt;
                                break;
                        }
                    }

                    //Enter
                    if (keyboardState.IsKeyDown(Keys.Enter) && !mPreviousKeyboardState.IsKeyDown(Keys.Enter) ||
                           gamePadState.IsButtonDown(Buttons.Start) && !mPreviousGamePadState.IsButtonDown(Buttons.Start))
                    {
                        switch (mGameMenuOption)
                        {
                            //Cambiar a la pantalla del juego
                            case GameMenu.CarreraSacos:
                            case GameMenu.LanzamientoCd:
                            case GameMenu.HackIt:
                                // Player select opens on its Volver row for a single event, so
                                // confirming without moving returns to the main menu.
                                mPlayerMenuOption = PlayerMenu.Volver;
                                mCurrentScreen = Screen.PlayerSelect;
                                break;
                            // Volver resets both cursors, so the next visit starts on CarreraSacos
                            // and four players.
                            case GameMenu.Volver:
                                mCurrentScreen = Screen.Main;
                                mGameMenuOption = GameMenu.CarreraSacos;
                                mPlayerMenuOption = PlayerMenu.PlayerFour;
                                break;
                        }
                    }


                    #endregion
                    break;
                #endregion

            }

            //Guardas los mandos para testear si se pulsaron
            mPreviousKeyboardState = keyboardState;
            // Saved after the switch, so next frame's new-press tests compare against this frame.
            // A screen change does not clear them, so the Enter that opened a screen, if still
            // held, does not also confirm on that screen.
            mPreviousGamePadState = gamePadState;

            base.Update(gameTime);
        }

        /// <summary>
        /// Paints the current screen inside a single SpriteBatch Begin/End pair. Menu screens draw
        /// a full-window background, then each row as a fixed strip of a sprite sheet. The selected
        /// row is tinted Gold and the others White, or on player select a per-row color.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Cleared first, so any area the current screen leaves uncovered shows this solid
            // color.
            GraphicsDevice.Clear(Color.CornflowerBlue);

            spriteBatch.Begin();
            switch (mCurrentScreen)
            {
                #region Intructions Initial Screen

                // The instructions image is stretched to the whole client area, whatever its own
                // pixel size.
                case Screen.Instrucciones:
                    spriteBatch.Draw(mTitleScreen,
                                     new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height),
                                     Color.White);
                    break;
                #endregion

                #region Main Screen

                case Screen.Main:
                    spriteBatch.Draw(mMainScreen, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height),
                                     Color.White);

                    // Each branch draws all four rows and changes only which one is Gold. The
                    // fourth row sits 50 pixels below the third, not 25, which leaves a gap above
                    // the exit row.
                    switch (mMainMenuOption)
                    {
                        case MainMenu.PruebaIndividual:
                            // x is a quarter of the client width minus 100, and y is half the
                            // height minus half of mMenu's height plus a row offset. At 1024x768 x
                            // is 156, and this first row's y is 384 minus half of mMenu's height
                            // plus 250.
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 240, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 264, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 288, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 378, 173, 20), Color.White);

                            break;
                        case MainMenu.Torneo:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 240, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 264, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 288, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 378, 173, 20), Color.White);
                            break;
                        case MainMenu.Instrucciones:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 240, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 264, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 288, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 378, 173, 20), Color.White);
                            break;
                        case MainMenu.ExitGame:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 240, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 264, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 288, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 378, 173, 20), Color.Gold);
                            break;
                    }

                    #endregion

                    break;

                #region GameSelectMenu

                // Same background and row positions as the main menu, but with the event labels
                // from source y 310, 332 and 354 and Volver from 400. The second and third strips
                // are 180 pixels wide instead of 173.
                case Screen.GameSelect:
                    spriteBatch.Draw(mMainScreen, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height),
                                   Color.White);
                    switch (mGameMenuOption)
                    {
                        case GameMenu.CarreraSacos:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 310, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 180, 20), new Rectangle(4, 332, 180, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 180, 20), new Rectangle(4, 354, 180, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.White);

                            break;
                        case GameMenu.LanzamientoCd:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 310, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 180, 20), new Rectangle(4, 332, 180, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 180, 20), new Rectangle(4, 354, 180, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.White);
                            break;
                        case GameMenu.HackIt:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 310, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 180, 20), new Rectangle(4, 332, 180, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 180, 20), new Rectangle(4, 354, 180, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.White);
                            break;
                        case GameMenu.Volver:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 310, 173, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 180, 20), new Rectangle(4, 332, 180, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 180, 20), new Rectangle(4, 354, 180, 20), Color.White);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.Gold);
                            break;
                    }
                    break;
                #endregion

                #region PlayerMenu
                // Laid out like the other menus, with the three player-count strips at source y
                // 172, 194 and 216 and Volver at 400.
                case Screen.PlayerSelect:
                    spriteBatch.Draw(mMainScreen, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height),
                                   Color.White);
                    //Player Count
                    Color mandoColor = Color.White;
                    // All three count rows start White, so they are shown as choosable in a
                    // tournament and for CarreraSacos and LanzamientoCd.
                    Color mandoColor2 = Color.White;
                    Color mandoColor3 = Color.White;
                    // Graying applies only to Hackit as a single event. mandoColor tints the
                    // two-player row, mandoColor2 the three-player row and mandoColor3 the
                    // four-player row. The selected row is always drawn Gold, even when it would
                    // be gray. With 2 pads the player can still move onto PlayerThree and see it
                    // gold, but Enter then fails the pad check in Update and no event starts.
                    if (mMainMenuOption == MainMenu.PruebaIndividual && mGameMenuOption == GameMenu.HackIt)
                    {
                        //Por defecto ponemos a gris los que no se pueden elegir
                        mandoColor = Color.Gray;
                        mandoColor2 = Color.Gray;
                        mandoColor3 = Color.Gray;



                        //En funcion de los jugadores la paleta de colores se va rellenando
                        switch (numMandos)
                        {
                            // With 0 or 1 pads this Draw case rewrites mPlayerMenuOption every
                            // frame. A move made in one Update is undone by the following Draw,
                            // and a later confirm lands on Volver and returns to the main menu.
                            case 0:
                            case 1:
                                //Sin mandos suficientes solo se puede volver
                                mPlayerMenuOption = PlayerMenu.Volver;
                                break;
                            // Two pads enable only the two-player row, three enable the two- and
                            // three-player rows, and four enable all three.
                            case 2:
                                mandoColor = Color.White;
                                break;

                            case 3:

                                mandoColor = Color.White;
                                mandoColor2 = Color.White;
                                break;
                            case 4:

                                mandoColor = Color.White;
                                mandoColor2 = Color.White;
                                mandoColor3 = Color.White;
                                break;
                        }

                    }
                    // Volver is only ever drawn White or Gold; only the count rows take the
                    // per-row tint.
                    switch (mPlayerMenuOption)
                    {
                        case PlayerMenu.PlayerTwo:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 172, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 194, 173, 20), mandoColor2);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 216, 173, 20), mandoColor3);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.White);
                            break;
                        case PlayerMenu.PlayerThree:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 172, 173, 20), mandoColor);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 194, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 216, 173, 20), mandoColor3);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.White);
                            break;
                        case PlayerMenu.PlayerFour:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 172, 173, 20), mandoColor);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 194, 173, 20), mandoColor2);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 216, 173, 20), Color.Gold);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.White);
                            break;
                        case PlayerMenu.Volver:
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 173, 20), new Rectangle(4, 172, 173, 20), mandoColor);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 275, 173, 20), new Rectangle(4, 194, 173, 20), mandoColor2);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 173, 20), new Rectangle(4, 216, 173, 20), mandoColor3);
                            spriteBatch.Draw(mMainMenuOptions, new Rectangle(Window.ClientBounds.Width / 4 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 350, 173, 20), new Rectangle(4, 400, 173, 20), Color.Gold);
                            break;
                    }
                    break;
                #endregion

                #region Pause Menu Screen

                // Pause screen: the main background drawn in Gray dims it, then mMenu is centred
                // over it. At 1024x768 the panel's x is 512 minus half its width, and the option
                // strips start at x 412.
                case Screen.Menu:
                    spriteBatch.Draw(mMainScreen, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height),
                                     Color.Gray);
                    spriteBatch.Draw(mMenu, new Rectangle((Window.ClientBounds.Width / 2) - (mMenu.Width / 2), (Window.ClientBounds.Height / 2) - (mMenu.Height / 2), mMenu.Width, mMenu.Height),
                                     Color.White);
                    // The option strips are 250x50 and stacked 50 pixels apart. The first starts
                    // 200 pixels below the panel's top edge, since both use half the height minus
                    // half of mMenu's height.
                    switch (mCurrentMenuOption)
                    {
                        case MenuOptions.Resume:
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 200, 250, 50), new Rectangle(0, 0, 250, 50), Color.Gold);
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 250, 50), new Rectangle(0, 50, 250, 50), Color.White);
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 250, 50), new Rectangle(0, 100, 250, 50), Color.White);

                            break;
                        case MenuOptions.Inventory:
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 200, 250, 50), new Rectangle(0, 0, 250, 50), Color.White);
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 250, 50), new Rectangle(0, 50, 250, 50), Color.Gold);
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 250, 50), new Rectangle(0, 100, 250, 50), Color.White);
                            break;
                        case MenuOptions.ExitGame:
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 200, 250, 50), new Rectangle(0, 0, 250, 50), Color.White);
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 250, 250, 50), new Rectangle(0, 50, 250, 50), Color.White);
                            spriteBatch.Draw(mMenuOptions, new Rectangle(Window.ClientBounds.Width / 2 - 100, Window.ClientBounds.Height / 2 - mMenu.Height / 2 + 300, 250, 50), new Rectangle(0, 100, 250, 50), Color.Gold);
                            break;
                    }
                    break;
                #endregion

                #region Inventory Screen

                case Screen.Inventory:
                    spriteBatch.Draw(mInventoryScreen, new Rectangle(0, 0, Window.ClientBounds.Width, Window.ClientBounds.Height),
                                     Color.White);
                    break;

                #endregion

                #region InGame
                // The current event or the ranking draws itself while this method's Begin is still
                // open and before the End below.
                case Screen.Game:
                    mPrueba.Draw(gameTime);
                    break;
                #endregion
            }
            // Closes the single batch opened above, reached after every screen case.
            spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
