using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Csrs.FatigueAssessmentModule.Views
{
    /// <summary>
    /// Field labels of the fatigue screens written with tags: &lt;S&gt; plain text, &lt;U&gt; a
    /// subscript and &lt;P&gt; a superscript (written from its caller).
    /// </summary>
    public static class CommonFields
    {
        public static void SetFieldLabelString(string markup, out object label)
        {
            var text = new TextBlock();
            foreach (Match part in Regex.Matches(markup, @"<(S|U|P)[^>]*>(.*?)</\1>"))
            {
                var run = new Run(part.Groups[2].Value);
                if (part.Groups[1].Value == "U")
                {
                    run.BaselineAlignment = BaselineAlignment.Subscript;
                }
                else if (part.Groups[1].Value == "P")
                {
                    run.BaselineAlignment = BaselineAlignment.Superscript;
                }
                text.Inlines.Add(run);
            }
            label = text;
        }
    }
}
