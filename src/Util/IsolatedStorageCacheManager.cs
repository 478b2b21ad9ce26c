/*
 * Saves a value of type T as DataContract XML in the application's user isolated storage and reads
 * it back by file name. Store and Retrieve each build a new DataContractSerializer for typeof(T),
 * so a file reads back only with the same T it was written with.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;

namespace WordsWithSwag.Util
{
    public static class IsolatedStorageCacheManager<T> 
    {
        public static void Store(string filename, T obj)
        {
            try
            {
                var storage = IsolatedStorageFile.GetUserStoreForApplication();
                // FileMode.Create replaces any file with that name, so each Store overwrites the
                // previous value. Any exception during the write is swallowed, and the caller gets
                // no signal.
                using (IsolatedStorageFileStream stream = storage.OpenFile(filename, FileMode.Create))
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(stream, obj);
                }
            }
            catch (Exception)
            {
            }
        }

        public static T Retrieve(string filename)
        {
            // Returned unchanged when the file is absent or reading throws, e.g. null for a
            // reference type.
            T result = default(T);
            IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication();
            if (storage.FileExists(filename))
            {
                try
                {
                    using (IsolatedStorageFileStream stream = storage.OpenFile(filename, FileMode.Open))
                    {
                        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                        result = (T) serializer.ReadObject(stream);
                    }
                }
                catch (Exception)
                {
                }
            }
            return result;
        }
    }
}
