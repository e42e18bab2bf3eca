/*
 * Extension and reflection helpers for strings, collections, phone numbers, XML, and copying or
 * repairing objects. ConvertTo and MakeNonNullLists both use the private member helpers at the
 * end. Those helpers treat public readable non-indexer properties and public fields alike, and
 * write only where a member is writable.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

#endregion

namespace GALRARIX.CommonClasses
{
	public static class BasicTypesHelper
	{
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// A null collection counts as empty, so callers need no separate null check.
		/// </summary>
		public static bool IsNullOrEmpty<T>(this ICollection<T> value)
		{
			return value == null || value.Count == 0;
		}

		/// <summary>
		/// Keeps the digits and a leading plus: "+7 (495) 123-45-67" gives "+74951234567".
		/// </summary>
		public static string SanitizePhoneNumber(this string phone)
		{
			if (phone == null)
				return null;

			var digits = new string(phone.Where(char.IsDigit).ToArray());
			// The plus is kept only when it is the first non-space character: " +1 23" gives
			// "+123", while "1+23" gives "123".
			return phone.TrimStart().StartsWith("+") ? "+" + digits : digits;
		}

		public static string LastItem(string[] items)
		{
			// An empty array gives null rather than throwing.
			return items.Length > 0 ? items[items.Length - 1] : null;
		}

		/// <summary>
		/// Joins the values for an SQL "in (...)" list: 1, 2, 3 gives "1,2,3".
		/// </summary>
		public static string ToCommaString(this List<long> values)
		{
			// An empty list gives an empty string.
			return string.Join(",", values);
		}

		public static string SerializeXml(this object obj)
		{
			using (var writer = new StringWriter())
			{
				// The serializer is built from the runtime type, so a derived object is written
				// with its own members.
				new XmlSerializer(obj.GetType()).Serialize(writer, obj);
				return writer.ToString();
			}
		}

		/// <summary>
		/// Copies the public properties and fields of source into a new T, member by member with
		/// the same name, where the target is writable and the value fits its type.
		/// </summary>
		public static T ConvertTo<T>(this object source) where T : new()
		{
			var result = new T();
			// Members are set on this boxed object, so a struct T keeps the changes when it is
			// unboxed at the end.
			object boxed = result;

			// A null source gives a freshly constructed T.
			if (source == null)
				return result;

			foreach (var member in GetMembers(source.GetType()))
			{
				// Names must match exactly; when a property and a field share a name, the property
				// wins because GetMembers yields properties first.
				var target = GetMembers(typeof(T)).FirstOrDefault(m => m.Name == member.Name);
				if (target == null)
					continue;

				var value = GetValue(member, source);
				var targetType = GetMemberType(target);
				// A value of another type is converted when possible: an int becomes an enum
				// through Enum.ToObject, and a long becomes an int through ChangeType. Any other
				// mismatch skips that member.
				if (value != null && !targetType.IsInstanceOfType(value))
				{
					var plain = Nullable.GetUnderlyingType(targetType) ?? targetType;
					if (plain.IsEnum && value is IConvertible)
						value = Enum.ToObject(plain, value);
					else if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(plain) && !plain.IsEnum)
						value = Convert.ChangeType(value, plain);
					else
						continue;
				}
				// A null is never written into a non-nullable value type, so that member keeps its
				// default.
				if (value == null && targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null)
					continue;

				SetValue(target, boxed, value);
			}

			return (T)boxed;
		}

		/// <summary>
		/// protobuf gives null for a list that was empty when stored; this puts an empty list in
		/// every such place, in nested objects and list items too.
		/// </summary>
		public static void MakeNonNullLists<T>(T obj)
		{
			// A reference-equality set stops at cycles, while distinct objects that compare equal
			// are still each visited.
			MakeNonNullLists(obj, new HashSet<object>(ReferenceEqualityComparer.Instance));
		}

		private static void MakeNonNullLists(object obj, HashSet<object> seen)
		{
			if (obj == null || obj is string || obj.GetType().IsPrimitive || !seen.Add(obj))
				return;

			// Only the items of a collection are walked, and value-type items are skipped; the
			// collection's own members are not inspected.
			if (obj is IEnumerable enumerable)
			{
				foreach (var item in enumerable)
					if (item != null && !item.GetType().IsValueType)
						MakeNonNullLists(item, seen);
				return;
			}

			var ns = obj.GetType().Namespace ?? "";
			// Framework types are not descended into.
			if (ns == "System" || ns.StartsWith("System."))
				return;

			foreach (var member in GetMembers(obj.GetType()))
			{
				var type = GetMemberType(member);
				if (type.IsValueType || type == typeof(string))
					continue;

				var value = GetValue(member, obj);
				// Only a null, writable List<T> member is replaced with an empty list; an array or
				// other collection type stays null.
				if (value == null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsWritable(member))
				{
					SetValue(member, obj, Activator.CreateInstance(type));
				}
				else if (value != null)
				{
					MakeNonNullLists(value, seen);
				}
			}
		}

		private static IEnumerable<MemberInfo> GetMembers(Type type)
		{
			foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (p.CanRead && p.GetIndexParameters().Length == 0)
					yield return p;
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				yield return f;
		}

		private static Type GetMemberType(MemberInfo member)
		{
			return member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
		}

		private static bool IsWritable(MemberInfo member)
		{
			return member is PropertyInfo p ? p.CanWrite && p.GetSetMethod() != null : !((FieldInfo)member).IsInitOnly;
		}

		private static object GetValue(MemberInfo member, object obj)
		{
			return member is PropertyInfo p ? p.GetValue(obj, null) : ((FieldInfo)member).GetValue(obj);
		}

		private static void SetValue(MemberInfo member, object obj, object value)
		{
			if (!IsWritable(member))
				return;
			if (member is PropertyInfo p)
				p.SetValue(obj, value, null);
			else
				((FieldInfo)member).SetValue(obj, value);
		}
	}
}
