// Stand-in for the Delphi for .NET run time (Borland.Delphi.dll), which no registry serves.
// Only the members that uLegacyParser calls: metaclasses, TObject helpers, ShortString and TDateTime.
using System;
using System.Reflection;

namespace Borland.Delphi
{
    /// <summary>A Delphi metaclass: stands for a class and can build instances of it.</summary>
    public class TClass
    {
        protected internal RuntimeTypeHandle FInstanceTypeHandle;
        protected internal TClass FClassParent;

        public Type InstanceType
        {
            get { return Type.GetTypeFromHandle(FInstanceTypeHandle); }
        }

        /// <summary>Creates an instance of the class with its parameterless constructor.</summary>
        public virtual object __n1049ec8bca7661586f504ffd()
        {
            return Activator.CreateInstance(InstanceType, true);
        }
    }

    /// <summary>The metaclass type that TObject.ClassType returns.</summary>
    public class __na21253d601aa31a4612b438b : TClass
    {
        public __na21253d601aa31a4612b438b()
        {
        }

        internal __na21253d601aa31a4612b438b(Type type)
        {
            FInstanceTypeHandle = type.TypeHandle;
        }
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class TAliasTypeAttribute : Attribute
    {
        public TAliasTypeAttribute(Type aliasType)
        {
            AliasType = aliasType;
        }

        public Type AliasType { get; private set; }
    }

    /// <summary>Marks a class method (a static method whose first parameter is the metaclass).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TMethodAttribute : Attribute
    {
        public TMethodAttribute(uint kind)
        {
            Kind = kind;
        }

        public uint Kind { get; private set; }
    }

    /// <summary>Pascal short string: byte 0 holds the length, the characters follow.</summary>
    public struct ShortString
    {
        public byte[] Data;

        /// <summary>Assigning a string stores at most 255 characters.</summary>
        public static implicit operator ShortString(string value)
        {
            ShortString result = default(ShortString);
            result.Data = new byte[256];
            Units.System.__nf957b88e6f47dace8bdf982e(ref result.Data, 255, value);
            return result;
        }

        public override string ToString()
        {
            return Units.System.__n433a4fb8f6cf7cb9320e9275(Data);
        }
    }

    /// <summary>Days since 1899-12-30, the fraction being the time of day.</summary>
    public struct TDateTime
    {
        private readonly double value;

        public TDateTime(double value)
        {
            this.value = value;
        }

        public static implicit operator double(TDateTime dateTime)
        {
            return dateTime.value;
        }

        public static explicit operator TDateTime(double value)
        {
            return new TDateTime(value);
        }

        /// <summary>The time-of-day part alone.</summary>
        public TDateTime Time()
        {
            return new TDateTime(Math.Abs(value - Math.Truncate(value)));
        }

        public DateTime ToDateTime()
        {
            return DateTime.FromOADate(value);
        }

        public override string ToString()
        {
            return ToDateTime().ToString();
        }
    }

    /// <summary>The methods every Delphi TObject has, run on any .NET object.</summary>
    public static class TObjectHelper
    {
        public static void Free(object instance)
        {
            IDisposable disposable = instance as IDisposable;
            if (disposable != null)
                disposable.Dispose();
        }

        public static __na21253d601aa31a4612b438b ClassType(object instance)
        {
            return new __na21253d601aa31a4612b438b(instance.GetType());
        }

        public static string ClassName(TClass self)
        {
            return self == null ? "" : self.InstanceType.Name;
        }

        public static bool ClassNameIs(TClass self, string name)
        {
            return string.Equals(ClassName(self), name, StringComparison.OrdinalIgnoreCase);
        }

        public static __na21253d601aa31a4612b438b ClassParent(TClass self)
        {
            Type parent = self.InstanceType.BaseType;
            return parent == null ? null : new __na21253d601aa31a4612b438b(parent);
        }

        public static Type ClassInfo(TClass self)
        {
            return self.InstanceType;
        }

        public static bool InheritsFrom(TClass self, TClass aClass)
        {
            return aClass != null && aClass.InstanceType.IsAssignableFrom(self.InstanceType);
        }

        public static MemberInfo MethodAddress(TClass self, string name)
        {
            return self.InstanceType.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase);
        }

        public static string MethodName(TClass self, MemberInfo code)
        {
            return code == null ? "" : code.Name;
        }

        public static object FieldAddress(object instance, string name)
        {
            return instance.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }

        /// <summary>Message dispatch: the objects here declare no message handlers, so the message is left as it is.</summary>
        public static void Dispatch(object instance, ref object message)
        {
        }
    }
}
