// Stands in for Mono.Android's Android.Runtime.JniHandleOwnership: whether a JNI reference passed along is handed over.
namespace Android.Runtime
{
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}
}
