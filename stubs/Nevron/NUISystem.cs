// Stand-in for the outside Nevron.UI library's NUISystem: what the controls library asks of the
// system (operating-system features) and its reflection helpers for copying and serializing
// settings objects.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Nevron.UI
{
	public static class NUISystem
	{
		/// <summary>
		/// Layered windows are available: the Win32 stand-in gives them through Windows Forms.
		/// </summary>
		public static bool IsWin2KOrLater
		{
			get { return true; }
		}

		/// <summary>
		/// Drop shadows of popup windows are available (the window system draws or ignores them).
		/// </summary>
		public static bool IsWinXpOrLater
		{
			get { return true; }
		}

		/// <summary>
		/// Copies every instance field that source's class and its bases declare into target, but
		/// those marked NNonCloneableField, which the owner copies member by member.
		/// </summary>
		public static void CopyFields(object source, object target)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = source.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
				{
					if (!field.IsDefined(typeof(Nevron.Utility.NNonCloneableFieldAttribute), false))
						field.SetValue(target, field.GetValue(source));
				}
			}
		}

		/// <summary>
		/// Copies the fields marked NCloneableField that source's class and its bases declare into
		/// target.
		/// </summary>
		public static void CopyCloneableFields(object source, object target)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type type = source.GetType(); type != null && type != typeof(object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(flags))
				{
					if (field.IsDefined(typeof(Nevron.Utility.NCloneableFieldAttribute), false))
						field.SetValue(target, field.GetValue(source));
				}
			}
		}

		/// <summary>
		/// True when any property of obj differs from its default, so the designer has to write it.
		/// </summary>
		public static bool ShouldSerializeObject(object obj)
		{
			if (obj == null)
				return false;

			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(obj))
			{
				if (property.ShouldSerializeValue(obj))
					return true;
			}
			return false;
		}
	}
}
