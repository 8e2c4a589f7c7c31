/*
 * Caches one store per file name, each backed by an XML file under persistentDataPath that is read
 * once, when the store is first requested. Store and Remove change only memory. Commit rewrites
 * the whole file with DataContractSerializer, and Release drops the cached instance, so the next
 * GetInstance reads the file again. Objects are written with their type's full name and assembly
 * so that they come back as that type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using UnityEngine;

namespace Ixdalor.Core.Base.Util
{
	// [Serializable] objects kept by key in an XML file under Application.persistentDataPath; each comes back with its own type
	public class ObjectStorage
	{
		/// <summary>
		/// Keyed by full file path, so one name maps to one shared instance until Release.
		/// </summary>
		private static Dictionary<string, ObjectStorage> instances = new Dictionary<string, ObjectStorage>();

		private string path;
		private Dictionary<string, object> objects = new Dictionary<string, object>();

		private ObjectStorage(string path)
		{
			this.path = path;
			if (File.Exists(path)) {
				using (FileStream stream = File.OpenRead(path)) {
					// A file that cannot be parsed makes this throw, and therefore GetInstance
					// throws too.
					objects = (Dictionary<string, object>)CreateSerializer().ReadObject(stream);
				}
			}
		}

		public static ObjectStorage GetInstance(string name)
		{
			string path = Path.Combine(Application.persistentDataPath, name + ".xml");
			ObjectStorage storage;
			if (!instances.TryGetValue(path, out storage)) {
				storage = new ObjectStorage(path);
				instances[path] = storage;
			}
			return storage;
		}

		public void Store(string key, object obj)
		{
			objects[key] = obj;
		}

		public T Load<T>(string key) where T : class
		{
			object obj;
			objects.TryGetValue(key, out obj);
			// A missing key and a value of another type both give null.
			return obj as T;
		}

		public List<T> LoadAll<T>()
		{
			return objects.Values.OfType<T>().ToList();
		}

		public int CountAll()
		{
			return objects.Count;
		}

		public void Remove(string key)
		{
			objects.Remove(key);
		}

		public void Commit()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			using (FileStream stream = File.Create(path)) {
				CreateSerializer().WriteObject(stream, objects);
			}
		}

		public void Release()
		{
			// Unsaved changes are not written here; call Commit first if they must persist.
			instances.Remove(path);
		}

		private static DataContractSerializer CreateSerializer()
		{
			return new DataContractSerializer(typeof(Dictionary<string, object>),
				new DataContractSerializerSettings { DataContractResolver = new TypeNameResolver() });
		}

		// writes each stored object's type name and assembly, so that it is read back as that type
		private class TypeNameResolver : DataContractResolver
		{
			public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver,
				out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
			{
				if (!knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace)) {
					XmlDictionary dictionary = new XmlDictionary();
					typeName = dictionary.Add(type.FullName);
					typeNamespace = dictionary.Add(type.Assembly.GetName().Name);
				}
				// Returning true for every type means the serializer rejects no unknown type;
				// ResolveName reverses the name pair through Type.GetType.
				return true;
			}

			public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
			{
				return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
					?? Type.GetType(typeName + ", " + typeNamespace);
			}
		}
	}
}
