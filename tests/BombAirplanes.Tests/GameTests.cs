using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace BombAirplanes.Tests
{
    public class GameTests
    {
        static Phone StartGame()
        {
            var phone = new Phone();
            phone.Click("开始游戏");
            return phone;
        }

        [Fact]
        public void TapRevealsACellOnceAndCountsIt()
        {
            var phone = StartGame();

            phone.Tap(55 + 3 * 40 + 5, 85 + 7 * 40 + 5);
            var screen = phone.Screen();
            var lines = screen.Split('\n');
            var kind = lines[11].Split(' ')[0];
            Assert.Equal(kind + " 177,367", lines[11]);
            Assert.Equal("1", lines[2]);
            Assert.Equal(new[] { kind == "hit", kind == "body", kind == "nohit" }.Select(b => b ? "1" : "0"), new[] { lines[4], lines[6], lines[8] });

            // Tapping the same cell again, then x = 455 just right of the board and y = 84 just
            // above it, changes nothing.
            phone.Tap(55 + 3 * 40 + 39, 85 + 7 * 40 + 39);
            phone.Tap(455, 100);
            phone.Tap(100, 84);
            Assert.Equal(screen, phone.Screen());
        }

        [Fact]
        public void HittingTheThirdHeadWinsAndShowsTheWholeBoard()
        {
            var phone = StartGame();
            for (int board = 0; board < 100; board++)
            {
                for (int cell = 0; cell < 100 && !phone.Screen().EndsWith("win 270,500\nGamePage 0,0"); cell++)
                    phone.Tap(60 + cell % 10 * 40, 90 + cell / 10 * 40);
                var screen = phone.Screen();
                // Drops the first 11 lines and the win and page sprites, leaving one sprite per
                // cell, so a won board shows all 100 cells.
                var sprites = screen.Split('\n').Skip(11).SkipLast(2).ToList();
                Assert.Equal("3", screen.Split('\n')[4]);
                Assert.Equal(100, sprites.Select(s => s.Split(' ')[1]).Distinct().Count());
                Assert.Equal(new[] { "body 27", "hit 3", "nohit 70" }, sprites.GroupBy(s => s.Split(' ')[0]).Select(g => g.Key + " " + g.Count()).OrderBy(s => s));

                phone.Tap(60 + 9 * 40, 90 + 9 * 40);
                Assert.Equal(screen, phone.Screen());
                phone.Click("重新开始");
            }
        }

        [Fact]
        public void RestartStartsANewBoard()
        {
            var phone = StartGame();
            var start = phone.Screen();
            phone.Tap(60, 90);

            phone.Click("重新开始");
            Assert.Equal(start, phone.Screen());
        }

        [Fact]
        public void MissingContentShowsTheErrorPageUntilBack()
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Content", "SkyBackground.png");
            var phone = new Phone();
            // The file is moved only after launch, so it is the game page, not the menu, that
            // fails to load it; finally restores it for later tests.
            File.Move(file, file + ".away");
            try
            {
                phone.Click("开始游戏");
                Assert.Equal("ExceptionPage\n炸飞机\n出错了", phone.Screen());
            }
            finally
            {
                File.Move(file + ".away", file);
            }

            // The error page sits above the game page in the back stack.
            phone.Back();
            Assert.StartsWith("GamePage", phone.Screen());
            phone.Back();
            Assert.StartsWith("MainPage", phone.Screen());
        }

        [Fact]
        public void ServiceProviderChecksItsArguments()
        {
            var provider = new AppServiceProvider();
            Assert.Throws<ArgumentNullException>(() => provider.AddService(null, "service"));
            Assert.Throws<ArgumentNullException>(() => provider.AddService(typeof(string), null));
            // A service must be of the type it is added under.
            Assert.Throws<ArgumentException>(() => provider.AddService(typeof(int), "service"));
            Assert.Throws<ArgumentNullException>(() => provider.GetService(null));
            Assert.Throws<ArgumentNullException>(() => provider.RemoveService(null));

            provider.AddService(typeof(object), "service");
            Assert.Equal("service", provider.GetService(typeof(object)));
            provider.RemoveService(typeof(object));
            Assert.Throws<KeyNotFoundException>(() => provider.GetService(typeof(object)));
        }
    }
}
