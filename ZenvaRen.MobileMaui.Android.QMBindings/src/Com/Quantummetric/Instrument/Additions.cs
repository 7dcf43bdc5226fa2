// The four binding types QuantumMetric.cs names that the generated sources lack: the EventType and ErrorType Java
// enums (used only as parameter element types) and the CriticalError event plumbing, written as the generator
// writes them.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='EventType']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/EventType", DoNotGenerateAcw=true)]
	public sealed class EventType : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/EventType", typeof (EventType));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal EventType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='ErrorType']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/ErrorType", DoNotGenerateAcw=true)]
	public sealed class ErrorType : global::Java.Lang.Enum {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/ErrorType", typeof (ErrorType));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal ErrorType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}

	// event args for com.quantummetric.instrument.CriticalErrorListener.onError
	public partial class CriticalErrorEventArgs : global::System.EventArgs {

		public CriticalErrorEventArgs (string? p0)
		{
			this.p0 = p0;
		}

		string? p0;

		public string? P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// The Java listener behind QuantumMetric.CriticalError: each onError raises Handler with the QuantumMetric
	/// instance that created it as sender.
	/// </summary>
	[global::Android.Runtime.Register ("mono/com/quantummetric/instrument/CriticalErrorListenerImplementor")]
	internal sealed partial class ICriticalErrorListenerImplementor : global::Java.Lang.Object, ICriticalErrorListener {

		object? sender;

		public ICriticalErrorListenerImplementor (object? sender)
		{
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler<CriticalErrorEventArgs>? Handler;
#pragma warning restore 0649

		public void OnError (string? p0)
		{
			var __h = Handler;
			if (__h != null)
				__h (sender, new CriticalErrorEventArgs (p0));
		}

		internal static bool __IsEmpty (ICriticalErrorListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
