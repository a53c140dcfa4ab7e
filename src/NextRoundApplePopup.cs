/*
 * A popup with no behavior beyond PopupBase's own Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextRoundApplePopup :PopupBase
{
    protected override void Start()
    {
        base.Start();
    }
}
