/*
 * Wraps Newtonsoft.Json so entities can be turned into JSON strings and back. The async variants
 * run the same synchronous call on a thread-pool task.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace com.galnotia.sw.core
{
    public class BaseClass
    {
        #region Public Methods

        #region Serialization

        public static String Serialize<T>(T Entity)
        {
            return JsonConvert.SerializeObject(Entity);
        }

        public async static Task<String> SerializeAsync<T>(T Entity)
        {
            // Task.Run only moves the CPU-bound serialization off the caller's thread; no
            // asynchronous I/O takes place.
            return await Task.Run(() =>
            {
                return Serialize<T>(Entity);
            });
        }

        public static T Deserialize<T>(String Json)
        {
            return JsonConvert.DeserializeObject<T>(Json);
        }

        public async static Task<T> DeserializeAsync<T>(String Json)
        {
            return await Task.Run(() =>
            {
                return Deserialize<T>(Json);
            });
        }

        #endregion

        #endregion
    }
}
