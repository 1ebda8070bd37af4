/// <summary>
/// Holds one Interval value and prints it as a bracketed line.
/// </summary>
public class RateUsProperties
{
    public int Interval { get; set; }

    public override string ToString()
    {
        return string.Format("[RateUsProperties: Interval={0}]", Interval);
    }
}
