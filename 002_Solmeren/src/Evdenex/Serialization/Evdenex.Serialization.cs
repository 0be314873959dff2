/*
 * Declares path-based storage for any typed value: save, load, check whether a path exists and
 * delete, with optional pretty printing on save.
 */
using Il2CppDummyDll;

namespace Evdenex.Serialization
{
    [Token(Token = "0x20000A3")]
    public interface IDataSerializer
    {
        [Token(Token = "0x6000433")]
        void Save<T>(T data, string path, bool isPrettyPrint = false);
        [Token(Token = "0x6000434")]
        T Load<T>(string path);
        [Token(Token = "0x6000435")]
        bool Exists(string path);
        [Token(Token = "0x6000436")]
        void Delete(string path);
    }
}
