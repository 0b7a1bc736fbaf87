using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Text.RegularExpressions;

namespace Csrs.CustomControls
{
  #region Torneno Label class
  /// <summary>Custom label</summary>
  public class CsrsLabel : Label
  {
    // Using a DependencyProperty as the backing store for Script.  This enables animation, styling, binding, etc...
    /// <summary>script property</summary>
    public static readonly DependencyProperty ScriptProperty;

    #region Constructors - Static, public
    static CsrsLabel()
    {
      // Registered here so that ScriptCallback runs on every change of Script.
      ScriptProperty = DependencyProperty.Register("Script", typeof(string), typeof(CsrsLabel),
        new UIPropertyMetadata(ScriptCallback));
    }

    #endregion

    /// <summary>Initializes an instance of Csrs.CustomControls.CsrsLabel</summary>
    public CsrsLabel()
    {
    }

    /// <summary>scripts the label content</summary>
    /// <value>string scrip</value>
    public string Script
    {
      get { return (string)GetValue(ScriptProperty); }
      set { SetValue(ScriptProperty, value); }
    }

    /// <summary>scripts the label content</summary>
    /// <param name="obj">Dependency object</param>
    /// <param name="e">Event arguments</param>
    private static void ScriptCallback(DependencyObject obj,
      DependencyPropertyChangedEventArgs e)
    {
      // The cast always succeeds because Script is registered only on CsrsLabel.
      CsrsLabel label = obj as CsrsLabel;

      object value = null;
      // Parse the script format now
      if (Csrs.Common.CsrsFrameworkHelper.TryParseScript(label.Script, out value))
      {
        label.Content = value;
      }
    }

    /// <summary>parses input string and formats with tags defined.</summary>
    /// <remarks>Tags such as: <S>---</S>,<br>\n</br>,<U>---</U>, <P>---</P></remarks>
    /// <param name="script">input script to be formatted</param>
    /// <returns>formatted textblock</returns>
    internal object ParseScript(string script) //Rev CSRSREQ21(TORNENO-1216)
    {
      // Tag names are case-sensitive and cannot nest. Each lazy group ends at the nearest closing
      // tag, text outside tags is dropped, and '.' does not cross a newline. Example:
      // '<S>H</S><U>2</U><S>O</S>' gives 'H', a subscript '2', then 'O'.
      string patt1 = "<S>(?<STR>.*?)</S>|" + "<BR>(?<NEWLINE>.*?)</BR>|" +
                     "<U>(?<SubScript>.*?)</U>|" + "<P>(?<SuperScript>.*?)</P>";

      Regex pattern = new Regex(patt1);
      Match match = pattern.Match(script);

      Run value = null;
      TextBlock block = new TextBlock();
      block.TextWrapping = System.Windows.TextWrapping.Wrap;

      while (match.Success)
      {
        // Empty tag content is skipped entirely, so '<BR></BR>' adds no line break.
        if (!string.IsNullOrEmpty(match.Groups["STR"].Value))
        {
          value = new Run(match.Groups["STR"].Value);
          block.Inlines.Add(value);
        }
        else if (!string.IsNullOrEmpty(match.Groups["SubScript"].Value))
        {
          value = new Run(match.Groups["SubScript"].Value);
          value.FontSize = 9;
          value.BaselineAlignment = BaselineAlignment.Subscript;
          block.Inlines.Add(value);
        }
        else if (!string.IsNullOrEmpty(match.Groups["SuperScript"].Value))
        {
          value = new Run(match.Groups["SuperScript"].Value);
          value.FontSize = 9;
          value.BaselineAlignment = BaselineAlignment.Superscript;
          block.Inlines.Add(value);
        }
        else if (!string.IsNullOrEmpty(match.Groups["NEWLINE"].Value))
        {
          string newline = match.Groups["NEWLINE"].Value;

          value = new Run(newline);

          // The line break goes before the BR text.
          block.Inlines.Add(new LineBreak());
          block.Inlines.Add(value);
        }
        match = match.NextMatch();
      }
      // Always returns a TextBlock, which is empty when nothing matches.
      return block;
    }


  }
  #endregion
}
