/// <summary>
/// A SQLite row of settings for one point of promotion, keyed by its name, with a numeric POPId and
/// integer interval, reset and promotion fields; PromotionLogger finds a POP's id by matching
/// POPName against the POPs value's string.
/// </summary>
public class POPProperties
{
    public POPProperties()
    {
    }

    [SQLite4Unity3d.PrimaryKey]
    public string POPName { get; set; }
    public int POPId { get; set; }
    public int StartInterval { get; set; }
    public int Interval { get; set; }
    public int ResetOnLaunch { get; set; }
    public int CrossPromotions { get; set; }
    public int Ads { get; set; }
    public int InAppPromotions { get; set; }

    public override string ToString()
    {
        return string.Format("[POPProperties: POPName={0}, POPId={1}, StartInterval={2}, Interval={3}, ResetOnLaunch={4}, CrossPromotions={5}, Ads={6}, InAppPromotions={7}]", POPName, POPId, StartInterval, Interval, ResetOnLaunch, CrossPromotions, Ads, InAppPromotions);
    }
}
