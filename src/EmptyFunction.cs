/*
 * Placeholder button whose click does nothing; on Start it logs a warning naming its object.
 */
using UnityEngine;

public class EmptyFunction : BaseButtonScript
{
    private void Start()
    {
        Debug.LogWarning(gameObject.name + " have no functionality set");
    }

    protected override void ButtonClickAction()
    {
    }
}
