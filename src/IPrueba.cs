/*
 * Contract for each game screen: load assets, update and draw each frame, and report completion.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace MiroTro
{
    interface IPrueba
    {
        void Update(GameTime gameTime);
        void Draw(GameTime gameTime);
        void LoadContent(ContentManager Content);
        
        bool isTestFinished();
    }
}
