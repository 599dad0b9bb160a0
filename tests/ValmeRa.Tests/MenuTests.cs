using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ValmeRa.Tests
{
    [Collection("game")]
    public class MenuTests
    {
        readonly GameFixture game;

        public MenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void StartOnTheTitleScreenLeadsToTheMainMenu()
        {
            game.Reset();
            game.Press(Buttons.Start);
            Assert.Equal("mainmenu", game.Do(g => g.Menus.CurrentMenu));
            Assert.Equal(2, game.Do(g => g.DeviceHander.GotDevice));
        }
    }
}
