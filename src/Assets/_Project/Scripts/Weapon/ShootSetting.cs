/*
 * How shots are triggered; 0, ShootByTriggerAndGaze, is ShootController's default.
 */
namespace Assets._Project.Scripts.Weapon
{
    internal enum ShootSetting
    {
        ShootByTriggerAndGaze,
        ShootByTriggerOnly,
        ShootByGazeOnly
    }
}
