// Stand-in for the outside Nevron.Utility library's field markers: NNonCloneableField marks a
// field that NUISystem.CopyFields leaves alone (the owner copies it member by member), and
// NReferenceField marks a field that holds a reference to another object of the tree rather than
// owned state.
using System;

namespace Nevron.Utility
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class NNonCloneableFieldAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class NReferenceFieldAttribute : Attribute
	{
	}
}
