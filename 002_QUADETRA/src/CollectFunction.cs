using System;
using UnityEngine;

public class CollectFunction : BaseButtonScript
{
    private Action collect;

    public void Init(int reward, Action display)
    {
        collect = display;
    }

    protected override void ButtonClickAction()
    {
        if (collect != null)
        {
            collect();
            collect = null;
        }
    }
}
