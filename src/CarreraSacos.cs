/*
 * Runs a four-lane sack race. LoadContent builds one Saltador per lane, each with its own key and
 * sprite. Update first plays a countdown of about four seconds, then advances the active jumpers
 * and hands out finishing places in order through sigPos. Draw paints each lane's background,
 * tinted frame and jumper, plus the countdown digit. Once every active player has a place, the
 * race sleeps two seconds and turns the places into points in the shared Ranking singleton, which
 * also supplies the number of active players. LoadContent must run before Update or Draw, because
 * the jumper array is empty until then.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Threading;

namespace MiroTro
{
    class CarreraSacos : IPrueba
    {
        private SpriteBatch spriteBatch;
        private GameWindow window;

        private Vector2 spritePosition = new Vector2(0, 0);
        private Texture2D myTexture;
        private Texture2D myTexture2;
        private Texture2D myTexture3;
        private Texture2D myTexture4;

        private Texture2D marco;

        /// <summary>
        /// One jumper per lane, indexed 0–3 by lane and filled in LoadContent; only the first
        /// numJugadores entries are updated.
        /// </summary>
        Saltador[] lSaltadores = new Saltador[4];

        SpriteFont Font1;

        bool testFinished;

        /// <summary>
        /// Next finishing place to hand out, 1-based. It reaches numJugadores + 1 once every active
        /// player is placed, and that triggers scoring.
        /// </summary>
        int sigPos = 1;

        /// <summary>
        /// Seconds accumulated since the first Update; it drives both the countdown and each
        /// jumper's hop timing.
        /// </summary>
        private float tiempoTotal = 0.0f;
        private bool cuentaAtras = true;
        /// <summary>
        /// Countdown digit to show, 1–4; Draw uses it to pick a 200-px cell in the numbers sheet.
        /// </summary>
        private int numCuentaAtras = 4;
        private Texture2D numeros;

        /// <summary>
        /// Shared singleton: its numJugadores limits which lanes play, and puntuar writes the
        /// results into it.
        /// </summary>
        Ranking mRanking;

        public CarreraSacos(SpriteBatch sB, GameWindow w)
        {
            spriteBatch = sB;
            window = w;
            mRanking = Ranking.getInstance();
        }

        public void LoadContent(ContentManager Content)
        {
            marco = Content.Load<Texture2D>("marcoSaltar");
            myTexture = Content.Load<Texture2D>("cementerio");
            myTexture4 = Content.Load<Texture2D>("barco");
            myTexture3 = Content.Load<Texture2D>("mexicano");
            myTexture2 = Content.Load<Texture2D>("oeste");
            Font1 = Content.Load<SpriteFont>("SpriteFont1");
            Texture2D pSprite = Content.Load<Texture2D>("saco");
            Texture2D barraSprite = Content.Load<Texture2D>("barraSalto");
            Texture2D indicadorSprite = Content.Load<Texture2D>("indicador");
            numeros = Content.Load<Texture2D>("numeros");

            // Lanes are numbered 1–4. Every lane shares the bar and indicator textures, and lanes
            // 2–4 replace the default key Q and the first body sprite with their own (Z, P, M).
            for (int i = 1; i <= 4; i++)
            {
                Keys boton = Keys.Q;

                if (i == 2)
                {
                    boton = Keys.Z;
                    pSprite = Content.Load<Texture2D>("saco2");
                }
                else if (i == 3)
                {
                    boton = Keys.P;
                    pSprite = Content.Load<Texture2D>("saco3");
                }
                else if (i == 4)
                {
                    boton = Keys.M;
                    pSprite = Content.Load<Texture2D>("saco4");
                }

                // The 1-based lane number fixes the jumper's vertical lane and its gamepad index.
                lSaltadores[i - 1] = new Saltador(i, pSprite, barraSprite, indicadorSprite, boton, window, numeros);
            }
        }

        public void Update(GameTime gameTime)
        {
            // Uses the milliseconds component of the frame's elapsed time, converted to seconds.
            float tiempoPasado = gameTime.ElapsedGameTime.Milliseconds / 1000.0f;
            tiempoTotal += tiempoPasado;
            // Truncation gives 4 for most of the first second, then 3, 2 and 1. Once tiempoTotal
            // passes 4.0, 5 - t drops below 1 and the cast yields 0, which ends the countdown; it
            // never restarts.
            this.numCuentaAtras = (int) (5 - this.tiempoTotal);

            if (numCuentaAtras < 1)
            {
                this.cuentaAtras = false;
            }

            if (!cuentaAtras)
            {
                // All active players have places, so the thread blocks for two seconds with the
                // result on screen, and then points are awarded.
                if (sigPos == mRanking.numJugadores+1)
                {
                    Thread.Sleep(2000);
                    puntuar();
                }
                else
                {
                    for (int i = 0; i < mRanking.numJugadores; i++)
                    {
                        // Each jumper is updated before the checks, so one that crosses the line
                        // this frame gets its place in the same frame.
                        lSaltadores[i].Update(tiempoPasado, tiempoTotal);
                        if (lSaltadores[i].terminado && lSaltadores[i].posicionMeta == 0)
                        {
                            lSaltadores[i].posicionMeta = sigPos;
                            sigPos++;
                        }
                        else if (!lSaltadores[i].terminado && lSaltadores[i].posicionMeta == 0 && sigPos == mRanking.numJugadores)
                        {
                            lSaltadores[i].posicionMeta = sigPos;
                            lSaltadores[i].terminado = true;
                            sigPos++;
                        }
                    }
                }
            }
        }

        public void Draw(GameTime gameTime)
        {
            // All four lane backgrounds and frames are drawn whatever the player count. Each lane
            // is a quarter of the window height, so lane i starts at i * Height/4.
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    // Background at depth 0.1 and tinted frame at 0.2; the frame colour marks the
                    // lane.
                    case 0: spriteBatch.Draw(myTexture, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.1f);
                        spriteBatch.Draw(marco, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.Red, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.2f);
                        lSaltadores[i].Draw(spriteBatch);
                        break;
                    case 1:
                        spriteBatch.Draw(myTexture3, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                         Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.1f);
                        spriteBatch.Draw(marco, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.Blue, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.2f);
                        lSaltadores[i].Draw(spriteBatch);
                        break;
                    case 2: spriteBatch.Draw(myTexture2, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.1f);
                        spriteBatch.Draw(marco, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.Yellow, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.2f);
                        // Lane 3 (index 2) draws its jumper only with at least three players, and
                        // lane 4 only with four; lanes 1 and 2 always draw theirs.
                        if (mRanking.numJugadores - 1 >= 2)
                        {
                            lSaltadores[i].Draw(spriteBatch);
                        }
                        break;
                    case 3: 
                        spriteBatch.Draw(myTexture4, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.1f);
                        spriteBatch.Draw(marco, new Vector2(spritePosition.X, spritePosition.Y + i * (window.ClientBounds.Height / 4)), null,
                        Color.Green, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.2f);
                        if (mRanking.numJugadores - 1 >= 3)
                        {
                            lSaltadores[i].Draw(spriteBatch);
                        }
                        break;
                }
            }

            if (this.cuentaAtras)
            {
                // Picks the 200×200 cell at (numCuentaAtras - 1) * 200, so digit 4 reads x = 600,
                // and draws it at 3× scale. For a sheet 200 px tall, the offset Height*3/2 = 300
                // centres the 600-px digit vertically. An 800-px, four-cell sheet likewise gives
                // Width*3/8 = 300 horizontally.
                spriteBatch.Draw(numeros, new Vector2((window.ClientBounds.Width / 2) - (numeros.Width *3 / 8), (window.ClientBounds.Height / 2) - numeros.Height*3/2), new Rectangle((numCuentaAtras-1) * 200, 0, 200, 200), Color.White, 0, new Vector2(0, 0), 3.0f, SpriteEffects.None, 1.0f);
            }
        }

        private void puntuar()
        {
            // Places 1–3 earn fixed 15, 10 and 5 points. Fourth place and lanes with no place
            // (posicionMeta 0, as in inactive lanes) earn 0, so places 2, 1, 4, 3 give 10, 15, 0,
            // 5.
            int[] puntos = new int[4];

            for (int i = 0; i < 4; i++)
            {
                switch (lSaltadores[i].posicionMeta)
                {
                    case 1 :
                        puntos[i] = 15;
                        break;
                    case 2:
                        puntos[i] = 10;
                        break;
                    case 3:
                        puntos[i] = 5;
                        break;
                    default:
                        puntos[i] = 0;
                        break;
                }
            }

            mRanking.actualizarPuntos(puntos);
            // Set only after the scores are in Ranking, so the caller can move on once the results
            // are recorded.
            this.testFinished = true;
        }

        public bool isTestFinished()
        {
            return testFinished;
        }
    }
}
