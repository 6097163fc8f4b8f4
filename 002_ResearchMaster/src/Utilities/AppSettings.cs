/*
 * Application settings stored as JSON: page size, key, last update check time and the recent
 * projects list. Load and Save read and write the whole object with Json.NET, and the public
 * RecentProjects field is serialized with the properties. The derived properties marked JsonIgnore
 * are left out of the file.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace ResearchMaster.Utilities
{
    public class AppSettings
    {
        public int PageSize { get; set; } = 50;
        public string Key { get; set; }
        public ObservableCollection<RecentItemViewModel> RecentProjects = new ObservableCollection<RecentItemViewModel>();
        public DateTime LastUpdateCheck { get; set; }

        [JsonIgnore]
        public bool LicenceKeyExists { get { return !String.IsNullOrEmpty(Key); } }
        [JsonIgnore]
        public string RecentFolderOpenned
        {
            get
            {
                // The newest entry is at index 0, so this returns the folder of the last project
                // used, or an empty string when the list is empty.
                if(RecentProjects.Count > 0)
                {
                    return Path.GetDirectoryName(RecentProjects[0].FullPath);
                }
                else { return String.Empty; }
            }
        }
        public AppSettings()
        {
        }

        public static AppSettings Load(string filename)
        {
            var appData = File.ReadAllText(filename);
            return JsonConvert.DeserializeObject<AppSettings>(appData);
        }

        public void Save(string filename)
        { 
            string json = JsonConvert.SerializeObject(this);
            File.WriteAllText(filename, json);
        }

        /// <summary>
        /// Keeps the list newest first, with one entry per exact path string and at most 20
        /// entries. Reopening a listed path removes the old entry and inserts a fresh one at the
        /// top with the current time. Adding a new path to a full list of 20 briefly makes 21, and
        /// the oldest entry at the end is then dropped.
        /// </summary>
        public void AddMRU(string entry)
        {
            RecentItemViewModel item = new RecentItemViewModel(entry);
            var duplicate = this.RecentProjects.Where(x => x.FullPath == entry).FirstOrDefault();
            if (duplicate != null)
            {
                this.RecentProjects.Remove(duplicate);
            }

            RecentProjects.Insert(0, item);

            if(RecentProjects.Count > 20)
            {
                RecentProjects.RemoveAt(RecentProjects.Count - 1); //remove last item
            }

        }
        
    }
}
