// Stand-in for the Java VM and the Xamarin.Android/Java.Interop runtime (Java.Lang, Java.Interop, Android.Runtime)
// that generated bindings and Java-derived app classes use. Handles index a table of "Java" objects; a Java call
// is recorded in AndroidDevice.Calls and answers like the VM would: object-returning calls return a peer of the declared
// return type (a builder returns itself), strings and arrays round-trip, fields keep their values.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using Android.Runtime;
using Android.Stubs;
using Java.Interop;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniPeerMembers JniPeerMembers { get; }
        JniObjectReference PeerReference { get; }
    }

    public readonly struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) { Handle = handle; }
        public IntPtr Handle { get; }
    }

    /// <summary>One JNI argument: a kind letter (L, Z, I, J) and its bits, unmanaged so bindings can stackalloc it.</summary>
    public readonly struct JniArgumentValue
    {
        internal readonly long Bits;
        internal readonly char Kind;
        public JniArgumentValue(IntPtr value) { Bits = value; Kind = 'L'; }
        public JniArgumentValue(bool value) { Bits = value ? 1 : 0; Kind = 'Z'; }
        public JniArgumentValue(int value) { Bits = value; Kind = 'I'; }
        public JniArgumentValue(long value) { Bits = value; Kind = 'J'; }
        internal object? Value => Kind switch { 'L' => Jvm.Get((IntPtr)Bits), 'Z' => Bits != 0, 'I' => (int)Bits, _ => Bits };
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method)]
    public sealed class JavaTypeParametersAttribute : Attribute
    {
        public JavaTypeParametersAttribute(string[] typeParameters) { TypeParameters = typeParameters; }
        public string[] TypeParameters { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(Jvm.Class(jniPeerTypeName));
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        /// <summary>Records the call "name.(args)ret" on this class and returns the object the VM hands back.</summary>
        internal unsafe IntPtr Call(string encodedMember, IJavaPeerable? self, JniArgumentValue* args)
        {
            var dot = encodedMember.IndexOf('.');
            var signature = encodedMember.Substring(dot + 1);
            var count = Jvm.CountParameters(signature);
            var values = new object?[count];
            for (var i = 0; i < count; i++)
                values[i] = args[i].Value;
            AndroidDevice.Record(JniPeerTypeName.Substring(JniPeerTypeName.LastIndexOf('/') + 1), dot < 0 ? "<init>" : encodedMember.Substring(0, dot), values);
            var returned = signature.Substring(signature.IndexOf(')') + 1);
            // String and array returns give a zero handle, so bound methods returning them read as
            // null here, whatever the Java method would answer.
            if (!returned.StartsWith("L") || returned == "Ljava/lang/String;")
                return IntPtr.Zero;
            // A method of a class that returns that class (a builder) returns the object it was called on.
            var returnedClass = returned.Substring(1, returned.Length - 2);
            // Any other object return is a new, empty object of the declared class, where Java
            // could hand back a subclass or an object that already exists.
            return self != null && returnedClass == JniPeerTypeName ? self.PeerReference.Handle : Jvm.New(new JavaInstance(returnedClass));
        }
    }

    public sealed class JniType
    {
        internal JniType(IntPtr handle) { PeerReference = new JniObjectReference(handle); }
        public JniObjectReference PeerReference { get; }
    }

    public sealed unsafe class JniInstanceMethods
    {
        readonly JniPeerMembers members;
        internal JniInstanceMethods(JniPeerMembers members) { this.members = members; }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            members.Call(constructorSignature, null, parameters);
            return new JniObjectReference(Jvm.New(new JavaInstance(members.JniPeerTypeName)));
        }

        /// <summary>
        /// Empty here: StartCreateInstance has already recorded the constructor call, whereas under
        /// JNI the Java constructor runs in this step.
        /// </summary>
        public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters) { }
        public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => members.Call(encodedMember, self, parameters);
        public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => members.Call(encodedMember, self, parameters);
        public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => members.Call(encodedMember, self, parameters);
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new(members.Call(encodedMember, self, parameters));
        public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => new(members.Call(encodedMember, self, parameters));
        /// <summary>
        /// Boolean-returning instance calls always answer false in this stub, whatever the Java
        /// method would return.
        /// </summary>
        public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) { members.Call(encodedMember, self, parameters); return false; }
    }

    public sealed unsafe class JniStaticMethods
    {
        readonly JniPeerMembers members;
        internal JniStaticMethods(JniPeerMembers members) { this.members = members; }

        public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => members.Call(encodedMember, null, parameters);
        public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => new(members.Call(encodedMember, null, parameters));
        /// <summary>
        /// As with instance methods, a static boolean call always answers false here.
        /// </summary>
        public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) { members.Call(encodedMember, null, parameters); return false; }
    }

    /// <summary>Instance fields live on the Java object; object fields hold values, so a freed local ref does not empty them.</summary>
    public sealed class JniInstanceFields
    {
        static readonly ConditionalWeakTable<IJavaPeerable, Dictionary<string, object?>> fields = new();

        static Dictionary<string, object?> Of(IJavaPeerable self) => fields.GetOrCreateValue(self);
        public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) =>
            new(Of(self).TryGetValue(encodedMember, out var v) && v != null ? Jvm.New(v) : IntPtr.Zero);
        public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => Of(self).TryGetValue(encodedMember, out var v) && (bool)v!;
        public int GetInt32Value(string encodedMember, IJavaPeerable self) => Of(self).TryGetValue(encodedMember, out var v) ? (int)v! : 0;
        public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => Of(self)[encodedMember] = Jvm.Get(value.Handle);
        public void SetValue(string encodedMember, IJavaPeerable self, bool value) => Of(self)[encodedMember] = value;
        public void SetValue(string encodedMember, IJavaPeerable self, int value) => Of(self)[encodedMember] = value;
    }

    /// <summary>Static object fields (enum constants and the like) are one object each, read by the same handle every time.</summary>
    public sealed class JniStaticFields
    {
        readonly JniPeerMembers members;
        readonly ConcurrentDictionary<string, IntPtr> values = new();
        internal JniStaticFields(JniPeerMembers members) { this.members = members; }

        public JniObjectReference GetObjectValue(string encodedMember) =>
            new(values.GetOrAdd(encodedMember, id => Jvm.New(new JavaInstance(members.JniPeerTypeName + "." + id.Substring(0, id.IndexOf('.'))), pinned: true)));
    }

    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference? implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference? implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                implementor = null;
            }
        }
    }

    /// <summary>An object made on the Java side (no managed peer yet): its class name is all it carries.</summary>
    internal sealed record JavaInstance(string ClassName)
    {
        public override string ToString() => ClassName.Substring(ClassName.LastIndexOf('/') + 1);
    }

    /// <summary>The VM's object table: handle → string, array, collection, Java-side object or managed peer.</summary>
    internal static class Jvm
    {
        static long next = 0x10000;
        static readonly ConcurrentDictionary<IntPtr, object> objects = new();
        static readonly ConcurrentDictionary<IntPtr, byte> pinned = new();
        static readonly ConcurrentDictionary<string, IntPtr> classes = new();

        public static IntPtr New(object? value, bool pinned = false)
        {
            if (value == null)
                return IntPtr.Zero;
            var handle = (IntPtr)Interlocked.Increment(ref next);
            objects[handle] = value;
            if (pinned)
                Jvm.pinned[handle] = 0;
            return handle;
        }

        public static object? Get(IntPtr handle) => objects.GetValueOrDefault(handle) switch
        {
            WeakReference<Java.Lang.Object> peer => peer.TryGetTarget(out var target) ? target : null,
            var value => value,
        };

        /// <summary>A peer is held weakly, as the runtime's GC bridge would: the VM object lives as long as its peer.</summary>
        public static void Bind(IntPtr handle, Java.Lang.Object peer)
        {
            objects[handle] = new WeakReference<Java.Lang.Object>(peer);
            pinned[handle] = 0;
        }

        /// <summary>Frees a local reference; peers, classes and static field values stay.</summary>
        public static void Delete(IntPtr handle)
        {
            if (!pinned.ContainsKey(handle))
                objects.TryRemove(handle, out _);
        }

        public static object? Take(IntPtr handle, JniHandleOwnership transfer)
        {
            var value = Get(handle);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                Delete(handle);
            return value;
        }

        public static IntPtr Class(string name) => classes.GetOrAdd(name, n => New(new JavaInstance("java/lang/Class:" + n), pinned: true));

        public static int CountParameters(string signature)
        {
            var count = 0;
            for (var i = 1; i < signature.Length && signature[i] != ')'; i++)
            {
                while (signature[i] == '[')
                    i++;
                if (signature[i] == 'L')
                    i = signature.IndexOf(';', i);
                count++;
            }
            return count;
        }

        /// <summary>The managed peer for a handle: the bound one if it fits, else a new T (or T's Invoker) wrapping it.</summary>
        public static T? Peer<T>(IntPtr handle, JniHandleOwnership transfer) where T : class
        {
            var value = Get(handle);
            if (value == null)
                return null;
            if (value is T existing)
                return existing;
            var type = typeof(T);
            if (type.IsAbstract || type.IsInterface)
                type = type.Assembly.GetType(type.FullName + "Invoker") ?? throw new InvalidOperationException($"No invoker for {typeof(T)}");
            return (T)Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null)!;
        }
    }
}

