/*
 * A popup with no behavior beyond PopupBase's own Start.
 */
using UnityEngine;

public class CustomizePopup : PopupBase {

	protected override void  Start ()
    {
        base.Start();
	}
}
