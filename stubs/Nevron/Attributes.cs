// Stand-in for the outside Nevron.Utility library's NObfuscatorVisibleAttribute, which marks
// members for the vendor's obfuscator; it has no effect at run time.
using System;

namespace Nevron.Utility
{
	[AttributeUsage(AttributeTargets.All, Inherited = false)]
	public sealed class NObfuscatorVisibleAttribute : Attribute
	{
		public NObfuscatorVisibleAttribute(bool visible)
		{
		}
	}
}
