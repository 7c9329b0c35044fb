/// <summary>
/// Character choice; None is 0, so an unset value selects no character.
/// </summary>
public enum CharacterSelection
{
    None = 0,
    Sorceress = 1,
    Archer = 2
}
