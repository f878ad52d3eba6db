// Stand-in for the outside Nevron.Utility library's reference interfaces: a reference provider
// hands out the object of a requested type (e.g. the parent node), a reference holder asks its
// provider for the references it keeps after it was created or deserialized.
using System;

namespace Nevron.Utility
{
	public interface INReferenceProvider
	{
		object ProvideReference(Type referenceType);
	}

	public interface INReferenceHolder
	{
		INReferenceProvider GetReferenceProvider();
		void CreateNonSerializedObjects();
		void UpdateReferences(INReferenceProvider provider);
	}
}
