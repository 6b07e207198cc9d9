using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace HelperClasses
{
    /// <summary>
    /// A class that provides the ability to create a unique copy or clone of an object.
    /// </summary>
    public static class ObjectCopier
    {
        #region Methods

        /// <summary>
        /// Creates a unique copy of the source object.
        /// </summary>
        /// <param name="sourceObject"></param>
        /// <returns></returns>
        public static object GetObjectCopy(object sourceObject)
        {
            object copy;
            // The object graph is copied by serializing and deserializing it, so every type
            // reached from the source must be marked Serializable.
            BinaryFormatter bf = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();

            try
            {
                bf.Serialize(stream, sourceObject);
                // The stream must be rewound to the start before it can be read back.
                stream.Seek(0, SeekOrigin.Begin);
                copy = bf.Deserialize(stream);
                stream.Close();

                return copy;
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
