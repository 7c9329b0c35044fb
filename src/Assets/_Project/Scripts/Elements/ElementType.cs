/*
 * Elements a projectile can carry; numbering starts at 1, so default 0 is none of them.
 */
namespace Assets._Project.Scripts.Elements
{
    public enum ElementType
    {
        Fire = 1,
        Cold = 2,	        
        Poison = 3
    }
}
