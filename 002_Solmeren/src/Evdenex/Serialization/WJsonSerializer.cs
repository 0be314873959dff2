/*
 * Saves and loads objects as JSON text files with Unity's JsonUtility, each path taken relative to
 * Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

namespace Evdenex.Serialization
{
    /// <summary>
    /// Keeps each object as a JSON file at its path under Application.persistentDataPath.
    /// </summary>
    public class WJsonSerializer : IDataSerializer
    {
        static string FullPath(string path) => Path.Combine(Application.persistentDataPath, path);

        public void Save<T>(T data, string path, bool isPrettyPrint = false)
        {
            var fullPath = FullPath(path);
            // Creates any missing folders of a nested path; an existing file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
            File.WriteAllText(fullPath, JsonUtility.ToJson(data, isPrettyPrint));
        }

        /// <summary>
        /// Reading a file that does not exist throws, so callers check Exists first.
        /// </summary>
        public T Load<T>(string path) => JsonUtility.FromJson<T>(File.ReadAllText(FullPath(path)));

        public bool Exists(string path) => File.Exists(FullPath(path));

        public void Delete(string path) => File.Delete(FullPath(path));
    }
}
