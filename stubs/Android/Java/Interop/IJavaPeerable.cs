// Stands in for Java.Interop's IJavaPeerable: a managed object that is the peer of a Java object.
namespace Java.Interop
{
	public partial interface IJavaPeerable
	{
		JniPeerMembers JniPeerMembers { get; }

		JniObjectReference PeerReference { get; }
	}
}
