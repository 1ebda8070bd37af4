/// <summary>
/// Plain data holder for Minutes, String and Priority values, which ToString prints as one
/// bracketed line.
/// </summary>
public class LocalNotificationProperties
{
    public float Minutes { get; set; }
    public string String { get; set; }
    public int Priority { get; set; }

    public override string ToString()
    {
        return string.Format("[LocalNotificationProperties: Minutes={0}, String={1}, Priority={2}]", Minutes,
            String, Priority);
    }
}
