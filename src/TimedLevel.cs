/// <summary>
/// A row of the timed mode's level table.
/// </summary>
public class TimedLevel : Level
{
}
