/*
 * Four difficulty levels in rising order; Easy is 0, the default.
 */
namespace Assets._Project.Scripts.Services
{
    public enum GameDifficulty
    {
        Easy,
        Normal,
        Hard,
        Insane
    }
}
