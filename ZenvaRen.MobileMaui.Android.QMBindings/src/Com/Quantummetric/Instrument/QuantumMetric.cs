/*
 * Exposes a Java analytics class to .NET through JNI. Static wrappers turn managed arguments into
 * JNI references, call the matching Java static method, and then release those references.
 * Abstract protected methods, each paired with a lazily built callback handler, let Java call into
 * a managed subclass. Every call finds its Java member through one shared per-class member table,
 * keyed by "name.signature" strings. Initialize returns a nested Builder whose chained calls
 * configure a session and end with Start. The nested State enum mirrors the Java constants
 * returned by CurrentState.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quantummetric.Instrument;

// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']"
[global::Android.Runtime.Register ("com/quantummetric/instrument/QuantumMetric", DoNotGenerateAcw=true)]
public abstract class QuantumMetric : global::Java.Lang.Object {
	/// <summary>
	/// Member table for the Java class named in the string. Each call passes a "name.signature" id,
	/// and the table resolves the matching JNI method or field ID and keeps it for later calls.
	/// Every static wrapper, every callback and the constructor go through this single instance.
	/// The class name must match the Java class exactly, or every lookup in this type fails at run
	/// time.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QuantumMetric", typeof (QuantumMetric));

	/// <summary>
	/// Raw JNI class handle, read from the member table's peer type. The new modifier hides the
	/// base class's class_ref, so code in this type gets this Java class rather than
	/// java.lang.Object.
	/// </summary>
	internal static new IntPtr class_ref {
		get {
			// Reading the handle makes the table resolve the Java class if it has not done so yet,
			// so the first access can fail if the class is not present in the app.
			return _members.JniPeerType.PeerReference.Handle;
		}
	}

	/// <summary>
	/// Hands the base Java.Lang.Object this class's member table, so instance-level JNI operations
	/// inherited from the base resolve against this Java class.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Returns the same static table that all static calls use; there is only one per closed
		// type, shared by every instance.
		get { return _members; }
	}

	/// <summary>
	/// Together with ThresholdType, this tells the runtime which Java class and which managed type
	/// this binding stands for. The runtime compares them with an instance's actual type when it
	/// decides how to dispatch calls.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		// Same handle as class_ref, exposed through the override the runtime reads.
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	/// <summary>
	/// Managed counterpart of ThresholdClass; it is the type passed to the member table in the
	/// field initializer above.
	/// </summary>
	[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		// Returns typeof(QuantumMetric) as registered in _members, not the runtime type of a
		// subclass instance.
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Wraps a Java object that already exists. transfer says whether the wrapper takes over the
	/// passed reference (TransferLocalRef) or must leave it with its current owner (DoNotTransfer).
	/// Subclasses chain to this constructor when they are built around an existing Java reference.
	/// </summary>
	protected QuantumMetric (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='getCurrentState' and count(parameter)=0]"
	public unsafe static global::Com.Quantummetric.Instrument.QuantumMetric.State CurrentState {
		// Ties the getter to Java's static getCurrentState, a method with no arguments that
		// returns QuantumMetric$State. The connector string is empty because a static member has
		// no managed override for Java to call.
		[Register ("getCurrentState", "()Lcom/quantummetric/instrument/QuantumMetric$State;", "")]
		get {
			// The id is the Java method name and its JNI signature joined by a dot; the member
			// table splits it to look up the method.
			const string __id = "getCurrentState.()Lcom/quantummetric/instrument/QuantumMetric$State;";
			// Passing null for the arguments is the no-parameter form. The result is a JNI local
			// reference, and it must be released by whoever takes it.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// TransferLocalRef hands that local reference to GetObject, which wraps it as a State
			// and releases it, so no local reference is left behind. A null Java result comes back
			// as null.
			return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.State> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='getReplay' and count(parameter)=0]"
	public unsafe static string Replay {
		// Java getReplay returns java.lang.String, so the managed property is a plain string and
		// needs no wrapper object.
		[Register ("getReplay", "()Ljava/lang/String;", "")]
		get {
			// The signature string must match the Java method exactly; a mismatch is reported only
			// when the lookup runs on first access.
			const string __id = "getReplay.()Ljava/lang/String;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetString copies the Java string into a .NET string and, because of
			// TransferLocalRef, deletes the local reference the call returned. A null Java string
			// yields null.
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

#pragma warning disable 0169
	/// <summary>
	/// Cached delegate for Java's callback into _addFrozeUIListener. It starts null and is set
	/// once, on first request, by the handler method below.
	/// </summary>
	static Delegate? cb__addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_;
#pragma warning restore 0169

	/// <summary>
	/// The Register attribute on _addFrozeUIListener names this method as its connector. The
	/// runtime calls it when it registers a managed subclass that overrides that method, and the
	/// delegate it returns becomes the native implementation Java invokes.
	/// </summary>
	static Delegate Get_addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_Handler ()
	{
		// Lazy creation: CreateDelegate wraps the static n__ method in the runtime's handling for
		// calls that arrive from Java. The cast picks the marshal shape that matches the method:
		// JNIEnv and this pointers (PP), one object reference (L) and a void return (V).
		if (cb__addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_ == null)
			cb__addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_);
		// Later calls return the cached delegate, so the wrapper is built once per process rather
		// than once per registration.
		return cb__addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_;
	}

	/// <summary>
	/// Entry point that Java calls. native__this is the Java instance, and native_p0 is the
	/// listener argument. Both are read with DoNotTransfer because Java still owns these references
	/// during the call; transferring them would delete references Java is still using.
	/// </summary>
	static void n__addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		// GetObject finds or creates the managed peer for the Java object. The ! only silences
		// nullable analysis, since Java cannot call an instance method on a null receiver.
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Wraps the Java listener as the managed IEventListener interface. A null Java argument
		// still gives null here, despite the !.
		global::Com.Quantummetric.Instrument.IEventListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.IEventListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// Dispatches to the subclass override. Nothing is returned, which matches the V in the
		// marshal shape.
		__this._addFrozeUIListener (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Same lazy callback pattern as the froze-UI listener above, for
	/// _addPossibleFrustrationListener. It takes the same EventListener interface and has the same
	/// PPL_V shape.
	/// </summary>
	static Delegate? cb__addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_;
#pragma warning restore 0169

	/// <summary>
	/// Named by the connector in _addPossibleFrustrationListener's Register attribute; only reached
	/// when a managed subclass is registered with the runtime.
	/// </summary>
	static Delegate Get_addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_Handler ()
	{
		if (cb__addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_ == null)
			cb__addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_);
		return cb__addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_;
	}

	/// <summary>
	/// Java-to-managed bridge for _addPossibleFrustrationListener. Receiver and argument are
	/// borrowed references, so DoNotTransfer leaves their release to Java.
	/// </summary>
	static void n__addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Com.Quantummetric.Instrument.IEventListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.IEventListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// Calls the abstract method, so the override in the concrete managed subclass runs.
		__this._addPossibleFrustrationListener (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _addSessionCookieOnChangeListener. Its argument is a class,
	/// SessionCookieOnChangeListener, rather than an interface.
	/// </summary>
	static Delegate? cb__addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_;
#pragma warning restore 0169

	static Delegate Get_addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_Handler ()
	{
		// Built on first request and then reused for every later registration.
		if (cb__addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_ == null)
			cb__addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_);
		return cb__addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_;
	}

	/// <summary>
	/// Bridge that Java invokes for _addSessionCookieOnChangeListener.
	/// </summary>
	static void n__addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// GetObject is asked for the class type, so the wrapper created for an unknown Java
		// reference is a SessionCookieOnChangeListener.
		global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this._addSessionCookieOnChangeListener (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _enableOfflineTestingMode. This one returns a Java String, so its shape
	/// is PP_L: two pointers in and an object reference out.
	/// </summary>
	static Delegate? cb__enableOfflineTestingMode;
#pragma warning restore 0169

	static Delegate Get_enableOfflineTestingModeHandler ()
	{
		// Lazy initialisation. Two threads arriving at the same time could each build a delegate,
		// and the last assignment is the one kept.
		if (cb__enableOfflineTestingMode == null)
			cb__enableOfflineTestingMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n__enableOfflineTestingMode);
		return cb__enableOfflineTestingMode;
	}

	/// <summary>
	/// Returns an IntPtr because JNI expects a reference to the result, not a .NET string.
	/// </summary>
	static IntPtr n__enableOfflineTestingMode (IntPtr jnienv, IntPtr native__this)
	{
		// Wraps the receiver as the base Java.Lang.Object and casts it on the next line. If the
		// peer is not a QuantumMetric, that cast throws InvalidCastException.
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// NewString turns the managed result into a new Java string local reference, which JNI
		// passes back to the Java caller as the return value.
		return JNIEnv.NewString (((QuantumMetric) __this)._enableOfflineTestingMode ());
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _enableReplay. The Z in the shape is the JNI boolean.
	/// </summary>
	static Delegate? cb__enableReplay_Z;
#pragma warning restore 0169

	static Delegate Get_enableReplay_ZHandler ()
	{
		// Created once and then returned for every request.
		if (cb__enableReplay_Z == null)
			cb__enableReplay_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n__enableReplay_Z);
		return cb__enableReplay_Z;
	}

	/// <summary>
	/// p0 arrives already as a .NET bool, so it needs no conversion before being passed on.
	/// </summary>
	static void n__enableReplay_Z (IntPtr jnienv, IntPtr native__this, bool p0)
	{
		// No reference needs to be released here: the receiver is borrowed with DoNotTransfer, and
		// the bool is a plain value.
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		((QuantumMetric) __this)._enableReplay (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _enableWebViewInjection, which takes a boolean and a java.util.List.
	/// </summary>
	static Delegate? cb__enableWebViewInjection_ZLjava_util_List_;
#pragma warning restore 0169

	static Delegate Get_enableWebViewInjection_ZLjava_util_List_Handler ()
	{
		// The shape PPZL_V spells the arguments in order: pointers, boolean, list reference, void
		// return.
		if (cb__enableWebViewInjection_ZLjava_util_List_ == null)
			cb__enableWebViewInjection_ZLjava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZL_V) n__enableWebViewInjection_ZLjava_util_List_);
		return cb__enableWebViewInjection_ZLjava_util_List_;
	}

	/// <summary>
	/// Bridge for _enableWebViewInjection. The boolean is passed through as is, and the list
	/// reference is wrapped.
	/// </summary>
	static void n__enableWebViewInjection_ZLjava_util_List_ (IntPtr jnienv, IntPtr native__this, bool p0, IntPtr native_p1)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Wraps the Java List<String> with JavaList<string>.FromJniHandle to give an
		// IList<string>. DoNotTransfer leaves the reference with Java.
		global::System.Collections.Generic.IList<string>? p1 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer)!;
		__this._enableWebViewInjection (p0, p1);
	}

	/// <summary>
	/// Java's enableWebViewInjection takes a String[], while the managed parameter is params
	/// string[], so callers can pass patterns one by one, e.g. EnableWebViewInjection(true, "a.*",
	/// "b.*").
	/// </summary>
	[global::Android.Runtime.Register ("enableWebViewInjection", "(Z[Ljava/lang/String;)V", "")]
	public unsafe static void EnableWebViewInjection (bool enabled, params string[] regexUrls)
	{
		// The id carries the array signature [Ljava/lang/String;, which is a different Java method
		// from the List-based _enableWebViewInjection.
		const string __id = "enableWebViewInjection.(Z[Ljava/lang/String;)V";
		// NewArray copies the managed strings into a new Java String[] local reference before the
		// call; with two patterns, that is a Java array of length two.
		IntPtr native_regexUrls = JNIEnv.NewArray (regexUrls);
		try {
			// stackalloc puts both JNI argument slots on the stack. Their order must match the
			// signature: the boolean (Z) first, then the array.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (enabled);
			__args [1] = new JniArgumentValue (native_regexUrls);
			// Static invoke through the class's own member table; no receiver is passed.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// When a managed array was supplied, CopyArray writes the Java array's elements back
			// into it so that any change Java made is visible to the caller, and then the local
			// reference is deleted.
			if (regexUrls != null) {
				JNIEnv.CopyArray (native_regexUrls, regexUrls);
				JNIEnv.DeleteLocalRef (native_regexUrls);
			}
			// Keeps the managed array reachable until the call and the copy-back have finished.
			global::System.GC.KeepAlive (regexUrls);
		}
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _encryptView, which receives an Android View.
	/// </summary>
	static Delegate? cb__encryptView_Landroid_view_View_;
#pragma warning restore 0169

	static Delegate Get_encryptView_Landroid_view_View_Handler ()
	{
		// Lazily wraps n__encryptView_Landroid_view_View_ using the single-reference, void shape.
		if (cb__encryptView_Landroid_view_View_ == null)
			cb__encryptView_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__encryptView_Landroid_view_View_);
		return cb__encryptView_Landroid_view_View_;
	}

	/// <summary>
	/// Bridge for _encryptView. The View reference is borrowed from Java for the duration of the
	/// call.
	/// </summary>
	static void n__encryptView_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Wraps the Java view as Android.Views.View, or as the managed subclass already paired
		// with that Java object, if there is one.
		global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this._encryptView (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _getQuery, which takes a Uri and returns a Uri, hence PPL_L.
	/// </summary>
	static Delegate? cb__getQuery_Landroid_net_Uri_;
#pragma warning restore 0169

	static Delegate Get_getQuery_Landroid_net_Uri_Handler ()
	{
		// Same lazy construction as the other handlers; the delegate type must match the n__
		// method's parameter list exactly.
		if (cb__getQuery_Landroid_net_Uri_ == null)
			cb__getQuery_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n__getQuery_Landroid_net_Uri_);
		return cb__getQuery_Landroid_net_Uri_;
	}

	/// <summary>
	/// Bridge for _getQuery. The returned IntPtr is the Java Uri that the Java caller receives.
	/// </summary>
	static IntPtr n__getQuery_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		global::Android.Net.Uri? p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// ToLocalJniHandle creates a new local reference to the returned Uri's Java object for JNI
		// to return. A null result becomes a null Java reference.
		return JNIEnv.ToLocalJniHandle (__this._getQuery (p0));
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _getReplay, which has no arguments and returns a String.
	/// </summary>
	static Delegate? cb__getReplay;
#pragma warning restore 0169

	static Delegate Get_getReplayHandler ()
	{
		// Built on the first request and reused afterwards.
		if (cb__getReplay == null)
			cb__getReplay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n__getReplay);
		return cb__getReplay;
	}

	/// <summary>
	/// Bridge for _getReplay. It has the same shape as _enableOfflineTestingMode: receiver in,
	/// string reference out.
	/// </summary>
	static IntPtr n__getReplay (IntPtr jnienv, IntPtr native__this)
	{
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The cast reaches the managed override, and NewString hands its string back to Java as a
		// new reference.
		return JNIEnv.NewString (((QuantumMetric) __this)._getReplay ());
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _internalStop, with no arguments and no result (PP_V).
	/// </summary>
	static Delegate? cb__internalStop;
#pragma warning restore 0169

	static Delegate Get_internalStopHandler ()
	{
		// Created once on demand.
		if (cb__internalStop == null)
			cb__internalStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n__internalStop);
		return cb__internalStop;
	}

	/// <summary>
	/// Bridge for _internalStop. Only the receiver needs converting.
	/// </summary>
	static void n__internalStop (IntPtr jnienv, IntPtr native__this)
	{
		// The receiver is taken as Java.Lang.Object and cast to QuantumMetric on the following
		// line.
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		((QuantumMetric) __this)._internalStop ();
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _logRequest, the nine-argument method; its shape name lists every
	/// argument kind in order.
	/// </summary>
	static Delegate? cb__logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
#pragma warning restore 0169

	static Delegate Get_logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler ()
	{
		// The cast to _JniMarshal_PPLLJJILLLL_V must match n__logRequest's parameters one for one,
		// or delegate creation fails.
		if (cb__logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ == null)
			cb__logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJJILLLL_V) n__logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_);
		return cb__logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_;
	}

	/// <summary>
	/// Nine Java arguments arrive. The strings and maps come as references, and two longs (J) and
	/// an int (I) come as plain values; e.g. the fifth value, p4, is the int and needs no
	/// conversion.
	/// </summary>
	static void n__logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2, long p3, int p4, IntPtr native_p5, IntPtr native_p6, IntPtr native_p7, IntPtr native_p8)
	{
		// The receiver is borrowed, as in every other bridge.
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Each Java string is copied into a .NET string with DoNotTransfer, so Java keeps and
		// later releases its own references.
		string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		// p5 and p6 follow the three value arguments, matching their positions six and seven in
		// the Java signature.
		string? p5 = JNIEnv.GetString (native_p5, JniHandleOwnership.DoNotTransfer);
		string? p6 = JNIEnv.GetString (native_p6, JniHandleOwnership.DoNotTransfer);
		// Both Map arguments are wrapped as JavaDictionary<string, object> and exposed as
		// IDictionary<string, object>.
		global::System.Collections.Generic.IDictionary<string, object>? p7 = global::Android.Runtime.JavaDictionary<string, object>.FromJniHandle (native_p7, JniHandleOwnership.DoNotTransfer)!;
		global::System.Collections.Generic.IDictionary<string, object>? p8 = global::Android.Runtime.JavaDictionary<string, object>.FromJniHandle (native_p8, JniHandleOwnership.DoNotTransfer)!;
		// Passes all nine arguments to the override in their Java order.
		__this._logRequest (p0, p1, p2, p3, p4, p5, p6, p7, p8);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _manualPageSync, which takes one String.
	/// </summary>
	static Delegate? cb__manualPageSync_Ljava_lang_String_;
#pragma warning restore 0169

	static Delegate Get_manualPageSync_Ljava_lang_String_Handler ()
	{
		// Lazy wrap of the single-reference, void bridge below.
		if (cb__manualPageSync_Ljava_lang_String_ == null)
			cb__manualPageSync_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__manualPageSync_Ljava_lang_String_);
		return cb__manualPageSync_Ljava_lang_String_;
	}

	/// <summary>
	/// Bridge for _manualPageSync.
	/// </summary>
	static void n__manualPageSync_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Copies the Java string; a null Java reference gives a null .NET string.
		string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		__this._manualPageSync (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _maskContentOfType, whose argument is a QMMaskingMap.
	/// </summary>
	static Delegate? cb__maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_;
#pragma warning restore 0169

	static Delegate Get_maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_Handler ()
	{
		// Created on first request.
		if (cb__maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_ == null)
			cb__maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_);
		return cb__maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_;
	}

	/// <summary>
	/// Bridge for _maskContentOfType.
	/// </summary>
	static void n__maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Wraps the argument as QMMaskingMap, borrowing Java's reference.
		global::Com.Quantummetric.Instrument.QMMaskingMap? p0 = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QMMaskingMap> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this._maskContentOfType (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _maskText, which takes a View, just as _maskView and _encryptView do.
	/// </summary>
	static Delegate? cb__maskText_Landroid_view_View_;
#pragma warning restore 0169

	static Delegate Get_maskText_Landroid_view_View_Handler ()
	{
		// Separate delegate from _maskView even though the shape is the same, because each wraps
		// its own n__ method.
		if (cb__maskText_Landroid_view_View_ == null)
			cb__maskText_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__maskText_Landroid_view_View_);
		return cb__maskText_Landroid_view_View_;
	}

	/// <summary>
	/// Bridge for _maskText.
	/// </summary>
	static void n__maskText_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The View peer is looked up or created without taking over the Java reference.
		global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this._maskText (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _maskView.
	/// </summary>
	static Delegate? cb__maskView_Landroid_view_View_;
#pragma warning restore 0169

	static Delegate Get_maskView_Landroid_view_View_Handler ()
	{
		// Built on first use, then kept for the life of the process.
		if (cb__maskView_Landroid_view_View_ == null)
			cb__maskView_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__maskView_Landroid_view_View_);
		return cb__maskView_Landroid_view_View_;
	}

	/// <summary>
	/// Bridge for _maskView.
	/// </summary>
	static void n__maskView_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Same conversion as in the _maskText bridge above.
		global::Android.Views.View? p0 = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		__this._maskView (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _removeSessionCookieOnChangeListener. It returns a boolean, hence PPL_Z.
	/// </summary>
	static Delegate? cb__removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_;
#pragma warning restore 0169

	static Delegate Get_removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_Handler ()
	{
		// The delegate type fixes the return as bool, matching Java's boolean result.
		if (cb__removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_ == null)
			cb__removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n__removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_);
		return cb__removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_;
	}

	/// <summary>
	/// Bridge for _removeSessionCookieOnChangeListener. The override's bool goes straight back to
	/// Java.
	/// </summary>
	static bool n__removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The listener is wrapped as the class type, as in the add bridge.
		global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? p0 = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener> (native_p0, JniHandleOwnership.DoNotTransfer)!;
		// The override's answer is held in __ret and returned without conversion, since a JNI
		// boolean maps to a .NET bool.
		bool __ret = __this._removeSessionCookieOnChangeListener (p0);
		return __ret;
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _resetSession, which takes one boolean.
	/// </summary>
	static Delegate? cb__resetSession_Z;
#pragma warning restore 0169

	static Delegate Get_resetSession_ZHandler ()
	{
		// Created on demand.
		if (cb__resetSession_Z == null)
			cb__resetSession_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n__resetSession_Z);
		return cb__resetSession_Z;
	}

	/// <summary>
	/// Bridge for _resetSession. The bool argument arrives already converted.
	/// </summary>
	static void n__resetSession_Z (IntPtr jnienv, IntPtr native__this, bool p0)
	{
		// The receiver is cast to QuantumMetric after the lookup, as in the other bridges that
		// take only value arguments.
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		((QuantumMetric) __this)._resetSession (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _resume.
	/// </summary>
	static Delegate? cb__resume;
#pragma warning restore 0169

	static Delegate Get_resumeHandler ()
	{
		// Same no-argument, void shape as _internalStop and _stop.
		if (cb__resume == null)
			cb__resume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n__resume);
		return cb__resume;
	}

	/// <summary>
	/// Bridge for _resume.
	/// </summary>
	static void n__resume (IntPtr jnienv, IntPtr native__this)
	{
		// Only the receiver is converted; nothing is returned.
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		((QuantumMetric) __this)._resume ();
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _sendOutOfBandData, which takes a String and a java.lang.Object.
	/// </summary>
	static Delegate? cb__sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_;
#pragma warning restore 0169

	static Delegate Get_sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_Handler ()
	{
		// Two-reference, void shape: PPLL_V.
		if (cb__sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_ == null)
			cb__sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n__sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_);
		return cb__sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_;
	}

	/// <summary>
	/// Bridge for _sendOutOfBandData.
	/// </summary>
	static void n__sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// First argument: a string copied out of the Java reference.
		string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		// The second argument can be any Java object, so it is wrapped as the base
		// Java.Lang.Object or as its registered managed type.
		global::Java.Lang.Object? p1 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p1, JniHandleOwnership.DoNotTransfer)!;
		__this._sendOutOfBandData (p0, p1);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _sendOutOfBandEvent. It takes an int, a String, a JSONObject and an array
	/// of Internal.J.
	/// </summary>
	static Delegate? cb__sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_;
#pragma warning restore 0169

	static Delegate Get_sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_Handler ()
	{
		// Shape PPILLL_V: the int comes first, then three references.
		if (cb__sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_ == null)
			cb__sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLL_V) n__sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_);
		return cb__sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_;
	}

	/// <summary>
	/// Bridge for _sendOutOfBandEvent. p0 is a plain int; the other three arguments are references.
	/// </summary>
	static void n__sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The string and JSONObject arguments are borrowed and converted with DoNotTransfer.
		string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		global::Org.Json.JSONObject? p2 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p2, JniHandleOwnership.DoNotTransfer)!;
		// GetArray copies the Java array into a new managed J[]. A null Java array gives null.
		global::Com.Quantummetric.Instrument.Internal.J[]? p3 = (global::Com.Quantummetric.Instrument.Internal.J[]?) JNIEnv.GetArray (native_p3, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Quantummetric.Instrument.Internal.J));
		__this._sendOutOfBandEvent (p0, p1, p2, p3);
		// After the override returns, CopyArray writes the managed elements back into the Java
		// array, so element changes made by the override reach the Java caller. The copy is
		// skipped when there was no array.
		if (p3 != null)
			JNIEnv.CopyArray (p3, native_p3);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _sendPageEvent, which takes three Strings.
	/// </summary>
	static Delegate? cb__sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning restore 0169

	static Delegate Get_sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
	{
		// Shape PPLLL_V: three references, no result.
		if (cb__sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
			cb__sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n__sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
		return cb__sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
	}

	/// <summary>
	/// Bridge for _sendPageEvent.
	/// </summary>
	static void n__sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// Each of the three strings is copied separately; any of them may be null.
		string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		string? p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
		string? p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
		// Arguments are passed on in Java order.
		__this._sendPageEvent (p0, p1, p2);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _setWebviewScrubList.
	/// </summary>
	static Delegate? cb__setWebviewScrubList_Ljava_lang_String_;
#pragma warning restore 0169

	static Delegate Get_setWebviewScrubList_Ljava_lang_String_Handler ()
	{
		// Lazily created delegate over the bridge below.
		if (cb__setWebviewScrubList_Ljava_lang_String_ == null)
			cb__setWebviewScrubList_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n__setWebviewScrubList_Ljava_lang_String_);
		return cb__setWebviewScrubList_Ljava_lang_String_;
	}

	/// <summary>
	/// Bridge for _setWebviewScrubList, with a single String argument.
	/// </summary>
	static void n__setWebviewScrubList_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
	{
		QuantumMetric __this = global::Java.Lang.Object.GetObject<QuantumMetric> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		// The Java string is copied without taking over its reference.
		string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
		__this._setWebviewScrubList (p0);
	}

#pragma warning disable 0169
	/// <summary>
	/// Callback cache for _stop.
	/// </summary>
	static Delegate? cb__stop;
#pragma warning restore 0169

	static Delegate Get_stopHandler ()
	{
		// No-argument, void shape.
		if (cb__stop == null)
			cb__stop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n__stop);
		return cb__stop;
	}

	/// <summary>
	/// Bridge for _stop.
	/// </summary>
	static void n__stop (IntPtr jnienv, IntPtr native__this)
	{
		// The receiver is converted and cast, and the managed override is invoked.
		global::Java.Lang.Object __this = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
		((QuantumMetric) __this)._stop ();
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/constructor[@name='QuantumMetric' and count(parameter)=0]"
	[Register (".ctor", "()V", "")]
	public unsafe QuantumMetric () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero handle means this wrapper is already bound to a Java object, as when the
		// runtime builds the managed side of an object Java created. The constructor then returns
		// without creating a second Java object.
		if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
			return;

		// "()V" selects the Java constructor with no arguments.
		const string __id = "()V";
		// StartCreateInstance is given the runtime type, so a managed subclass is created as its
		// own Java counterpart class rather than as this abstract one.
		var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
		// SetHandle binds the new Java object to this wrapper and, with TransferLocalRef, takes
		// over the local reference StartCreateInstance returned.
		SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
		// Runs after SetHandle, so the wrapper already holds its handle when construction is
		// finished.
		_members.InstanceMethods.FinishCreateInstance (__id, this, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_addFrozeUIListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.EventListener']]"
	[Register ("_addFrozeUIListener", "(Lcom/quantummetric/instrument/EventListener;)V", "Get_addFrozeUIListener_Lcom_quantummetric_instrument_EventListener_Handler")]
	protected abstract void _addFrozeUIListener (global::Com.Quantummetric.Instrument.IEventListener? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_addPossibleFrustrationListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.EventListener']]"
	[Register ("_addPossibleFrustrationListener", "(Lcom/quantummetric/instrument/EventListener;)V", "Get_addPossibleFrustrationListener_Lcom_quantummetric_instrument_EventListener_Handler")]
	protected abstract void _addPossibleFrustrationListener (global::Com.Quantummetric.Instrument.IEventListener? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_addSessionCookieOnChangeListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.SessionCookieOnChangeListener']]"
	[Register ("_addSessionCookieOnChangeListener", "(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)V", "Get_addSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_Handler")]
	protected abstract void _addSessionCookieOnChangeListener (global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_enableOfflineTestingMode' and count(parameter)=0]"
	[Register ("_enableOfflineTestingMode", "()Ljava/lang/String;", "Get_enableOfflineTestingModeHandler")]
	protected abstract string? _enableOfflineTestingMode ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_enableReplay' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("_enableReplay", "(Z)V", "Get_enableReplay_ZHandler")]
	protected abstract void _enableReplay (bool p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_enableWebViewInjection' and count(parameter)=2 and parameter[1][@type='boolean'] and parameter[2][@type='java.util.List&lt;java.lang.String&gt;']]"
	[Register ("_enableWebViewInjection", "(ZLjava/util/List;)V", "Get_enableWebViewInjection_ZLjava_util_List_Handler")]
	protected abstract void _enableWebViewInjection (bool p0, global::System.Collections.Generic.IList<string>? p1);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_encryptView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
	[Register ("_encryptView", "(Landroid/view/View;)V", "Get_encryptView_Landroid_view_View_Handler")]
	protected abstract void _encryptView (global::Android.Views.View? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_getQuery' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
	[Register ("_getQuery", "(Landroid/net/Uri;)Landroid/net/Uri;", "Get_getQuery_Landroid_net_Uri_Handler")]
	protected abstract global::Android.Net.Uri? _getQuery (global::Android.Net.Uri? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_getReplay' and count(parameter)=0]"
	[Register ("_getReplay", "()Ljava/lang/String;", "Get_getReplayHandler")]
	protected abstract string? _getReplay ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_internalStop' and count(parameter)=0]"
	[Register ("_internalStop", "()V", "Get_internalStopHandler")]
	protected abstract void _internalStop ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_logRequest' and count(parameter)=9 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long'] and parameter[4][@type='long'] and parameter[5][@type='int'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;'] and parameter[9][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
	[Register ("_logRequest", "(Ljava/lang/String;Ljava/lang/String;JJILjava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "Get_logRequest_Ljava_lang_String_Ljava_lang_String_JJILjava_lang_String_Ljava_lang_String_Ljava_util_Map_Ljava_util_Map_Handler")]
	protected abstract void _logRequest (string? p0, string? p1, long p2, long p3, int p4, string? p5, string? p6, global::System.Collections.Generic.IDictionary<string, object>? p7, global::System.Collections.Generic.IDictionary<string, object>? p8);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_manualPageSync' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("_manualPageSync", "(Ljava/lang/String;)V", "Get_manualPageSync_Ljava_lang_String_Handler")]
	protected abstract void _manualPageSync (string? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_maskContentOfType' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.QMMaskingMap']]"
	[Register ("_maskContentOfType", "(Lcom/quantummetric/instrument/QMMaskingMap;)V", "Get_maskContentOfType_Lcom_quantummetric_instrument_QMMaskingMap_Handler")]
	protected abstract void _maskContentOfType (global::Com.Quantummetric.Instrument.QMMaskingMap? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_maskText' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
	[Register ("_maskText", "(Landroid/view/View;)V", "Get_maskText_Landroid_view_View_Handler")]
	protected abstract void _maskText (global::Android.Views.View? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_maskView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
	[Register ("_maskView", "(Landroid/view/View;)V", "Get_maskView_Landroid_view_View_Handler")]
	protected abstract void _maskView (global::Android.Views.View? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_removeSessionCookieOnChangeListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.SessionCookieOnChangeListener']]"
	[Register ("_removeSessionCookieOnChangeListener", "(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)Z", "Get_removeSessionCookieOnChangeListener_Lcom_quantummetric_instrument_SessionCookieOnChangeListener_Handler")]
	protected abstract bool _removeSessionCookieOnChangeListener (global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_resetSession' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("_resetSession", "(Z)V", "Get_resetSession_ZHandler")]
	protected abstract void _resetSession (bool p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_resume' and count(parameter)=0]"
	[Register ("_resume", "()V", "Get_resumeHandler")]
	protected abstract void _resume ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_sendOutOfBandData' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
	[Register ("_sendOutOfBandData", "(Ljava/lang/String;Ljava/lang/Object;)V", "Get_sendOutOfBandData_Ljava_lang_String_Ljava_lang_Object_Handler")]
	public abstract void _sendOutOfBandData (string? p0, global::Java.Lang.Object? p1);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_sendOutOfBandEvent' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='com.quantummetric.instrument.internal.j...']]"
	[Register ("_sendOutOfBandEvent", "(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/internal/j;)V", "Get_sendOutOfBandEvent_ILjava_lang_String_Lorg_json_JSONObject_arrayLcom_quantummetric_instrument_internal_j_Handler")]
	protected abstract void _sendOutOfBandEvent (int p0, string? p1, global::Org.Json.JSONObject? p2, params global::Com.Quantummetric.Instrument.Internal.J[]? p3);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_sendPageEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
	[Register ("_sendPageEvent", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "Get_sendPageEvent_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
	protected abstract void _sendPageEvent (string? p0, string? p1, string? p2);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_setWebviewScrubList' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("_setWebviewScrubList", "(Ljava/lang/String;)V", "Get_setWebviewScrubList_Ljava_lang_String_Handler")]
	protected abstract void _setWebviewScrubList (string? p0);

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='_stop' and count(parameter)=0]"
	[Register ("_stop", "()V", "Get_stopHandler")]
	protected abstract void _stop ();

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='a' and count(parameter)=0]"
	[Register ("a", "()V", "")]
	public unsafe static void A ()
	{
		// The Java static method a with no arguments: there are no references to create or
		// release, so there is no try/finally.
		const string __id = "a.()V";
		_members.StaticMethods.InvokeVoidMethod (__id, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='a' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.quantummetric.instrument.internal.j...']]"
	[Register ("a", "(ILjava/lang/String;[Lcom/quantummetric/instrument/internal/j;)V", "")]
	public unsafe static void A (int p0, string? p1, params global::Com.Quantummetric.Instrument.Internal.J[]? p2)
	{
		// Overload of a taking an int, a String and an array of Internal.J. The int passes
		// directly, while the string and the array become local references.
		const string __id = "a.(ILjava/lang/String;[Lcom/quantummetric/instrument/internal/j;)V";
		// NewString creates the Java string that the finally block deletes.
		IntPtr native_p1 = JNIEnv.NewString (p1);
		// NewArray copies the managed J elements into a new Java array before the call.
		IntPtr native_p2 = JNIEnv.NewArray (p2);
		try {
			// Three argument slots, in signature order: I, String, array.
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (native_p1);
			__args [2] = new JniArgumentValue (native_p2);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The string reference is always deleted. The array is copied back and deleted only
			// when a managed array was passed.
			JNIEnv.DeleteLocalRef (native_p1);
			if (p2 != null) {
				JNIEnv.CopyArray (native_p2, p2);
				JNIEnv.DeleteLocalRef (native_p2);
			}
			// Keeps the managed array alive until the copy-back has finished.
			global::System.GC.KeepAlive (p2);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='a' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='com.quantummetric.instrument.internal.j...']]"
	[Register ("a", "(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/internal/j;)V", "")]
	public unsafe static void A (int p0, string? p1, global::Org.Json.JSONObject? p2, params global::Com.Quantummetric.Instrument.Internal.J[]? p3)
	{
		// Same as the three-argument a, with a JSONObject inserted before the array.
		const string __id = "a.(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/internal/j;)V";
		// String and array references are created before the try, so the finally can release both.
		IntPtr native_p1 = JNIEnv.NewString (p1);
		IntPtr native_p3 = JNIEnv.NewArray (p3);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (native_p1);
			// The JSONObject passes its existing handle, or zero for null, without a new
			// reference; that is why it is kept alive below rather than deleted.
			__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
			__args [3] = new JniArgumentValue (native_p3);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Release order: string first, then the copied-back array. The two are independent.
			JNIEnv.DeleteLocalRef (native_p1);
			if (p3 != null) {
				JNIEnv.CopyArray (native_p3, p3);
				JNIEnv.DeleteLocalRef (native_p3);
			}
			// Both the JSONObject and the array wrapper must outlive the call, because only their
			// raw handles went to Java.
			global::System.GC.KeepAlive (p2);
			global::System.GC.KeepAlive (p3);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("a", "(Ljava/lang/String;)V", "")]
	public unsafe static void A (string? p0)
	{
		// Overload of a with a single String.
		const string __id = "a.(Ljava/lang/String;)V";
		// The one local reference created here is deleted in the finally.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_p0);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='a' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Object']]"
	[Register ("a", "(Ljava/lang/String;Ljava/lang/Object;)V", "")]
	public unsafe static void A (string? p0, global::Java.Lang.Object? p1)
	{
		// Overload of a with a String and a java.lang.Object.
		const string __id = "a.(Ljava/lang/String;Ljava/lang/Object;)V";
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			// p1 is already a Java.Lang.Object, so its Handle is read without a cast. Null becomes
			// a zero handle.
			__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
			// Keeps p1 alive so its Java reference cannot be released by finalisation during the
			// call.
			global::System.GC.KeepAlive (p1);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='a' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
	[Register ("a", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
	public unsafe static void A (string? p0, string? p1, string? p2)
	{
		// Overload of a with three Strings.
		const string __id = "a.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
		// Three independent local references are created, one per string.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		IntPtr native_p1 = JNIEnv.NewString (p1);
		IntPtr native_p2 = JNIEnv.NewString (p2);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (native_p1);
			__args [2] = new JniArgumentValue (native_p2);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// All three are deleted together, whether the call returned or threw.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
			JNIEnv.DeleteLocalRef (native_p2);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='addFrozeUIListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.EventListener']]"
	[Register ("addFrozeUIListener", "(Lcom/quantummetric/instrument/EventListener;)V", "")]
	public unsafe static void AddFrozeUIListener (global::Com.Quantummetric.Instrument.IEventListener? listener)
	{
		// The listener passes its existing handle. The interface is cast to Java.Lang.Object to
		// read that handle, so a listener that does not derive from Java.Lang.Object makes this
		// cast throw.
		const string __id = "addFrozeUIListener.(Lcom/quantummetric/instrument/EventListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			// Static void invoke with the one argument slot.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Keeps the listener wrapper reachable until Java has received the handle.
			global::System.GC.KeepAlive (listener);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='addPossibleFrustrationListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.EventListener']]"
	[Register ("addPossibleFrustrationListener", "(Lcom/quantummetric/instrument/EventListener;)V", "")]
	public unsafe static void AddPossibleFrustrationListener (global::Com.Quantummetric.Instrument.IEventListener? listener)
	{
		// Same marshalling as AddFrozeUIListener, for Java's addPossibleFrustrationListener.
		const string __id = "addPossibleFrustrationListener.(Lcom/quantummetric/instrument/EventListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			// Null listeners are passed as a zero handle; what Java does with a null is up to
			// Java.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			global::System.GC.KeepAlive (listener);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='addQuery' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
	[Register ("addQuery", "(Landroid/net/Uri;)Landroid/net/Uri;", "")]
	public unsafe static global::Android.Net.Uri? AddQuery (global::Android.Net.Uri? uri)
	{
		// addQuery takes a Uri and returns a Uri.
		const string __id = "addQuery.(Landroid/net/Uri;)Landroid/net/Uri;";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((uri == null) ? IntPtr.Zero : ((global::Java.Lang.Object) uri).Handle);
			// InvokeObjectMethod returns the result as a local reference.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The return happens inside try; the finally still runs KeepAlive before the caller
			// receives the Uri.
			return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			global::System.GC.KeepAlive (uri);
		}
	}

	/// <summary>
	/// The listener is a class type, so the cast to Java.Lang.Object reads its handle without
	/// needing an interface.
	/// </summary>
	[global::Android.Runtime.Register ("addSessionCookieOnChangeListener", "(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)V", "")]
	public unsafe static void AddSessionCookieOnChangeListener (global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? sessionCookieOnChangeListener)
	{
		// The id must stay identical to the signature in the Register attribute above.
		const string __id = "addSessionCookieOnChangeListener.(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((sessionCookieOnChangeListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sessionCookieOnChangeListener).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Keeps the listener wrapper alive for the duration of the call.
			global::System.GC.KeepAlive (sessionCookieOnChangeListener);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='enableOfflineTestingMode' and count(parameter)=0]"
	[Register ("enableOfflineTestingMode", "()Ljava/lang/String;", "")]
	public unsafe static string? EnableOfflineTestingMode ()
	{
		// Static Java call with no arguments that returns a string.
		const string __id = "enableOfflineTestingMode.()Ljava/lang/String;";
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		// The returned string is copied and its local reference is freed by TransferLocalRef.
		return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='enableReplay' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("enableReplay", "(Z)V", "")]
	public unsafe static void EnableReplay (bool enabled)
	{
		// A single boolean argument needs no reference handling, so there is no try/finally.
		const string __id = "enableReplay.(Z)V";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		// The JniArgumentValue constructor for bool stores a JNI boolean in the slot.
		__args [0] = new JniArgumentValue (enabled);
		_members.StaticMethods.InvokeVoidMethod (__id, __args);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='encryptView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
	[Register ("encryptView", "(Landroid/view/View;)V", "")]
	public unsafe static void EncryptView (global::Android.Views.View? view)
	{
		// View argument, passed by its existing handle.
		const string __id = "encryptView.(Landroid/view/View;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The view's wrapper stays reachable through the call.
			global::System.GC.KeepAlive (view);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='initialize' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='android.app.Activity']]"
	[Register ("initialize", "(Ljava/lang/String;Ljava/lang/String;Landroid/app/Activity;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "")]
	public unsafe static global::Com.Quantummetric.Instrument.QuantumMetric.Builder? Initialize (string? subscriptionName, string? uid, global::Android.App.Activity? activity)
	{
		// This overload of initialize takes an Activity as its third argument and returns a
		// Builder.
		const string __id = "initialize.(Ljava/lang/String;Ljava/lang/String;Landroid/app/Activity;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";
		// Both strings become Java strings before the try, so the finally can delete them.
		IntPtr native_subscriptionName = JNIEnv.NewString (subscriptionName);
		IntPtr native_uid = JNIEnv.NewString (uid);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_subscriptionName);
			__args [1] = new JniArgumentValue (native_uid);
			// The Activity is passed as its existing handle, or zero for null.
			__args [2] = new JniArgumentValue ((activity == null) ? IntPtr.Zero : ((global::Java.Lang.Object) activity).Handle);
			// The call creates and returns a Builder as a local reference.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// TransferLocalRef hands that reference to the Builder wrapper. Typical use chains
			// from here, e.g. Initialize(name, uid, activity)?.EnableTestMode()?.Start().
			return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// The two strings are deleted after the Builder has been wrapped, because the finally
			// block runs after the return expression is evaluated.
			JNIEnv.DeleteLocalRef (native_subscriptionName);
			JNIEnv.DeleteLocalRef (native_uid);
			global::System.GC.KeepAlive (activity);
		}
	}

	/// <summary>
	/// This overload differs only in taking an Application; the __id below must carry the matching
	/// android/app/Application signature.
	/// </summary>
	[global::Android.Runtime.Register ("initialize", "(Ljava/lang/String;Ljava/lang/String;Landroid/app/Application;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "")]
	public unsafe static global::Com.Quantummetric.Instrument.QuantumMetric.Builder? Initialize (string? subscriptionName, string? uid, global::Android.App.Application? application)
	{
		// The Application form of the id; mixing it up with the Activity form would make the
		// lookup fail or call the other overload.
		const string __id = "initialize.(Ljava/lang/String;Ljava/lang/String;Landroid/app/Application;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";
		IntPtr native_subscriptionName = JNIEnv.NewString (subscriptionName);
		IntPtr native_uid = JNIEnv.NewString (uid);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (native_subscriptionName);
			__args [1] = new JniArgumentValue (native_uid);
			// The Application handle fills the same third slot the Activity did in the other
			// overload.
			__args [2] = new JniArgumentValue ((application == null) ? IntPtr.Zero : ((global::Java.Lang.Object) application).Handle);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The returned Builder is wrapped in the same way as in the Activity overload.
			return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			JNIEnv.DeleteLocalRef (native_subscriptionName);
			JNIEnv.DeleteLocalRef (native_uid);
			global::System.GC.KeepAlive (application);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='isUserOptIn' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='com.quantummetric.instrument.QuantumMetricAsyncListener']]"
	[Register ("isUserOptIn", "(Landroid/content/Context;Lcom/quantummetric/instrument/QuantumMetricAsyncListener;)V", "")]
	public unsafe static void IsUserOptIn (global::Android.Content.Context? context, global::Com.Quantummetric.Instrument.IQuantumMetricAsyncListener? listener)
	{
		// isUserOptIn returns void, so this call returns nothing; the listener argument is the
		// only channel its signature offers for a result.
		const string __id = "isUserOptIn.(Landroid/content/Context;Lcom/quantummetric/instrument/QuantumMetricAsyncListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Context and listener are both passed as existing handles, in signature order.
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			__args [1] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Both wrappers are kept alive, because Java only received their raw handles.
			global::System.GC.KeepAlive (context);
			global::System.GC.KeepAlive (listener);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='logRequest' and count(parameter)=9 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long'] and parameter[4][@type='long'] and parameter[5][@type='int'] and parameter[6][@type='java.lang.String'] and parameter[7][@type='java.lang.String'] and parameter[8][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;'] and parameter[9][@type='java.util.Map&lt;java.lang.String, java.lang.Object&gt;']]"
	[Register ("logRequest", "(Ljava/lang/String;Ljava/lang/String;JJILjava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V", "")]
	public unsafe static void LogRequest (string? url, string? method, long responseTime, long sendRequestTime, int status, string? requestBody, string? responseBody, global::System.Collections.Generic.IDictionary<string, object>? requestHeaders, global::System.Collections.Generic.IDictionary<string, object>? responseHeaders)
	{
		// logRequest with nine arguments, in a fixed order that must match the signature.
		const string __id = "logRequest.(Ljava/lang/String;Ljava/lang/String;JJILjava/lang/String;Ljava/lang/String;Ljava/util/Map;Ljava/util/Map;)V";
		// Each non-null string becomes a new Java string; all four are deleted in the finally.
		IntPtr native_url = JNIEnv.NewString (url);
		IntPtr native_method = JNIEnv.NewString (method);
		IntPtr native_requestBody = JNIEnv.NewString (requestBody);
		IntPtr native_responseBody = JNIEnv.NewString (responseBody);
		// JavaDictionary.ToLocalJniHandle builds a Java Map local reference from each dictionary.
		IntPtr native_requestHeaders = global::Android.Runtime.JavaDictionary<string, object>.ToLocalJniHandle (requestHeaders);
		IntPtr native_responseHeaders = global::Android.Runtime.JavaDictionary<string, object>.ToLocalJniHandle (responseHeaders);
		try {
			// Nine stack slots in signature order. Slots 2 and 3 are both longs, so swapping
			// responseTime (say 350) with sendRequestTime (say 1000) would compile and run but
			// deliver the two values reversed.
			JniArgumentValue* __args = stackalloc JniArgumentValue [9];
			__args [0] = new JniArgumentValue (native_url);
			__args [1] = new JniArgumentValue (native_method);
			__args [2] = new JniArgumentValue (responseTime);
			__args [3] = new JniArgumentValue (sendRequestTime);
			// status goes as a JNI int; e.g. 200 lands in slot 4.
			__args [4] = new JniArgumentValue (status);
			__args [5] = new JniArgumentValue (native_requestBody);
			__args [6] = new JniArgumentValue (native_responseBody);
			__args [7] = new JniArgumentValue (native_requestHeaders);
			__args [8] = new JniArgumentValue (native_responseHeaders);
			// Static void call; all six references stay valid until it returns.
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Releases the four string references and the two map references, even if the call
			// threw.
			JNIEnv.DeleteLocalRef (native_url);
			JNIEnv.DeleteLocalRef (native_method);
			JNIEnv.DeleteLocalRef (native_requestBody);
			JNIEnv.DeleteLocalRef (native_responseBody);
			JNIEnv.DeleteLocalRef (native_requestHeaders);
			JNIEnv.DeleteLocalRef (native_responseHeaders);
			// The managed dictionaries are kept reachable until the end, together with the Java
			// maps built from them.
			global::System.GC.KeepAlive (requestHeaders);
			global::System.GC.KeepAlive (responseHeaders);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='maskContentOfType' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.QMMaskingMap']]"
	[Register ("maskContentOfType", "(Lcom/quantummetric/instrument/QMMaskingMap;)V", "")]
	public unsafe static void MaskContentOfType (global::Com.Quantummetric.Instrument.QMMaskingMap? maskingMap)
	{
		// The masking map is passed as its existing handle, not converted.
		const string __id = "maskContentOfType.(Lcom/quantummetric/instrument/QMMaskingMap;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((maskingMap == null) ? IntPtr.Zero : ((global::Java.Lang.Object) maskingMap).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Keeps the map wrapper alive through the call.
			global::System.GC.KeepAlive (maskingMap);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='maskText' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
	[Register ("maskText", "(Landroid/view/View;)V", "")]
	public unsafe static void MaskText (global::Android.Views.View? view)
	{
		// maskText: a View is passed by its existing handle.
		const string __id = "maskText.(Landroid/view/View;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The view wrapper stays reachable until the call returns.
			global::System.GC.KeepAlive (view);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='maskView' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
	[Register ("maskView", "(Landroid/view/View;)V", "")]
	public unsafe static void MaskView (global::Android.Views.View? view)
	{
		// maskView follows the same marshalling as maskText and encryptView; only the Java method
		// id differs.
		const string __id = "maskView.(Landroid/view/View;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((view == null) ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Keeps the view alive for the duration of the call.
			global::System.GC.KeepAlive (view);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='optUserBackIn' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
	[Register ("optUserBackIn", "(Landroid/content/Context;)V", "")]
	public unsafe static void OptUserBackIn (global::Android.Content.Context? context)
	{
		// optUserBackIn takes a Context, passed as its existing handle.
		const string __id = "optUserBackIn.(Landroid/content/Context;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The context wrapper is kept alive through the call.
			global::System.GC.KeepAlive (context);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='optUserOut' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
	[Register ("optUserOut", "(Landroid/content/Context;)V", "")]
	public unsafe static void OptUserOut (global::Android.Content.Context? context)
	{
		// optUserOut, the opposite call to optUserBackIn, marshalled in the same way.
		const string __id = "optUserOut.(Landroid/content/Context;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Keeps the context alive until Java returns.
			global::System.GC.KeepAlive (context);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='pause' and count(parameter)=0]"
	[Register ("pause", "()V", "")]
	public unsafe static void Pause ()
	{
		// pause has no arguments and no result.
		const string __id = "pause.()V";
		_members.StaticMethods.InvokeVoidMethod (__id, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='removeSessionCookieOnChangeListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.SessionCookieOnChangeListener']]"
	[Register ("removeSessionCookieOnChangeListener", "(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)Z", "")]
	public unsafe static bool RemoveSessionCookieOnChangeListener (global::Com.Quantummetric.Instrument.SessionCookieOnChangeListener? sessionCookieOnChangeListener)
	{
		// removeSessionCookieOnChangeListener returns Java's boolean answer.
		const string __id = "removeSessionCookieOnChangeListener.(Lcom/quantummetric/instrument/SessionCookieOnChangeListener;)Z";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((sessionCookieOnChangeListener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) sessionCookieOnChangeListener).Handle);
			// InvokeBooleanMethod returns the result directly from inside try; the finally still
			// runs KeepAlive first.
			return _members.StaticMethods.InvokeBooleanMethod (__id, __args);
		} finally {
			global::System.GC.KeepAlive (sessionCookieOnChangeListener);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='resetSession' and count(parameter)=1 and parameter[1][@type='boolean']]"
	[Register ("resetSession", "(Z)V", "")]
	public unsafe static void ResetSession (bool resetUser)
	{
		// resetSession takes a single boolean and needs no references.
		const string __id = "resetSession.(Z)V";
		JniArgumentValue* __args = stackalloc JniArgumentValue [1];
		// The boolean is placed in the one stack slot.
		__args [0] = new JniArgumentValue (resetUser);
		_members.StaticMethods.InvokeVoidMethod (__id, __args);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='resume' and count(parameter)=0]"
	[Register ("resume", "()V", "")]
	public unsafe static void Resume ()
	{
		// resume mirrors pause: a static call with no arguments.
		const string __id = "resume.()V";
		_members.StaticMethods.InvokeVoidMethod (__id, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='sendError' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.quantummetric.instrument.ErrorType...']]"
	[Register ("sendError", "(ILjava/lang/String;[Lcom/quantummetric/instrument/ErrorType;)V", "")]
	public unsafe static void SendError (int id, string? value, params global::Com.Quantummetric.Instrument.ErrorType[]? errorTypes)
	{
		// sendError takes an int id, a String and a params array of ErrorType.
		const string __id = "sendError.(ILjava/lang/String;[Lcom/quantummetric/instrument/ErrorType;)V";
		// The value string and the ErrorType array each become a local reference.
		IntPtr native_value = JNIEnv.NewString (value);
		// With no extra arguments, params gives an empty managed array, so Java receives an empty
		// array.
		IntPtr native_errorTypes = JNIEnv.NewArray (errorTypes);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (id);
			__args [1] = new JniArgumentValue (native_value);
			__args [2] = new JniArgumentValue (native_errorTypes);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The string is always deleted. The array is copied back and then deleted when it
			// exists.
			JNIEnv.DeleteLocalRef (native_value);
			if (errorTypes != null) {
				JNIEnv.CopyArray (native_errorTypes, errorTypes);
				JNIEnv.DeleteLocalRef (native_errorTypes);
			}
			// Keeps the managed array until the copy-back is done.
			global::System.GC.KeepAlive (errorTypes);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='sendEvent' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='com.quantummetric.instrument.EventType...']]"
	[Register ("sendEvent", "(ILjava/lang/String;[Lcom/quantummetric/instrument/EventType;)V", "")]
	public unsafe static void SendEvent (int id, string? value, params global::Com.Quantummetric.Instrument.EventType[]? eventTypes)
	{
		// sendEvent without JSON: an int id, a String and a params array of EventType.
		const string __id = "sendEvent.(ILjava/lang/String;[Lcom/quantummetric/instrument/EventType;)V";
		IntPtr native_value = JNIEnv.NewString (value);
		// The EventType array is copied into a new Java array.
		IntPtr native_eventTypes = JNIEnv.NewArray (eventTypes);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (id);
			__args [1] = new JniArgumentValue (native_value);
			__args [2] = new JniArgumentValue (native_eventTypes);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Same release order as in SendError.
			JNIEnv.DeleteLocalRef (native_value);
			if (eventTypes != null) {
				JNIEnv.CopyArray (native_eventTypes, eventTypes);
				JNIEnv.DeleteLocalRef (native_eventTypes);
			}
			// The array stays alive until CopyArray has run.
			global::System.GC.KeepAlive (eventTypes);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='sendEvent' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='org.json.JSONObject'] and parameter[4][@type='com.quantummetric.instrument.EventType...']]"
	[Register ("sendEvent", "(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/EventType;)V", "")]
	public unsafe static void SendEvent (int id, string? value, global::Org.Json.JSONObject? json, params global::Com.Quantummetric.Instrument.EventType[]? eventTypes)
	{
		// sendEvent with a JSONObject inserted before the EventType array.
		const string __id = "sendEvent.(ILjava/lang/String;Lorg/json/JSONObject;[Lcom/quantummetric/instrument/EventType;)V";
		IntPtr native_value = JNIEnv.NewString (value);
		IntPtr native_eventTypes = JNIEnv.NewArray (eventTypes);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (id);
			__args [1] = new JniArgumentValue (native_value);
			// The JSONObject passes its existing handle; no new reference is created for it.
			__args [2] = new JniArgumentValue ((json == null) ? IntPtr.Zero : ((global::Java.Lang.Object) json).Handle);
			__args [3] = new JniArgumentValue (native_eventTypes);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Only the references created here are deleted; the JSON object's handle belongs to
			// its wrapper.
			JNIEnv.DeleteLocalRef (native_value);
			if (eventTypes != null) {
				JNIEnv.CopyArray (native_eventTypes, eventTypes);
				JNIEnv.DeleteLocalRef (native_eventTypes);
			}
			// json and eventTypes must both outlive the call.
			global::System.GC.KeepAlive (json);
			global::System.GC.KeepAlive (eventTypes);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='sendNewPageNamed' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("sendNewPageNamed", "(Ljava/lang/String;)V", "")]
	public unsafe static void SendNewPageNamed (string? pageName)
	{
		// sendNewPageNamed takes one String.
		const string __id = "sendNewPageNamed.(Ljava/lang/String;)V";
		IntPtr native_pageName = JNIEnv.NewString (pageName);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_pageName);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The page-name string is released after the call.
			JNIEnv.DeleteLocalRef (native_pageName);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='sendPage' and count(parameter)=0]"
	[Register ("sendPage", "()V", "")]
	public unsafe static void SendPage ()
	{
		// sendPage has no arguments.
		const string __id = "sendPage.()V";
		_members.StaticMethods.InvokeVoidMethod (__id, null);
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='setAPICaptureURLRegex' and count(parameter)=1 and parameter[1][@type='java.lang.String...']]"
	[Register ("setAPICaptureURLRegex", "([Ljava/lang/String;)V", "")]
	public unsafe static void SetAPICaptureURLRegex (params string[]? regexStrings)
	{
		// setAPICaptureURLRegex takes a String[]; params lets callers list patterns directly.
		const string __id = "setAPICaptureURLRegex.([Ljava/lang/String;)V";
		// The patterns are copied into a new Java String[].
		IntPtr native_regexStrings = JNIEnv.NewArray (regexStrings);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_regexStrings);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// A supplied managed array gets Java's elements copied back before the reference is
			// freed.
			if (regexStrings != null) {
				JNIEnv.CopyArray (native_regexStrings, regexStrings);
				JNIEnv.DeleteLocalRef (native_regexStrings);
			}
			// Keeps the managed array alive until the end.
			global::System.GC.KeepAlive (regexStrings);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='setCriticalErrorListener' and count(parameter)=1 and parameter[1][@type='com.quantummetric.instrument.CriticalErrorListener']]"
	[Register ("setCriticalErrorListener", "(Lcom/quantummetric/instrument/CriticalErrorListener;)V", "")]
	public unsafe static void SetCriticalErrorListener (global::Com.Quantummetric.Instrument.ICriticalErrorListener? listener)
	{
		// setCriticalErrorListener registers one listener object; the CriticalError event below
		// calls it both to register and, with null, to unregister.
		const string __id = "setCriticalErrorListener.(Lcom/quantummetric/instrument/CriticalErrorListener;)V";
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null listener is sent as a zero handle, which is what the event's remove path
			// relies on.
			__args [0] = new JniArgumentValue ((listener == null) ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Keeps the listener wrapper alive during the call.
			global::System.GC.KeepAlive (listener);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='setUserEmailAddress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("setUserEmailAddress", "(Ljava/lang/String;)V", "")]
	public unsafe static void SetUserEmailAddress (string? emailAddress)
	{
		// setUserEmailAddress takes one String.
		const string __id = "setUserEmailAddress.(Ljava/lang/String;)V";
		IntPtr native_emailAddress = JNIEnv.NewString (emailAddress);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_emailAddress);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// The string reference is deleted once Java returns.
			JNIEnv.DeleteLocalRef (native_emailAddress);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='setWebviewScrubList' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
	[Register ("setWebviewScrubList", "(Ljava/lang/String;)V", "")]
	public unsafe static void SetWebviewScrubList (string? jsString)
	{
		// Static setWebviewScrubList: the managed-to-Java counterpart of the _setWebviewScrubList
		// callback above.
		const string __id = "setWebviewScrubList.(Ljava/lang/String;)V";
		IntPtr native_jsString = JNIEnv.NewString (jsString);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_jsString);
			_members.StaticMethods.InvokeVoidMethod (__id, __args);
		} finally {
			// Releases the string made from jsString.
			JNIEnv.DeleteLocalRef (native_jsString);
		}
	}

	// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric']/method[@name='stop' and count(parameter)=0]"
	[Register ("stop", "()V", "")]
	public unsafe static void Stop ()
	{
		// stop has no arguments and no result.
		const string __id = "stop.()V";
		_members.StaticMethods.InvokeVoidMethod (__id, null);
	}

#pragma warning disable 0649

	/// <summary>
	/// Adding the first handler creates an ICriticalErrorListenerImplementor through the factory
	/// below, stores it weakly, and registers it with SetCriticalErrorListener. Later handlers join
	/// the same implementor's Handler while it is still alive.
	/// </summary>
	public event global::System.EventHandler<global::Com.Quantummetric.Instrument.CriticalErrorEventArgs>? CriticalError {
		// EventHelper gets the weak field by ref so it can create and store the implementor
		// itself.
		add {
			global::Java.Interop.EventHelper.AddEventHandler<global::Com.Quantummetric.Instrument.ICriticalErrorListener, global::Com.Quantummetric.Instrument.ICriticalErrorListenerImplementor> (
				ref weak_implementor_SetCriticalErrorListener,
				__CreateICriticalErrorListenerImplementor,
				SetCriticalErrorListener,
				__h => __h.Handler += value);
		}
		// Removing subtracts the handler. When __IsEmpty reports that none remain,
		// SetCriticalErrorListener(null) clears the listener on the Java side.
		remove {
			// The field is instance-level, but both the register and clear paths go through the
			// static SetCriticalErrorListener.
			global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Quantummetric.Instrument.ICriticalErrorListener, global::Com.Quantummetric.Instrument.ICriticalErrorListenerImplementor> (
				ref weak_implementor_SetCriticalErrorListener,
				global::Com.Quantummetric.Instrument.ICriticalErrorListenerImplementor.__IsEmpty,
				v => SetCriticalErrorListener (null),
				__h => __h.Handler -= value);
		}
	}

#pragma warning restore 0649

	/// <summary>
	/// Weak, so this field alone does not keep the implementor alive. If it has been collected, the
	/// next add creates a new one.
	/// </summary>
	global::System.WeakReference? weak_implementor_SetCriticalErrorListener;

	/// <summary>
	/// Factory EventHelper calls only when there is no live implementor; it hands this instance to
	/// the implementor's constructor.
	/// </summary>
	global::Com.Quantummetric.Instrument.ICriticalErrorListenerImplementor __CreateICriticalErrorListenerImplementor ()
	{
		// A new implementor per call; EventHelper decides when a new one is needed.
		return new global::Com.Quantummetric.Instrument.ICriticalErrorListenerImplementor (this);
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/QuantumMetric$Builder", DoNotGenerateAcw=true)]
	public class Builder : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='a']"
		[Register ("a")]
		public global::Java.Lang.Ref.WeakReference? A {
			// Reads the Java instance field a, of type java.lang.ref.WeakReference, from this
			// Builder.
			get {
				// Field ids join the name and the JNI type descriptor, just as method ids join
				// name and signature.
				const string __id = "a.Ljava/lang/ref/WeakReference;";

				// GetObjectValue returns the field's value as a local reference.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// TransferLocalRef lets the wrapper take over and release that reference; a null
				// field gives null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Ref.WeakReference> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// ToLocalJniHandle makes a local reference to value's Java object (zero for null),
			// SetValue stores it in the field, and the finally releases the temporary reference.
			set {
				const string __id = "a.Ljava/lang/ref/WeakReference;";
				// The temporary reference exists only to carry the value into SetValue.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					// SetValue writes the field on this Builder's Java object.
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// Deleting the local reference does not clear the field; the Java object keeps
					// its own reference.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='b']"
		[Register ("b")]
		public global::Java.Lang.Ref.WeakReference? B {
			// Same pattern as A, for field b.
			get {
				const string __id = "b.Ljava/lang/ref/WeakReference;";

				// Read through this Builder's own member table.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Ref.WeakReference> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// The setter mirrors A's setter.
			set {
				const string __id = "b.Ljava/lang/ref/WeakReference;";
				// Temporary local reference, deleted in the finally.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='c']"
		[Register ("c")]
		public string? C {
			// String field c: the getter copies the Java string into a .NET string.
			get {
				const string __id = "c.Ljava/lang/String;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// GetString with TransferLocalRef also frees the reference returned by the field
				// read.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// The setter creates a new Java string from value.
			set {
				const string __id = "c.Ljava/lang/String;";
				// NewString gives the Java string that SetValue stores.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					// The temporary string reference is released whether or not SetValue threw.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='e']"
		[Register ("e")]
		public string? E {
			// String field e, handled like c.
			get {
				const string __id = "e.Ljava/lang/String;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Copied out as a .NET string.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes a new Java string into e.
			set {
				const string __id = "e.Ljava/lang/String;";
				// Temporary reference for the write.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='f']"
		[Register ("f")]
		public string? F {
			// String field f, handled like c.
			get {
				const string __id = "f.Ljava/lang/String;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Copied out and the reference freed.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Replaces f's value with a new Java string.
			set {
				const string __id = "f.Ljava/lang/String;";
				// Temporary reference for the write.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='g']"
		[Register ("g")]
		public string? G {
			// String field g, handled like c.
			get {
				const string __id = "g.Ljava/lang/String;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Copied out and the reference freed.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes g through SetValue.
			set {
				const string __id = "g.Ljava/lang/String;";
				// Temporary reference for the write.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='h']"
		[Register ("h")]
		public string? H {
			// String field h, handled like c.
			get {
				const string __id = "h.Ljava/lang/String;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Copied out and the reference freed.
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Writes h through SetValue.
			set {
				const string __id = "h.Ljava/lang/String;";
				// Temporary reference for the write.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='i']"
		[Register ("i")]
		public global::System.Collections.ICollection? I {
			// Field i holds a java.util.Set, exposed here as an untyped ICollection.
			get {
				const string __id = "i.Ljava/util/Set;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// JavaSet.FromJniHandle wraps the Set and takes over the local reference.
				return global::Android.Runtime.JavaSet.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Converts value to a Java Set before storing it in the field.
			set {
				const string __id = "i.Ljava/util/Set;";
				// JavaSet.ToLocalJniHandle gives the Set reference that is written and then
				// released.
				IntPtr native_value = global::Android.Runtime.JavaSet.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='j']"
		[Register ("j")]
		public bool J {
			// Boolean field j: read as a primitive, so no reference handling is needed.
			get {
				const string __id = "j.Z";

				// GetBooleanValue returns the JNI boolean as a .NET bool.
				var __v = _members.InstanceFields.GetBooleanValue (__id, this);
				return __v;
			}
			// The setter uses the bool overload of SetValue.
			set {
				const string __id = "j.Z";
				// Primitives are written directly, with no temporary reference.
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='k']"
		[Register ("k")]
		public bool K {
			// Boolean field k, handled like j.
			get {
				const string __id = "k.Z";

				// Direct primitive read.
				var __v = _members.InstanceFields.GetBooleanValue (__id, this);
				return __v;
			}
			// Direct primitive write.
			set {
				const string __id = "k.Z";
				// Writes k on this Builder's Java object.
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/field[@name='l']"
		[Register ("l")]
		public bool L {
			// Boolean field l, handled like j.
			get {
				const string __id = "l.Z";

				// Direct primitive read.
				var __v = _members.InstanceFields.GetBooleanValue (__id, this);
				return __v;
			}
			// Direct primitive write.
			set {
				const string __id = "l.Z";
				// Writes l on this Builder's Java object.
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		/// <summary>
		/// Inside Builder, _members means Builder's own table declared at the end of the class,
		/// which hides the outer class's table by name. Every member here therefore resolves
		/// against QuantumMetric$Builder.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Handle of the Builder Java class, not the outer one.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class Builder's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The nested _members, as explained at class_ref.
			get { return _members; }
		}

		/// <summary>
		/// Java class handle for Builder, used by the runtime as described for the outer class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Same handle as Builder's class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type registered for Builder.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// typeof(Builder), taken from the member table.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Builder, e.g. the reference returned by Initialize. It is
		/// protected, so managed code gets a Builder only from Initialize or a subclass.
		/// </summary>
		protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

#pragma warning disable 0169
		/// <summary>
		/// Builder methods are virtual rather than abstract. Their connectors let a managed Builder
		/// subclass override them and still be reached from Java.
		/// </summary>
		static Delegate? cb_addCertificateKey_Ljava_lang_String_;
#pragma warning restore 0169

		static Delegate GetAddCertificateKey_Ljava_lang_String_Handler ()
		{
			// Lazily built delegate for the addCertificateKey callback (PPL_L: string in, Builder
			// out).
			if (cb_addCertificateKey_Ljava_lang_String_ == null)
				cb_addCertificateKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_AddCertificateKey_Ljava_lang_String_);
			return cb_addCertificateKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge Java uses when it calls addCertificateKey on a managed subclass.
		/// </summary>
		static IntPtr n_AddCertificateKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method, so an override runs if there is one, and returns its
			// Builder to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.AddCertificateKey (key));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='addCertificateKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("addCertificateKey", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetAddCertificateKey_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? AddCertificateKey (string? key)
		{
			// Id of the instance method addCertificateKey, which returns the Builder for chaining.
			const string __id = "addCertificateKey.(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Java string made from key, deleted in the finally.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// InvokeVirtualObjectMethod dispatches on this Builder's Java object. For a
				// managed subclass it calls the Java implementation non-virtually, so an override
				// that calls base does not loop back into itself.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Builder Java returns, which is the object the next chained call
				// operates on.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

#pragma warning disable 0169

		/// <summary>
		/// Callback cache for customConfigURL.
		/// </summary>
		static Delegate? cb_customConfigURL_Ljava_lang_String_;
#pragma warning restore 0169

		static Delegate GetCustomConfigURL_Ljava_lang_String_Handler ()
		{
			// Created on first request.
			if (cb_customConfigURL_Ljava_lang_String_ == null)
				cb_customConfigURL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CustomConfigURL_Ljava_lang_String_);
			return cb_customConfigURL_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge for customConfigURL from Java into a managed override.
		/// </summary>
		static IntPtr n_CustomConfigURL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_customConfigURL)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? customConfigURL = JNIEnv.GetString (native_customConfigURL, JniHandleOwnership.DoNotTransfer);
			// The returned Builder goes back to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.CustomConfigURL (customConfigURL));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='customConfigURL' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("customConfigURL", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetCustomConfigURL_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? CustomConfigURL (string? customConfigURL)
		{
			// customConfigURL takes a String and returns the Builder.
			const string __id = "customConfigURL.(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Temporary Java string for the URL argument.
			IntPtr native_customConfigURL = JNIEnv.NewString (customConfigURL);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_customConfigURL);
				// Virtual instance invoke with one argument.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the Builder Java returns and takes over its reference.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_customConfigURL);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for disableCrashReporting (PP_L: no arguments, Builder out).
		/// </summary>
		static Delegate? cb_disableCrashReporting;
#pragma warning restore 0169

		static Delegate GetDisableCrashReportingHandler ()
		{
			// Built once on demand.
			if (cb_disableCrashReporting == null)
				cb_disableCrashReporting = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_DisableCrashReporting);
			return cb_disableCrashReporting;
		}

		/// <summary>
		/// Bridge from Java for disableCrashReporting.
		/// </summary>
		static IntPtr n_DisableCrashReporting (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The override's Builder is returned to Java.
			return JNIEnv.ToLocalJniHandle (__this.DisableCrashReporting ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='disableCrashReporting' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disableCrashReporting", "()Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetDisableCrashReportingHandler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? DisableCrashReporting ()
		{
			// disableCrashReporting takes no arguments and returns the Builder.
			const string __id = "disableCrashReporting.()Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// A null argument pointer means there are no arguments.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the returned Builder for the next chained call.
			return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for enableCertificatePinning.
		/// </summary>
		static Delegate? cb_enableCertificatePinning;
#pragma warning restore 0169

		static Delegate GetEnableCertificatePinningHandler ()
		{
			// Built on demand.
			if (cb_enableCertificatePinning == null)
				cb_enableCertificatePinning = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EnableCertificatePinning);
			return cb_enableCertificatePinning;
		}

		/// <summary>
		/// Bridge from Java for enableCertificatePinning.
		/// </summary>
		static IntPtr n_EnableCertificatePinning (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's Builder as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.EnableCertificatePinning ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='enableCertificatePinning' and count(parameter)=0]"
		[global::Android.Runtime.Register ("enableCertificatePinning", "()Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetEnableCertificatePinningHandler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? EnableCertificatePinning ()
		{
			// enableCertificatePinning takes no arguments and returns the Builder.
			const string __id = "enableCertificatePinning.()Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Virtual invoke with no arguments.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the result and takes over its reference.
			return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for enableEncryptionWithKey.
		/// </summary>
		static Delegate? cb_enableEncryptionWithKey_Ljava_lang_String_;
#pragma warning restore 0169

		static Delegate GetEnableEncryptionWithKey_Ljava_lang_String_Handler ()
		{
			// Built on first request.
			if (cb_enableEncryptionWithKey_Ljava_lang_String_ == null)
				cb_enableEncryptionWithKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_EnableEncryptionWithKey_Ljava_lang_String_);
			return cb_enableEncryptionWithKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge from Java for enableEncryptionWithKey.
		/// </summary>
		static IntPtr n_EnableEncryptionWithKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			// Calls the virtual method and hands its Builder back to Java.
			return JNIEnv.ToLocalJniHandle (__this.EnableEncryptionWithKey (key));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='enableEncryptionWithKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("enableEncryptionWithKey", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetEnableEncryptionWithKey_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? EnableEncryptionWithKey (string? key)
		{
			// enableEncryptionWithKey takes a String and returns the Builder.
			const string __id = "enableEncryptionWithKey.(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Java string made from key; the finally releases it.
			IntPtr native_key = JNIEnv.NewString (key);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_key);
				// Virtual invoke with the key in slot 0.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Builder.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_key);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for enableTestMode.
		/// </summary>
		static Delegate? cb_enableTestMode;
#pragma warning restore 0169

		static Delegate GetEnableTestModeHandler ()
		{
			// Built on demand.
			if (cb_enableTestMode == null)
				cb_enableTestMode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EnableTestMode);
			return cb_enableTestMode;
		}

		/// <summary>
		/// Bridge from Java for enableTestMode.
		/// </summary>
		static IntPtr n_EnableTestMode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Returns the override's Builder to Java.
			return JNIEnv.ToLocalJniHandle (__this.EnableTestMode ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='enableTestMode' and count(parameter)=0]"
		[global::Android.Runtime.Register ("enableTestMode", "()Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetEnableTestModeHandler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? EnableTestMode ()
		{
			// enableTestMode takes no arguments and returns the Builder.
			const string __id = "enableTestMode.()Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Virtual invoke with no arguments.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Wraps the result for chaining.
			return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for setWebViewInstrumentationURL.
		/// </summary>
		static Delegate? cb_setWebViewInstrumentationURL_Ljava_lang_String_;
#pragma warning restore 0169

		static Delegate GetSetWebViewInstrumentationURL_Ljava_lang_String_Handler ()
		{
			// Built on first request.
			if (cb_setWebViewInstrumentationURL_Ljava_lang_String_ == null)
				cb_setWebViewInstrumentationURL_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetWebViewInstrumentationURL_Ljava_lang_String_);
			return cb_setWebViewInstrumentationURL_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge from Java for setWebViewInstrumentationURL.
		/// </summary>
		static IntPtr n_SetWebViewInstrumentationURL_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_instrumentationURL)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? instrumentationURL = JNIEnv.GetString (native_instrumentationURL, JniHandleOwnership.DoNotTransfer);
			// The Builder result returns to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.SetWebViewInstrumentationURL (instrumentationURL));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='setWebViewInstrumentationURL' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("setWebViewInstrumentationURL", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetSetWebViewInstrumentationURL_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? SetWebViewInstrumentationURL (string? instrumentationURL)
		{
			// setWebViewInstrumentationURL takes a String and returns the Builder.
			const string __id = "setWebViewInstrumentationURL.(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Temporary Java string for the URL.
			IntPtr native_instrumentationURL = JNIEnv.NewString (instrumentationURL);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_instrumentationURL);
				// Virtual invoke with one argument.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Builder.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_instrumentationURL);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for start, the only Builder method here that returns void (PP_V).
		/// </summary>
		static Delegate? cb_start;
#pragma warning restore 0169

		static Delegate GetStartHandler ()
		{
			// Built once on demand.
			if (cb_start == null)
				cb_start = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Start);
			return cb_start;
		}

		/// <summary>
		/// Bridge from Java for start; there is nothing to return.
		/// </summary>
		static void n_Start (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Calls the virtual Start, so a managed override runs when Java calls start.
			__this.Start ();
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='start' and count(parameter)=0]"
		[global::Android.Runtime.Register ("start", "()V", "GetStartHandler")]
		public virtual unsafe void Start ()
		{
			// start ends a configuration chain: it returns nothing, so it comes after the Builder
			// calls that return Builder.
			const string __id = "start.()V";

			// Void virtual invoke with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

#pragma warning disable 0169
		/// <summary>
		/// Callback cache for withBrowserName.
		/// </summary>
		static Delegate? cb_withBrowserName_Ljava_lang_String_;
#pragma warning restore 0169

		static Delegate GetWithBrowserName_Ljava_lang_String_Handler ()
		{
			// Built on first request.
			if (cb_withBrowserName_Ljava_lang_String_ == null)
				cb_withBrowserName_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_WithBrowserName_Ljava_lang_String_);
			return cb_withBrowserName_Ljava_lang_String_;
		}

		/// <summary>
		/// Bridge from Java for withBrowserName.
		/// </summary>
		static IntPtr n_WithBrowserName_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_browserName)
		{
			global::Com.Quantummetric.Instrument.QuantumMetric.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? browserName = JNIEnv.GetString (native_browserName, JniHandleOwnership.DoNotTransfer);
			// Returns the override's Builder to Java.
			return JNIEnv.ToLocalJniHandle (__this.WithBrowserName (browserName));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.Builder']/method[@name='withBrowserName' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("withBrowserName", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;", "GetWithBrowserName_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Quantummetric.Instrument.QuantumMetric.Builder? WithBrowserName (string? browserName)
		{
			// withBrowserName takes a String and returns the Builder.
			const string __id = "withBrowserName.(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$Builder;";

			// Temporary Java string, released in the finally.
			IntPtr native_browserName = JNIEnv.NewString (browserName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_browserName);
				// Virtual invoke with the name in slot 0.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Builder for further chaining.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_browserName);
			}
		}

		/// <summary>
		/// Declared after its uses, which is fine for a static readonly field: it is initialised
		/// before any Builder member can run.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QuantumMetric$Builder", typeof (Builder));
	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.State']"
	[global::Android.Runtime.Register ("com/quantummetric/instrument/QuantumMetric$State", DoNotGenerateAcw=true)]
	public sealed class State : global::Java.Lang.Enum {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.State']/field[@name='Paused']"
		[Register ("Paused")]
		public static global::Com.Quantummetric.Instrument.QuantumMetric.State? Paused {
			// Reads Java's static field Paused on every access; nothing is cached here, so each
			// read is a JNI field access plus a wrap.
			get {
				const string __id = "Paused.Lcom/quantummetric/instrument/QuantumMetric$State;";

				// Static field read through State's own member table.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Wraps the constant. Equals compares the underlying Java objects through Java's
				// equals.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.State> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.State']/field[@name='Running']"
		[Register ("Running")]
		public static global::Com.Quantummetric.Instrument.QuantumMetric.State? Running {
			// Reads the Running constant, in the same way as Paused.
			get {
				const string __id = "Running.Lcom/quantummetric/instrument/QuantumMetric$State;";

				// Static field read.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Wraps the constant and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.State> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.State']/field[@name='Uninitialized']"
		[Register ("Uninitialized")]
		public static global::Com.Quantummetric.Instrument.QuantumMetric.State? Uninitialized {
			// Reads the Uninitialized constant, in the same way as Paused.
			get {
				const string __id = "Uninitialized.Lcom/quantummetric/instrument/QuantumMetric$State;";

				// Static field read.
				var __v = _members.StaticFields.GetObjectValue (__id);
				// Wraps the constant and takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.State> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.State']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$State;", "")]
		public unsafe static global::Com.Quantummetric.Instrument.QuantumMetric.State? ValueOf (string? name)
		{
			// valueOf needs the exact constant name, e.g. "Running"; Java's enum valueOf throws
			// for a name that matches no constant.
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/quantummetric/instrument/QuantumMetric$State;";
			// Java string for the name, released in the finally.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_name);
				// Static call returning the matching constant as a local reference.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The wrapper takes over the reference.
				return global::Java.Lang.Object.GetObject<global::Com.Quantummetric.Instrument.QuantumMetric.State> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quantummetric.instrument']/class[@name='QuantumMetric.State']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/quantummetric/instrument/QuantumMetric$State;", "")]
		public unsafe static global::Com.Quantummetric.Instrument.QuantumMetric.State? []? Values ()
		{
			// values returns every constant in Java declaration order.
			const string __id = "values.()[Lcom/quantummetric/instrument/QuantumMetric$State;";
			// Static call with no arguments; the result is a Java array.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// GetArray copies the Java array into a managed State array and, with
			// TransferLocalRef, frees the array reference.
			return (global::Com.Quantummetric.Instrument.QuantumMetric.State? [])JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Quantummetric.Instrument.QuantumMetric.State));
		}

		/// <summary>
		/// Handle of the State Java class, resolved through State's own table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// Same handle the ThresholdClass override returns.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base enum wrapper State's member table.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The nested State table, not the outer class's.
			get { return _members; }
		}

		/// <summary>
		/// Java class handle for State.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Taken from the peer type of State's table.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type registered for State.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// typeof(State), from the member table.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal, so only this assembly can wrap a Java reference as State. Other code obtains
		/// states only from the static properties, ValueOf, Values or CurrentState.
		/// </summary>
		internal State (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


		/// <summary>
		/// Member table for the State enum, used by all of State's static and instance members.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quantummetric/instrument/QuantumMetric$State", typeof (State));
	}
}
