using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Engine
{
    /// <summary>
    /// Holds the player: loaded from the save in Application.persistentDataPath, else from the
    /// NewUser resource, and saved back there as JSON.
    /// </summary>
    public class UserManager
    {
        private static UserManager instance;

        public static UserManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UserManager();
                }
                return instance;
            }
        }

        public User User { get; private set; }

        private static string SavePath
        {
            get { return Path.Combine(Application.persistentDataPath, "user.json"); }
        }

        private UserManager()
        {
            var json = File.Exists(SavePath) ? File.ReadAllText(SavePath) : ((TextAsset)Resources.Load("NewUser")).text;
            User = JsonConvert.DeserializeObject<User>(json);
        }

        /// <summary>
        /// The user's bucket in the experiment, 0 (control) when unset.
        /// </summary>
        public int GetExperiment(string name)
        {
            int bucket;
            return User.Experiments.TryGetValue(name, out bucket) ? bucket : 0;
        }

        /// <summary>
        /// Sets a quest's resource; autofire saves it at once.
        /// </summary>
        public void SetQuestResource(string name, double count, bool autofire)
        {
            User.GetResource(name).Count = count;
            if (autofire)
            {
                Save();
            }
        }

        public void Save()
        {
            Save(false);
        }

        public void Save(bool immediate)
        {
            File.WriteAllText(SavePath, JsonConvert.SerializeObject(User, Formatting.Indented));
        }
    }
}
