// Stand-in for Easy Save 2: values and tagged files kept as JSON in the app's data folder.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class ES2Settings
{
    public enum SaveLocation { Disk }

    public SaveLocation saveLocation;

    public ES2Settings(SaveLocation location)
    {
        saveLocation = location;
    }
}

public static class ES2
{
    public static bool Exists(string name)
    {
        return File.Exists(PathOf(name));
    }

    public static bool Exists(string name, ES2Settings settings)
    {
        // settings is ignored here, as it is in Load and Save, and the name is only looked for as
        // a file on disk, while Easy Save 2 uses the settings to choose where to look.
        return Exists(name);
    }

    public static T Load<T>(string name, ES2Settings settings)
    {
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(PathOf(name)));
    }

    public static void Save<T>(T value, string name, ES2Settings settings)
    {
        WriteFile(name, JsonConvert.SerializeObject(value));
    }

    internal static string PathOf(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }

    internal static void WriteFile(string name, string text)
    {
        string path = PathOf(name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }
}

public class ES2Reader : IDisposable
{
    private readonly JObject _data;

    private ES2Reader(JObject data)
    {
        _data = data;
    }

    public static ES2Reader Create(string path)
    {
        return new ES2Reader(JObject.Parse(File.ReadAllText(ES2.PathOf(path))));
    }

    public T Read<T>(string tag)
    {
        JToken token = _data[tag];
        if (token == null) throw new KeyNotFoundException("ES2: no tag '" + tag + "'");
        return token.ToObject<T>();
    }

    public void Dispose() { }
}

public class ES2Writer : IDisposable
{
    private readonly string _path;
    private readonly JObject _data;

    private ES2Writer(string path, JObject data)
    {
        _path = path;
        _data = data;
    }

    // Starts from the file's tags, so Save keeps the ones not written again.
    public static ES2Writer Create(string path)
    {
        return new ES2Writer(path, ES2.Exists(path) ? JObject.Parse(File.ReadAllText(ES2.PathOf(path))) : new JObject());
    }

    public void Write<T>(T value, string tag)
    {
        _data[tag] = JToken.FromObject(value);
    }

    public void Save()
    {
        ES2.WriteFile(_path, _data.ToString());
    }

    public void Dispose() { }
}
