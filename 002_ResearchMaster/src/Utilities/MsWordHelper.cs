/*
 * Writes a list of article notes to a Word file. It adds four paragraph styles and appends a
 * heading for each topic and each paper, with each note's comment and highlighted text under them.
 * It then saves the result and opens it. The styles are created in the same document the
 * paragraphs go into, before the grouping loop uses them. All edits run between BeginUpdate and
 * EndUpdate, and the save comes after EndUpdate.
 */
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ResearchMaster.Extensions;
using ResearchMaster.Models;

namespace ResearchMaster.Utilities
{
    /// <summary>
    /// Builds a Word file of highlights grouped by topic and then by paper, saves it as OpenXml and
    /// then opens it. A failure to build or save the file is thrown to the caller, and nothing is
    /// opened then.
    /// </summary>
    public class MSWordHelper
    {
        //Heading 1 style
        private static ParagraphStyle CreateH1Style(Document document)
        {
            // The style is created from this document's style collection and added back to it
            // before it is returned, so this document's paragraphs can use it.
            ParagraphStyle titleStyle = document.ParagraphStyles.CreateNew();
            titleStyle.Name = "TitleStyle";
            titleStyle.ForeColor = Color.SteelBlue;
            titleStyle.FontSize = 16;
            titleStyle.FontName = "Segoe UI Semilight";
            titleStyle.Alignment = ParagraphAlignment.Left;
            // Spacing is given in inches and converted to document units, which puts 0.2 inch
            // above and below each heading.
            titleStyle.SpacingBefore = DevExpress.Office.Utils.Units.InchesToDocumentsF(0.2f);
            titleStyle.SpacingAfter = DevExpress.Office.Utils.Units.InchesToDocumentsF(0.2f);
            titleStyle.OutlineLevel = 2;
            document.ParagraphStyles.Add(titleStyle);

            return titleStyle;
        }

        //Normal style
        private static ParagraphStyle CreateNormalStyle(Document document)
        {            
            ParagraphStyle titleStyle = document.ParagraphStyles.CreateNew(); 
            titleStyle.Name = "NormalStyle";
            titleStyle.FontSize = 10;
            titleStyle.FontName = "Verdana";
            titleStyle.Primary = true;
            document.ParagraphStyles.Add(titleStyle);

            return titleStyle;
        }

        //Heading 2 style
        private static ParagraphStyle CreateH2Style(Document document)
        {       
            ParagraphStyle titleStyle = document.ParagraphStyles.CreateNew();
            titleStyle.Name = "H2Style";
            titleStyle.FontSize = 11;
            titleStyle.Bold = true;
            titleStyle.FontName = "Verdana";
            document.ParagraphStyles.Add(titleStyle);

            return titleStyle;
        }

        //Small text style
        private static ParagraphStyle CreateSmallStyle(Document document)
        {       
            ParagraphStyle titleStyle = document.ParagraphStyles.CreateNew(); 
            titleStyle.Name = "SmallStyle";
            titleStyle.FontSize = 8;
            titleStyle.Italic = true;
            titleStyle.FontName = "Verdana";            
            document.ParagraphStyles.Add(titleStyle);

            return titleStyle;
        }

        //Add paragraphs
        private static DocumentRange AddParagraph(Document document, ParagraphStyle style, string text)
        {
            // A new paragraph is appended at the end and styled, and the text is inserted at its
            // start. Calls therefore add paragraphs in the order they are made, and the returned
            // range covers only the inserted text.
            Paragraph p = document.Paragraphs.Append();
            p.Style = style;
            return document.InsertText(p.Range.Start, text);
        }
        public static void ExtractHighlightsFromArticles(string fileName, List<ArticleNote> ArticleNotes)
        {
            using (RichEditDocumentServer server = new RichEditDocumentServer())
            {                
                Document document = server.Document;
                // BeginUpdate holds back layout work until EndUpdate, and every paragraph below is
                // added in between.
                document.BeginUpdate();

                //get the styles
                ParagraphStyle titleStyle = CreateH1Style(document);
                ParagraphStyle h2Style = CreateH2Style(document);
                ParagraphStyle normalStyle = CreateNormalStyle(document);
                ParagraphStyle smaillStyle = CreateSmallStyle(document);
                
                try
                {
                    //group by topic and then article name
                    var groupsByChildrenProperties =
                                            from article in ArticleNotes
                                            group article by article.Topic into newGroup1
                                            from newGroup2 in
                                                (from article in newGroup1
                                                 group article by article.ArticleName)
                                            group newGroup2 by newGroup1.Key;

                    // The query groups notes by Topic, then by ArticleName inside each topic, and
                    // puts those inner groups under the topic key, giving topic, then article
                    // name, then notes. For example, notes (T1,A), (T1,B), (T1,A) give T1 holding
                    // group A with two notes and group B with one, in order of first appearance.
                    foreach (var result in groupsByChildrenProperties)
                    {                        
                        // The topic heading and each article name below it both use titleStyle, so
                        // the two levels look alike.
                        AddParagraph(document, titleStyle, result.Key);

                        foreach (var group1 in result)
                        {
                            AddParagraph(document, titleStyle, group1.Key);

                            foreach (var group2 in group1)
                            {
                                // Each note adds two paragraphs: its comment in the bold H2 style,
                                // then its highlighted text in the normal style.
                                AddParagraph(document, h2Style, group2.Comment);
                                AddParagraph(document, normalStyle, group2.HighlighedText);
                            }
                        }
                        
                    }
                }
                catch (Exception Ex)
                {
                    // The exception is rethrown with its original stack, which skips EndUpdate and
                    // the save. The using block still disposes the server.
                    throw;
                }
                
                document.EndUpdate();

                try
                {
                    // The file is written in OpenXml format whatever extension fileName has.
                    server.SaveDocument(fileName, DocumentFormat.OpenXml);
                }
                catch (Exception)
                {
                    throw;
                }                                
            }
            
            //Open the doc
            fileName.StartFile();
        }        
    }
}
