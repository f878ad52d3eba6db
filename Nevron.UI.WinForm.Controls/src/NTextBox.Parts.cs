using System;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Forms;

namespace Nevron.UI.WinForm.Controls
{
	public partial class NTextBox
	{
		private delegate void SetBoundsHandler(Control control, int x, int y, int width, int height, BoundsSpecified specified);

		/// <summary>
		/// Calls Control.SetBoundsCore itself, not TextBoxBase's override, which on Mono replaces
		/// the height of a single-line box by its font height.
		/// </summary>
		private static readonly SetBoundsHandler SetControlBounds = CreateSetControlBounds();

		/// <summary>
		/// Sets the bounds as given while AutoSize is off (as Windows does). Mono's
		/// TextBoxBase.FixupHeight, run on handle creation and font and multiline changes, asks a
		/// single-line box for its font height: that request is ignored.
		/// </summary>
		private void SetBoundsKeepingHeight(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (this.AutoSize || this.Multiline)
			{
				base.SetBoundsCore(x, y, width, height, specified);
				return;
			}

			StackFrame[] frames = new StackTrace(1, false).GetFrames();
			for (int i = 0; i < Math.Min(3, frames.Length); i++)
			{
				if (frames[i].GetMethod().Name == "FixupHeight")
					return;
			}
			SetControlBounds(this, x, y, width, height, specified);
		}

		private static SetBoundsHandler CreateSetControlBounds()
		{
			MethodInfo method = typeof(Control).GetMethod("SetBoundsCore", BindingFlags.Instance | BindingFlags.NonPublic);
			DynamicMethod call = new DynamicMethod("SetControlBounds", null,
				new Type[] { typeof(Control), typeof(int), typeof(int), typeof(int), typeof(int), typeof(BoundsSpecified) },
				typeof(NTextBox), true);
			ILGenerator il = call.GetILGenerator();
			for (short i = 0; i < 6; i++)
				il.Emit(OpCodes.Ldarg, i);
			il.Emit(OpCodes.Call, method);
			il.Emit(OpCodes.Ret);
			return (SetBoundsHandler)call.CreateDelegate(typeof(SetBoundsHandler));
		}
	}
}
