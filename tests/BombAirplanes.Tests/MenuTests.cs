/*
 * Checks the menu through Phone: launch shows MainPage with the root frame as root visual, the
 * buttons open the instructions and the game, and Back walks the back stack and then closes the
 * app. The attribute below runs all test classes one at a time, since every Phone shares static
 * state and one test moves a content file.
 */
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BombAirplanes.Tests
{
    public class MenuTests
    {
        [Fact]
        public void LaunchShowsTheMainMenu()
        {
            var phone = new Phone();

            Assert.Equal("MainPage\n炸飞机\n炸飞机\n开始游戏\n游戏说明", phone.Screen());
            Assert.Same(phone.App.RootFrame, phone.App.RootVisual);
        }

        [Fact]
        public void MenuButtonsOpenHowtoAndGame()
        {
            var phone = new Phone();

            phone.Click("游戏说明");
            Assert.StartsWith("HowtoPage\n炸飞机\n游戏说明\n炸飞机是一种双人完成的纸笔游戏", phone.Screen());
            Assert.Contains("2. 飞机可朝向上下左右方向之一", phone.Screen());

            phone.Back();
            phone.Click("开始游戏");
            Assert.StartsWith("GamePage\n步数\n0\n沉\n0\n中\n0\n空\n0\n重新开始\n", phone.Screen());
        }

        [Fact]
        public void BackReturnsToTheMenuThenCloses()
        {
            var phone = new Phone();
            phone.Click("游戏说明");
            phone.Back();
            Assert.StartsWith("MainPage", phone.Screen());
            phone.Click("开始游戏");
            phone.Back();
            Assert.StartsWith("MainPage", phone.Screen());
            Assert.False(phone.Closed);

            phone.Back();
            Assert.True(phone.Closed);
        }
    }
}
