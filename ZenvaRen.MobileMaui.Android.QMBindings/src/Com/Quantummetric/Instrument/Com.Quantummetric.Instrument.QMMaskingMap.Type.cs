/*
 * Exposes the nested Java enum QMMaskingMap$Type to .NET as a sealed Java.Lang.Enum wrapper whose
 * constants live in Java and are reached through JNI. One static JniPeerMembers cache, built from
 * the Java class name, resolves the class and the method and field IDs that the static properties,
 * ValueOf and Values use. Reading a constant fetches the Java static field and wraps the returned
 * local reference. ValueOf and Values call the enum's static lookup methods in the same way. No
 * managed state beyond that cache is kept, and no call order is required.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {
	public partial class QMMaskingMap {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']"
		[global::Android.Runtime.Register ("com/quantummetric/instrument/QMMaskingMap$Type", DoNotGenerateAcw=true)]
		public sealed class Type : global::Java.Lang.Enum {

			/// <summary>
			/// Wraps an existing Java reference, and transfer says whether this wrapper takes over
			/// that reference. This is the only constructor and it is internal, so code outside the
			/// assembly gets instances only from the static properties, ValueOf or Values.
			/// </summary>
			internal Type (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// The class name must match the Java binary name, with $ separating the nested class,
			/// or every class and member lookup through this cache fails.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QMMaskingMap$Type", typeof (global::Com.Quantummetric.Instrument.QMMaskingMap.Type));

			/// <summary>
			/// Raw JNI class handle, for other code in the assembly that needs the Java class
			/// directly.
			/// </summary>
			internal static global::System.IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Points the base Java.Lang.Object machinery at this type's member cache instead of
			/// the base Enum's.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Together with ThresholdType, tells the base class which Java class and managed type
			/// this wrapper binds. Both come from the same cache, so they stay consistent.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// The managed type recorded in the cache, which is this class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QMMaskingMap$Type;", "")]
			public static unsafe global::Com.Quantummetric.Instrument.QMMaskingMap.Type? ValueOf (string? name)
			{
				// The JNI key is the method name, a dot, then its signature: one String parameter
				// and a QMMaskingMap$Type return.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/quantummetric/instrument/QMMaskingMap$Type;";
				// Creates a Java string local reference from name. The finally block deletes it
				// whether or not the call throws, so repeated calls do not fill the JNI local
				// reference table.
				IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					// One-slot argument buffer on the stack, valid only for the duration of this
					// call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Under the Java enum contract, a name matching no constant makes valueOf
					// throw IllegalArgumentException on the Java side. That exception leaves this
					// method, and the finally cleanup still runs.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// then owns releasing it.
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/quantummetric/instrument/QMMaskingMap$Type;", "")]
			public static unsafe global::Com.Quantummetric.Instrument.QMMaskingMap.Type?[]? Values ()
			{
				// Key for the static values() method, which takes no arguments and returns an
				// array of the enum type.
				const string __id = "values.()[Lcom/quantummetric/instrument/QMMaskingMap$Type;";
				try {
					// Passing null as the argument pointer is valid because values() has no
					// parameters.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// Converts the Java array into a new managed array of Type wrappers, one per
					// constant in Java declaration order. TransferLocalRef releases the array's
					// local reference.
					return (global::Com.Quantummetric.Instrument.QMMaskingMap.Type?[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Quantummetric.Instrument.QMMaskingMap.Type));
				} finally {
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Activity']"
			[global::Android.Runtime.Register ("Activity")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Activity {
				get {
					// The key is the field name, a dot, then the field's JNI type signature, so
					// this reads static field Activity of type QMMaskingMap$Type.
					const string __id = "Activity.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					// Every read makes a JNI static-field get, and the value is not cached here,
					// so hold it in a local when reading it repeatedly.
					var __rm = _members.StaticFields.GetObjectValue (__id);
					// The null-forgiving operator holds because a Java enum constant field is
					// never null once its class is initialized.
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='ApiUrl']"
			[global::Android.Runtime.Register ("ApiUrl")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type ApiUrl {
				get {
					const string __id = "ApiUrl.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					// Same field-get and wrap sequence as Activity, reading ApiUrl.
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Bodies']"
			[global::Android.Runtime.Register ("Bodies")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Bodies {
				get {
					// The field name inside the key must match the Java constant exactly,
					// including case, or the field lookup fails.
					const string __id = "Bodies.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Fragment']"
			[global::Android.Runtime.Register ("Fragment")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Fragment {
				get {
					// The Register attribute records the Java field name, which this C# property
					// name mirrors.
					const string __id = "Fragment.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Headers']"
			[global::Android.Runtime.Register ("Headers")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Headers {
				get {
					// Identical pattern; only the field name inside the key differs.
					const string __id = "Headers.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Images']"
			[global::Android.Runtime.Register ("Images")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Images {
				get {
					const string __id = "Images.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Inputs']"
			[global::Android.Runtime.Register ("Inputs")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Inputs {
				get {
					const string __id = "Inputs.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='MaskEverythingMode']"
			[global::Android.Runtime.Register ("MaskEverythingMode")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type MaskEverythingMode {
				get {
					// Another constant of the same enum, fetched through the same static-field
					// path.
					const string __id = "MaskEverythingMode.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='Text']"
			[global::Android.Runtime.Register ("Text")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type Text {
				get {
					const string __id = "Text.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='ViewClass']"
			[global::Android.Runtime.Register ("ViewClass")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type ViewClass {
				get {
					const string __id = "ViewClass.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap$Type']/field[@name='ViewId']"
			[global::Android.Runtime.Register ("ViewId")]
			public static global::Com.Quantummetric.Instrument.QMMaskingMap.Type ViewId {
				get {
					// Last constant exposed by name here. A constant added on the Java side is
					// reachable by name only through a matching property like these, though
					// Values() returns it regardless.
					const string __id = "ViewId.Lcom/quantummetric/instrument/QMMaskingMap$Type;";
					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap.Type> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
		}
	}
}