namespace Java.Lang
{
    /// <summary>java.lang.Object: a managed peer bound to a VM handle.</summary>
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object() => SetHandle(Jvm.New(this), JniHandleOwnership.TransferLocalRef);

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new(Handle);
        public virtual JniPeerMembers JniPeerMembers => _members;
        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;
        protected virtual Type ThresholdType => typeof(Object);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            Jvm.Bind(value, this);
        }

        public static T? GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => Jvm.Peer<T>(handle, transfer);
        public static T? GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject => Jvm.Peer<T>(handle, transfer);

        /// <summary>The VM keeps the object; disposing a peer only ends this use of it.</summary>
        public void Dispose() { }

        public static implicit operator Object(bool value) => new JavaValue(value);
        public static implicit operator Object(int value) => new JavaValue(value);
        public static implicit operator Object(long value) => new JavaValue(value);
        public static implicit operator Object(double value) => new JavaValue(value);
        public static implicit operator Object?(string? value) => value == null ? null : new JavaValue(value);
    }

    /// <summary>A boxed Java value (Boolean, Integer, Long, Double, String).</summary>
    internal sealed class JavaValue : Object
    {
        public JavaValue(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() => Value is bool b ? (b ? "true" : "false") : Convert.ToString(Value, CultureInfo.InvariantCulture)!;
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        private protected Enum(string name) { Name = name; }
        internal string? Name { get; }
        public override string ToString() => Name ?? base.ToString()!;
    }

    /// <summary>java.lang.Throwable is a .NET exception in the bindings.</summary>
    public class Throwable : Exception
    {
        Throwable(Exception inner) : base(inner.Message, inner) { }
        public static Throwable FromException(Exception e) => e as Throwable ?? new Throwable(e);
    }

    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }
        internal Type Type { get; }
        public static Class FromType(Type type) => new(type);
    }

    /// <summary>java.lang.System: the device's system properties (http.proxyHost etc.), empty unless a host sets one.</summary>
    public static class JavaSystem
    {
        static readonly ConcurrentDictionary<string, string> properties = new();
        public static string? GetProperty(string name) => properties.GetValueOrDefault(name);
        public static string? SetProperty(string name, string value) { properties.TryGetValue(name, out var old); properties[name] = value; return old; }
    }
}

