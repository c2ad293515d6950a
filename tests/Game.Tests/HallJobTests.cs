using Demo.Lib;
using Xunit;

namespace Game.Tests
{
    [Collection("engine")]
    public class HallJobTests
    {
        readonly ServerFixture fixture;

        public HallJobTests(ServerFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartLoadsTheHallAndTakesTheServerFromTheGateway()
        {
            using (Client c = new Client(fixture))
            {
                Assert.True(c.Until(() => c.Active("UI Root/Resolution/GuestPanel"), 30f));
                Assert.True(c.Until(() => Define.serverPort == fixture.Server.TcpPort, 10f));
                Assert.Equal("127.0.0.1", Define.serverIp);
            }
        }
    }
}
