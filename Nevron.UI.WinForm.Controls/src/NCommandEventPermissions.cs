using System;

namespace Nevron.UI.WinForm.Controls
{
	/// <summary>
	/// Which events a command raises: select, popup, deselect, click, query-UI-state, and whether
	/// they go on to the parent and the manager. All are allowed by default.
	/// </summary>
	[Serializable]
	public class NCommandEventPermissions
	{
		public NCommandEventPermissions()
		{
			lIllIlll = true;
			l1l1llIIlI = true;
			l1lll1Il = true;
			l1lllIl11I = true;
			l1ll1ll1l1 = true;
			lIlI1ll1 = true;
		}

		public void Copy(NCommandEventPermissions permissions)
		{
			lIllIlll = permissions.lIllIlll;
			l1l1llIIlI = permissions.l1l1llIIlI;
			l1lll1Il = permissions.l1lll1Il;
			l1lllIl11I = permissions.l1lllIl11I;
			l1ll1ll1l1 = permissions.l1ll1ll1l1;
			lIlI1ll1 = permissions.lIlI1ll1;
		}

		// select
		internal bool lIllIlll;
		// popup
		internal bool l1l1llIIlI;
		// deselect
		internal bool l1lll1Il;
		// click
		internal bool l1lllIl11I;
		// query UI state
		internal bool l1ll1ll1l1;
		// pass the event on to the parent and the manager
		internal bool lIlI1ll1;
	}
}
