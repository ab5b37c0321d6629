// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable).
// There is no Java VM: a call goes by reflection to the small C# stand-in that JavaClasses names
// for that Java class, with the same method names.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		internal readonly Type javaClass;
		internal readonly object instance;

		internal AndroidJavaObject(Type javaClass, object instance)
		{
			this.javaClass = javaClass;
			this.instance = instance;
		}

		public void Call(string methodName, params object[] args)
		{
			Invoke(methodName, instance, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Invoke(methodName, null, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Wrap<T>(Invoke(methodName, null, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo field = javaClass.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (field == null) {
				throw new MissingFieldException(javaClass.Name, fieldName);
			}
			return Wrap<T>(field.GetValue(null));
		}

		public IntPtr GetRawObject()
		{
			return new IntPtr(RuntimeHelpers.GetHashCode(instance ?? javaClass));
		}

		object Invoke(string methodName, object target, object[] args)
		{
			object[] javaArgs = args.Select(a => a is AndroidJavaObject ? ((AndroidJavaObject)a).instance : a).ToArray();
			BindingFlags flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			// Picks the first public method with that name and argument count; Unity matches by a
			// JNI signature built from the argument types, so overloads of equal length can
			// differ.
			MethodInfo method = javaClass.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == javaArgs.Length);
			if (method == null) {
				throw new MissingMethodException(javaClass.Name, methodName);
			}
			try {
				return method.Invoke(target, javaArgs);
			} catch (TargetInvocationException e) {
				throw e.InnerException;
			}
		}

		static T Wrap<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null) {
				return (T)(object)new AndroidJavaObject(value.GetType(), value);
			}
			return (T)value;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(JavaClasses.Find(className), null)
		{
		}
	}

	/// <summary>
	/// The Java classes the scripts call, each served by a C# stand-in in stubs/Android.
	/// </summary>
	static class JavaClasses
	{
		internal static Type Find(string className)
		{
			switch (className) {
			case "com.unity3d.player.UnityPlayer": return typeof(AndroidStandIns.UnityPlayer);
			case "cn.evrevio.EgamePayManager": return typeof(AndroidStandIns.EgamePayManager);
			case "cn.evrevio.MMSmsIapManager": return typeof(AndroidStandIns.MMSmsIapManager);
			case "com.wi360.pay.sdk.Wi360PayWrapper": return typeof(AndroidStandIns.Wi360PayWrapper);
			case "cn.legame.LibUniPay": return typeof(AndroidStandIns.LibUniPay);
			}
			throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
		}
	}
}
