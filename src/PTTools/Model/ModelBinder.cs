/*
 * Limits what BinaryFormatter may rebuild once it is set as the formatter's Binder. BindToType
 * loads the named type, throwing if it cannot be found, and then rejects anything Allowed refuses.
 * Allowed recurses into array element types and generic arguments, so a List<Category> passes only
 * because both List<> and Category pass.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PTTools.Model
{
    /// <summary>
    /// 读取程序保存的.ast文件时只还原本程序的模型类及其中的集合、Cookie，
    /// 文件里的其它类型一律拒绝，防止别人给的文件借反序列化创建任意对象
    /// </summary>
    public class ModelBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!Allowed(type))
            {
                throw new SerializationException("不允许的类型:" + typeName);
            }
            return type;
        }

        private static bool Allowed(Type type)
        {
            if (type.IsArray)
            {
                return Allowed(type.GetElementType());
            }
            if (type.IsGenericType && !type.GetGenericArguments().All(Allowed))
            {
                return false;
            }
            // Accepted: this assembly's types, primitives, string, decimal, DateTime, the core
            // library's System.Collections and System.Collections.Generic types, and types in the
            // Cookie assembly whose full name starts with System.Net.Cookie or
            // System.Net.PathList.
            return type.Assembly == typeof(ModelBinder).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || (type.Assembly == typeof(object).Assembly && (type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic"))
                || (type.Assembly == typeof(System.Net.Cookie).Assembly && (type.FullName.StartsWith("System.Net.Cookie") || type.FullName.StartsWith("System.Net.PathList")));
        }
    }
}
