/*
 * Provides a concrete QuantumMetric for Java objects of that class that have no C# subclass. Each
 * override converts its C# arguments into JNI values, calls the same-named Java method virtually
 * on the wrapped object through _members, and converts any result back. Wrapped Java objects are
 * passed by their existing handle and kept reachable with GC.KeepAlive until the call returns.
 * Strings, lists, maps and arrays become new local references that a finally block frees, and the
 * one array argument is also copied back after the call. Returned references are taken over by the
 * conversion helpers, so callers never release them.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']"
	[global::Android.Runtime.Register("com/quantummetric/instrument/QuantumMetric", DoNotGenerateAcw=true)]
	internal class QuantumMetricInvoker : QuantumMetric {

		/// <summary>
		/// Returns this class's _members, declared at the end, so every method ID below resolves
		/// against the Java QuantumMetric class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Invoker as the managed type tied to these peer members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Only wraps an existing Java handle; transfer decides whether the base wrapper takes over
		/// the JNI reference passed in.
		/// </summary>
		public QuantumMetricInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}



		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_addFrozeUIListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.EventListener']]"
		[global::Android.Runtime.Register ("_addFrozeUIListener", "(Lcom/quantummetric/instrument/EventListener;)V", "Get_addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_Handler")]
		protected override unsafe void _addFrozeUIListener (global::Com.Quantummetric.Instrument.IEventListener? p0)
		{
			// The method name and JNI signature are the key used to look up and cache the Java
			// method ID on first use.
			const string __id = "_addFrozeUIListener.(Lcom/quantummetric/instrument/EventListener;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null listener is sent as a null Java reference. Otherwise its existing handle
				// is passed without creating a new reference, so there is nothing to delete
				// afterwards. The cast requires the listener to be a Java.Lang.Object, and any
				// other IEventListener implementation throws InvalidCastException here.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual dispatch, so the wrapped Java object's own implementation runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener reachable until the Java call has returned, so its wrapper
				// cannot be collected while Java is using its handle.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_addPossibleFrustrationListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.EventListener']]"
		[global::Android.Runtime.Register ("_addPossibleFrustrationListener", "(Lcom/quantummetric/instrument/EventListener;)V", "Get_addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_Handler")]
		protected override unsafe void _addPossibleFrustrationListener (global::Com.Quantummetric.Instrument.IEventListener? p0)
		{
			// Follows the same handle-passing pattern as the froze-UI registration; only the Java
			// method it reaches differs.
			const string __id = "_addPossibleFrustrationListener.(Lcom/quantummetric/instrument/EventListener;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_addSessionCookieOnChangeListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.SessionCookieOnChangeListener']]"
		[global::Android.Runtime.Register ("_addSessionCookieOnChangeListener", "(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)V", "Get_addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_Handler")]
		protected override unsafe void _addSessionCookieOnChangeListener (global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? p0)
		{
			// Registers the listener with the Java object; C# subclasses of
			// SessionCookieOnChangeListener then receive onChange through its callback handler.
			const string __id = "_addSessionCookieOnChangeListener.(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// SessionCookieOnChangeListener already derives from Java.Lang.Object, so its
				// Handle is read without a cast.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : p0.Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_enableOfflineTestingMode' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_enableOfflineTestingMode", "()Ljava/lang/String;", "Get_enableOfflineTestingModeHandler")]
		protected override unsafe string _enableOfflineTestingMode ()
		{
			// Takes no arguments, so null is passed in place of an argument buffer.
			const string __id = "_enableOfflineTestingMode.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetString reads the returned Java string and, because of TransferLocalRef, releases
			// the local reference afterwards. The ! only silences the nullable warning and does
			// not check the value.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_enableReplay' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("_enableReplay", "(Z)V", "Get_enableReplay_ZHandler")]
		protected override unsafe void _enableReplay (bool p0)
		{
			const string __id = "_enableReplay.(Z)V";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A bool travels to JNI by value, so no reference is created and no cleanup is needed.
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_enableWebViewInjection' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
		[global::Android.Runtime.Register ("_enableWebViewInjection", "(ZLjava/util/List;)V", "Get_enableWebViewInjection_ZLjava_util_List_Handler")]
		protected override unsafe void _enableWebViewInjection (bool p0, global::System.Collections.Generic.IList<string?>? p1)
		{
			const string __id = "_enableWebViewInjection.(ZLjava/util/List;)V";
			// ToLocalJniHandle builds a Java list from the C# list and returns a local reference
			// to it, which must be deleted after the call.
			var native_p1 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p1);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				// The list reference goes second, matching the (ZLjava/util/List;) order in the
				// signature, because JNI binds arguments by position only.
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Releases only this local reference. KeepAlive then holds p1 until the Java call
				// has finished.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_encryptView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("_encryptView", "(Landroid/view/View;)V", "Get_encryptView_Landroid_view_View_Handler")]
		protected override unsafe void _encryptView (global::Android.Views.View? p0)
		{
			// View arguments take the same path as the listeners: the existing handle is passed,
			// and null is allowed.
			const string __id = "_encryptView.(Landroid/view/View;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_getQuery' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
		[global::Android.Runtime.Register ("_getQuery", "(Landroid/net/Uri;)Landroid/net/Uri;", "Get_getQuery_Landroid_net_Uri_Handler")]
		protected override unsafe global::Android.Net.Uri? _getQuery (global::Android.Net.Uri? p0)
		{
			const string __id = "_getQuery.(Landroid/net/Uri;)Landroid/net/Uri;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The object result comes back as a local reference to a Java Uri.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// GetObject wraps that reference as an Android.Net.Uri and, with TransferLocalRef,
				// takes ownership of it; a null reference gives null.
				return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Runs after the return value has been built, so p0 stays alive through both the
				// call and the conversion.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_getReplay' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_getReplay", "()Ljava/lang/String;", "Get_getReplayHandler")]
		protected override unsafe string _getReplay ()
		{
			const string __id = "_getReplay.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Handles the returned string the same way as _enableOfflineTestingMode: it is read
			// once and the local reference is released.
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_internalStop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_internalStop", "()V", "Get_internalStopHandler")]
		protected override unsafe void _internalStop ()
		{
			const string __id = "_internalStop.()V";
			// No arguments, so null is passed instead of an argument buffer.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_logRequest' and count(parameter)=9 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long'] and parameter[4][@type='long'] and parameter[5][@type='int'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;'] and parameter[9][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
		[global::Android.Runtime.Register ("_logRequest", "(Ljava/lang/String;Ljava/lang/String;JJILjava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "Get_logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler")]
		protected override unsafe void _logRequest (string? p0, string? p1, long p2, long p3, int p4, string? p5, string? p6, global::System.Collections.Generic.IDictionary<string?, object?>? p7, global::System.Collections.Generic.IDictionary<string?, object?>? p8)
		{
			// Nine arguments in Java order: two strings, two longs, an int, two strings and two
			// maps. The __args indices below must follow this order.
			const string __id = "_logRequest.(Ljava/lang/String;Ljava/lang/String;JJILjava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V";
			// Four strings and two maps each get a fresh local reference here; all six are
			// released in the finally block.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			var native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			var native_p5 = global::Android.Runtime.JNIEnv.NewString (p5);
			var native_p6 = global::Android.Runtime.JNIEnv.NewString (p6);
			// JavaDictionary converts each map into a Java map, and that helper marshals the
			// object-typed values.
			var native_p7 = global::Android.Runtime.JavaDictionary<string, object>.ToLocalJniHandle (p7);
			var native_p8 = global::Android.Runtime.JavaDictionary<string, object>.ToLocalJniHandle (p8);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [9];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The longs and the int are copied by value, so only the reference arguments need
				// cleanup.
				__args [2] = new global::Java.Interop.JniArgumentValue (p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (p3);
				__args [4] = new global::Java.Interop.JniArgumentValue (p4);
				__args [5] = new global::Java.Interop.JniArgumentValue (native_p5);
				__args [6] = new global::Java.Interop.JniArgumentValue (native_p6);
				__args [7] = new global::Java.Interop.JniArgumentValue (native_p7);
				__args [8] = new global::Java.Interop.JniArgumentValue (native_p8);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deletes all six local references even if the Java call throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p5);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p7);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p8);
				// The maps are held until the call completes, in case they are themselves backed
				// by Java objects whose handles are in use.
				global::System.GC.KeepAlive (p7);
				global::System.GC.KeepAlive (p8);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_manualPageSync' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("_manualPageSync", "(Ljava/lang/String;)V", "Get_manualPageSync_Ljava_lang_String_Handler")]
		protected override unsafe void _manualPageSync (string? p0)
		{
			const string __id = "_manualPageSync.(Ljava/lang/String;)V";
			// A single string argument means one local reference, created here and always deleted
			// in the finally block.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_maskContentOfType' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.QMMaskingMap']]"
		[global::Android.Runtime.Register ("_maskContentOfType", "(Lcom/quantummetric/instrument/QMMaskingMap;)V", "Get_maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_Handler")]
		protected override unsafe void _maskContentOfType (global::Com.Quantummetric.Instrument.QMMaskingMap? p0)
		{
			const string __id = "_maskContentOfType.(Lcom/quantummetric/instrument/QMMaskingMap;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Passes the existing handle of the QMMaskingMap wrapper; null becomes a null Java
				// reference.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_maskText' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("_maskText", "(Landroid/view/View;)V", "Get_maskText_Landroid_view_View_Handler")]
		protected override unsafe void _maskText (global::Android.Views.View? p0)
		{
			const string __id = "_maskText.(Landroid/view/View;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The same view-handle pattern as _encryptView, aimed at a different Java method.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_maskView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[global::Android.Runtime.Register ("_maskView", "(Landroid/view/View;)V", "Get_maskView_Landroid_view_View_Handler")]
		protected override unsafe void _maskView (global::Android.Views.View? p0)
		{
			const string __id = "_maskView.(Landroid/view/View;)V";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The same view-handle pattern again; the view is kept alive by the finally block.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_removeSessionCookieOnChangeListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.SessionCookieOnChangeListener']]"
		[global::Android.Runtime.Register ("_removeSessionCookieOnChangeListener", "(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)Z", "Get_removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_Handler")]
		protected override unsafe bool _removeSessionCookieOnChangeListener (global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? p0)
		{
			const string __id = "_removeSessionCookieOnChangeListener.(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)Z";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Like the add method, this passes the listener's handle directly without a cast.
				__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : p0.Handle);
				// Returns Java's boolean result directly; the finally block still runs before
				// control leaves the method.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_resetSession' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[global::Android.Runtime.Register ("_resetSession", "(Z)V", "Get_resetSession_ZHandler")]
		protected override unsafe void _resetSession (bool p0)
		{
			const string __id = "_resetSession.(Z)V";
			var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A bool passed by value, the same as _enableReplay.
			__args [0] = new global::Java.Interop.JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_resume' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_resume", "()V", "Get_resumeHandler")]
		protected override unsafe void _resume ()
		{
			const string __id = "_resume.()V";
			// A no-argument void call on the wrapped Java object.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_sendOutOfBandData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("_sendOutOfBandData", "(Ljava/lang/String;Ljava/lang/Object;)V", "Get_sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_Handler")]
		public override unsafe void _sendOutOfBandData (string? p0, global::Java.Lang.Object? p1)
		{
			const string __id = "_sendOutOfBandData.(Ljava/lang/String;Ljava/lang/Object;)V";
			// Only the string needs a new local reference, so it is the only one deleted below.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// p1 can be any Java object; its existing handle is passed as is.
				__args [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? global::System.IntPtr.Zero : p1.Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_sendOutOfBandEvent' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='com.quantummetric.instrument.internal.j...']]"
		[global::Android.Runtime.Register ("_sendOutOfBandEvent", "(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/internal/j;)V", "Get_sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_Handler")]
		protected override unsafe void _sendOutOfBandEvent (int p0, string? p1, global::Org.Json.JSONObject? p2, params global::Com.Quantummetric.Instrument.Internal.J[]? p3)
		{
			const string __id = "_sendOutOfBandEvent.(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/internal/j;)V";
			var native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			// NewArray creates a Java array holding p3's elements and returns a local reference.
			// The p3 != null check in the finally block guards the copy-back and delete below.
			var native_p3 = global::Android.Runtime.JNIEnv.NewArray (p3);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				// The int goes by value in position 0, ahead of the string, JSON object and array,
				// matching the signature.
				__args [0] = new global::Java.Interop.JniArgumentValue (p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The JSONObject wrapper is passed by its existing handle after a cast to
				// Java.Lang.Object.
				__args [2] = new global::Java.Interop.JniArgumentValue ((p2 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				if (p3 != null) {
					// CopyArray writes the Java array's elements back into p3, so any element Java
					// replaced during the call shows up in the C# array. The local reference is
					// released afterwards.
					global::Android.Runtime.JNIEnv.CopyArray (native_p3, p3);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				}
				// p2 and p3 are held until here. The string p1 needs no KeepAlive because Java
				// received a separate copy of it.
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p3);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_sendPageEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("_sendPageEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "Get_sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		protected override unsafe void _sendPageEvent (string? p0, string? p1, string? p2)
		{
			const string __id = "_sendPageEvent.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Three strings become three local references, all freed in the finally block even if
			// the call throws.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			var native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			var native_p2 = global::Android.Runtime.JNIEnv.NewString (p2);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_setWebviewScrubList' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("_setWebviewScrubList", "(Ljava/lang/String;)V", "Get_setWebviewScrubList_Ljava_lang_String_Handler")]
		protected override unsafe void _setWebviewScrubList (string? p0)
		{
			const string __id = "_setWebviewScrubList.(Ljava/lang/String;)V";
			// One string argument, converted and freed the same way as in _manualPageSync.
			var native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_stop' and count(parameter)=0]"
		[global::Android.Runtime.Register ("_stop", "()V", "Get_stopHandler")]
		protected override unsafe void _stop ()
		{
			const string __id = "_stop.()V";
			// A no-argument void call, the same as _internalStop and _resume.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Although declared last, this static field is initialized before any member reads it;
		/// both JniPeerMembers and ThresholdType return it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QuantumMetric", typeof (QuantumMetricInvoker));
	}
}
