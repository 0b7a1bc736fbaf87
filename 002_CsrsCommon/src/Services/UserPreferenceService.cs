/*
 * Holds the user's preferences in one public static field, loaded from per-user, per-assembly
 * isolated storage the first time the class is used and written back by Save. Reading uses
 * BinaryFormatter through RestrictedSerializationBinder, limited to the UserPreferences assembly
 * and the core library.
 */
using Csrs.DataLayer.Model;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Formatters.Binary;

namespace Csrs.Common.Services
{
    public static class UserPreferenceService
    {
        public static readonly string userPrefDirectory = "UserPrefDir";
        public static readonly string userPrefDataFile = "UserPrefDataFile";

        public static UserPreferences UserPreferences;
        /// <summary>
        /// If loading throws, for example because the binder rejects a stored type, defaults are
        /// used and class initialisation does not fail.
        /// </summary>
        static UserPreferenceService()
        {
            try
            {
                Load();
            }
            catch (System.Exception)
            {
                UserPreferences = new UserPreferences();
            }
        }

        public static void Save()
        {
            using (var f = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
            {
                if (!f.DirectoryExists(userPrefDirectory))
                {
                    f.CreateDirectory(userPrefDirectory);
                }

                using (var stream = f.OpenFile(userPrefDataFile, FileMode.OpenOrCreate))
                {
                    BinaryFormatter writer = new BinaryFormatter();
                    // Writes whatever the field currently holds, including changes callers made
                    // directly on it.
                    writer.Serialize(stream, UserPreferences);
                }
            }
        }

        private static void Load()
        {
            using (var f = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null))
            {
                if (!f.DirectoryExists(userPrefDirectory))
                {
                    f.CreateDirectory(userPrefDirectory);
                }

                using (var stream = f.OpenFile(userPrefDataFile, FileMode.OpenOrCreate))
                {
                    var reader = new BinaryFormatter { Binder = new RestrictedSerializationBinder(typeof(UserPreferences)) };
                    // An empty file, as on first run, gives default preferences; a stored object
                    // of another type leaves the field null through the as cast.
                    if (stream.Length > 0)
                        UserPreferences = reader.Deserialize(stream) as UserPreferences;
                    else
                        UserPreferences = new UserPreferences();
                }
            }
        }
    }
}
