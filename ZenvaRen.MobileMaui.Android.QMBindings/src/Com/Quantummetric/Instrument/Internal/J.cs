/*
 * Wraps a Java class from an internal package so managed code can reach two of its static fields,
 * one int instance field and its int constructor. Every accessor goes through _members, which
 * carries the class's JNI name. Fields are named by "name.signature" strings, so each getter
 * re-reads Java state instead of caching it. The int constructor creates and binds a new Java
 * instance. The protected handle constructor wraps an instance that already exists in Java.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument.Internal {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument.internal']/class[@name='j']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/internal/j", DoNotGenerateAcw=true)]
	public class J : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument.internal']/class[@name='j']/field[@name='b']"
		[Register ("b")]
		public static global::Com.Quantummetric.Instrument.Internal.J B {
			get {
				// The id string names static field b and its type, here the class itself in JNI
				// form.
				global::Java.Interop.JniObjectReference result = _members.StaticFields.GetObjectValue ("b.Lcom/quantummetric/instrument/internal/j;");
				// TransferLocalRef gives the returned local reference to the wrapper, which then
				// owns it.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.Internal.J> (result.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument.internal']/class[@name='j']/field[@name='d']"
		[Register ("d")]
		public static global::Com.Quantummetric.Instrument.Internal.J D {
			get {
				global::Java.Interop.JniObjectReference result = _members.StaticFields.GetObjectValue ("d.Lcom/quantummetric/instrument/internal/j;");
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.Internal.J> (result.Handle, JniHandleOwnership.TransferLocalRef)!;
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument.internal']/class[@name='j']/field[@name='flag']"
		[Register ("flag")]
		public int Flag {
			get {
				const string __id = "flag.I";
				// "I" is the JNI signature for int; the value is read from the Java object on each
				// access.
				return _members.InstanceFields.GetInt32Value (__id, this);
			}
			set {
				const string __id = "flag.I";
				// The write goes directly into the Java instance, with no managed copy kept.
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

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
		/// Although declared after the members that use it, this static field is set before any of
		/// them can run.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/internal/j", typeof (J));

		/// <summary>
		/// Wraps an existing Java instance from a raw handle, with transfer stating who owns that
		/// reference.
		/// </summary>
		protected J (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quantummetric.instrument.internal']/class[@name='j']/constructor[@name='j' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register (".ctor", "(I)V", "")]
		public unsafe J (int p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the peer was already created from the Java side, so
			// returning here avoids building a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// StartCreateInstance allocates the Java object for the (I)V constructor, and
			// SetHandle binds it here. Only then does FinishCreateInstance run the constructor
			// with p0.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}
	}
}
