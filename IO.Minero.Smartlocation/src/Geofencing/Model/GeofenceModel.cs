/*
 * Lets managed code use a Java geofence description and its builder by forwarding each getter and
 * builder method through JNI to the Java class named in that member's Register attribute.
 * GeofenceModel has only a protected constructor that wraps an existing handle, so callers get one
 * by creating a Builder with an id, chaining setters that each return a Builder, and calling
 * Build. The model's getters then read the values back from the Java object. Each outbound call
 * finds its Java method through a name-plus-signature key in the class's static _members table.
 * Each member also has a static n_ callback and a lazily cached delegate, so Java can call into a
 * managed subclass that overrides the member.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace IO.Minero.Smartlocation.Geofencing.Model
{
    /// <summary>
    /// DoNotGenerateAcw = true means no Java callable wrapper is produced for this type, so it
    /// wraps the existing Java class rather than defining a new one.
    /// </summary>
    [Register("io/minero/smartlocation/geofencing/model/GeofenceModel", DoNotGenerateAcw = true)]
    public class GeofenceModel : Java.Lang.Object
    {
        /// <summary>
        /// Binds this managed type to the Java class by its JNI name and caches the method IDs
        /// found through the __id keys below. Every getter goes through it, so the JNI name must
        /// match the Java class exactly or class lookup fails.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("io/minero/smartlocation/geofencing/model/GeofenceModel", typeof(GeofenceModel));

        /// <summary>
        /// One cached callback delegate per getter. Each is created on first request by its
        /// Get...Handler method and stays in this static field afterwards, so later requests get
        /// the same delegate.
        /// </summary>
        static Delegate cb_getExpiration;
        static Delegate cb_getLatitude;
        static Delegate cb_getLoiteringDelay;
        static Delegate cb_getLongitude;
        static Delegate cb_getRadius;
        static Delegate cb_getRequestId;
        static Delegate cb_getTransition;

        /// <summary>
        /// Raw JNI handle of the Java class; it is the same value ThresholdClass returns.
        /// </summary>
        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Lets the Java.Lang.Object base reach this class's method table instead of the base
        /// type's.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType give the interop layer the Java class and managed type
        /// this wrapper stands for. It uses them to tell a plain GeofenceModel from a managed
        /// subclass when dispatching calls.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object, and transfer says whether this wrapper takes over the
        /// given reference. Builder.Build reaches this path through GetObject.
        /// </summary>
        protected GeofenceModel(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The third argument of the Register attribute on Expiration names this method. The
        /// runtime calls it to get the delegate Java invokes when a managed subclass overrides the
        /// getter. The delegate type _JniMarshal_PP_J mirrors n_GetExpiration: two pointers in
        /// (env, this) and a long out.
        /// </summary>
        static Delegate GetGetExpirationHandler()
        {
            if (cb_getExpiration == null)
                cb_getExpiration = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_J(n_GetExpiration));
            return cb_getExpiration;
        }

        /// <summary>
        /// Entry point from Java. The JNI this reference is mapped to its managed wrapper without
        /// taking ownership, because the caller owns that reference. Reading the virtual property
        /// lets a managed override supply the value.
        /// </summary>
        static long n_GetExpiration(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Expiration;
        }

        public virtual unsafe long Expiration
        {
            [Register("getExpiration", "()J", "GetGetExpirationHandler")]
            get
            {
                // The key joins the Java method name with its JNI signature. "()J" means no
                // parameters and a long result, which is why InvokeVirtualInt64Method is the call
                // used.
                const string __id = "getExpiration.()J";
                var __rm = _members.InstanceMethods.InvokeVirtualInt64Method(__id, this, null);
                return __rm;
            }
        }

        static Delegate GetGetLatitudeHandler()
        {
            if (cb_getLatitude == null)
                cb_getLatitude = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_D(n_GetLatitude));
            return cb_getLatitude;
        }

        /// <summary>
        /// Same bridge as n_GetExpiration. The double return matches the D in the _JniMarshal_PP_D
        /// delegate type.
        /// </summary>
        static double n_GetLatitude(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Latitude;
        }

        public virtual unsafe double Latitude
        {
            [Register("getLatitude", "()D", "GetGetLatitudeHandler")]
            get
            {
                // "()D" declares a double return, matching InvokeVirtualDoubleMethod. The invoke
                // method must agree with the signature's return letter.
                const string __id = "getLatitude.()D";
                var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod(__id, this, null);
                return __rm;
            }
        }

        static Delegate GetGetLoiteringDelayHandler()
        {
            if (cb_getLoiteringDelay == null)
                cb_getLoiteringDelay = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetLoiteringDelay));
            return cb_getLoiteringDelay;
        }

        static int n_GetLoiteringDelay(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.LoiteringDelay;
        }

        public virtual unsafe int LoiteringDelay
        {
            [Register("getLoiteringDelay", "()I", "GetGetLoiteringDelayHandler")]
            get
            {
                // "()I" declares an int return, so InvokeVirtualInt32Method is used. Transition
                // below has the same shape.
                const string __id = "getLoiteringDelay.()I";
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                return __rm;
            }
        }

        static Delegate GetGetLongitudeHandler()
        {
            if (cb_getLongitude == null)
                cb_getLongitude = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_D(n_GetLongitude));
            return cb_getLongitude;
        }

        static double n_GetLongitude(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Longitude;
        }

        public virtual unsafe double Longitude
        {
            [Register("getLongitude", "()D", "GetGetLongitudeHandler")]
            get
            {
                // Latitude and Longitude share the "()D" signature, so only the method name in the
                // key tells them apart.
                const string __id = "getLongitude.()D";
                var __rm = _members.InstanceMethods.InvokeVirtualDoubleMethod(__id, this, null);
                return __rm;
            }
        }

        static Delegate GetGetRadiusHandler()
        {
            if (cb_getRadius == null)
                cb_getRadius = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_F(n_GetRadius));
            return cb_getRadius;
        }

        static float n_GetRadius(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Radius;
        }

        public virtual unsafe float Radius
        {
            [Register("getRadius", "()F", "GetGetRadiusHandler")]
            get
            {
                // "()F" is a Java float, which maps to InvokeVirtualSingleMethod and a C# float.
                const string __id = "getRadius.()F";
                var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod(__id, this, null);
                return __rm;
            }
        }

        static Delegate GetGetRequestIdHandler()
        {
            if (cb_getRequestId == null)
                cb_getRequestId = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GetRequestId));
            return cb_getRequestId;
        }

        static IntPtr n_GetRequestId(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Converts the managed string into a new Java string local reference, which becomes
            // the return value handed back to Java.
            return JNIEnv.NewString(__this.RequestId);
        }

        public virtual unsafe string RequestId
        {
            [Register("getRequestId", "()Ljava/lang/String;", "GetGetRequestIdHandler")]
            get
            {
                const string __id = "getRequestId.()Ljava/lang/String;";
                // The result is an object reference, not a primitive, so it comes back as a local
                // reference that still has to become a managed string.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // TransferLocalRef lets GetString release the local reference after copying the
                // text, so repeated reads do not pile up local references.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        static Delegate GetGetTransitionHandler()
        {
            if (cb_getTransition == null)
                cb_getTransition = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_GetTransition));
            return cb_getTransition;
        }

        static int n_GetTransition(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<GeofenceModel>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            // Same bridge pattern as the other n_ getters; the value comes from the virtual
            // Transition property.
            return __this.Transition;
        }

        public virtual unsafe int Transition
        {
            [Register("getTransition", "()I", "GetGetTransitionHandler")]
            get
            {
                const string __id = "getTransition.()I";
                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                return __rm;
            }
        }

        /// <summary>
        /// No setter for the request id exists here, so the id passed to the constructor is the
        /// only way this wrapper supplies one.
        /// </summary>
        [Register("io/minero/smartlocation/geofencing/model/GeofenceModel$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// A separate _members for the nested Java class that hides the outer field, so Builder
            /// calls resolve against GeofenceModel$Builder.
            /// </summary>
            static readonly JniPeerMembers _members = new XAPeerMembers("io/minero/smartlocation/geofencing/model/GeofenceModel$Builder", typeof(Builder));

            /// <summary>
            /// Cached callback delegates for Build and each setter, created lazily by the matching
            /// Get...Handler methods.
            /// </summary>
            static Delegate cb_build;
            static Delegate cb_setExpiration_J;
            static Delegate cb_setLatitude_D;
            static Delegate cb_setLoiteringDelay_I;
            static Delegate cb_setLongitude_D;
            static Delegate cb_setRadius_F;
            static Delegate cb_setTransition_I;

            internal static IntPtr class_ref
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public override JniPeerMembers JniPeerMembers
            {
                get { return _members; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override IntPtr ThresholdClass
            {
                get { return _members.JniPeerType.PeerReference.Handle; }
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            protected override Type ThresholdType
            {
                get { return _members.ManagedPeerType; }
            }

            /// <summary>
            /// Wraps an existing Java builder, such as one returned from a setter or built by
            /// GetObject.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            /// <summary>
            /// The empty third Register argument gives no connector, so this constructor has no n_
            /// callback, unlike the methods.
            /// </summary>
            [Register(".ctor", "(Ljava/lang/String;)V", "")]
            public unsafe Builder(string id) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                const string __id = "(Ljava/lang/String;)V";

                // A nonzero handle means a Java object is already bound to this wrapper, and
                // creating another would give it two peers, so the constructor stops here.
                if (Handle != IntPtr.Zero)
                    return;

                // The id is converted to a Java string local reference because the Java
                // constructor takes a java.lang.String.
                IntPtr native_id = JNIEnv.NewString(id);
                try
                {
                    // A one-slot argument array on the stack; it only needs to live for the
                    // constructor call.
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_id);
                    // Passing GetType() rather than typeof(Builder) lets a managed subclass get an
                    // instance of its own Java class instead of the plain builder.
                    var __r = _members.InstanceMethods.StartCreateInstance(__id, ((object)this).GetType(), __args);
                    // The local reference returned by StartCreateInstance is handed to this
                    // wrapper, which keeps its own reference to the new Java object.
                    SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
                }
                finally
                {
                    // The Java string is needed only for the constructor call. The finally block
                    // releases it even if construction throws.
                    JNIEnv.DeleteLocalRef(native_id);
                }
            }

            static Delegate GetBuildHandler()
            {
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_Build));
                return cb_build;
            }

            /// <summary>
            /// Returns a fresh local reference, because a JNI return value must be a reference Java
            /// can take over.
            /// </summary>
            static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.Build());
            }

            [Register("build", "()Lio/minero/smartlocation/geofencing/model/GeofenceModel;", "GetBuildHandler")]
            public virtual unsafe GeofenceModel Build()
            {
                // The signature's return type names the outer GeofenceModel class, so the result
                // is wrapped as that type.
                const string __id = "build.()Lio/minero/smartlocation/geofencing/model/GeofenceModel;";
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, null);
                // The reference is transferred to GetObject. GetObject reuses a managed wrapper
                // already registered for that Java object, or creates one through the protected
                // constructor.
                return Java.Lang.Object.GetObject<GeofenceModel>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetExpiration_JHandler()
            {
                if (cb_setExpiration_J == null)
                    cb_setExpiration_J = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPJ_L(n_SetExpiration_J));
                return cb_setExpiration_J;
            }

            /// <summary>
            /// Java passes the long by value. Whatever Builder the managed SetExpiration returns is
            /// turned back into a local reference for Java.
            /// </summary>
            static IntPtr n_SetExpiration_J(IntPtr jnienv, IntPtr native__this, long expiration)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetExpiration(expiration));
            }

            [Register("setExpiration", "(J)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;", "GetSetExpiration_JHandler")]
            public virtual unsafe Builder SetExpiration(long expiration)
            {
                const string __id = "setExpiration.(J)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // "(J)" in the signature declares one long parameter, and this slot carries it.
                __args[0] = new JniArgumentValue(expiration);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // If the Java setter returns the same builder, GetObject resolves to this same
                // wrapper. A chain such as new Builder(id).SetLatitude(a).SetLongitude(b).Build()
                // then keeps acting on one Java object.
                return Java.Lang.Object.GetObject<Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetLatitude_DHandler()
            {
                if (cb_setLatitude_D == null)
                    cb_setLatitude_D = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPD_L(n_SetLatitude_D));
                return cb_setLatitude_D;
            }

            static IntPtr n_SetLatitude_D(IntPtr jnienv, IntPtr native__this, double latitude)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetLatitude(latitude));
            }

            [Register("setLatitude", "(D)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;", "GetSetLatitude_DHandler")]
            public virtual unsafe Builder SetLatitude(double latitude)
            {
                // "(D)" declares one double parameter, matching the JniArgumentValue built from
                // latitude.
                const string __id = "setLatitude.(D)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(latitude);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetLoiteringDelay_IHandler()
            {
                if (cb_setLoiteringDelay_I == null)
                    cb_setLoiteringDelay_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_SetLoiteringDelay_I));
                return cb_setLoiteringDelay_I;
            }

            /// <summary>
            /// The delegate type _JniMarshal_PPI_L reads as env and this pointers plus an int in,
            /// and a pointer out. SetTransition shares this delegate type.
            /// </summary>
            static IntPtr n_SetLoiteringDelay_I(IntPtr jnienv, IntPtr native__this, int loiteringDelay)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetLoiteringDelay(loiteringDelay));
            }

            [Register("setLoiteringDelay", "(I)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;", "GetSetLoiteringDelay_IHandler")]
            public virtual unsafe Builder SetLoiteringDelay(int loiteringDelay)
            {
                // "(I)" declares one int parameter for the delay.
                const string __id = "setLoiteringDelay.(I)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(loiteringDelay);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetLongitude_DHandler()
            {
                if (cb_setLongitude_D == null)
                    cb_setLongitude_D = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPD_L(n_SetLongitude_D));
                return cb_setLongitude_D;
            }

            static IntPtr n_SetLongitude_D(IntPtr jnienv, IntPtr native__this, double longitude)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetLongitude(longitude));
            }

            [Register("setLongitude", "(D)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;", "GetSetLongitude_DHandler")]
            public virtual unsafe Builder SetLongitude(double longitude)
            {
                // Longitude uses the same "(D)" parameter type and delegate type as latitude. Only
                // the name in this key tells them apart, so swapping names would set the other
                // coordinate without any error.
                const string __id = "setLongitude.(D)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(longitude);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetRadius_FHandler()
            {
                if (cb_setRadius_F == null)
                    cb_setRadius_F = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPF_L(n_SetRadius_F));
                return cb_setRadius_F;
            }

            static IntPtr n_SetRadius_F(IntPtr jnienv, IntPtr native__this, float radius)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                return JNIEnv.ToLocalJniHandle(__this.SetRadius(radius));
            }

            [Register("setRadius", "(F)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;", "GetSetRadius_FHandler")]
            public virtual unsafe Builder SetRadius(float radius)
            {
                // "(F)" declares one float parameter, so radius is passed as a 32-bit float, not a
                // double.
                const string __id = "setRadius.(F)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(radius);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                return Java.Lang.Object.GetObject<Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate GetSetTransition_IHandler()
            {
                if (cb_setTransition_I == null)
                    cb_setTransition_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_L(n_SetTransition_I));
                return cb_setTransition_I;
            }

            static IntPtr n_SetTransition_I(IntPtr jnienv, IntPtr native__this, int transition)
            {
                var __this = Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
                // Same bridge as the other setters; the returned Builder becomes a new local
                // reference for Java.
                return JNIEnv.ToLocalJniHandle(__this.SetTransition(transition));
            }

            [Register("setTransition", "(I)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;", "GetSetTransition_IHandler")]
            public virtual unsafe Builder SetTransition(int transition)
            {
                // "(I)" declares one int parameter. Transition and loitering delay differ only by
                // the method name in the key.
                const string __id = "setTransition.(I)Lio/minero/smartlocation/geofencing/model/GeofenceModel$Builder;";
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(transition);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod(__id, this, __args);
                // Like every setter, this returns a Builder so calls can be chained before Build.
                return Java.Lang.Object.GetObject<Builder>(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
