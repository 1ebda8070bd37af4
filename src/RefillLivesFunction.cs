/*
 * Button that calls GameSceneManager.PurchaseRefillPlays when clicked.
 */
using UnityEngine;

public class RefillLivesFunction : BaseButtonScript
{
    protected override void ButtonClickAction()
    {
        GameSceneManager.PurchaseRefillPlays();
    }
}
