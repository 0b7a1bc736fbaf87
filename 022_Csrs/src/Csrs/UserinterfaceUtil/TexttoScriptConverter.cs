/*
 * Turns marked-up text into a TextBlock of formatted runs: S and BR tags give plain runs, U gives
 * a subscript run at font size 9, and P a superscript run at font size 9. Text with no tags is
 * added as one plain inline, and null or empty text gives an empty TextBlock.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace Csrs.UserinterfaceUtil
{
    public class TexttoScriptConverter : IValueConverter
    {
      
        public TexttoScriptConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string script = (string)value;
            // A fresh TextBlock is built on each conversion and returned as the bound value.
            return ParseScript(new TextBlock(),script);
        

         
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        private object ParseScript(TextBlock txtBlock,string script)
        {
            // Each tag pair is matched lazily, so "<S>a</S><S>b</S>" yields two runs rather than
            // one. Because "." stops at line breaks, a tag whose content spans lines does not
            // match.
            string strRegx = @"<S>(?<STR>.*?)</S>|<BR>(?<NEWLINE>.*?)</BR>|<U>(?<SubScript>.*?)</U>|<P>(?<SuperScript>.*?)</P>";
            Regex oRegx = new Regex(strRegx);
            if (!string.IsNullOrEmpty(script))
            {

                Match oMatch = oRegx.Match(script);

                Run oRun = null;
                // Once any tag matches, text lying outside tags is not added: "H<U>2</U>O" shows
                // only a subscript 2.
                if (!oMatch.Success)
                {
                    txtBlock.Inlines.Add(script);
                }
                else
                {
                    txtBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
                    for (; oMatch.Success; oMatch = oMatch.NextMatch())
                    {
                        // Only one group is non-empty per match, and tags with empty content add
                        // no run.
                        if (!string.IsNullOrEmpty(oMatch.Groups["STR"].Value))
                        {
                            oRun = new Run(oMatch.Groups["STR"].Value);
                            txtBlock.Inlines.Add(oRun);
                        }
                        else if (!string.IsNullOrEmpty(oMatch.Groups["SubScript"].Value))
                        {
                            oRun = new Run(oMatch.Groups["SubScript"].Value);


                            oRun.FontSize = 9;
                            oRun.BaselineAlignment = System.Windows.BaselineAlignment.Subscript;
                            txtBlock.Inlines.Add(oRun);
                        }
                        else if (!string.IsNullOrEmpty(oMatch.Groups["SuperScript"].Value))
                        {
                            oRun = new Run(oMatch.Groups["SuperScript"].Value);


                            oRun.FontSize = 9;
                            oRun.BaselineAlignment = System.Windows.BaselineAlignment.Superscript;
                            txtBlock.Inlines.Add(oRun);
                        }
                        else if (!string.IsNullOrEmpty(oMatch.Groups["NEWLINE"].Value))
                        {
                            // BR content is added as a plain run; no line-break inline is
                            // inserted.
                            oRun = new Run(oMatch.Groups["NEWLINE"].Value);
                            txtBlock.Inlines.Add(oRun);
                        }
                    }
                }
            }
            return txtBlock;

        }

    }
}
