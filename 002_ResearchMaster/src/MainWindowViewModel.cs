/*
 * Drives the backstage menu commands: open, open recent, new, save, save as, print and exit. The
 * file commands close the backstage through IBackstageViewService, hand the work to
 * IDiagramDesignerControlService, and add the project file to the recent list in the AppSettings
 * owned by the running App. NewProjectViewModel holds the name and folder entered for New and Save
 * As. Its Valid check must pass before either command runs, and it builds the project file and
 * articles folder paths from them. RecentItemViewModel is one entry of the recent list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Diagram;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using System.Xml.Linq;
using Microsoft.Win32;
using ResearchMaster.Extensions;
using ResearchMaster.Utilities;
using ResearchMaster.Controls;
using DevExpress.Mvvm;

namespace ResearchMaster
{
    public class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// The settings are read from the running App on every access, so this view model and the
        /// rest of the application share one settings object.
        /// </summary>
        protected AppSettings AppSettings
        {
            get { return (Application.Current as App).AppSettings; }
        }
        public ObservableCollection<RecentItemViewModel> RecentProjects
        {
            get { return AppSettings.RecentProjects; }
        }


        //Apply the MVVM pattern and ensure that the viewmodel and the view don't reference one another
        //The viewmodel's functionality exposed as commands which the views subscribe
        //For the view itself to be control its own behaviour (not viewmodel's) the DiagramDesignerService class provides this functionality
        public virtual IDiagramDesignerControlService DiagramControlService { get { return null; } }
        /// <summary>
        /// Both service properties are virtual and return null in this class. The commands call
        /// them without null checks, so they rely on an override supplying the services.
        /// </summary>
        public virtual IBackstageViewService BackstageViewService { get { return null; } }


        /// <summary>
        /// Set by BackstageOpened, so the menu can tell whether a document is loaded.
        /// </summary>
        public bool HasActiveProject
        {
            get { return GetProperty(() => HasActiveProject); }
            set { SetProperty(() => HasActiveProject, value); }
        }
        /// <summary>
        /// Replaced by NewInitialize or SaveAsInitialize before the New and Save As pages are used.
        /// New and SaveAs then read the values entered into it.
        /// </summary>
        public NewProjectViewModel NewProjectSettings
        {
            get { return GetProperty(() => NewProjectSettings); }
            set { SetProperty(() => NewProjectSettings, value); }
        }


        public MainWindowViewModel()
        {
            HasActiveProject = false;
            NewProjectSettings = new NewProjectViewModel();
        }

        /// <summary>
        /// Only one .rmproj file can be picked. After OK, the backstage closes, the file moves to
        /// the top of the recent list, and only then does the designer load it.
        /// </summary>
        public void Open()
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Multiselect = false;
                dialog.Filter = "RM projects (*.rmproj)|*.rmproj";
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    if (dialog.FileNames.Length > 0)
                    {
                        CloseBackstage();
                        
                        AppSettings.AddMRU(dialog.FileName);
                        DiagramControlService.Open(dialog.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// The command parameter is taken as a RecentItemViewModel. If the file has been moved or
        /// deleted since it was listed, the user is asked whether to drop the entry instead of
        /// opening it.
        /// </summary>
        public void OpenDirect(object parameter)
        {
            RecentItemViewModel item = parameter as RecentItemViewModel;
            string filename= item.FullPath;

            if (File.Exists(filename))
            {
                CloseBackstage();

                AppSettings.AddMRU(filename);
                DiagramControlService.Open(filename);
            }
            else
            {
                MessageBoxResult res = System.Windows.MessageBox.Show("The [" + filename+"] no longer exists. Remove from the list?", "Application Warning", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if(res == MessageBoxResult.Yes)
                {
                    AppSettings.RecentProjects.Remove(item);
                }
            }

        }

        /// <summary>
        /// Valid shows its own warning and returns false on bad input. It also creates the project
        /// folders, so New can save the empty diagram straight to FullName before the path joins
        /// the recent list.
        /// </summary>
        public void New()
        {
            if (NewProjectSettings.Valid)
            {
                CloseBackstage();

                DiagramControlService.New(NewProjectSettings);
                AppSettings.AddMRU(NewProjectSettings.FullName);              
            }
        }

        /// <summary>
        /// Starts a new project in the folder of the most recently used project, or with an empty
        /// folder when the recent list is empty.
        /// </summary>
        public void NewInitialize()
        {
            this.NewProjectSettings = new NewProjectViewModel { Folder = AppSettings.RecentFolderOpenned };
        }

        public void Save()
        {
            CloseBackstage();

            DiagramControlService.Save();
        }

        /// <summary>
        /// Prefills the dialog from the current project file. For example, C:\Work\Study.rmproj
        /// gives Folder C:\Work and Name Study, with CreateFolder left false.
        /// </summary>
        public void SaveAsInitialize()
        {
            this.NewProjectSettings = new NewProjectViewModel(DiagramControlService.GetProjectFile());
        }

        /// <summary>
        /// The diagram service copies the article files to NewProjectSettings.ArticlesFolder before
        /// saving under the new FullName. The new name is then put at the top of the recent list.
        /// </summary>
        public void SaveAs()
        {
            if (NewProjectSettings.Valid)
            {
                CloseBackstage();

                DiagramControlService.SaveAs(NewProjectSettings);
                AppSettings.AddMRU(NewProjectSettings.FullName);
            }
        }

        public void Print()
        {
            CloseBackstage();

            DiagramControlService.Print();
        }

        /// <summary>
        /// The command parameter must be the ButtonEdit whose text receives the chosen folder.
        /// Cancelling or choosing an empty path leaves its text unchanged.
        /// </summary>
        public void SelectProjectFolder(object parameter)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result =  dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    if (dialog.SelectedPath.Length > 0)
                    {
                        (parameter as ButtonEdit).Text = dialog.SelectedPath;
                    }
                }   
            }
        }
        
        public void NavigateToContacts()
        {
            ProcessExtensions.StartUrl("https://www.contact-site.example/ContactUs.aspx");
        }

        public void ShowAbout()
        {
            (Application.Current as App).MainWindow.ShowAbout();
        }

        public void CheckForUpdates()
        {
            (Application.Current as App).MainWindow.RunRegistrationCheck(true);
        }

        /// <summary>
        /// A project counts as active when the designer's document source is a non-null string,
        /// which New and SaveAs set to the project path.
        /// </summary>
        public void BackstageOpened()
        {
            this.HasActiveProject = DiagramControlService.GetProjectFile() != null;           
        }
        
        public void ContainerChanged()
        {
        }

        public void Exit()
        {
            CloseBackstage();

            (Application.Current as App).MainWindow.Close();
        }

        private void CloseBackstage()
        {
            this.BackstageViewService.Close();
        }

    }

    /// <summary>
    /// Holds the name and folder for a new or renamed project and derives the paths used for the
    /// project file and its articles.
    /// </summary>
    public class NewProjectViewModel
    {    
        public string Name { get; set; } = string.Empty;
        public string Folder { get; set; } = string.Empty;
        public bool CreateFolder { get; set; }
        /// <summary>
        /// The checks run in order, and the first one that fails shows a message box and returns
        /// false. Only input that passes all three gets folders created, so reading Valid has side
        /// effects on disk. Calling it again is harmless because each folder is created only if
        /// missing.
        /// </summary>
        public bool Valid
        {
            get
            {
                if(String.IsNullOrEmpty(Name))
                {
                    MessageBox.Show("Please enter a project name", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }

                if(String.IsNullOrEmpty(Folder))
                {
                    MessageBox.Show("Please enter a location for the project", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }

                if(System.IO.File.Exists(this.FullName))
                {
                    MessageBox.Show("File already exists!", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                //create either folder
                if (CreateFolder)
                {
                    string newFolder = System.IO.Path.Combine(Folder, Name);
                    if (!Directory.Exists(newFolder))
                    {
                        Directory.CreateDirectory(newFolder);
                    }

                    // With CreateFolder set, Folder\Name holds the project file and
                    // Folder\Name\Name holds the articles. For example, C:\Work and Study give
                    // C:\Work\Study\Study.rmproj and C:\Work\Study\Study.
                    newFolder = System.IO.Path.Combine(newFolder, Name); //must add the name again
                    if (!Directory.Exists(newFolder))
                    {
                        Directory.CreateDirectory(newFolder);
                    }
                }
                else
                {
                    //Do not create the complete folder ..\QR_Project\QR_Project
                    //we will save the project's articles  into a folder with
                    //the project's name              
                    string newFolder2 = System.IO.Path.Combine(Folder, Name);
                    if (!Directory.Exists(newFolder2))
                    {
                        Directory.CreateDirectory(newFolder2);
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Must match the folders made in Valid. With CreateFolder false, C:\Work and Study give
        /// C:\Work\Study.rmproj.
        /// </summary>
        public string FullName
        {
            get
            {
                if (CreateFolder)
                {
                    return System.IO.Path.Combine(System.IO.Path.Combine(Folder, Name), Name + ".rmproj");
                }
                else
                {
                    return System.IO.Path.Combine(Folder, Name + ".rmproj");
                }
            }
        }
        /// <summary>
        /// With CreateFolder false, the articles folder sits beside the project file and is named
        /// after it, e.g. C:\Work\Study.
        /// </summary>
        public string ArticlesFolder
        {
            get
            {
                if (CreateFolder)
                {
                    return System.IO.Path.Combine(System.IO.Path.Combine(Folder, Name), Name);
                }
                else
                {
                    return System.IO.Path.Combine(Folder, Name);
                }
            }
            
        }

        public NewProjectViewModel()
        {                
        }
        /// <summary>
        /// Splits a full project path into Folder and Name, dropping the extension; CreateFolder
        /// stays false.
        /// </summary>
        public NewProjectViewModel(string fullName)
        {
            this.Folder = System.IO.Path.GetDirectoryName(fullName);
            this.Name = System.IO.Path.GetFileNameWithoutExtension(fullName);
        }
    }

    /// <summary>
    /// One recent-project entry; the parameterless constructor lets JSON deserialization rebuild it
    /// from settings.
    /// </summary>
    public class RecentItemViewModel
    {
        public string Name { get; set; }
        public string FullPath { get; set; }
        public DateTime DateModified { get; set; }

        public RecentItemViewModel()
        {
        }

        /// <summary>
        /// DateModified records when the entry was added to the list, not the file's own time.
        /// </summary>
        public RecentItemViewModel(string filename)
        {
            this.Name = System.IO.Path.GetFileNameWithoutExtension(filename);
            this.FullPath = filename;
            this.DateModified = DateTime.Now;   
        }
    }
}
