/*
 * A SQLite row describing one promoted app: its title, the names and addresses of its vertical and
 * horizontal ad images, and the app's identifier and address, keyed by the integer Id.
 */
using QUADETRA.QUADETRAUtils;

public class CrossPromotionProperties
{

    public CrossPromotionProperties()
    {
    }

    [SQLite4Unity3d.PrimaryKey]
    public int      Id { get; set; }
    public string   Title { get; set; }
    public string   AdVerticalName { get; set; }
    public string   AdHorizontalName { get; set; }
    public string   AdVerticalUrl { get; set; }
    public string   AdHorizontalUrl { get; set; }
    public string   AppId { get; set; }
    public string   AppAddress { get; set; }

    /// <summary>
    /// Lists every column, in declaration order, for logging.
    /// </summary>
    public override string ToString()
    {
        return string.Format("[CrossPromotionProperties: Id={0}, Title={1}, AdVerticalName={2}, AdHorizontalName={3}, AdVerticalUrl={4}, AdHorizontalUrl={5}, AppId={6}, AppAddress={7}]", Id, Title, AdVerticalName, AdHorizontalName, AdVerticalUrl, AdHorizontalUrl, AppId, AppAddress);
    }
}
