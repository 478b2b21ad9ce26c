/*
 * Provides a string key/value store on Android shared preferences, reached through the single
 * ApplicationSettings instance. Reads go straight to the preferences, and each write or removal
 * opens its own editor and commits it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;

namespace WordsWithSwag.Util
{
    /// <summary>
    /// Key/value settings kept in the "WordsWithSwag" shared preferences file in private mode;
    /// every call reopens that file, so no state is cached here.
    /// </summary>
    class IsolatedStorageSettings
    {
        public static IsolatedStorageSettings ApplicationSettings { get { return AppSettings; } }
        private static IsolatedStorageSettings AppSettings = new IsolatedStorageSettings();

        public bool Contains(string name)
        {
            return Android.App.Application.Context.GetSharedPreferences("WordsWithSwag", FileCreationMode.Private).Contains(name);
        }

        public void Remove(string name)
        {
            var editor = Android.App.Application.Context.GetSharedPreferences("WordsWithSwag", FileCreationMode.Private).Edit();
            editor.Remove(name);
            editor.Commit();
        }

        /// <summary>
        /// Nothing is pending here, because the indexer and Remove commit each change as it is
        /// made.
        /// </summary>
        public void Save()
        {
        }

        public string this[string name] 
        { 
            get {
                // Returns null when the key is absent.
                return Android.App.Application.Context.GetSharedPreferences("WordsWithSwag", FileCreationMode.Private).GetString(name, null);
            } 
            set {
                var editor = Android.App.Application.Context.GetSharedPreferences("WordsWithSwag", FileCreationMode.Private).Edit();
                editor.PutString(name, value);
                // Commit writes synchronously, so a read right after this setter sees the new
                // value.
                editor.Commit();
            } 
 
        }
    }
}
