/*
 * Button that opens the store for the powerup number set in powerup.
 */
using UnityEngine;

public class ShowPowerupStoreFunction : BaseButtonScript
{
    public int powerup;

    protected override void ButtonClickAction()
    {
        ScrollStore.PowerupStore(powerup);
    }
}
