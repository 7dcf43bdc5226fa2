/*
 * Lets C# code subclass the abstract Java listener SessionCookieOnChangeListener and receive its
 * onChange callback. When Java calls onChange, the runtime uses the delegate from
 * GetOnChange_Ljava_lang_String_Ljava_lang_String_Handler, named in the Register attribute. That
 * delegate goes through n_OnChange_Ljava_lang_String_Ljava_lang_String_ to the wrapper's OnChange
 * override, with both Java strings turned into C# strings. OnComplete runs the other way, calling
 * the Java implementation directly. SessionCookieOnChangeListenerInvoker stands in for Java-side
 * instances that have no C# subclass and forwards OnChange back into Java.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='SessionCookieOnChangeListener']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/SessionCookieOnChangeListener", DoNotGenerateAcw=true)]
	public abstract class SessionCookieOnChangeListener : global::Java.Lang.Object {

		/// <summary>
		/// One lookup object for the Java class; the overrides, the constructor and OnComplete all
		/// resolve class and method IDs through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/SessionCookieOnChangeListener", typeof (SessionCookieOnChangeListener));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; derived classes must keep
		/// this signature for that path.
		/// </summary>
		protected SessionCookieOnChangeListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='SessionCookieOnChangeListener']/constructor[@name='SessionCookieOnChangeListener' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SessionCookieOnChangeListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this object is already being built around an existing Java
			// instance, so no second Java object is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;
			const string __id = "()V";
			// StartCreateInstance gets a Java object for this runtime type, so a C# subclass is
			// matched to its own Java type rather than to the abstract base.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// Takes ownership of the returned local reference; the handle is set before
			// FinishCreateInstance so the wrapper is linked while construction completes.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='SessionCookieOnChangeListener']/method[@name='onChange' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("onChange", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnChange_Ljava_lang_String_Ljava_lang_String_Handler")]
		protected abstract void OnChange (string? p0, string? p1);

		/// <summary>
		/// Cached delegate, created on the first request and reused for every later registration of
		/// onChange.
		/// </summary>
		static Delegate? cb_onChange_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetOnChange_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			// Created lazily with JNINativeWrapper.CreateDelegate around
			// n_OnChange_Ljava_lang_String_Ljava_lang_String_, cast to a delegate type matching
			// its four-pointer, void-returning signature.
			if (cb_onChange_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_onChange_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnChange_Ljava_lang_String_Ljava_lang_String_);
			return cb_onChange_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for Java's onChange. native_p0 and native_p1 stay owned by Java
		/// (DoNotTransfer), so nothing here releases them.
		/// </summary>
		static void n_OnChange_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// Looks up the C# wrapper for the Java receiver; the ! only silences the nullable
			// warning and performs no check.
			var __this = global::Java.Lang.Object.GetObject<SessionCookieOnChangeListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null Java reference comes back as a null C# string, which is why both parameters
			// are nullable.
			string? p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string? p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch reaches the C# subclass's override, or the Invoker's override for a
			// Java-only object.
			__this.OnChange (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='SessionCookieOnChangeListener']/method[@name='onComplete' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("onComplete", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe void OnComplete (string? sessionCookie, string? userCookie)
		{
			// The JNI method name and signature together form the key used to look up and cache
			// the Java method ID.
			const string __id = "onComplete.(Ljava/lang/String;Ljava/lang/String;)V";
			// Each C# string becomes a new local Java string reference that the finally block
			// frees whether or not the call throws.
			var native_sessionCookie = global::Android.Runtime.JNIEnv.NewString (sessionCookie);
			var native_userCookie = global::Android.Runtime.JNIEnv.NewString (userCookie);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_sessionCookie);
				__args [1] = new JniArgumentValue (native_userCookie);
				// The call is non-virtual: it runs SessionCookieOnChangeListener's own Java
				// onComplete even if a subclass overrides it.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				// JNI local references are limited per frame, so they are released as soon as the
				// call returns.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_sessionCookie);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_userCookie);
			}
		}

	}

	/// <summary>
	/// Supplies a concrete body for the abstract OnChange, so a Java object with no C# subclass can
	/// still be presented as a SessionCookieOnChangeListener.
	/// </summary>
	[global::Android.Runtime.Register ("com/quantummetric/instrument/SessionCookieOnChangeListener", DoNotGenerateAcw=true)]
	internal class SessionCookieOnChangeListenerInvoker : SessionCookieOnChangeListener {

		/// <summary>
		/// Returns the Invoker's own _members, so lookups resolve against the same Java class but
		/// report the Invoker as the managed type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='SessionCookieOnChangeListener']/method[@name='onChange' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("onChange", "(Ljava/lang/String;Ljava/lang/String;)V", "GetOnChange_Ljava_lang_String_Ljava_lang_String_Handler")]
		protected override unsafe void OnChange (string? p0, string? p1)
		{
			const string __id = "onChange.(Ljava/lang/String;Ljava/lang/String;)V";
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			var native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The abstract invoke dispatches virtually on the Java object, reaching whichever
				// Java subclass implements onChange; OnComplete, by contrast, calls the method
				// non-virtually.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Both local string references are freed even if the Java method throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// The runtime calls this with the handle of the Java object being wrapped.
		/// </summary>
		public SessionCookieOnChangeListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
		/// <summary>
		/// Uses the same Java class name as the base's _members but is typed to the Invoker, which
		/// ThresholdType reports.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/SessionCookieOnChangeListener", typeof (SessionCookieOnChangeListenerInvoker));
	}
}
