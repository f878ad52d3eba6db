// Stand-in for the outside Nevron.Dom library's NNodeList: a list of nodes (here the child
// elements a container hands out), read by count and index.
using System.Collections.Generic;

namespace Nevron.Dom
{
	public class NNodeList : List<object>
	{
	}
}
