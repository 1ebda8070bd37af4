/// <summary>
/// Points of promotion; each name equals the server's POP name.
/// </summary>
public enum POPs
{
	G
}
