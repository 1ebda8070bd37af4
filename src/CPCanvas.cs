/*
 * A Unity component that stays alive across scene loads and turns canvas button presses into two
 * static events: the OK and "all" buttons both raise OnClicked, and the cancel button raises
 * OnCanceled.
 */
using System;
using UnityEngine;


public class CPCanvas
    : MonoBehaviour
{
    #region Unity Life Cycle

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    #endregion

    #region Events

    public static event Action OnCanceled;

    public static event Action OnClicked;

    #endregion

    #region Button Events

    public void CPAllClicked()
    {
        // With no subscribers the press is simply ignored.
        if (OnClicked != null)
        {
            OnClicked();
        }
    }

    public void CPCancelClicked()
    {
        if (OnCanceled != null)
        {
            OnCanceled();
        }
    }

    public void CPOkClicked()
    {
        if (OnClicked != null)
        {
            OnClicked();
        }
    }

    #endregion
}
