using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using EventsAndModels;
using GALRARIX.CommonClasses;

namespace GALRARIX.Mono.Android
{
    public partial class SplashScreenActivity
    {
        public partial class TestUISubscriber
        {
        /// <summary>
        /// Lists a reply model as text lines: first its response header on one line (an error code
        /// other than 0 sets HadErrors), then one line per other public field or property. A plain
        /// value prints as "Name = value", a list as "Name: N items" with one line per element, and
        /// any other object as "Name:" followed by its own lines, one indent deeper. The list is
        /// built at once, so HadErrors is already set when the caller goes on to read it.
        /// </summary>
        static IEnumerable<string> GenericModel2Items(object model, string indent) {
            List<string> items = new List<string>();
            if (model == null) return items;

            ResponseHeader header = GetResponseHeader(model);
            if (header != null) {
                if (header.errorCode != EntitiesCommonNames.Ok)
                  HadErrors = true;
                items.Add(Object2String(header, indent + "responseHeader: "));
                }

            foreach (FieldInfo fi in model.GetType().GetFields()) {
                if (fi.FieldType == typeof(ResponseHeader) || fi.FieldType == typeof(RequestHeader)) continue;
                Value2Items(items, fi.Name, fi.GetValue(model), indent);
                }
            foreach (PropertyInfo pi in model.GetType().GetProperties()) {
                if (pi.GetIndexParameters().Length > 0) continue;
                Value2Items(items, pi.Name, pi.GetValue(model, null), indent);
                }

            return items;
            }

        static void Value2Items(List<string> items, string name, object v, string indent) {
            if (v == null) {
                items.Add(indent + name + " = (null)");
                return;
                }
            if (IsPlainValue(v)) {
                items.Add(indent + name + " = " + v);
                return;
                }
            if (v is byte[]) {
                items.Add(indent + name + " = " + (v as byte[]).Length + " bytes");
                return;
                }
            if (v is IEnumerable) {
                List<string> elements = new List<string>();
                foreach (object e in (IEnumerable)v) {
                    if (e == null) elements.Add(indent + "  (null)");
                    else if (IsPlainValue(e)) elements.Add(indent + "  " + e);
                    else elements.Add(Object2String(e, indent + "  "));
                    }
                items.Add(indent + name + ": " + elements.Count + " items");
                items.AddRange(elements);
                return;
                }

            items.Add(indent + name + ":");
            items.AddRange(GenericModel2Items(v, indent + "  "));
            }

        static bool IsPlainValue(object v) {
            Type t = v.GetType();
            return t.IsPrimitive || t.IsEnum || v is string || v is decimal || v is DateTime;
            }
        }
    }
}
