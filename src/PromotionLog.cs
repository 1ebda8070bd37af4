/*
 * Row type for promotion logs, with one property per column and a bracketed ToString that
 * LogsViewer trims after its first colon for display.
 */
using SQLite4Unity3d;

public class PromotionLog
{
    /// <summary>
    /// timestamp is the primary key, so two promotion rows in the table cannot share the same
    /// timestamp.
    /// </summary>
    [PrimaryKey]
    public long timestamp { get; set; }
    public int pointOfPromotionId { get; set; }
    public string pointOfPromotionName { get; set; }
    public int callForPromotion { get; set; }
    public string clientUnique { get; set; }
    public string promotionType { get; set; }
    public string promotionIdentifier { get; set; }
    public int userAction { get; set; }

    public override string ToString()
    {
        return string.Format(
            "[PromotionLog: timestamp={0}, pointOfPromotionId={1}, pointOfPromotionName={2}, callForPromotion={3}, clientUnique={4}, promotionType={5}, promotionIdentifier={6}, userAction={7}]",
            timestamp, pointOfPromotionId, pointOfPromotionName, callForPromotion, clientUnique,
            promotionType, promotionIdentifier, userAction);
    }
}
