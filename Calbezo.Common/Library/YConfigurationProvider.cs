using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Calbezo.Common.Library;

/// <summary>
/// Settings of a program kept as JSON in a file under the user's application-data folder, one
/// entry per key. Every change is written to the file at once.
/// </summary>
public class YConfigurationProvider<TKey>
    where TKey : notnull
{
    private readonly Dictionary<string, JToken> _configurations;
    private readonly string _filePath;

    /// <summary>
    /// An empty directory is "Calbezo/&lt;program name&gt;" under the application-data folder and an
    /// empty file name is "settings.json"; a relative directory is taken under that folder too.
    /// </summary>
    public YConfigurationProvider(string directory, string fileName)
    {
        if (directory.IsNullOrWhiteSpace())
            directory = Path.Combine("Calbezo", Path.GetFileNameWithoutExtension(
                (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(TKey).Assembly).Location));
        if (fileName.IsNullOrWhiteSpace())
            fileName = "settings.json";
        _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), directory, fileName);

        _configurations = File.Exists(_filePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(_filePath)) ?? new()
            : new();
    }

    public bool HasConfiguration(TKey key) => _configurations.ContainsKey(key.ToString()!);

    public T? GetConfiguration<T>(TKey key) =>
        _configurations.TryGetValue(key.ToString()!, out var value) ? value.ToObject<T>() : default;

    public void SetConfiguration(TKey key, object? value)
    {
        _configurations[key.ToString()!] = value is null ? JValue.CreateNull() : JToken.FromObject(value);
        Directory.CreateDirectory(Path.GetDirectoryName(_filePath)!);
        File.WriteAllText(_filePath, JsonConvert.SerializeObject(_configurations, Formatting.Indented));
    }
}
