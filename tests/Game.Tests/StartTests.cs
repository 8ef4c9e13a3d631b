using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartRunsCommandsAndQuits()
        {
            using var player = new Player();
            string output = player.Run("wait 1", "quit");
            Assert.Contains("> wait 1", output);
            Assert.Equal(0, player.ExitCode);
        }
    }
}
