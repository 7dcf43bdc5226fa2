/*
 * Bridges an asynchronous result callback between managed code and Java, handing the result over
 * as one Java object of the listener's type parameter T. The Register attributes pair onResult
 * with OnResult and with a handler getter on the invoker. Outgoing calls wrap a Java listener in
 * the invoker and pass the result handle through JNI. Incoming calls from Java reach n_OnResult,
 * which recovers the managed listener and result before calling OnResult.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quantummetric.instrument']/interface[@name='QuantumMetricAsyncListener']"
	[Register ("com/quantummetric/instrument/QuantumMetricAsyncListener", "", "Com.Quantummetric.Instrument.IQuantumMetricAsyncListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
	public interface IQuantumMetricAsyncListener : IJavaObject, IJavaPeerable {

		// Because Java erases T, the signature takes java.lang.Object, and implementers receive an
		// untyped Java.Lang.Object.
		[Register ("onResult", "(Ljava/lang/Object;)V", "GetOnResult_Ljava_lang_Object_Handler:Com.Quantummetric.Instrument.IQuantumMetricAsyncListenerInvoker, ZenvaRen.MobileMaui.Android.QMBindings")]
		void OnResult (global::Java.Lang.Object? p0);
	}

	[Register ("com/quantummetric/instrument/QuantumMetricAsyncListener", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
	internal class IQuantumMetricAsyncListenerInvoker : global::Java.Lang.Object, IQuantumMetricAsyncListener {

		// Holds the JNI type name used by class_ref, ThresholdType and JniPeerMembers.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QuantumMetricAsyncListener", typeof (IQuantumMetricAsyncListenerInvoker));

		static IntPtr java_class_handle;

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		// Wraps an existing JNI handle as this listener. The transfer value decides whether the
		// returned wrapper takes over that reference.
		public static IQuantumMetricAsyncListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IQuantumMetricAsyncListener> (handle, transfer);
		}
		static IntPtr GetJniTypeHandle ()
		{
			if (java_class_handle == IntPtr.Zero)
				java_class_handle = JNIEnv.FindClass ("com/quantummetric/instrument/QuantumMetricAsyncListener");
			return java_class_handle;
		}

		public IQuantumMetricAsyncListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_onResult_Ljava_lang_Object_;
#pragma warning disable 0169
		// The runtime finds this method through the connector string. Its delegate is created
		// once, then reused.
		static Delegate GetOnResult_Ljava_lang_Object_Handler ()
		{
			if (cb_onResult_Ljava_lang_Object_ == null)
				cb_onResult_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnResult_Ljava_lang_Object_);
			return cb_onResult_Ljava_lang_Object_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_OnResult_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer means neither the receiver nor the result reference becomes owned by
			// the wrappers made here.
			var __this = global::Java.Lang.Object.GetObject<Com.Quantummetric.Instrument.IQuantumMetricAsyncListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnResult (p0);
		}
#pragma warning restore 0169

		IntPtr id_onResult_Ljava_lang_Object_;
		public unsafe void OnResult (global::Java.Lang.Object? p0)
		{
			// Resolves the onResult method ID on first use per invoker and keeps it for later
			// calls.
			if (id_onResult_Ljava_lang_Object_ == IntPtr.Zero)
				id_onResult_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "onResult", "(Ljava/lang/Object;)V");
			JValue* __args = stackalloc JValue[1];
			// The result is passed as its existing handle, or zero for null, so no JNI reference
			// needs cleaning up after the call.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onResult_Ljava_lang_Object_, __args);
		}

	}
}
