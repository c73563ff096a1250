/*
 * Converts objects to JSON text and back with DataContractJsonSerializer, using an in-memory
 * stream as the buffer in each direction. Each call builds its own serializer for T, so the class
 * keeps no shared state.
 */
using System.IO;
using System.Runtime.Serialization.Json;

namespace SolteRix.Common
{
    /// <summary>
    /// Jsonのシリアライザークラス
    /// </summary>
    public static class JsonSerializer
    {
        #region Method
        /// <summary>
        /// オブジェクトをシリアライズして文字列を返却する
        /// </summary>
        /// <typeparam name="T">シリアライズするオブジェクトの型</typeparam>
        /// <param name="target">対象オブジェクト</param>
        public static string Serialize<T>(T target)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));
            var rtnString = string.Empty;

            using (var stream = new MemoryStream())
            using (var reader = new StreamReader(stream))
            {
                serializer.WriteObject(stream, target);
                stream.Flush();
                // WriteObject leaves the stream position at the end of the written JSON, so
                // without rewinding ReadToEnd would return an empty string.
                stream.Seek(0, SeekOrigin.Begin);
                rtnString = reader.ReadToEnd();
            }

            return rtnString;
        }

        /// <summary>
        /// jsonテキストを対象クラスの型にデシリアライズして返却する
        /// </summary>
        /// <typeparam name="T">対象の型</typeparam>
        /// <param name="json">Jsonの情報</param>
        /// <returns>指定された型にデシリアライズした結果</returns>
        public static T Deserialize<T>(string json)
        {
            var serializer = new DataContractJsonSerializer(typeof(T));

            var rtnValue = default(T);

            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(json);
                // The StreamWriter buffers characters, so they must be flushed into the
                // MemoryStream before rewinding, or ReadObject would see missing or partial data.
                writer.Flush();
                writer.BaseStream.Seek(0, SeekOrigin.Begin);
                rtnValue = (T)serializer.ReadObject(stream);
            }

            return rtnValue;
        }
        #endregion
    }
}
