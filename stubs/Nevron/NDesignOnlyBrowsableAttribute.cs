// Stand-in for the outside Nevron.UI library's NDesignOnlyBrowsableAttribute: marks a property
// shown in the property grid only at design time.
using System;

namespace Nevron.UI
{
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class NDesignOnlyBrowsableAttribute : Attribute
	{
		public NDesignOnlyBrowsableAttribute(bool browsable)
		{
			m_Browsable = browsable;
		}

		public bool Browsable
		{
			get { return m_Browsable; }
		}

		readonly bool m_Browsable;
	}
}
