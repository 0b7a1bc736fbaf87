/*
 * Turns a tagged Script string into a formatted column label. Setting Script fires ScriptCallback,
 * which calls ParseScript and stores the resulting TextBlock in the inherited Label. Text inside S
 * tags becomes plain text, U tags subscript and P tags superscript. CanRoundOff is only a stored
 * flag here.
 */
namespace Csrs.CustomControls
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Infragistics.Windows.DataPresenter;
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;

    /// <summary>
    /// Class for CsrsUnboundField.
    /// </summary>
    public class CsrsUnboundField : UnboundField
    {
        /// <summary>
        /// Initializes a new instance of the CsrsUnboundField class.
        /// </summary>
        public CsrsUnboundField()
        {
        }

        /// <summary>
        /// DependencyProperty for script.
        /// </summary>
        public static readonly DependencyProperty ScriptProperty =
            DependencyProperty.Register("Script", typeof(string), typeof(CsrsUnboundField), new UIPropertyMetadata(new PropertyChangedCallback(ScriptCallback)));

        /// <summary>
        /// DependencyProperty for canRoundOffField.
        /// </summary>
        public static readonly DependencyProperty CanRoundOffProperty =
            DependencyProperty.Register("CanRoundOff", typeof(Boolean), typeof(CsrsUnboundField), new UIPropertyMetadata(false));
        /// <summary>
        /// Gets or sets script.
        /// </summary>
        public string Script
        {
            get { return (string)GetValue(ScriptProperty); }
            set { SetValue(ScriptProperty, (value)); }
        }

        /// <summary>
        /// Callback Method for DependencyProperty Script.
        /// </summary>
        /// <param name="obj">obj.</param>
        /// <param name="e">e.</param>
        private static void ScriptCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered for ScriptProperty of this type, so obj is a
            // CsrsUnboundField. Each change builds a new TextBlock and replaces the old Label.
            CsrsUnboundField tornenoUnboundField = obj as CsrsUnboundField;
            tornenoUnboundField.Label = tornenoUnboundField.ParseScript(tornenoUnboundField.Script);
        }

        internal Object ParseScript(string script)
        {
            // Lazy .*? ends each tag at its first matching close tag. Without
            // RegexOptions.Singleline the dot does not match a newline, so tag content that spans
            // lines is not matched.
            string pattern = "<S>(?<STR>.*?)</S>|<U>(?<SubScript>.*?)</U>|<P>(?<SuperScript>.*?)</P>";
            Regex r = new Regex(pattern);
            Match m = r.Match(script);
            Run childRun = null;
            TextBlock textBlock = new TextBlock();
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.TextAlignment = TextAlignment.Center;
            // Matches are visited left to right, so the runs keep the order of the script. Text
            // outside any tag is dropped: "<S>H</S><U>2</U><S>O</S>" yields the runs H, 2
            // (subscript) and O.
            for (; m.Success; m = m.NextMatch())
            {
                // Only the group of the matched alternative holds text. An empty tag such as
                // <S></S> still matches but adds no run.
                if (!string.IsNullOrEmpty(m.Groups["STR"].Value))
                {
                    childRun = new Run(m.Groups["STR"].Value);
                    textBlock.Inlines.Add(childRun);
                }
                else if (!string.IsNullOrEmpty(m.Groups["SubScript"].Value))
                {
                    childRun = new Run(m.Groups["SubScript"].Value);
                    // Subscript and superscript runs use font size 9 so they sit smaller than the
                    // surrounding text.
                    childRun.FontSize = 9;
                    childRun.BaselineAlignment = BaselineAlignment.Subscript;
                    textBlock.Inlines.Add(childRun);
                }
                else if (!string.IsNullOrEmpty(m.Groups["SuperScript"].Value))
                {
                    childRun = new Run(m.Groups["SuperScript"].Value);
                    childRun.FontSize = 9;
                    childRun.BaselineAlignment = BaselineAlignment.Superscript;
                    textBlock.Inlines.Add(childRun);
                }
            }

            // The TextBlock is returned as Object because the caller assigns it straight to Label.
            return textBlock;
        }

        /// <summary>
        /// Gets or sets a value indicating whether value is round off possible or not.
        /// </summary>
        public Boolean CanRoundOff
        {
            // Defaults to false. Nothing in this class reads it.
            get { return (Boolean)GetValue(CanRoundOffProperty); }
            set { SetValue(CanRoundOffProperty, (value)); }
        }
    }
}
