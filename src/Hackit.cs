/*
 * Runs a button-pressing race for up to four players. After a countdown of about four seconds,
 * each player must press the button icon shown in their quarter of the screen, and that button
 * changes at random every 0.5 to 2.5 seconds. Update finds fresh presses by comparing each pad
 * with the button states stored on the previous frame. It then raises or lowers each player's
 * charge and hands out finishing places in order. Draw renders backgrounds, icons, charge bars,
 * places and the countdown from the same per-player arrays, and once every place is filled the
 * points go to the shared Ranking.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;

namespace MiroTro
{
    class Hackit: IPrueba
    {
        private SpriteBatch spriteBatch;
        private GameWindow window;
        /// <summary>
        /// Backgrounds by screen quarter: 0 top-left, 1 top-right, 2 bottom-left, 3 bottom-right.
        /// The player arrays use the same seat order.
        /// </summary>
        private Texture2D[] fondos = new Texture2D[4];
        private Texture2D botonA, botonB, botonX, botonY, barraRelleno;
        private Vector2 posicionFondo = new Vector2(0, 0);
        /// <summary>
        /// Per player, the button to press now, as 0 to 3 in the order A, B, X, Y. obtImagen and
        /// both input checks use this order.
        /// </summary>
        private int[] lBotonAct = new int[4];
        /// <summary>
        /// Per player, the seconds left until the target button is chosen again.
        /// </summary>
        private float[] lCambios = new float[4];
        /// <summary>
        /// Per player charge, kept between 0 and 1000. Going past 1000 finishes the player.
        /// </summary>
        private float[] lCarga = new float[4];
        private Vector2[] lPosiciones = new Vector2[4];
        private Vector2[] lPosBarra = new Vector2[4];
        /// <summary>
        /// Next finishing place to hand out, starting at 1. Once it passes the player count, the
        /// race is over and scoring runs.
        /// </summary>
        private int sigPos = 1;

        private bool gameFinished;

        private Ranking mRanking;

        private bool cuentaAtras = true;
        /// <summary>
        /// Digit the countdown shows. It is recomputed from tiempoTotal on every frame.
        /// </summary>
        private int numCuentaAtras = 4;
        private Texture2D numeros;
        /// <summary>
        /// Players whose bar has filled. They take no more input and get no new buttons.
        /// </summary>
        private bool[] hacked;
        /// <summary>
        /// Finishing place per player, or 0 while the player has no place. Draw overlays the place
        /// digit for any nonzero value, and puntuar turns the place into points.
        /// </summary>
        private int[] finalPos;
        /// <summary>
        /// Per player, the pad state of A, B, X and Y on the previous frame, so a button that is
        /// held counts only once. The inner arrays are created in LoadContent, so Update needs
        /// LoadContent to have run first.
        /// </summary>
        private bool[][] lBotAntPulsados = new bool[4][];

        /// <summary>
        /// Seconds since the first Update; it drives the countdown.
        /// </summary>
        private float tiempoTotal;

        public Hackit(SpriteBatch sB, GameWindow w)
        {
            mRanking = Ranking.getInstance();

            this.spriteBatch = sB;
            this.window = w;
            gameFinished = false;

            hacked = new bool[4];
            finalPos = new int[4];
            for (int i = 0; i < 4; i++)
            {
                // Zero marks a seat that has no place yet.
                finalPos[i] = 0;
            }
        }

        /// <summary>
        /// Any value other than 0, 1 or 2 falls through to the Y texture.
        /// </summary>
        public Texture2D obtImagen(int num)
        {
            if (num == 0)
            {
                return botonA;
            }
            if (num == 1)
            {
                return botonB;
            }
            if (num == 2)
            {
                return botonX;
            }
            return botonY;
        }

        public void Update(GameTime gameTime)
        {
            // Only the millisecond component of the frame time is used, converted to seconds.
            float elapsedTime = gameTime.ElapsedGameTime.Milliseconds / 1000f;

            tiempoTotal += elapsedTime;
            // Truncation gives 4 during the first second, then 3, 2 and 1. For example, at 2.3 s,
            // 5 - 2.3 = 2.7 becomes 2. After 4 s the value drops below 1 and the countdown ends
            // for good, because cuentaAtras is never set back to true.
            numCuentaAtras = (int)(5f - tiempoTotal);
            if (numCuentaAtras < 1)
            {
                cuentaAtras = false;
            }

            if (!cuentaAtras)
            {
                // The race runs while places remain. sigPos starts at 1, so with three players the
                // race ends once sigPos reaches 4.
                if (sigPos < mRanking.numJugadores + 1)
                {
                    for (int i = 0; i < mRanking.numJugadores; i++)
                    {
                        if (!hacked[i])
                        {
                            // Both checks must read lBotAntPulsados before it is overwritten
                            // below. If the order were swapped, every press would look held and
                            // would never count.
                            bool pulsado = comprobarPulsacionCorrecta(i, lBotonAct[i]);
                            bool mal = comprobarPulsacionIncorrecta(i, lBotonAct[i]);

                            PlayerIndex player = PlayerIndex.One;
                            switch (i)
                            {
                                case 0:
                                    player = PlayerIndex.One;
                                    break;
                                case 1:
                                    player = PlayerIndex.Two;
                                    break;
                                case 2:
                                    player = PlayerIndex.Three;
                                    break;
                                case 3:
                                    player = PlayerIndex.Four;
                                    break;
                            }
                            lBotAntPulsados[i][0] = GamePad.GetState(player).IsButtonDown(Buttons.A);
                            lBotAntPulsados[i][1] = GamePad.GetState(player).IsButtonDown(Buttons.B);
                            lBotAntPulsados[i][2] = GamePad.GetState(player).IsButtonDown(Buttons.X);
                            lBotAntPulsados[i][3] = GamePad.GetState(player).IsButtonDown(Buttons.Y);

                            // A correct press scores only when no wrong button was freshly pressed
                            // in the same frame. Any fresh wrong press costs 10, clamped at 0, and
                            // two wrong presses in one frame still cost only 10.
                            if (pulsado && !mal)
                            {
                                lCarga[i] += 5;
                            }
                            else if (mal)
                            {
                                lCarga[i] -= 10;
                                if (lCarga[i] < 0)
                                {
                                    lCarga[i] = 0;
                                }
                            }
                            // Going past 1000 takes the next place. Otherwise, when only the last
                            // place remains, the first unfinished player reached in this loop
                            // takes it without filling the bar. With one player, this happens on
                            // the first frame after the countdown.
                            if (lCarga[i] > 1000)
                            {
                                hacked[i] = true;
                                lCarga[i] = 1000;

                                finalPos[i] = sigPos;
                                sigPos++;
                            }
                            else if (sigPos == mRanking.numJugadores)
                            {
                                finalPos[i] = sigPos;
                                sigPos++;
                            }
                        }
                    }

                    // Timers run for all four seats, not only for active players. Next(0, 4)
                    // yields 0 to 3, and the new delay lies between 0.5 and 2.5 seconds.
                    Random aleatorio = new Random();
                    for (int i = 0; i < 4; i++)
                    {
                        if (!hacked[i])
                        {
                            lCambios[i] -= elapsedTime;

                            if (lCambios[i] < 0)
                            {
                                lBotonAct[i] = aleatorio.Next(0, 4);
                                lCambios[i] = 0.5f + (float)aleatorio.NextDouble() * 2;
                            }
                        }
                    }
                }
                else
                {
                    // Blocks the calling thread for two seconds, then scores; puntuar is what sets
                    // gameFinished.
                    Thread.Sleep(2000);
                    puntuar();
                }
            }
        }

        /// <summary>
        /// Returns true only on a fresh press, where the target button is down now and was up on
        /// the previous frame. pulsadoAnt holds the negated previous state, so it is true when the
        /// button was up.
        /// </summary>
        public bool comprobarPulsacionCorrecta(int jugador, int boton)
        {
            PlayerIndex player = PlayerIndex.One;
            switch (jugador)
            {
                case 0:
                    player = PlayerIndex.One;
                    break;
                case 1:
                    player = PlayerIndex.Two;
                    break;
                case 2:
                    player = PlayerIndex.Three;
                    break;
                case 3:
                    player = PlayerIndex.Four;
                    break;
            }
            bool pulsadoAnt = !lBotAntPulsados[jugador][boton];
            bool pulsado = false;
            switch (boton)
            {
                case 0:
                    pulsado = GamePad.GetState(player).IsButtonDown(Buttons.A);
                    break;
                case 1:
                    pulsado = GamePad.GetState(player).IsButtonDown(Buttons.B);
                    break;
                case 2:
                    pulsado = GamePad.GetState(player).IsButtonDown(Buttons.X);
                    break;
                case 3:
                    pulsado = GamePad.GetState(player).IsButtonDown(Buttons.Y);
                    break;
            }
            if (pulsado)
            {
                return pulsadoAnt;
            }
            return false;
        }

        /// <summary>
        /// True when any of the three non-target buttons went from up to down since the previous
        /// frame. Holding a wrong button down therefore costs only once.
        /// </summary>
        public bool comprobarPulsacionIncorrecta(int jugador, int boton)
        {
            PlayerIndex player = PlayerIndex.One;
            switch (jugador)
            {
                case 0:
                    player = PlayerIndex.One;
                    break;
                case 1:
                    player = PlayerIndex.Two;
                    break;
                case 2:
                    player = PlayerIndex.Three;
                    break;
                case 3:
                    player = PlayerIndex.Four;
                    break;
            }
            bool pulsadoMal = false;
            switch (boton)
            {
                case 0:
                    pulsadoMal = ((GamePad.GetState(player).IsButtonDown(Buttons.B) && !lBotAntPulsados[jugador][1]) || (GamePad.GetState(player).IsButtonDown(Buttons.X) && !lBotAntPulsados[jugador][2]) || (GamePad.GetState(player).IsButtonDown(Buttons.Y) && !lBotAntPulsados[jugador][3]));
                    break;
                case 1:
                    pulsadoMal = ((GamePad.GetState(player).IsButtonDown(Buttons.A) && !lBotAntPulsados[jugador][0]) || (GamePad.GetState(player).IsButtonDown(Buttons.X) && !lBotAntPulsados[jugador][2]) || (GamePad.GetState(player).IsButtonDown(Buttons.Y) && !lBotAntPulsados[jugador][3]));
                    break;
                case 2:
                    pulsadoMal = ((GamePad.GetState(player).IsButtonDown(Buttons.B) && !lBotAntPulsados[jugador][1]) || (GamePad.GetState(player).IsButtonDown(Buttons.A) && !lBotAntPulsados[jugador][0]) || (GamePad.GetState(player).IsButtonDown(Buttons.Y) && !lBotAntPulsados[jugador][3]));
                    break;
                case 3:
                    pulsadoMal = ((GamePad.GetState(player).IsButtonDown(Buttons.B) && !lBotAntPulsados[jugador][1]) || (GamePad.GetState(player).IsButtonDown(Buttons.X) && !lBotAntPulsados[jugador][2]) || (GamePad.GetState(player).IsButtonDown(Buttons.A) && !lBotAntPulsados[jugador][0]));
                    break;
            }
            return pulsadoMal;
        }
        public void Draw(GameTime gameTime)
        {
            // Draws the 2x2 grid of backgrounds in steps of 513 px per column and 383 px per row.
            // The index j * 2 + i puts seat 1 top-right and seat 2 bottom-left.
            for (int i = 0; i < 2; i++)
            {
                for (int j = 0; j < 2; j++)
                {
                    spriteBatch.Draw(fondos[j * 2 + i], new Vector2(i * 513, 383 * j), null, Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
                
                    if (finalPos[i + j * 2] != 0)
                    {
                        // Each place digit is a 200 px wide cell in the numeros strip, at cell
                        // finalPos - 1. Second place, for example, reads from x = 200.
                        spriteBatch.Draw(numeros, new Vector2(i * 513, 383 * j), new Rectangle(((int)(finalPos[i+j*2] - 1)) * 200, 0, 200, 200), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.99f);
                    }
                }
            }

            for (int i = 0; i < mRanking.numJugadores; i++)
            {
                PlayerIndex player = PlayerIndex.One;
                switch (i)
                {
                    case 0:
                        player = PlayerIndex.One;
                        break;
                    case 1:
                        player = PlayerIndex.Two;
                        break;
                    case 2:
                        player = PlayerIndex.Three;
                        break;
                    case 3:
                        player = PlayerIndex.Four;
                        break;
                }
                // Seats whose pad is disconnected show no icon or bar.
                if (GamePad.GetState(player).IsConnected)
                {
                    spriteBatch.Draw(obtImagen(lBotonAct[i]), lPosiciones[i], null, Color.White, 0, new Vector2(0, 0), 1.5f, SpriteEffects.None, 0.5f);
                    // The bar width scales the charge to 211 px. A charge of 500 gives (500 /
                    // 1000) * 211 = 105.5, which is cut to 105.
                    spriteBatch.Draw(barraRelleno, lPosBarra[i], new Rectangle(0, 0, (int)((lCarga[i] / 1000) * 211), 28), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0.9f);
                }
            }

            if (cuentaAtras)
            {
                // Shows the current countdown digit at three times its size, placed from the
                // window's client size and the strip's size. Cell numCuentaAtras - 1 picks the
                // digits 4 down to 1.
                spriteBatch.Draw(numeros, new Vector2(window.ClientBounds.Width / 2f - numeros.Width * 3 / 8f, window.ClientBounds.Height / 2f - numeros.Height * 3 / 2f), new Rectangle((numCuentaAtras - 1) * 200, 0, 200, 200), Color.White, 0, new Vector2(0, 0), 3, SpriteEffects.None, 1);
            }
        }

        /// <summary>
        /// Must run before Update, because it allocates the previous-state arrays and picks each
        /// seat's first button and change timer.
        /// </summary>
        public void LoadContent(ContentManager Content)
        {
            fondos[0] = Content.Load<Texture2D>("calabazaH");
            fondos[1] = Content.Load<Texture2D>("mexicanoH");
            fondos[2] = Content.Load<Texture2D>("caballoH");
            fondos[3] = Content.Load<Texture2D>("pirataH");

            botonA = Content.Load<Texture2D>("botonA");
            botonB = Content.Load<Texture2D>("botonB");
            botonX = Content.Load<Texture2D>("botonX");
            botonY = Content.Load<Texture2D>("botonY");

            barraRelleno = Content.Load<Texture2D>("relleno");
            numeros = Content.Load<Texture2D>("numeros");
            Random aleatorio = new Random();

            for (int i = 0; i < 4; i++)
            {
                lBotonAct[i] = aleatorio.Next(0, 4);
            }
            for (int i = 0; i < 4; i++)
            {
                lCambios[i] = 0.5f + (float)aleatorio.NextDouble() * 2;
            }
            
            // Seats 0 and 2 sit on the left, 1 and 3 on the right, and 0 and 1 on top, which
            // matches the background grid in Draw.
            for (int i = 0; i < 4; i++)
            {
                if (i == 0)
                {
                    lPosiciones[i] = new Vector2(324, 235);
                    lPosBarra[i] = new Vector2(266, 128);
                }
                if (i == 2)
                {
                    lPosiciones[i] = new Vector2(324, 615);
                    lPosBarra[i] = new Vector2(266, 511);
                }
                if (i == 1)
                {
                    lPosiciones[i] = new Vector2(834, 235);
                    lPosBarra[i] = new Vector2(779, 128);
                }
                if (i == 3)
                {
                    lPosiciones[i] = new Vector2(834, 615);
                    lPosBarra[i] = new Vector2(779, 511);
                }

                // Every bar starts empty. Finishing needs a charge strictly above 1000, so 201
                // correct presses finish a player who makes no mistakes.
                lCarga[i] = 0;
                lBotAntPulsados[i] = new bool[4];
                for (int j = 0; j < 4; j++)
                {
                    lBotAntPulsados[i][j] = false;
                }
            }
        }

        private void puntuar()
        {
            // Places 1, 2 and 3 earn 15, 10 and 5 points, while fourth place and unplaced seats
            // earn 0. All four entries are sent, whatever the player count.
            int[] puntosJugadores = new int[4];

            for (int i = 0; i < 4; i++)
            {
                switch (finalPos[i])
                {
                    case 1: puntosJugadores[i] = 15;
                        break;
                    case 2: puntosJugadores[i] = 10;
                        break;
                    case 3: puntosJugadores[i] = 5;
                        break;
                    default: puntosJugadores[i] = 0;
                        break;
                }
            }

            mRanking.actualizarPuntos(puntosJugadores);

            gameFinished = true;
        }

        /// <summary>
        /// True once puntuar has passed the points to the ranking.
        /// </summary>
        public bool isTestFinished() { return gameFinished; }
    }
    
}
