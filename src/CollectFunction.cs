/*
 * Runs the callback passed to Init on the next button click, only once per Init call.
 */
using System;
using UnityEngine;

public class CollectFunction : BaseButtonScript
{
    private Action collect;

    public void Init(int reward, Action onCollect)
    {
        collect = onCollect;
    }

    protected override void ButtonClickAction()
    {
        if (collect != null)
        {
            collect();
            // Cleared after the call, so repeat clicks do nothing until Init sets a new callback.
            collect = null;
        }
    }
}
