// Stands in for Java.Interop's JniType: a Java class by its JNI name; its reference leads to this object.
namespace Java.Interop
{
	public partial class JniType
	{
		JniObjectReference peerReference;

		public JniType (string classname)
		{
			Name = classname;
		}

		public string Name { get; }

		public JniObjectReference PeerReference {
			get {
				if (!peerReference.IsValid)
					peerReference = new JniObjectReference (Java.Lang.Object.NewReference (this));
				return peerReference;
			}
		}
	}
}
