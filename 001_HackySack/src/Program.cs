/*
 * Runs the game, then disposes it when the game exits.
 */
namespace Hacky_Sack
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
