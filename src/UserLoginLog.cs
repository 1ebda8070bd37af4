/// <summary>
/// Data holder for a timestamp and a clientUnique value, which ToString prints as one bracketed
/// line.
/// </summary>
public class UserLoginLog
{
    public long timestamp { get; set; }
    public string clientUnique { get; set; }

    public override string ToString()
    {
        return string.Format("[UserLoginLog: timestamp={0}, clientUnique={1}]", timestamp, clientUnique);
    }
}
