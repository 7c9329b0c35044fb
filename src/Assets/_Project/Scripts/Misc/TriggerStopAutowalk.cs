/*
 * Two-state No/Yes flag; No is 0 and so the default value.
 */
namespace Assets._Project.Scripts.Misc
{
    internal enum TriggerStopAutowalk
    {
        No,
        Yes
    }
}
