/*
 * Pairs a game id with its game type as two plain ints.
 */
namespace Demo.Common.Controller
{
    public struct GameType_Id
    {
        public int gameId;

        public int gameType;
    }
}
