/*
 * Wraps the Java class QMMaskingMap, a java.util.HashMap subclass, so .NET code can build one from
 * a QMMaskingMap.Type and add exact-match or regex string lists through JNI. AddExactMatchList and
 * AddRegexList copy the managed strings into a Java String[], invoke the Java method and wrap the
 * returned map. Calls can then be chained on that result. Each method also has a static handler
 * and n_ callback, through which Java reaches a managed override while the array is marshalled in
 * the opposite direction. All JNI IDs come from one static JniPeerMembers cache.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/QMMaskingMap", DoNotGenerateAcw=true)]
	public partial class QMMaskingMap : global::Java.Util.HashMap {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap']/method[@name='addExactMatchList' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[global::Android.Runtime.Register ("addExactMatchList", "([Ljava/lang/String;)Lcom/quantummetric/instrument/QMMaskingMap;", "GetAddExactMatchList_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QMMaskingMap? AddExactMatchList (params string[]? matchStrings)
		{
			const string __id = "addExactMatchList.([Ljava/lang/String;)Lcom/quantummetric/instrument/QMMaskingMap;";
			// Copies the managed strings into a new Java String[] local reference.
			IntPtr native_matchStrings = global::Android.Runtime.JNIEnv.NewArray (matchStrings);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_matchStrings);
				// Calls the Java method on this object's peer. TransferLocalRef on the next line
				// gives the returned reference to its wrapper.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Java may have written into the array, so its elements are copied back into
				// matchStrings before the local reference is deleted. A null argument skips both
				// steps.
				if (matchStrings != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_matchStrings, matchStrings);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_matchStrings);
				}
				// Keeps the managed array reachable until the native call and copy-back finish.
				GC.KeepAlive (matchStrings);
			}
		}

		/// <summary>
		/// Delegate used as the JNI native for addExactMatchList. A static field holds it so it is
		/// not collected while Java can still call it.
		/// </summary>
		static Delegate? cb_addExactMatchList_arrayLjava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute above and returns the cached delegate, creating it on
		/// first use.
		/// </summary>
		static Delegate GetAddExactMatchList_arrayLjava_lang_String_Handler ()
		{
			if (cb_addExactMatchList_arrayLjava_lang_String_ is null)
				cb_addExactMatchList_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddExactMatchList_arrayLjava_lang_String_);
			return cb_addExactMatchList_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Runs when Java calls addExactMatchList on an object with a managed peer. It wraps this
		/// without taking ownership, converts the Java array to managed strings, and calls the
		/// virtual AddExactMatchList, which may be an override. It then returns a new local
		/// reference to the result.
		/// </summary>
		static IntPtr n_AddExactMatchList_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_matchStrings)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var matchStrings = (string?[]?) global::Android.Runtime.JNIEnv.GetArray (native_matchStrings, JniHandleOwnership.DoNotTransfer, typeof (string));
			var __ret = JNIEnv.ToLocalJniHandle (__this.AddExactMatchList (matchStrings));
			if (matchStrings != null) {
				// Writes any changes the managed code made back into the caller's Java array.
				global::Android.Runtime.JNIEnv.CopyArray (matchStrings, native_matchStrings);
			}
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap']/method[@name='addRegexList' and count(parameter)=1 and parameter[1][@type='java.lang.String[]']]"
		[global::Android.Runtime.Register ("addRegexList", "([Ljava/lang/String;)Lcom/quantummetric/instrument/QMMaskingMap;", "GetAddRegexList_arrayLjava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QMMaskingMap? AddRegexList (params string[]? regexStrings)
		{
			const string __id = "addRegexList.([Ljava/lang/String;)Lcom/quantummetric/instrument/QMMaskingMap;";
			// Same marshalling as AddExactMatchList. The strings go to Java unchanged, with no
			// pattern check on the managed side.
			IntPtr native_regexStrings = global::Android.Runtime.JNIEnv.NewArray (regexStrings);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_regexStrings);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (regexStrings != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_regexStrings, regexStrings);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_regexStrings);
				}
				GC.KeepAlive (regexStrings);
			}
		}

		/// <summary>
		/// Cached native delegate for addRegexList, kept alive the same way.
		/// </summary>
		static Delegate? cb_addRegexList_arrayLjava_lang_String_;
#pragma warning disable 0169
		static Delegate GetAddRegexList_arrayLjava_lang_String_Handler ()
		{
			if (cb_addRegexList_arrayLjava_lang_String_ is null)
				cb_addRegexList_arrayLjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddRegexList_arrayLjava_lang_String_);
			return cb_addRegexList_arrayLjava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed path for addRegexList, mirroring the exact-match callback.
		/// </summary>
		static IntPtr n_AddRegexList_arrayLjava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_regexStrings)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var regexStrings = (string?[]?) global::Android.Runtime.JNIEnv.GetArray (native_regexStrings, JniHandleOwnership.DoNotTransfer, typeof (string));
			var __ret = JNIEnv.ToLocalJniHandle (__this.AddRegexList (regexStrings));
			if (regexStrings != null) {
				global::Android.Runtime.JNIEnv.CopyArray (regexStrings, native_regexStrings);
			}
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QMMaskingMap']/constructor[@name='QMMaskingMap' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.QMMaskingMap.Type']]"
		[global::Android.Runtime.Register (".ctor", "(Lcom/quantummetric/instrument/QMMaskingMap$Type;)V", "")]
		public unsafe QMMaskingMap (global::Com.Quantummetric.Instrument.QMMaskingMap.Type type) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A derived constructor may already have set Handle. In that case the Java object
			// exists and is not created again.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null type is passed to Java as a null reference rather than rejected here.
				__args [0] = new JniArgumentValue ((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				// Starts creation using GetType(), so a managed subclass gets its own Java peer
				// class. SetHandle binds the reference before FinishCreateInstance completes
				// construction.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/quantummetric/instrument/QMMaskingMap$Type;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/quantummetric/instrument/QMMaskingMap$Type;)V", this, __args);
			} finally {
				// Keeps type alive until its handle has been used in the JNI call.
				GC.KeepAlive (type);
			}
		}

		/// <summary>
		/// Wraps an existing Java QMMaskingMap reference. It is protected so subclasses can chain
		/// to it.
		/// </summary>
		protected QMMaskingMap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Member cache for the Java class named in the Register attribute, shared by every call in
		/// this class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QMMaskingMap", typeof (QMMaskingMap));

		/// <summary>
		/// Raw JNI class handle, for other code in the assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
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
	}
}
