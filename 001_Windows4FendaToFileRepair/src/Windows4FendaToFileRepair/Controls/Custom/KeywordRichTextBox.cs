/*
 * Shows a plain text string in a WPF RichTextBox and wraps each occurrence of separator-delimited
 * keywords in a styled Hyperlink. Setting Text, Keywords or EnableKeywordClick calls
 * OnKeywordsChanged, which rebuilds the whole document through UpdateText. UpdateText splits
 * Keywords, calls HighlightKeyword for each keyword, and records the wrapped ranges in matchList
 * and their number in KeywordCount. When clicking is enabled, keyword_Click recolors the matches
 * through UpdateRun and raises the bubbling KeywordClick routed event with the link's tag. The
 * other styling and matching properties have no change callback, so they only take effect at the
 * next rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    public class KeywordRichTextBox : RichTextBox
    {
        #region 扫描状态
        public static readonly DependencyProperty RepairStatusProperty;
        public RepairStatus RepairStatus
        {
            get { return (RepairStatus)GetValue(RepairStatusProperty); }
            set { SetValue(RepairStatusProperty, value); }
        }

        #endregion



        #region 文本
        /// <summary>
        /// Any change rebuilds the document from scratch; a null value produces a single empty
        /// paragraph.
        /// </summary>
        public static readonly DependencyProperty TextProperty;
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        #endregion


        #region 关键字
        /// <summary>
        /// One string holding all keywords, split on KeywordSeparatorChar at rebuild time, so
        /// "error;warn" yields two keywords; any change triggers a rebuild.
        /// </summary>
        public static readonly DependencyProperty KeywordsProperty;

        public string Keywords
        {
            get { return (string)GetValue(KeywordsProperty); }
            set { SetValue(KeywordsProperty, value); }
        }

        #endregion


        #region 关键字分隔符
        /// <summary>
        /// Used as a whole-string separator, not a set of characters, and defaults to ";"; changing
        /// it alone does not rebuild the document.
        /// </summary>
        public static readonly DependencyProperty KeywordSeparatorCharProperty;
        public string KeywordSeparatorChar
        {
            get { return (string)GetValue(KeywordSeparatorCharProperty); }
            set { SetValue(KeywordSeparatorCharProperty, value); }
        }
        #endregion



        #region 关键字匹配方式
        /// <summary>
        /// Defaults to Multiple; any other value makes HighlightKeyword stop after the first
        /// occurrence of each keyword.
        /// </summary>
        public static readonly DependencyProperty KeywordModeProperty;

        public KeywordMode KeywordMode
        {
            get { return (KeywordMode)GetValue(KeywordModeProperty); }
            set { SetValue(KeywordModeProperty, value); }
        }

        #endregion


        #region 关键字的前景色
        /// <summary>
        /// Applied to every link when it is created, and reapplied to all matches by UpdateRun
        /// before a clicked keyword is recolored.
        /// </summary>
        public static readonly DependencyProperty KeywordForegroundProperty;

        public Brush KeywordForeground
        {
            get { return (Brush)GetValue(KeywordForegroundProperty); }
            set { SetValue(KeywordForegroundProperty, value); }
        }
        #endregion


        #region 点击后的关键字的前景色
        /// <summary>
        /// No default value is given, so it starts as null; while null, UpdateRun only resets
        /// matches to KeywordForeground and leaves the clicked keyword uncolored.
        /// </summary>
        public static readonly DependencyProperty ClickedKeywordForegroundProperty;
        public Brush ClickedKeywordForeground
        {
            get { return (Brush)GetValue(ClickedKeywordForegroundProperty); }
            set { SetValue(ClickedKeywordForegroundProperty, value); }
        }
        #endregion


        #region 关键字的背景色
        public static readonly DependencyProperty KeywordBackgroundProperty;
        public Brush KeywordBackground
        {
            get { return (Brush)GetValue(KeywordBackgroundProperty); }
            set { SetValue(KeywordBackgroundProperty, value); }
        }
        #endregion


        #region 关键字的字体粗细
        public static readonly DependencyProperty KeywordFontWeightProperty;
        public FontWeight KeywordFontWeight
        {
            get { return (FontWeight)GetValue(KeywordFontWeightProperty); }
            set { SetValue(KeywordFontWeightProperty, value); }
        }
        #endregion


        #region 关键字的字体样式
        public static readonly DependencyProperty KeywordFontStyleProperty;
        public FontStyle KeywordFontStyle
        {
            get { return (FontStyle)GetValue(KeywordFontStyleProperty); }
            set { SetValue(KeywordFontStyleProperty, value); }
        }
        #endregion


        #region 关键字的文本修饰
        public static readonly DependencyProperty KeywordTextDecorationsProperty;
        public TextDecorationCollection KeywordTextDecorations
        {
            get { return (TextDecorationCollection)GetValue(KeywordTextDecorationsProperty); }
            set { SetValue(KeywordTextDecorationsProperty, value); }
        }
        #endregion


        #region 关键字的字体大小
        /// <summary>
        /// The default of 0 means "keep the inherited size"; only values above 0 are applied to a
        /// link.
        /// </summary>
        public static readonly DependencyProperty KeywordFontSizeProperty;

        public double KeywordFontSize
        {
            get { return (double)GetValue(KeywordFontSizeProperty); }
            set { SetValue(KeywordFontSizeProperty, value); }
        }


        #endregion


        #region 关键字匹配个数
        /// <summary>
        /// Written by UpdateText after each rebuild; with text "a b a", keyword "a" and Multiple
        /// mode it becomes 2, and with Single mode it becomes 1.
        /// </summary>
        public static readonly DependencyProperty KeywordCountProperty;
        public int KeywordCount
        {
            get { return (int)GetValue(KeywordCountProperty); }
            set { SetValue(KeywordCountProperty, value); }
        }
        #endregion


        #region 关键字tag点击事件
        /// <summary>
        /// When non-empty, it becomes the Tag of every link, so the click event carries this value
        /// instead of the keyword text.
        /// </summary>
        public static readonly DependencyProperty TagClickProperty;

        public string TagClick
        {
            get { return (string)GetValue(TagClickProperty); }
            set { SetValue(TagClickProperty, value); }
        }


        #endregion


        #region 是否启用关键字点击
        /// <summary>
        /// Controls IsDocumentEnabled and whether click and hover handlers are attached; handlers
        /// are attached only when links are created, which is why a change to this property
        /// rebuilds.
        /// </summary>
        public static readonly DependencyProperty EnableKeywordClickProperty;

        public bool EnableKeywordClick
        {
            get { return (bool)GetValue(EnableKeywordClickProperty); }
            set { SetValue(EnableKeywordClickProperty, value); }
        }
        #endregion

        //关键字点击事件
        public static readonly RoutedEvent KeywordClickEvent;
        public event KeywordRoutedEventHandler KeywordClick
        {
            add { AddHandler(KeywordClickEvent, value); }
            remove { RemoveHandler(KeywordClickEvent, value); }
        }

        /// <summary>
        /// Replaced by a new list on every rebuild, and its ranges point into the current Document
        /// only; it stays null until the first rebuild, and UpdateRun returns early in that case.
        /// </summary>
        List<TextRange> matchList = null;


        private void triggerKeywordClickEvent(string tag)
        {
            KeywordRoutedEventArgs args = new KeywordRoutedEventArgs(KeywordClickEvent);
            args.Tag = tag;
            RaiseEvent(args);
        }

        /// <summary>
        /// Only Text, Keywords and EnableKeywordClick are registered with OnKeywordsChanged, so
        /// only those three cause a rebuild.
        /// </summary>
        static KeywordRichTextBox()
        {
            RepairStatusProperty = DependencyProperty.Register(nameof(RepairStatus), typeof(RepairStatus), typeof(KeywordRichTextBox), new PropertyMetadata(RepairStatus.None));
            //文本框文本
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(KeywordRichTextBox), new PropertyMetadata(null, new PropertyChangedCallback(OnKeywordsChanged)));

            //关键字
            KeywordsProperty = DependencyProperty.Register("Keywords", typeof(string), typeof(KeywordRichTextBox), new PropertyMetadata(null, new PropertyChangedCallback(OnKeywordsChanged)));

            //关键字分隔符
            KeywordSeparatorCharProperty = DependencyProperty.Register("KeywordSeparatorChar", typeof(string), typeof(KeywordRichTextBox), new PropertyMetadata(";"));

            //匹配方式 single multiple
            KeywordModeProperty = DependencyProperty.Register("KeywordMode", typeof(KeywordMode), typeof(KeywordRichTextBox), new PropertyMetadata(KeywordMode.Multiple));

            //关键字的前景色
            KeywordForegroundProperty = DependencyProperty.Register("KeywordForeground", typeof(Brush), typeof(KeywordRichTextBox), new PropertyMetadata(Brushes.Red));

            //点击后的关键字的前景色
            ClickedKeywordForegroundProperty = DependencyProperty.Register("ClickedKeywordForeground", typeof(Brush), typeof(KeywordRichTextBox), new PropertyMetadata());

            //关键字的背景色
            KeywordBackgroundProperty = DependencyProperty.Register("KeywordBackground", typeof(Brush), typeof(KeywordRichTextBox), new PropertyMetadata(Brushes.Transparent));

            //关键字的字体粗细
            KeywordFontWeightProperty = DependencyProperty.Register("KeywordFontWeight", typeof(FontWeight), typeof(KeywordRichTextBox), new PropertyMetadata(FontWeights.Normal));

            //关键字的字体样式 Normal Italic Oblique
            KeywordFontStyleProperty = DependencyProperty.Register("KeywordFontStyle", typeof(FontStyle), typeof(KeywordRichTextBox), new PropertyMetadata(FontStyles.Normal));

            //关键字的文本修饰
            KeywordTextDecorationsProperty = DependencyProperty.Register("KeywordTextDecorations", typeof(TextDecorationCollection), typeof(KeywordRichTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

            //关键字的字体大小
            KeywordFontSizeProperty = DependencyProperty.Register("KeywordFontSize", typeof(double), typeof(KeywordRichTextBox), new PropertyMetadata((double)0));

            //关键字匹配个数
            KeywordCountProperty = DependencyProperty.Register("KeywordCount", typeof(int), typeof(KeywordRichTextBox), new PropertyMetadata(0));

            //关键字tag点击事件
            TagClickProperty = DependencyProperty.Register("TagClick", typeof(string), typeof(KeywordRichTextBox), new PropertyMetadata(string.Empty));

            //是否启用关键字点击
            EnableKeywordClickProperty = DependencyProperty.Register("EnableKeywordClick", typeof(bool), typeof(KeywordRichTextBox), new PropertyMetadata(false, new PropertyChangedCallback(OnKeywordsChanged)));

            // Bubble routing lets a handler on any ancestor element receive the click raised by
            // triggerKeywordClickEvent.
            KeywordClickEvent = EventManager.RegisterRoutedEvent("KeywordClick", RoutingStrategy.Bubble, typeof(KeywordRoutedEventHandler), typeof(KeywordRichTextBox));
        }


        /// <summary>
        /// Works in two passes: it first resets every match to KeywordForeground, then paints the
        /// ranges whose text equals matchText. Because the comparison is by text, every occurrence
        /// of the clicked keyword is recolored, not only the one that was clicked.
        /// </summary>
        private void UpdateRun(string MatchText)
        {
            string matchText = MatchText;
            if (matchList == null)
            {
                return;
            }
            foreach (TextRange textrange in matchList)
            {
                textrange.ApplyPropertyValue(TextElement.ForegroundProperty, KeywordForeground);
            }
            if (ClickedKeywordForeground == null)
            {
                return;
            }
            foreach (TextRange textrange in matchList)
            {
                if (textrange.Text == matchText)
                {
                    textrange.ApplyPropertyValue(TextElement.ForegroundProperty, ClickedKeywordForeground);
                }
            }
        }


        /// <summary>
        /// Replaces the Document entirely, discarding any user edits and all previous links before
        /// keywords are wrapped again.
        /// </summary>
        private void UpdateText(string text)
        {
            FlowDocument flowdocument = new FlowDocument();
            // Overrides the FlowDocument's default column width and page padding so the text is
            // not narrowed or inset inside the box.
            flowdocument.ColumnWidth = double.NaN;
            flowdocument.PagePadding = new Thickness(0);
            Paragraph paragraph = new Paragraph();
            paragraph.Margin = new Thickness(0, 0, 0, 0);
            paragraph.Inlines.Add(new Run(text ?? string.Empty));
            flowdocument.Blocks.Add(paragraph);
            this.Document = flowdocument;
            // A RichTextBox only passes mouse input to Hyperlinks when IsDocumentEnabled is true;
            // without it, the click and hover handlers would never fire.
            this.IsDocumentEnabled = this.EnableKeywordClick;

            // A new list is created before highlighting, so KeywordCount reflects only this
            // rebuild and is 0 when either string is empty.
            matchList = new List<TextRange>();
            if (string.IsNullOrEmpty(text) == false && string.IsNullOrEmpty(this.Keywords) == false)
            {
                // RemoveEmptyEntries drops the blanks produced by input such as "a;;b;", so no
                // empty keyword is ever searched. A duplicate keyword adds no matches, because
                // text already inside links is skipped.
                foreach (string keyword in this.Keywords.Split(new string[] { this.KeywordSeparatorChar }, StringSplitOptions.RemoveEmptyEntries))
                {
                    HighlightKeyword(keyword);
                }
            }
            KeywordCount = matchList.Count;

            // Collapses the selection at the end of the document and scrolls the single paragraph
            // into view.
            this.CaretPosition = this.Document.ContentEnd;
            this.Selection.Select(this.Selection.End.DocumentEnd, this.Selection.End);
            if (this.Selection.End.Paragraph != null)
            {
                this.Selection.End.Paragraph.BringIntoView();
            }
        }

        /// <summary>
        /// Walks the document forward by context positions and wraps each ordinal, case-sensitive
        /// match found in a text run into a Hyperlink. Text that is already inside a link is
        /// skipped, so with keywords "abc;bc" the text "abc" gets only one link.
        /// </summary>
        private void HighlightKeyword(string keyword)
        {
            TextPointer position = this.Document.ContentStart;
            while (position != null)
            {
                Run parentRun = position.Parent as Run;
                bool insideLink = parentRun != null && parentRun.Parent is Hyperlink;
                if (insideLink == false && position.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.Text)
                {
                    string textRun = position.GetTextInRun(LogicalDirection.Forward);
                    // Finds only the first occurrence in this run; later occurrences are found
                    // after the loop resumes at the end of the new link, where the rest of the run
                    // becomes a separate text run.
                    int index = textRun.IndexOf(keyword, 0, StringComparison.Ordinal);
                    if (index >= 0)
                    {
                        // Inside a plain text run, symbol offsets equal character offsets, so the
                        // index and keyword length map directly onto pointer offsets.
                        TextPointer textPointerStart = position.GetPositionAtOffset(index);
                        TextPointer textPointerEnd = textPointerStart.GetPositionAtOffset(keyword.Length);

                        // Creating the Hyperlink over this range splits the Run and changes the
                        // document, which is why the walk resumes from link.ElementEnd rather than
                        // from the old position.
                        Hyperlink link = new Hyperlink(textPointerStart, textPointerEnd)
                        {
                            TextDecorations = KeywordTextDecorations,
                            Background = KeywordBackground,
                            FontWeight = KeywordFontWeight,
                            FontStyle = KeywordFontStyle
                        };
                        if (KeywordFontSize > 0)
                        {
                            link.FontSize = KeywordFontSize;
                        }
                        // The Tag is always set here, either to TagClick or to the keyword, and
                        // keyword_Click raises the event with it.
                        if (string.IsNullOrEmpty(TagClick) == false)
                        {
                            link.Tag = TagClick;
                        }
                        else
                        {
                            link.Tag = keyword;
                        }

                        link.Foreground = KeywordForeground;
                        if (this.EnableKeywordClick == true)
                        {
                            link.MouseLeftButtonDown += keyword_Click;
                            link.MouseEnter += keyword_MouseEnter;
                            link.MouseLeave += keyword_MouseLeave;
                        }
                        // The range covers only the link's content, so UpdateRun can compare its
                        // Text against the clicked keyword.
                        matchList.Add(new TextRange(link.ContentStart, link.ContentEnd));

                        // In Single mode each keyword is wrapped at most once, so KeywordCount
                        // cannot exceed the number of keywords.
                        if (KeywordMode != KeywordMode.Multiple)
                        {
                            return;
                        }
                        // Continuing from here skips GetNextContextPosition, so the remainder of
                        // the split run is searched again.
                        position = link.ElementEnd;
                        continue;
                    }
                }
                position = position.GetNextContextPosition(LogicalDirection.Forward);
            }
        }



        /// <summary>
        /// 文本或关键字变化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnKeywordsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            KeywordRichTextBox MyControl = d as KeywordRichTextBox;
            if (MyControl == null)
            {
                return;
            }
            // Every registered property change rebuilds from Text, whichever property changed.
            MyControl.UpdateText(MyControl.Text);

        }

        /// <summary>
        /// Reads the visible link text, recolors matches through UpdateRun, then raises
        /// KeywordClick. The Contains check is a substring test on the raw Keywords string.
        /// </summary>
        private void keyword_Click(object sender, MouseButtonEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            string linkText = new TextRange(link.ContentStart, link.ContentEnd).Text;

            if (Keywords != null && Keywords.Contains(linkText))
            {
                //更改关键字点击后的颜色，先恢复所有关键字的颜色，再更改点击的关键字的颜色
                UpdateRun(linkText);

                triggerKeywordClickEvent(link.Tag == null ? linkText : link.Tag.ToString());
            }
        }
        private void keyword_MouseEnter(object sender, MouseEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            // The hover color is fixed; keyword_MouseLeave restores the configured
            // KeywordBackground.
            link.Background = Brushes.LightYellow;
        }

        private void keyword_MouseLeave(object sender, MouseEventArgs e)
        {
            Hyperlink link = (Hyperlink)sender;
            link.Background = KeywordBackground;
        }

        //设置ClickedKeywordForeground的背景颜色
        private static void SetClickedKeywordForeground(Hyperlink linkTag, Brush value)
        {
            linkTag.Background = value;
        }


    }
}
