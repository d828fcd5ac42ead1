// Stand-in for Easy Save 2 (Moodkie's ES2), written from what the game's scripts call; not the library's code.
// Each key is one file in the "ES2" folder under Application.persistentDataPath (read on every call, so the
// host may move the save folder between runs), holding the value as JSON with its type and shape, so that
// what is saved survives a restart of the program. Loading a missing key or a key saved with another type
// throws, as the real library does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
	const string Folder = "ES2";
	const string Single = "value", ListShape = "list", ArrayShape = "array";

	static readonly JsonSerializerOptions _json = new JsonSerializerOptions
	{
		IncludeFields = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
	};

	/// <summary>The folder that holds the saved keys: "ES2" under the save folder as it is now.</summary>
	public static string DefaultFolder { get { return Path.Combine(Application.persistentDataPath, Folder); } }

	/// <summary>The file of a key. A key is a plain name (it may hold spaces); it is escaped into a file name.</summary>
	static string PathOf(string key)
	{
		if (key == null) throw new ArgumentNullException(nameof(key));
		if (key.Length == 0) throw new ArgumentException("ES2: the key is empty.", nameof(key));
		return Path.Combine(DefaultFolder, Uri.EscapeDataString(key) + ".json");
	}

	// ---- saving ----

	public static void Save<T>(T param, string key) { Write(key, param, typeof(T)); }
	public static void Save<T>(List<T> param, string key) { Write(key, param, typeof(List<T>)); }
	public static void Save<T>(T[] param, string key) { Write(key, param, typeof(T[])); }

	static void Write(string key, object value, Type declared)
	{
		string path = PathOf(key);
		Type type = value != null ? value.GetType() : declared;
		string shape = ShapeOf(type, out Type element);
		JsonObject envelope = new JsonObject
		{
			["type"] = element.FullName,
			["shape"] = shape,
			["value"] = JsonSerializer.SerializeToNode(value, type, _json),
		};
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		string temp = path + ".tmp";
		File.WriteAllText(temp, envelope.ToJsonString());
		File.Move(temp, path, true);
	}

	/// <summary>"list" for a List of T, "array" for an array of T, "value" for anything else; element is T or the type.</summary>
	static string ShapeOf(Type type, out Type element)
	{
		if (type.IsArray && type.GetArrayRank() == 1) { element = type.GetElementType(); return ArrayShape; }
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) { element = type.GetGenericArguments()[0]; return ListShape; }
		element = type;
		return Single;
	}

	// ---- loading ----

	public static T Load<T>(string key)
	{
		string shape = ShapeOf(typeof(T), out Type element);
		return (T)Read(key, typeof(T), element, shape == Single ? Single : null);
	}
	public static List<T> LoadList<T>(string key) { return (List<T>)Read(key, typeof(List<T>), typeof(T), null); }
	public static T[] LoadArray<T>(string key) { return (T[])Read(key, typeof(T[]), typeof(T), null); }

	/// <summary>Reads a key as the type asked. shape is "value" for a single value, null for a collection
	/// (a list may be read back as an array and the other way round, their elements being the same type).</summary>
	static object Read(string key, Type asked, Type element, string shape)
	{
		string path = PathOf(key);
		if (!File.Exists(path))
			throw new FileNotFoundException("ES2: nothing is saved under the key '" + key + "' (use ES2.Exists to check first).", path);
		JsonNode envelope;
		try { envelope = JsonNode.Parse(File.ReadAllText(path)); }
		catch (JsonException e) { throw new InvalidDataException("ES2: the data saved under the key '" + key + "' is unreadable.", e); }
		string savedType = (string)envelope?["type"];
		string savedShape = (string)envelope?["shape"];
		bool savedSingle = savedShape == Single;
		if (savedType != element.FullName || (shape == Single) != savedSingle)
			throw new InvalidDataException("ES2: the key '" + key + "' holds " + Describe(savedShape, savedType)
				+ ", not " + Describe(shape == Single ? Single : ListShape, element.FullName) + ".");
		try { return envelope["value"].Deserialize(asked, _json); }
		catch (Exception e) when (e is JsonException || e is NotSupportedException || e is InvalidOperationException)
		{
			throw new InvalidDataException("ES2: the data saved under the key '" + key + "' cannot be read as " + asked.Name + ".", e);
		}
	}

	static string Describe(string shape, string type)
	{
		return shape == Single ? "a " + type : "a collection of " + type;
	}

	// ---- keys ----

	public static bool Exists(string key) { return File.Exists(PathOf(key)); }

	/// <summary>Deletes every saved key (the ES2 folder under the save folder).</summary>
	public static void DeleteDefaultFolder()
	{
		string folder = DefaultFolder;
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
	}
}
