/// <summary>
/// A row of the classic mode's level table.
/// </summary>
public class ClassicLevel : Level
{
}
