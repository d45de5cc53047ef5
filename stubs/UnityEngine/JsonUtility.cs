// Stand-in for Unity's JsonUtility, with Unity's rules: public fields and [SerializeField] private
// ones, no properties, and a list missing from the text comes back empty. Json.NET does the parsing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        private class FieldResolver : DefaultContractResolver
        {
            private static IEnumerable<FieldInfo> Fields(Type type)
            {
                // Private [SerializeField] fields declared in a base class are not returned here,
                // though Unity serializes them; Json.NET also handles dictionaries and top-level
                // arrays, which Unity's JsonUtility does not.
                return type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)));
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Fields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                return property;
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                JsonObjectContract contract = base.CreateObjectContract(objectType);
                if (objectType.GetConstructor(Type.EmptyTypes) == null)
                {
                    contract.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(objectType);
                }
                contract.OnDeserializedCallbacks.Add((obj, context) =>
                {
                    foreach (FieldInfo field in Fields(objectType).Where(f => typeof(IList).IsAssignableFrom(f.FieldType) && f.GetValue(obj) == null))
                    {
                        field.SetValue(obj, Activator.CreateInstance(field.FieldType));
                    }
                });
                return contract;
            }
        }
    }
}
