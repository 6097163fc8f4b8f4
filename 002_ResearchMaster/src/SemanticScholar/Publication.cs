/*
 * Maps one paper's JSON onto properties through Newtonsoft.Json and adds display and action
 * members for WPF binding. The [JsonIgnore] properties work out values from the mapped data on
 * each read: counts that read 0 for null, a summary that falls back from the abstract to the TLDR,
 * a parsed date, a joined author list and flags that say which links exist. The constructor builds
 * the DevExpress commands, so every instance gets them, including those Newtonsoft creates. Each
 * action method sets a wait cursor, checks its flag or count, calls a helper and then puts back
 * the cursor it saved. IsPresentInCurrentProject and Open reach the running application through
 * Application.Current to look the paper up in the current research diagram.
 */
using DevExpress.Mvvm;
using Newtonsoft.Json;
using ResearchMaster.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace ResearchMaster.SemanticScholar
{
    [Serializable()]
    public class Publication
    {
        /// <summary>
        /// Newtonsoft.Json builds instances through this public parameterless constructor, so
        /// deserialized papers also get working commands.
        /// </summary>
        public Publication()
        {
            InitializeCommands();
        }

        [JsonProperty("paperId")]
        public string PaperId { get; set; }

        [JsonProperty("title")]
        public string Title { get; set; }

        [JsonProperty("year")]
        public int? Year { get; set; }

        /// <summary>
        /// Starts as an empty object, so a response without "externalIds" still has one; an
        /// explicit JSON null can still replace it, which is why the members below test ExternalIds
        /// for null.
        /// </summary>
        [JsonProperty("externalIds")]
        public ExternalIds ExternalIds { get; set; } = new ExternalIds();

        [JsonProperty("authors")]
        public List<Author> Authors { get; set; }

        [JsonProperty("publicationDate")]
        public string PublicationDateAsString { get; set; }

        [JsonProperty("journal")]
        public Journal Journal { get; set; }

        [JsonProperty("publicationVenue")]
        public PublicationVenue PublicationVenue { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("abstract")]
        public string Abstract { get; set; }

        [JsonProperty("venue")]
        public string Venue { get; set; }

        [JsonProperty("influentialCitationCount")]
        public int InfluentialCitationCount { get; set; }

        /// <summary>
        /// A private field with an unnamed [JsonProperty] is bound by its own name,
        /// "citationCount". Being nullable, it accepts a JSON null, and it keeps 0 when the key is
        /// absent.
        /// </summary>
        [JsonProperty]
        private int? citationCount = 0;

        /// <summary>
        /// Bound to the JSON key "referenceCount" in the same way as citationCount; ReferenceCount
        /// reads a null here as 0.
        /// </summary>
        [JsonProperty]
        private int? referenceCount = 0;

        /// <summary>
        /// The getter never returns null: a null value is dropped by the setter, so a JSON null
        /// leaves the earlier value, which is false on a new instance.
        /// </summary>
        [JsonProperty("isOpenAccess")]
        public bool? IsOpenAccess
        {
            get { return isOpenAccess; }
            set
            {
                if (value.HasValue == true)
                    isOpenAccess = value.Value;
            }
        }

        bool isOpenAccess;


        [JsonProperty("openAccessPdf")]
        public OpenAccessPdf OpenAccessPdf { get; set; }

        [JsonProperty("fieldsOfStudy")]
        public List<string> FieldsOfStudy { get; set; }

        [JsonProperty("s2FieldsOfStudy")]
        public List<S2FieldsOfStudy> S2FieldsOfStudy { get; set; }

        [JsonProperty("publicationTypes")]
        public List<string> PublicationTypes { get; set; }

        [JsonProperty("citationStyles")]
        public CitationStyles CitationStyles { get; set; }


        [JsonProperty("embedding")]
        public Embedding Embedding { get; set; }

        [JsonProperty("tldr")]
        public Tldr Tldr { get; set; }

        /// <summary>
        /// Ignored by JSON so that the count is written and read only through the private nullable
        /// field; a null there reads as 0.
        /// </summary>
        [JsonIgnore]
        public int ReferenceCount
        {
            get
            {
                if (referenceCount.HasValue)
                    return referenceCount.Value;
                else
                    return 0;
            }
            set
            {
                referenceCount = value;
            }
        }

        /// <summary>
        /// Returns the abstract when there is one, otherwise the TLDR text, otherwise an empty
        /// string; for example, an empty Abstract with Tldr.Text "Short" gives "Short".
        /// </summary>
        [JsonIgnore]
        public string Summary
        {
            get
            {
                if (string.IsNullOrEmpty(Abstract) == false)
                    return Abstract;
                else if (Tldr != null && string.IsNullOrEmpty(Tldr.Text) == false)
                    return Tldr.Text;
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Works like ReferenceCount over citationCount; ShowCitations reads this, so a paper with
        /// a null count acts as if it has no citations.
        /// </summary>
        [JsonIgnore]
        public int CitationCount
        {
            get
            {
                if (citationCount.HasValue)
                    return citationCount.Value;
                else
                    return 0;
            }
            set
            {
                citationCount = value;
            }
        }

        /// <summary>
        /// Uses only the TLDR text and does not fall back to the abstract; it returns an empty
        /// string when Tldr or its Text is null.
        /// </summary>
        [JsonIgnore]
        public string ShortSummary
        {
            get
            {
                string summary = string.Empty;

                if (Tldr != null && Tldr.Text != null)
                    summary = Tldr.Text;

                return summary;
            }
        }

        /// <summary>
        /// Parsed again on every read with the exact invariant format "yyyy-MM-dd", so "2021-03-05"
        /// gives 5 March 2021, while any other shape, such as "2021", makes ParseExact throw a
        /// FormatException; null or empty gives null.
        /// </summary>
        [JsonIgnore]
        public DateTime? PublicationDate
        {
            get
            {
                if (string.IsNullOrEmpty(PublicationDateAsString))
                    return null;
                else
                    return DateTime.ParseExact(PublicationDateAsString, "yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when there is no DOI, so it can be bound
        /// straight to text.
        /// </summary>
        [JsonIgnore]
        public string DOI
        {
            get
            {
                string doi = string.Empty;

                if (ExternalIds != null && string.IsNullOrEmpty(ExternalIds.DOI) == false)
                    doi = this.ExternalIds.DOI;

                return doi;
            }
        }

        /// <summary>
        /// Tests only that the DOI is present, while NavigateToDOIUrl opens ExternalIds.DOIUrl.
        /// </summary>
        [JsonIgnore]
        public bool HasDOIUrl
        {
            get
            {
                return ExternalIds != null && string.IsNullOrEmpty(ExternalIds.DOI) == false;
            }
        }

        [JsonIgnore]
        public bool HasACLUrl
        {
            get
            {
                return ExternalIds != null && string.IsNullOrEmpty(ExternalIds.ACLUrl) == false;
            }
        }

        [JsonIgnore]
        public bool HasArXivUrl
        {
            get
            {
                return ExternalIds != null && string.IsNullOrEmpty(ExternalIds.ArXivUrl) == false;
            }
        }

        [JsonIgnore]
        public bool HasDBLPUrl
        {
            get
            {
                return ExternalIds != null && string.IsNullOrEmpty(ExternalIds.DBLPUrl) == false;
            }
        }

        [JsonIgnore]
        public bool HasSemanticScholarUrl
        {
            get
            {
                return string.IsNullOrEmpty(Url) == false;
            }
        }

        /// <summary>
        /// Joins author names with " and ", so ["A", "B", "C"] gives "A and B and C"; a null
        /// Authors list gives an empty string.
        /// </summary>
        [JsonIgnore]
        public string AuthorsAsString
        {
            get
            {
                string authorsAsString = string.Empty;

                if (this.Authors != null)
                {
                    string[] authors = this.Authors.Select(x => x.Name).ToArray();
                    authorsAsString = String.Join(" and ", authors);
                }

                return authorsAsString;
            }
        }

        /// <summary>
        /// Looked up again on each read through the main window's research diagram, so it needs the
        /// running application and its main window; a non-null result from HasArticle counts as
        /// present.
        /// </summary>
        [JsonIgnore]
        public bool IsPresentInCurrentProject
        {
            get
            {
                var found = Application.Current.GetResearchMaster().MainWindow.ResearchDiagram.ProjectArticles.HasArticle(PaperId);
                return (found != null);
            }
        }

        [JsonIgnore]
        public DelegateCommand NavigateToSemanticScholarUrlCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand NavigateToDOIUrlCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand NavigateToOpenAccesUrlCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand NavigateToACLUrlCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand NavigateToArXivUrlCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand NavigateToDBLPUrlCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand ShowCitationsCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand ShowReferencesCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand ShowRelatedPapersCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand ShowAuthorsPapersCommand { get; private set; }

        [JsonIgnore]
        public DelegateCommand OpenCommand { get; private set; }

        /// <summary>
        /// Each command is built without a can-execute check, so it always reports as executable,
        /// and each method tests on its own whether there is anything to do.
        /// </summary>
        private void InitializeCommands()
        {
            NavigateToSemanticScholarUrlCommand = new DelegateCommand(NavigateToSemanticScholarUrl);
            NavigateToDOIUrlCommand = new DelegateCommand(NavigateToDOIUrl);
            NavigateToOpenAccesUrlCommand = new DelegateCommand(NavigateToOpenAccesUrl);
            NavigateToACLUrlCommand = new DelegateCommand(NavigateToACLUrl);
            NavigateToArXivUrlCommand = new DelegateCommand(NavigateToArXivUrl);
            NavigateToDBLPUrlCommand = new DelegateCommand(NavigateToDBLPUrl);
            ShowCitationsCommand = new DelegateCommand(ShowCitations);
            ShowReferencesCommand = new DelegateCommand(ShowReferences);
            ShowRelatedPapersCommand = new DelegateCommand(ShowRelatedPapers);
            ShowAuthorsPapersCommand = new DelegateCommand(ShowAuthorsPapers);
            OpenCommand = new DelegateCommand(Open);
        }

        /// <summary>
        /// Each action puts back the cursor it saved rather than clearing the override, so a wait
        /// cursor set by an outer caller stays in place after the nested call returns.
        /// </summary>
        public void NavigateToSemanticScholarUrl()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (HasSemanticScholarUrl)
                ProcessExtensions.StartUrl(this.Url);

            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Opens ExternalIds.DOIUrl once the DOI string is known to be non-empty.
        /// </summary>
        public void NavigateToDOIUrl()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (HasDOIUrl == true)
                ProcessExtensions.StartUrl(ExternalIds.DOIUrl);

            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Opens nothing unless IsOpenAccess is true, which also covers a false value kept after a
        /// JSON null.
        /// </summary>
        public void NavigateToOpenAccesUrl()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            // An open access paper may come without its PDF's address; nothing is opened then.
            if (IsOpenAccess == true && string.IsNullOrEmpty(OpenAccessPdf?.Url) == false)
                ProcessExtensions.StartUrl(OpenAccessPdf.Url);

            Mouse.OverrideCursor = cursor;
        }

        public void NavigateToACLUrl()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (HasACLUrl == true)
                ProcessExtensions.StartUrl(ExternalIds.ACLUrl);

            Mouse.OverrideCursor = cursor;
        }

        public void NavigateToArXivUrl()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (HasArXivUrl == true)
                ProcessExtensions.StartUrl(ExternalIds.ArXivUrl);

            Mouse.OverrideCursor = cursor;
        }

        public void NavigateToDBLPUrl()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (HasDBLPUrl == true)
                ProcessExtensions.StartUrl(ExternalIds.DBLPUrl);

            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Skipped when CitationCount is 0, so no citation request is made for a paper whose count
        /// was missing or null in the JSON.
        /// </summary>
        public void ShowCitations()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (CitationCount > 0)
                RelatedPapers.ShowCitations(this);

            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Skipped when ReferenceCount is 0, in the same way as ShowCitations.
        /// </summary>
        public void ShowReferences()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (ReferenceCount > 0)
                RelatedPapers.ShowReferences(this);

            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Unlike citations and references, recommendations are asked for with no count check.
        /// </summary>
        public void ShowRelatedPapers()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            RelatedPapers.ShowRecommendations(this);

            Mouse.OverrideCursor = cursor;
        }

        /// <summary>
        /// Hands the whole paper to AuthorsPapers.ShowPapers with no check on Authors.
        /// </summary>
        public void ShowAuthorsPapers()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            AuthorsPapers.ShowPapers(this);

            Mouse.OverrideCursor = cursor;
        }
        /// <summary>
        /// Opens the matching article in the current research diagram; nothing happens when PaperId
        /// is empty or when FindArticleByPaperId returns null because the paper is not in the
        /// project.
        /// </summary>
        public void Open()
        {
            Cursor cursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;

            if (string.IsNullOrEmpty(this.PaperId) == false)
            {
                var projectArticle = Application.Current.GetResearchMaster().MainWindow.ResearchDiagram.FindArticleByPaperId(this.PaperId);
                
                if(projectArticle != null)
                    projectArticle.Open();
            }
            
            Mouse.OverrideCursor = cursor;
        }
    }
}
