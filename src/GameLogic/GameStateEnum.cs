/*
 * Lists the three phases ChangeGameState switches between: the home panel, the round and the end
 * panel.
 */
namespace GameLogic
{
    public enum GameStateEnum
    {
        Init,
        Gaming,
        End
    }
}
