/*
 * Keeps four players' running scores in a lazily created singleton and also serves as the score
 * screen between games. Games add each round's points through actualizarPuntos, which records both
 * the round's gain and the running total, and Draw shows them per player. activar restarts the
 * screen's timer; Update then waits two seconds before a fresh Enter or Start press sets the flag
 * returned by isTestFinished. setSpriteBatch and LoadContent must be called before Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace MiroTro
{
    class Ranking : IPrueba
    {
        private static Ranking instance;

        private SpriteBatch sB;
        private GameWindow w;
        private bool pasar;

        private SpriteFont Font1;
        private Texture2D[] personajes = new Texture2D[4];

        private Texture2D fondoPuntuaciones;

        /// <summary>
        /// Running totals per player, indexed 0–3.
        /// </summary>
        public int[] puntuaciones = new int[4];
        /// <summary>
        /// Points from the latest round only; Draw subtracts them from the total to show the
        /// previous score.
        /// </summary>
        public int[] puntosConseguidos = new int[4];

        private float tiempoTotal = 0.0f;
        private bool mostrarPasar;

        /// <summary>
        /// Number of active players, 4 by default; games read it to decide which lanes play.
        /// </summary>
        public int numJugadores;

        public bool active = false;

        private bool mPrevEnter;
        private bool mPrevGamePad;

        /// <summary>
        /// When 0, Draw shows only totals instead of the previous + gained = total breakdown.
        /// </summary>
        public int sigPrueba;

        /// <summary>
        /// Creates the single instance on the first call, and later calls return the same object,
        /// so every screen shares these scores.
        /// </summary>
        public static Ranking getInstance()
        {
            if (instance == null)
            {
                instance = new Ranking();
            }

            return instance;
        }

        private Ranking()
        {
            for (int i = 0; i < 4; i++)
            {
                puntuaciones[i] = 0;
                puntosConseguidos[i] = 0;
            }

            numJugadores = 4;
            sigPrueba = 0;
        }

        /// <summary>
        /// Clears the scores only; numJugadores and sigPrueba keep their values.
        /// </summary>
        public void resetRanking()
        {
            for (int i = 0; i < 4; i++)
            {
                puntuaciones[i] = 0;
                puntosConseguidos[i] = 0;
            }
        }

        /// <summary>
        /// Expects at least four entries. Each entry overwrites that player's last-round points and
        /// is added to the running total.
        /// </summary>
        public void actualizarPuntos(int[] nuevosPuntos)
        {
            for (int i = 0; i < 4; i++)
            {
                puntosConseguidos[i] = nuevosPuntos[i];
                puntuaciones[i] += nuevosPuntos[i];
            }
        }

        public void Update(GameTime gameTime)
        {
            bool buttonPressed = Keyboard.GetState().IsKeyDown(Keys.Enter);

            GamePadState padState_1 = GamePad.GetState(PlayerIndex.One);
            GamePadState padState_2 = GamePad.GetState(PlayerIndex.Two);
            GamePadState padState_3 = GamePad.GetState(PlayerIndex.Three);
            GamePadState padState_4 = GamePad.GetState(PlayerIndex.Four);

            bool isStartOn = (padState_1.IsButtonDown(Buttons.Start) || padState_2.IsButtonDown(Buttons.Start) ||
                padState_3.IsButtonDown(Buttons.Start) || padState_4.IsButtonDown(Buttons.Start));

            tiempoTotal += gameTime.ElapsedGameTime.Milliseconds / 1000.0f;

            // The prompt appears only after more than two seconds since activar or construction.
            if (tiempoTotal > 2.0)
            {
                mostrarPasar = true;
            }

            if (mostrarPasar)
            {
                if (buttonPressed || isStartOn)
                {
                    // Passes only on a fresh press: neither Enter nor Start was down last frame.
                    if (!(mPrevEnter || mPrevGamePad))
                    {
                        this.pasar = true;
                    }
                }
            }

            // The previous-frame flags are refreshed every frame, even before the prompt appears.
            // A key still held from the previous screen therefore counts only after it is released
            // and pressed again.
            mPrevEnter = buttonPressed;
            mPrevGamePad = isStartOn;
        }

        /// <summary>
        /// Call this when the screen is shown. It restarts the two-second delay, hides the prompt
        /// and clears the finished flag, which otherwise stays true.
        /// </summary>
        public void activar()
        {
            tiempoTotal = 0.0f;
            mostrarPasar = false;
            this.pasar = false;
        }

        public void Draw(GameTime gameTime)
        {
            sB.Draw(fondoPuntuaciones, new Vector2(0, 0), null,
                Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.0f);

            //Dibujamos las puntuaciones de los cuatro jugadores
            for (int i = 0; i < 4; i++)
            {
                sB.Draw(personajes[i], new Vector2(150, 135+150*i), null,
                    Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.5f);

                // With a total of 25 and 10 gained last round, this reads "15 + 10 = 25".
                string score = (puntuaciones[i] - puntosConseguidos[i]) + " + " + puntosConseguidos[i] + " = " + puntuaciones[i];
                if (sigPrueba == 0)
                {
                    score = "" + puntuaciones[i];
                }

                // Using half the measured size as the origin centres the text on its point, at
                // scale 1.5, beside portraits spaced 150 px apart.
                Vector2 scoreOrigin = Font1.MeasureString(score) / 2;
                sB.DrawString(Font1, score, new Vector2(550, 180 + 150 * i), Color.Lime, 0, scoreOrigin, 1.5f, SpriteEffects.None, 0.5f);
            }

            if (mostrarPasar)
            {
                String pasarString = "Pulsa Start/Enter para continuar";
                Vector2 pasarOrigin = Font1.MeasureString(pasarString) / 2;
                sB.DrawString(Font1, pasarString, new Vector2(700, 700), Color.Yellow, 0, pasarOrigin, 0.5f, SpriteEffects.None, 1.0f);
            }
        }

        public void setSpriteBatch(SpriteBatch psB)
        {
            sB = psB;
        }

        public void setWindow(GameWindow pw)
        {
            w = pw;
        }

        public void LoadContent(ContentManager Content)
        {
            Font1 = Content.Load<SpriteFont>("SpriteFont2");
            fondoPuntuaciones = Content.Load<Texture2D>("puntuaciones");
            personajes[0] = Content.Load<Texture2D>("cuadradoPlayer1");
            personajes[1] = Content.Load<Texture2D>("cuadradoPlayer2");
            personajes[2] = Content.Load<Texture2D>("cuadradoPlayer3");
            personajes[3] = Content.Load<Texture2D>("cuadradoPlayer4");
        }

        public bool isTestFinished()
        {
            return pasar;
        }
    }
}
