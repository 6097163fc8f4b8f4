using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing.Helpers;
using ResearchMaster;
using ResearchMaster.SemanticScholar;
using ResearchMaster.Utilities;
using Xunit;

namespace ResearchMaster.Tests
{
    public sealed class ProjectTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own temp folder, deleted with its contents by Dispose.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory("rm-tests").FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void RecentProjectsKeepTheNewestTwentyAndTheSettingsFileKeepsThem()
        {
            // The key is set so that LicenceKeyExists can be checked after the settings file is
            // read back.
            var settings = new AppSettings { Key = "key" };
            // After 22 projects, p5 is added again. The list keeps the newest 20, so p0 and p1
            // drop out. The repeated p5 moves to the front without a second entry, and its folder
            // becomes RecentFolderOpenned.
            for (int i = 0; i < 22; i++)
            {
                settings.AddMRU(Path.Combine(folder, "p" + i, "p" + i + ".rmproj"));
            }
            settings.AddMRU(Path.Combine(folder, "p5", "p5.rmproj"));

            Assert.Equal(20, settings.RecentProjects.Count);
            Assert.Equal("p5", settings.RecentProjects[0].Name);
            Assert.Equal(Path.Combine(folder, "p5"), settings.RecentFolderOpenned);
            Assert.DoesNotContain(settings.RecentProjects, item => item.Name == "p0" || item.Name == "p1");
            Assert.Single(settings.RecentProjects, item => item.Name == "p5");

            string file = Path.Combine(folder, "settings.json");
            settings.Save(file);
            AppSettings loaded = AppSettings.Load(file);

            Assert.Equal(settings.RecentProjects.Select(item => item.FullPath), loaded.RecentProjects.Select(item => item.FullPath));
            Assert.True(loaded.LicenceKeyExists);
            // New settings start with an empty string here, not null.
            Assert.Equal(string.Empty, new AppSettings().RecentFolderOpenned);
        }

        [Fact]
        public void ProjectAndArticlesPathsFollowTheCreateFolderChoice()
        {
            // With CreateFolder, the project file and its articles folder both sit inside a new
            // folder named after the project: folder/QR/QR.rmproj and folder/QR/QR. Without it,
            // they sit beside each other: folder/QR.rmproj and folder/QR.
            var inFolder = new NewProjectViewModel { Folder = folder, Name = "QR", CreateFolder = true };
            var beside = new NewProjectViewModel { Folder = folder, Name = "QR" };

            Assert.Equal(Path.Combine(folder, "QR", "QR.rmproj"), inFolder.FullName);
            Assert.Equal(Path.Combine(folder, "QR", "QR"), inFolder.ArticlesFolder);
            Assert.Equal(Path.Combine(folder, "QR.rmproj"), beside.FullName);
            Assert.Equal(Path.Combine(folder, "QR"), beside.ArticlesFolder);
            // A view model built from a project's full name gives back the same full name.
            Assert.Equal(beside.FullName, new NewProjectViewModel(beside.FullName).FullName);
        }

        [Fact]
        public void SaveAsCopiesTheArticlesThatHaveAFile()
        {
            string oldPath = Directory.CreateDirectory(Path.Combine(folder, "old")).FullName;
            string newPath = Directory.CreateDirectory(Path.Combine(folder, "new")).FullName;
            File.WriteAllText(Path.Combine(oldPath, "a.pdf"), "pdf");
            // Only a.pdf has FileExists set and a file on disk. b.pdf must be skipped, not copied
            // or failed on.
            var articles = new Articles
            {
                new Article { FileName = "a.pdf", FileExists = true },
                new Article { FileName = "b.pdf" }
            };

            articles.CopyArticlesToNewLocation(oldPath, newPath);

            Assert.Equal("pdf", File.ReadAllText(Path.Combine(newPath, "a.pdf")));
            Assert.False(File.Exists(Path.Combine(newPath, "b.pdf")));
        }

        [Fact]
        public void TheProjectFileKeepsTopicsAndTheirArticles()
        {
            // The converter and the topic type are registered before the save and load below.
            ObjectConverter.Instance.RegisterConverter(new CustomTypeConverter());
            ItemTypeRegistrator.Register(typeof(ResearchTopic));
            var child = new ResearchTopic { Content = "Child" };
            child.Articles.Add(new Article { FileName = "x.pdf", FileExists = true, Paper = new Publication { PaperId = "p1", Title = "X" } });
            var parent = new ResearchTopic { Content = "Parent" };
            parent.Items.Add(child);
            string file = Path.Combine(folder, "QR.rmproj");

            // Only the parent is saved. The child comes back through the parent's Items, listed
            // after it.
            DiagramDocument.Save(new List<DiagramItem> { parent }, file);
            List<ResearchTopic> topics = ResearchTopic.GetTopics(DiagramDocument.Load(file)).ToList();

            Assert.Equal(new[] { "Parent", "Child" }, topics.Select(topic => topic.Content));
            Article article = Assert.Single(topics[1].Articles);
            Assert.Equal(("x.pdf", true, "p1", "X"), (article.FileName, article.FileExists, article.Paper.PaperId, article.Paper.Title));
            Assert.Empty(topics[0].Articles);
            // Text that is not Base64 makes the converter throw FormatException.
            Assert.Throws<FormatException>(() => new CustomTypeConverter().FromString("not base64!"));
        }
    }
}
