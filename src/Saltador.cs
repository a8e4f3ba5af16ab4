/*
 * Models one player's jumper in a lane. While the jumper is idle, an indicator sweeps back and
 * forth along a timing bar, and a fresh press launches a one-second hop whose forward speed
 * depends on how close the indicator was to the bar's centre. Each hop moves the sprite up, then
 * down and forward; afterwards the indicator is moved and its speed changed at random. Crossing
 * near the window's right edge sets terminado, after which the race writes posicionMeta and Draw
 * shows it as a digit. Input comes from the lane's gamepad if it was connected at construction,
 * otherwise from the lane's key.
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
    class Saltador
    {
        /// <summary>
        /// True during a hop. Finishing does not clear it, so a jumper that finishes mid-hop keeps
        /// the grey bar and hidden indicator.
        /// </summary>
        public bool saltando = false;
        private bool barraHaciaDerecha = true;
        /// <summary>
        /// Pixels added to X on each Update call during a hop, from 0 to 0.5.
        /// </summary>
        private float velocidadSalto;

        /// <summary>
        /// The tiempoTotal value when the current hop began.
        /// </summary>
        public float momentoSalto = 0.0f;
        private float tiempoAire = 1.0f;

        private Vector2 posicion = new Vector2(0, 0);
        private Vector2 posicionBarra = new Vector2(5, 180);
        private Vector2 posicionIndicador = new Vector2(5, 178);

        Texture2D sprite;
        Texture2D barra;
        Texture2D indicador;
        Texture2D numeros;
        GameWindow window;

        /// <summary>
        /// Indicator sweep speed in pixels per second; it starts at 250 and is re-rolled after each
        /// hop.
        /// </summary>
        private float velocidad = (250);

        Rectangle[] frames;
        int currentFrame;

        private int numJugador;

        public bool terminado = false;

        /// <summary>
        /// Finishing place, 1-based, assigned by the race; 0 means not yet placed.
        /// </summary>
        public int posicionMeta = 0;

        public Keys boton = Keys.None;
        PlayerIndex padIndex;
        /// <summary>
        /// Decided once in the constructor; a pad connected later is not used.
        /// </summary>
        bool usePad = false;

        KeyboardState mPreviousKeyboardState;
        GamePadState mPreviousGamePadState;

        public Saltador(int numJugador, Texture2D pSprite, Texture2D barraD, Texture2D indicadorD, Keys pBoton, GameWindow w, Texture2D num)
        {
            frames = new Rectangle[3];
            this.numJugador = numJugador;
            this.sprite = pSprite;

            for (int i = 0; i < 3; i++)
            {
                // Three cells, each 327 px wide, side by side: idle (0), rising (1) and falling
                // (2).
                frames[i] = new Rectangle((i*327), 0, 327, sprite.Height);
            }
            this.window = w;
            currentFrame = 0;

            // Lanes are a quarter of the window height apart; with a 720-px window, player 3
            // starts at y = 60 + 180 * 2 = 420.
            posicion = new Vector2(20, 60+  (window.ClientBounds.Height / 4) * (numJugador - 1));

            barra = barraD;
            indicador = indicadorD;

            posicionBarra = new Vector2(5, 177 + (window.ClientBounds.Height / 4) * (numJugador - 1));
            posicionIndicador = new Vector2(5, 175 + (window.ClientBounds.Height / 4) * (numJugador - 1));

            this.boton = pBoton;

            this.numeros = num;
            // A numJugador outside 1–4 leaves padIndex at its default value, PlayerIndex.One.
            switch (numJugador)
            {
                case 1: padIndex = PlayerIndex.One;
                    break;
                case 2:
                    padIndex = PlayerIndex.Two;
                    break;
                case 3:
                    padIndex = PlayerIndex.Three;
                    break;
                case 4:
                    padIndex = PlayerIndex.Four;
                    break;
            }

            // Seeding the previous state stops a button already held at creation from counting as
            // a press.
            if (GamePad.GetState(padIndex).IsConnected)
            {
                usePad = true;
                mPreviousGamePadState = GamePad.GetState(padIndex);
            }
            else
            {
                mPreviousKeyboardState = Keyboard.GetState();
            }
        }

        public void Update(float tiempoPasado, float tiempoTotal)
        {
            // Input is read even after finishing, so the previous state stays current.
            bool buttonPressed = false;
            if (usePad)
            {
                GamePadState currentGamePadState = GamePad.GetState(padIndex);
                // A press counts only on the frame the button goes down, so holding it launches
                // just one hop.
                buttonPressed = currentGamePadState.IsButtonDown(Buttons.A) && !mPreviousGamePadState.IsButtonDown(Buttons.A);
                this.mPreviousGamePadState = currentGamePadState;
            }
            else
            {
                KeyboardState currentKeyboardState = Keyboard.GetState();
                buttonPressed = (currentKeyboardState.IsKeyDown(boton)) && !mPreviousKeyboardState.IsKeyDown(boton);
                this.mPreviousKeyboardState = currentKeyboardState;
            }

            if (!terminado)
            {
                if (!saltando)
                {
                    if (buttonPressed)
                    {
                        // Indicator X runs from 5 to 255 with its centre at 130. X = 130 gives
                        // factor 1 and speed 0.5; X = 192.5 gives 1 - 62.5/125 = 0.5 and speed
                        // 0.25; either end gives 0, a hop that goes nowhere.
                        float velocidadFactor = 1 - (Math.Abs(posicionIndicador.X-5 - 125) / 125);
                        float velocidadMaxima = 0.5f;
                        this.velocidadSalto = velocidadMaxima * velocidadFactor;
                        saltando = true;
                        momentoSalto = tiempoTotal;
                    }
                    else
                    {
                        // Bounces between 5 and 255, clamping on overshoot and reversing
                        // direction.
                        if (barraHaciaDerecha)
                        {
                            posicionIndicador.X += tiempoPasado * velocidad;
                            if (posicionIndicador.X >= 255)
                            {
                                posicionIndicador.X = 255;
                                this.barraHaciaDerecha = false;
                            }
                        }
                        else
                        {
                            posicionIndicador.X -= tiempoPasado * velocidad;
                            if (posicionIndicador.X <= 5)
                            {
                                posicionIndicador.X = 5;
                                this.barraHaciaDerecha = true;
                            }
                        }
                    }
                }
                else
                {
                    // On landing, the jumper returns to the lane's baseline Y and idle frame, then
                    // re-rolls the indicator position in 5–254 and the sweep speed in 300–599
                    // px/s.
                    if (momentoSalto + tiempoAire <= tiempoTotal)
                    {
                        saltando = false;
                        currentFrame = 0;
                        posicion.Y = 60 + (window.ClientBounds.Height/4)*(numJugador -1);
                        Random rnd = new Random();
                        posicionIndicador.X = rnd.Next(5, 255);
                        velocidad = rnd.Next(300, 600);
                    }
                    else
                    {
                        // Rises 1 px per Update in the first half-second and falls 1 px per Update
                        // in the second, so the height reached depends on frame count; landing
                        // resets Y anyway.
                        if (tiempoTotal - momentoSalto <= tiempoAire / 2)
                        {
                            currentFrame = 1;
                            posicion.Y = posicion.Y - 1;
                        }
                        else
                        {
                            currentFrame = 2;
                            posicion.Y = posicion.Y + 1;
                        }

                        // Forward movement is applied once per call and is not scaled by
                        // tiempoPasado.
                        posicion.X = posicion.X + velocidadSalto;
                    }

                    // Checked only while hopping, since X changes nowhere else; being 150 px short
                    // of the right edge counts as the finish.
                    if (posicion.X > window.ClientBounds.Width - 150)
                    {
                        this.terminado = true;
                        currentFrame = 0;
                        posicion.Y = 60 + (window.ClientBounds.Height/4)*(numJugador -1);
                    }
                }
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // The bar is white while the indicator sweeps and grey during a hop.
            if (!saltando)
            {
                spriteBatch.Draw(barra, posicionBarra, null,
                 Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.5f);
            }
            else
            {
                spriteBatch.Draw(barra, posicionBarra, null,
                 Color.Gray, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 0.5f);
            }

            // Current animation cell, drawn at 0.3 scale.
            spriteBatch.Draw(sprite, posicion, frames[currentFrame],
                Color.White, 0, new Vector2(0, 0), 0.3f, SpriteEffects.None, 1.0f);

            if (!saltando)
            {
                spriteBatch.Draw(indicador, posicionIndicador, null,
                 Color.White, 0, new Vector2(0, 0), 1.0f, SpriteEffects.None, 1.0f);
            }

            if(terminado){
                // Shows the place digit from the shared numbers sheet, cell (posicionMeta - 1) *
                // 200, at half scale 60 px above the sprite; place 2 reads x = 200.
                spriteBatch.Draw(numeros, new Vector2(posicion.X, posicion.Y - 60), new Rectangle((posicionMeta-1) * 200, 0, 200, 200), Color.White, 0, new Vector2(0, 0), 0.5f, SpriteEffects.None, 1.0f);
            }
        }
    }
}
