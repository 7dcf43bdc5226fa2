/*
 * Exposes three string keys of the Java class
 * com/quantummetric/instrument/QuantumMetricModifiersKt as C# constants, and ties the managed type
 * to that Java class through one shared JniPeerMembers instance that every peer-related override
 * returns. C# code cannot create an instance; the only constructor wraps a Java reference that
 * already exists.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetricModifiersKt']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/QuantumMetricModifiersKt", DoNotGenerateAcw=true)]
	public sealed class QuantumMetricModifiersKt : global::Java.Lang.Object {

		// This class cannot be instantiated -- skipping constructor

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetricModifiersKt']/field[@name='KEY_QM_ENCRYPT']"
		[Register ("KEY_QM_ENCRYPT")]
		public const string KeyQmEncrypt = (string) "QuantumMetricEncrypt";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetricModifiersKt']/field[@name='KEY_QM_MASK']"
		[Register ("KEY_QM_MASK")]
		public const string KeyQmMask = (string) "QuantumMetricMask";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetricModifiersKt']/field[@name='KEY_QM_WHITELIST']"
		[Register ("KEY_QM_WHITELIST")]
		public const string KeyQmWhitelist = (string) "QuantumMetricWhitelist";

		/// <summary>
		/// Resolves the Java class by its JNI name, which must match the Register attribute above;
		/// class_ref and all three overrides read from this single instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QuantumMetricModifiersKt", typeof (QuantumMetricModifiersKt));

		internal static IntPtr class_ref {
			get {
				// Gives the raw JNI class handle, read through _members each time rather than
				// stored in a separate field.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hidden from the debugger and from IntelliSense, since callers only need it for peer
		/// plumbing.
		/// </summary>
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
		/// Lets the runtime wrap an existing Java object; transfer says whether this wrapper takes
		/// over the JNI reference it is given.
		/// </summary>
		internal QuantumMetricModifiersKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	}
}
