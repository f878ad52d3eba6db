// Stand-in for the outside Nevron.Dom and Nevron.UI node interfaces: a node of a tree (its parent
// and root), an object whose updates can be suspended, and a user-interface node that is both and
// keeps a state of bit flags.
namespace Nevron.Dom
{
	public interface INNode
	{
		INNode ParentNode { get; }
		INNode RootNode { get; }
	}
}

namespace Nevron.UI
{
	public interface INSuspendable
	{
		bool IsSuspended { get; }
		void Suspend();
		void Resume();
		void Resume(bool update);
	}

	public interface INUINode : Nevron.Dom.INNode, INSuspendable
	{
		bool ContainsPropEntry(int mask);
		bool GetAnyParentSuspended();
		bool GetState(int mask);
		void SetNodeState(int key, bool value);
	}
}
