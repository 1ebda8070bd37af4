/// <summary>
/// A SQLite row pairing an ads provider name with a priority; Priority is the primary key, so each
/// priority value holds at most one provider.
/// </summary>
public class AdsProviderPriorityQueueElement
{
	public AdsProviderPriorityQueueElement ()
	{
	}

	[SQLite4Unity3d.PrimaryKey]
	public int      Priority { get; set; }
	public string   Provider { get; set; }
    
    public override string ToString ()
    {
        return string.Format ("[AdsProviderPriorityQueueElement: Priority={0}, Provider={1}]", Priority, Provider);
    }
}
