using System;
using UnityEngine;

public class OptionsPopupController : TOEMonoBehavior
{
	public void cancelChanges() { throw new NotImplementedException(); }
}