namespace Java.Lang.Ref
{
    public class WeakReference : Java.Lang.Object
    {
        protected WeakReference(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Java.Util
{
    public class HashMap : Java.Lang.Object
    {
        protected HashMap(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        protected JSONObject(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }

    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) : this(name) { Signature = signature; Connector = connector; }
        public string Name { get; }
        public string? Signature { get; }
        public string? Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    public sealed class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType) { }
    }

    public readonly struct JValue
    {
        readonly IntPtr l;
        public JValue(IntPtr value) { l = value; }
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate itself, so an exception thrown in a callback reaches its caller
        /// directly; Xamarin.Android's wrapper catches it and raises it as an unhandled exception.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    public static unsafe class JNIEnv
    {
        public static IntPtr FindClass(string classname) => Jvm.Class(classname);
        /// <summary>
        /// No lookup is made: any name gives a new handle, where JNI fails with NoSuchMethodError
        /// for a method the class lacks.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Jvm.New(name, pinned: true);
        /// <summary>
        /// Only the object's type name and the method name are recorded; the arguments are ignored
        /// and no Java code runs.
        /// </summary>
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => AndroidDevice.Record(Jvm.Get(jobject)?.GetType().Name ?? "?", (string)Jvm.Get(jmethod)!);
        public static void CallNonvirtualVoidMethod(IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallVoidMethod(jobject, jmethod, parms);
        public static IntPtr NewString(string? text) => Jvm.New(text);
        public static string? GetString(IntPtr value, JniHandleOwnership transfer) => Jvm.Take(value, transfer)?.ToString();
        public static void DeleteLocalRef(IntPtr handle) => Jvm.Delete(handle);
        public static IntPtr ToLocalJniHandle(IJavaObject? value) => value?.Handle ?? IntPtr.Zero;
        public static IntPtr NewArray(string?[]? array) => Jvm.New(array?.Clone());
        public static IntPtr NewArray<T>(T[]? array) => Jvm.New(array?.Clone());
        public static void CopyArray(IntPtr src, string?[] dest) => ((Array)Jvm.Get(src)!).CopyTo(dest, 0);
        public static void CopyArray(string?[] src, IntPtr dest) => src.CopyTo((Array)Jvm.Get(dest)!, 0);
        public static void CopyArray<T>(IntPtr src, T[] dest) => ((Array)Jvm.Get(src)!).CopyTo(dest, 0);
        public static void CopyArray<T>(T[] src, IntPtr dest) => src.CopyTo((Array)Jvm.Get(dest)!, 0);

        public static Array? GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type? element_type)
        {
            if (Jvm.Take(array_ptr, transfer) is not Array source)
                return null;
            var copy = Array.CreateInstance(element_type ?? source.GetType().GetElementType()!, source.Length);
            Array.Copy(source, copy, source.Length);
            return copy;
        }
    }

    public static class JavaList<T>
    {
        public static IList<T>? FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => Jvm.Take(handle, transfer) as IList<T>;
        public static IntPtr ToLocalJniHandle(IList<T>? items) => Jvm.New(items?.ToList());
    }

    public static class JavaDictionary<K, V> where K : notnull
    {
        public static IDictionary<K, V>? FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => Jvm.Take(handle, transfer) as IDictionary<K, V>;
        public static IntPtr ToLocalJniHandle(IDictionary<K, V>? dictionary) => Jvm.New(dictionary == null ? null : new Dictionary<K, V>(dictionary));
    }

    public static class JavaSet
    {
        public static ICollection? FromJniHandle(IntPtr handle, JniHandleOwnership transfer) => Jvm.Take(handle, transfer) as ICollection;
        public static IntPtr ToLocalJniHandle(ICollection? items) => Jvm.New(items?.Cast<object>().Distinct().ToList());
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    /// <summary>The resource designer of the libraries.</summary>
    public class Resource { }

    /// <summary>The app's resource ids (drawables and styles its code names).</summary>
    public class ResourceConstant
    {
        /// <summary>
        /// The ids are fixed in this stub; in the app, the resource build assigns them.
        /// </summary>
        public class Drawable
        {
            public const int ic_notification = 0x7f080100;
        }

        public class Style
        {
            public const int DefaultDatePickerDialogTheme = 0x7f130200;
            public const int MotorDatePickerDialogTheme = 0x7f130201;
            public const int HomeDatePickerDialogTheme = 0x7f130202;
            public const int PetDatePickerDialogTheme = 0x7f130203;
            public const int LifeDatePickerDialogTheme = 0x7f130204;
            public const int TravelDatePickerDialogTheme = 0x7f130205;
            public const int BusinessDatePickerDialogTheme = 0x7f130206;
            public const int UtilitiesDatePickerDialogTheme = 0x7f130207;
            public const int FinanceDatePickerDialogTheme = 0x7f130208;
            public const int CarCareDatePickerDialogTheme = 0x7f130209;
            public const int Platform_MaterialComponents_BottomNavigationView_Item_Active = 0x7f13020a;
            public const int Platform_MaterialComponents_BottomNavigationView_Item_Inactive = 0x7f13020b;
        }
    }
}
