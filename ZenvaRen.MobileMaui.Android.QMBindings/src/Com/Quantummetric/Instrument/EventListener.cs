/*
 * Lets managed code and Java exchange an event callback that carries one Java object, typed by the
 * listener's parameter T. The managed interface maps onEvent to OnEvent and names an invoker plus
 * a handler getter. Java implementations are wrapped in the invoker, whose OnEvent calls out over
 * JNI. Java calls into managed implementations arrive at n_OnEvent, which turns the raw handles
 * back into the listener and its argument.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quantummetric.instrument']/interface[@name='EventListener']"
	[Register ("com/quantummetric/instrument/EventListener", "", "Com.Quantummetric.Instrument.IEventListenerInvoker")]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
	public interface IEventListener : IJavaObject, IJavaPeerable {

		// The JNI signature uses java.lang.Object because Java erases T, so managed code receives
		// a plain Java.Lang.Object and must cast it itself.
		[Register ("onEvent", "(Ljava/lang/Object;)V", "GetOnEvent_Ljava_lang_Object_Handler:Com.Quantummetric.Instrument.IEventListenerInvoker, ZenvaRen.MobileMaui.Android.QMBindings")]
		void OnEvent (global::Java.Lang.Object? p0);
	}

	[Register ("com/quantummetric/instrument/EventListener", DoNotGenerateAcw=true)]
	[global::Java.Interop.JavaTypeParameters (new string [] { "T" })]
	internal class IEventListenerInvoker : global::Java.Lang.Object, IEventListener {

		// Ties every member lookup below to the JNI name of the Java interface.
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/EventListener", typeof (IEventListenerInvoker));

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

		public static IEventListener? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IEventListener> (handle, transfer);
		}
		static IntPtr GetJniTypeHandle ()
		{
			if (java_class_handle == IntPtr.Zero)
				java_class_handle = JNIEnv.FindClass ("com/quantummetric/instrument/EventListener");
			return java_class_handle;
		}

		public IEventListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		static Delegate? cb_onEvent_Ljava_lang_Object_;
#pragma warning disable 0169
		// Named in the connector string of OnEvent's Register attribute. It creates the delegate
		// on its first call and returns the same instance afterward.
		static Delegate GetOnEvent_Ljava_lang_Object_Handler ()
		{
			if (cb_onEvent_Ljava_lang_Object_ == null)
				cb_onEvent_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnEvent_Ljava_lang_Object_);
			return cb_onEvent_Ljava_lang_Object_;
		}

		[MethodImpl (MethodImplOptions.NoInlining)]
		static void n_OnEvent_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Quantummetric.Instrument.IEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The argument is wrapped without taking ownership; a zero handle from Java null maps
			// to a null p0.
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnEvent (p0);
		}
#pragma warning restore 0169

		IntPtr id_onEvent_Ljava_lang_Object_;
		public unsafe void OnEvent (global::Java.Lang.Object? p0)
		{
			// The cached per-instance method ID stays zero until the first call resolves it
			// against class_ref.
			if (id_onEvent_Ljava_lang_Object_ == IntPtr.Zero)
				id_onEvent_Ljava_lang_Object_ = JNIEnv.GetMethodID (class_ref, "onEvent", "(Ljava/lang/Object;)V");
			JValue* __args = stackalloc JValue[1];
			// A null argument becomes a zero handle, which Java sees as null. p0 keeps ownership
			// of its own reference, so no local reference is created or deleted here.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : p0.Handle);
			// Always a plain virtual call; unlike a type with a ThresholdType check, it never
			// takes a non-virtual path.
			JNIEnv.CallVoidMethod (Handle, id_onEvent_Ljava_lang_Object_, __args);
		}

	}
}
