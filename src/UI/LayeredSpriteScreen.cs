using Tellaro.GameStateManagement;
using Tellaro.Screens;

namespace Tellaro.UI
{
    /// <summary>
    /// Base of the sprite menus in Tellaro.UI, which read their input themselves.
    /// </summary>
    abstract class LayeredSpriteScreen : Screen
    {
        protected LayeredSpriteScreen(string contentManagerName) : base(contentManagerName)
        {
        }

        protected abstract void HandleInput(InputState inputState);
    }
}
