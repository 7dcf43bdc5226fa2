/*
 * Lets managed code and Java exchange a critical-error callback that carries one string. The
 * interface's Register attribute names both the invoker class and a handler getter. The runtime
 * wraps Java objects that implement the listener in the invoker, whose OnError marshals the string
 * out over JNI. When Java calls a managed implementation, the call enters through n_OnError, which
 * rebuilds the managed listener and string from the raw handles before dispatching.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quantummetric.instrument']/interface[@name='CriticalErrorListener']"
	[Register ("com/quantummetric/instrument/CriticalErrorListener", "", "Com.Quantummetric.Instrument.ICriticalErrorListenerInvoker")]
	public interface ICriticalErrorListener : IJavaObject, IJavaPeerable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/interface[@name='CriticalErrorListener']/method[@name='onError' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("onError", "(Ljava/lang/String;)V", "GetOnError_Ljava_lang_String_Handler:Com.Quantummetric.Instrument.ICriticalErrorListenerInvoker, ZenvaRen.MobileMaui.Android.QMBindings")]
		void OnError (string? p0);
	}

	[global::Android.Runtime.Register ("com/quantummetric/instrument/CriticalErrorListener", DoNotGenerateAcw=true)]
	internal class ICriticalErrorListenerInvoker : global::Java.Lang.Object, ICriticalErrorListener {

		/// <summary>
		/// Binds this type to the JNI name of the Java interface; class_ref, ThresholdType and
		/// JniPeerMembers all read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/CriticalErrorListener", typeof (ICriticalErrorListenerInvoker));

		/// <summary>
		/// Zero until GetJniTypeHandle first looks the class up; later calls return this cached
		/// handle.
		/// </summary>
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

		public static ICriticalErrorListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ICriticalErrorListener> (handle, transfer);
		}
		static IntPtr GetJniTypeHandle ()
		{
			if (java_class_handle == IntPtr.Zero)
				java_class_handle = JNIEnv.FindClass ("com/quantummetric/instrument/CriticalErrorListener");
			return java_class_handle;
		}

		public ICriticalErrorListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_onError_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Reached by name from the connector string in the interface's Register attribute, not by
		/// direct calls. It builds the native callback on first use and returns the cached delegate
		/// afterward.
		/// </summary>
		static Delegate GetOnError_Ljava_lang_String_Handler ()
		{
			if (cb_onError_Ljava_lang_String_ == null)
				cb_onError_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnError_Ljava_lang_String_);
			return cb_onError_Ljava_lang_String_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_OnError_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves both incoming JNI references owned by the Java caller; the
			// wrappers only look them up.
			var __this = global::Java.Lang.Object.GetObject<Com.Quantummetric.Instrument.ICriticalErrorListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnError (p0);
		}
#pragma warning restore 0169

		IntPtr id_onError_Ljava_lang_String_;
		/// <summary>
		/// The method ID is looked up once per invoker instance and cached in the field above; zero
		/// means not yet looked up.
		/// </summary>
		public unsafe void OnError (string? p0)
		{
			if (id_onError_Ljava_lang_String_ == IntPtr.Zero)
				id_onError_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onError", "(Ljava/lang/String;)V");
			// NewString creates a local reference owned by this method, which is why it is deleted
			// once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue[1];
			__args [0] = new JValue (native_p0);
			{
				// When the object is exactly the bound type, a virtual call is made. For a
				// subclass, the call is made non-virtually against ThresholdClass, so the bound
				// Java method is the one reached.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id_onError_Ljava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, id_onError_Ljava_lang_String_, __args);
			}
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}
}
