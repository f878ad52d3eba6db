// Stand-in for the outside Nevron.Utility library's member-marking attributes that the controls
// library names: NRunTimeBrowsable (whether a property is shown by run-time property editors) and
// NCloneableField (the fields that NUISystem.CopyCloneableFields copies from one control to another).
using System;

namespace Nevron.Utility
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event, Inherited = true)]
	public sealed class NRunTimeBrowsableAttribute : Attribute
	{
		public NRunTimeBrowsableAttribute(bool browsable)
		{
			m_Browsable = browsable;
		}

		public bool Browsable
		{
			get { return m_Browsable; }
		}

		readonly bool m_Browsable;
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true)]
	public sealed class NCloneableFieldAttribute : Attribute
	{
	}
}
