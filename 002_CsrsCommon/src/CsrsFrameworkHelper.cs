/*
 * Gives the application one static entry point to services held in the Unity container: logging,
 * resource-string lookup, message dialogs and Prism region views. It also parses tagged rich text,
 * evaluates expressions, deep-copies objects and writes a socket trace file. The container is
 * fetched from the service locator on first use. The logger, resource provider, region manager and
 * dialog service are each resolved from it once and then kept in static fields that every call
 * shares. Script strings flow from the public TryParse methods through one regex into
 * CreateSubScriptSuperScriptTextBlock, which turns each tagged fragment into a styled Run.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Csrs.Common
{
    public partial class CsrsFrameworkHelper
    {
        /// <summary>
        /// No instances are made; every member is reached statically.
        /// </summary>
        private CsrsFrameworkHelper() { }

        #region Private Objects
        /// <summary>
        /// These service references start null and are filled from the container by the first
        /// method that needs each one; after that, all callers share the same instance.
        /// </summary>
        private static IResourceProvider m_resourceProvider = null;
        private static IUnityContainer m_unityContainer = null;
        private static ILoggerFacade m_logger = null;
        private static IRegionManager m_regionManager = null;
        private static IDialogService m_dialogService = null;
        #endregion
        #region Public Properties
        /// <summary>
        /// Matches four tag kinds in alternation: &lt;S attrs&gt;text&lt;/S&gt; for plain styled
        /// text, &lt;BR&gt;text&lt;/BR&gt; for a line break, &lt;U attrs&gt;text&lt;/U&gt; for
        /// subscript and &lt;P attrs&gt;text&lt;/P&gt; for superscript. Lazy quantifiers end each
        /// tag at its first closing tag, and text outside any tag is never matched, so it does not
        /// reach the built TextBlock.
        /// </summary>
        private static string m_ScriptPattern = @"<S(?<Attributes>.*?)>(?<STR>.*?)</S>|<BR>(?<NEWLINE>.*?)</BR>|<U(?<Attributes>.*?)>(?<SubScript>.*?)</U>|<P(?<Attributes>.*?)>(?<SuperScript>.*?)</P>";
        /// <summary>
        /// The container is taken from ServiceLocator.Current on the first read and cached, so the
        /// locator must be set up before any helper here runs.
        /// </summary>
        public static IUnityContainer UnityContainer
        {
            get
            {
                if (m_unityContainer == null)
                {
                    if (m_unityContainer == null)
                    {
                        m_unityContainer = ServiceLocator.Current.GetInstance<IUnityContainer>();
                    }
                }
                return m_unityContainer;
            }
        }
        #endregion
        #region Helper Methods
        /// <summary>
        /// A null name resolves the container's default, unnamed registration of T.
        /// </summary>
        public static T ResolveContainerObject<T>(string name = null)
        {
            return UnityContainer.Resolve<T>(name);
        }
        /// <summary>Registers obj in the container under name (the form the screens call).</summary>
        public static void AddContainerObject<T>(string name, T obj)
        {
            UnityContainer.RegisterInstance<T>(name, obj);
        }
        public static void Log(string message, EnumCategory category, EnumPriority priority)
        {
            try
            {
                // The logger is resolved once and reused. Only CsrsException is caught and handed
                // to ExceptionHandler; any other exception, including a failed resolve, reaches
                // the caller.
                m_logger = m_logger ?? UnityContainer.Resolve<ILoggerFacade>();
                m_logger.Log(message, CsrsLogger.ToCategory(category), (Priority)priority);
            }
            catch (CsrsException csrsExp)
            {
                ExceptionHandler.ProcessExceptions(csrsExp);
            }
        }
        public static void Log(Exception exp, EnumCategory category, EnumPriority priority)
        {
            // Message and stack trace are joined with a newline so the trace starts on its own
            // line in the log.
            Log(string.Format("{0}\n{1}", exp.Message, exp.StackTrace), category, priority);
        }
        public static void Log(string userMsg, Exception exp, EnumCategory category, EnumPriority priority)
        {
            Log(string.Format("{0} - {1}\n{2}", userMsg, exp.Message, exp.StackTrace), category, priority);
        }

        public static string GetErrorMessage(string errorCode)
        {
            try
            {
                if (m_resourceProvider == null)
                {
                    m_resourceProvider = UnityContainer.Resolve<IResourceProvider>();
                }
                // Initialize runs on every lookup because the same provider is shared with
                // GetExceptionErrorMessage, GetLocalizedDescription and GetDisplayName, which
                // point it at other resource sets. The result is null when the value is not a
                // string, or after a CsrsException has been handled.
                m_resourceProvider.Initialize("Csrs.Resources.Errors");
                return m_resourceProvider.Get(errorCode) as string;
            }
            catch (CsrsException csrsExp)
            {
                ExceptionHandler.ProcessExceptions(csrsExp);
            }
            return null;
        }
        public static string GetExceptionErrorMessage(string errorCode)
        {
            try
            {
                if (m_resourceProvider == null)
                {
                    m_resourceProvider = UnityContainer.Resolve<IResourceProvider>();
                }
                // Same flow as GetErrorMessage, but it reads the exception-message resource set.
                m_resourceProvider.Initialize("Csrs.Resources.ExceptionMessages");
                return m_resourceProvider.Get(errorCode) as string;
            }
            catch (CsrsException csrsExp)
            {
                ExceptionHandler.ProcessExceptions(csrsExp);
            }
            return null;
        }
        /// <summary>
        /// Generic function for displaying Message dialog
        /// </summary>
        public static EnumMessageBoxResult ShowMessage(string caption, string errorCode,
         EnumMessageBoxButton messageDoxButton, EnumMessageBoxImage messageBoxImage)
        {
            // The dialog service is resolved through the UnityContainer property on first use.
            m_dialogService = m_dialogService ?? UnityContainer.Resolve<IDialogService>();
            // The code is turned into text through the Errors resource set. The Csrs enums are
            // cast to the WPF MessageBoxButton and MessageBoxImage by underlying value, so their
            // numbers must line up.
            EnumMessageBoxResult result = (EnumMessageBoxResult)m_dialogService.ShowMessage(caption, CsrsFrameworkHelper.GetErrorMessage(errorCode),
                (MessageBoxButton)messageDoxButton, (MessageBoxImage)messageBoxImage, null);
            return result;
        }

        public static string GetLocalizedDescription(string key, string resource)
        {
            try
            {
                m_resourceProvider = m_resourceProvider ?? UnityContainer.Resolve<IResourceProvider>();
                // The caller names the resource set, so any set the provider can load works here;
                // a failed lookup yields null.
                m_resourceProvider.Initialize(resource);
                return m_resourceProvider.Get(key) as string;
            }
            catch (CsrsException csrsExp)
            {
                ExceptionHandler.ProcessExceptions(csrsExp);
            }
            return null;
        }

        /// <summary>
        /// The view of the name (or type name) leaves the region (the main content region when none is named).
        /// </summary>
        public static void RemoveViewFromRegion(string viewName, string regionName)
        {
            m_regionManager = m_regionManager ?? UnityContainer.Resolve<IRegionManager>();
            // A null region name falls back to the main content region.
            IRegion region = m_regionManager.Regions[regionName ?? "MainContentRegion"];
            // The registered view name is tried first, then the first view whose class name equals
            // viewName, so "LoadsView" also finds an unnamed view of class LoadsView. When neither
            // is found, the region is left unchanged.
            object view = region.GetView(viewName) ?? region.Views.FirstOrDefault(v => v.GetType().Name == viewName);
            if (view != null)
                region.Remove(view);
        }

        /// <summary>The objects the viewport draws for a section: the section itself.</summary>
        public static System.Collections.Generic.List<int> GetSectionObjectIds(int sectionId) => new System.Collections.Generic.List<int> { sectionId };

        /// <summary>The application's context (the ship, the last screen used), as the loads screens name it.</summary>
        public static AppContext ApplicationContext => AppContext.Current;

        public static object GetActiveViewInRegion(string regionName = "MainContentRegion")
        {
            m_regionManager = m_regionManager ?? UnityContainer.Resolve<IRegionManager>();
            // The region's existence and an active view are both checked first, so a missing or
            // empty region gives null instead of reaching the Regions indexer.
            if (m_regionManager.Regions.ContainsRegionWithName(regionName) &&
                m_regionManager.Regions[regionName].ActiveViews.Count() > 0)
            {
                return m_regionManager.Regions[regionName].ActiveViews.FirstOrDefault();
            }
            return null;
        }

        public static bool TryParseScriptTextBlock(string script, TextBlock scriptObject)
        {
            Regex rx = new Regex(m_ScriptPattern);
            Match _match = rx.Match(script);
            if (!_match.Success)
                return false;
            // Existing text is cleared and the layout is set before the inlines are added. The
            // helper adds to and returns the same block, so the caller's TextBlock is the one that
            // gets filled.
            scriptObject.Text = string.Empty;
            scriptObject.HorizontalAlignment = HorizontalAlignment.Left;
            scriptObject.VerticalAlignment = VerticalAlignment.Center;
            scriptObject.TextWrapping = TextWrapping.Wrap;
            scriptObject = CreateSubScriptSuperScriptTextBlock(_match, scriptObject);
            return true;
        }
        public static bool TryParseScript(string script, out object scriptObject)
        {
            scriptObject = null;
            Regex rx = new Regex(m_ScriptPattern);
            Match _match = rx.Match(script);
            if (!_match.Success)
                return false;

            // A new centred block is built only when at least one tag matched; otherwise the out
            // value stays null and false is returned.
            TextBlock _txtblk = new TextBlock();
            _txtblk.HorizontalAlignment = HorizontalAlignment.Center;
            _txtblk.TextAlignment = TextAlignment.Center;
            _txtblk.TextWrapping = TextWrapping.Wrap;
            _txtblk = CreateSubScriptSuperScriptTextBlock(_match, _txtblk);
            scriptObject = _txtblk;

            return true;
        }
        public static bool TryParseScriptForTransposedGrid(string script, out object scriptObject)
        {
            scriptObject = null;
            Regex rx = new Regex(m_ScriptPattern);
            Match _match = rx.Match(script);
            if (!_match.Success)
                return false;

            TextBlock _txtblk = new TextBlock();
            // Same as TryParseScript, but left-aligned for the transposed grid layout.
            _txtblk.HorizontalAlignment = HorizontalAlignment.Left;
            _txtblk.TextAlignment = TextAlignment.Left;
            _txtblk.TextWrapping = TextWrapping.Wrap;
            _txtblk = CreateSubScriptSuperScriptTextBlock(_match, _txtblk);
            scriptObject = _txtblk;

            return true;
        }
        public static bool TryParseScriptLabel(string script, out object scriptObject)
        {
            scriptObject = null;
            // A null script returns false here before the regex runs.
            if (script == null)
                return false;
            Regex rx = new Regex(m_ScriptPattern);
            Match _match = rx.Match(script);
            if (!_match.Success)
                return false;

            TextBlock _txtblk = new TextBlock();
            _txtblk.TextWrapping = TextWrapping.Wrap;
            // Label mode makes each <BR> tag insert a real LineBreak before its content.
            _txtblk = CreateSubScriptSuperScriptTextBlock(_match, _txtblk, true);
            scriptObject = _txtblk;

            return true;
        }
        public static bool TryParseScript(string script, object element, out object scriptObject, bool IsNormalGrid)
        {
            scriptObject = null;
            Regex rx = new Regex(m_ScriptPattern);
            Match _match = rx.Match(script);
            if (!_match.Success)
                return false;

            // The supplied element is filled in place; only a normal grid forces centring, while
            // other callers keep the element's own alignment.
            TextBlock _txtblk = element as TextBlock;
            if (IsNormalGrid)
            {
                _txtblk.HorizontalAlignment = HorizontalAlignment.Center;
                _txtblk.TextAlignment = TextAlignment.Center;
            }
            _txtblk.TextWrapping = TextWrapping.Wrap;
            _txtblk = CreateSubScriptSuperScriptTextBlock(_match, _txtblk);
            scriptObject = _txtblk;

            return true;
        }
        private static TextBlock CreateSubScriptSuperScriptTextBlock(Match _match, TextBlock _txtblk, bool isLabel = false)
        {
            Run inline = null;
            string styles = null;

            // Walks the matches from left to right, appending one inline per non-empty tag, so the
            // visual order follows the order of tags in the script.
            while (_match.Success)
            {
                // Each branch requires non-empty content, so an empty tag such as <U></U> matches
                // but adds nothing.
                if (!string.IsNullOrEmpty(_match.Groups["STR"].Value))
                {
                    inline = new Run(_match.Groups["STR"].Value);
                    // For "<S FontWeight=Bold>Area</S>" the Attributes group is " FontWeight=Bold"
                    // and the run text is "Area".
                    styles = _match.Groups["Attributes"].Value;
                    GetScriptStyles(styles, inline);
                    _txtblk.Inlines.Add(inline);
                }
                else if (!string.IsNullOrEmpty(_match.Groups["SubScript"].Value))
                {
                    inline = new Run(_match.Groups["SubScript"].Value);
                    // The default size 8 and Trebuchet MS font are set before GetScriptStyles, so
                    // a FontSize or FontFamily attribute on the tag overrides them.
                    inline.FontSize = 8;
                    inline.FontFamily = new FontFamily("Trebuchet MS");
                    styles = _match.Groups["Attributes"].Value;
                    GetScriptStyles(styles, inline);
                    // The baseline shift is applied after styling, so attributes cannot change it.
                    inline.BaselineAlignment = BaselineAlignment.Subscript;
                    _txtblk.Inlines.Add(inline);
                }
                else if (!string.IsNullOrEmpty(_match.Groups["SuperScript"].Value))
                {
                    inline = new Run(_match.Groups["SuperScript"].Value);
                    inline.FontSize = 8;
                    inline.FontFamily = new FontFamily("Trebuchet MS");
                    styles = _match.Groups["Attributes"].Value;
                    GetScriptStyles(styles, inline);
                    inline.BaselineAlignment = BaselineAlignment.Superscript;
                    _txtblk.Inlines.Add(inline);
                }
                else if (!string.IsNullOrEmpty(_match.Groups["NEWLINE"].Value))
                {
                    string _content = _match.Groups["NEWLINE"].Value;
                    inline = new Run(_content);
                    // Only labels get an actual LineBreak; in the other modes the <BR> content
                    // continues on the same line.
                    if (isLabel)
                    {
                        _txtblk.Inlines.Add(new LineBreak());
                    }
                    _txtblk.Inlines.Add(inline);
                }
                _match = _match.NextMatch();
            }
            return _txtblk;
        }

        private static void GetScriptStyles(string attributes, Run _inline)
        {
            try
            {
                if (string.IsNullOrEmpty(attributes) == false)
                {
                    // The attributes are split on single spaces. " FontWeight=Bold FontSize=14"
                    // gives the tokens "", "FontWeight=Bold" and "FontSize=14", which set Bold and
                    // 14. Spaces around '=' would split one attribute into several tokens.
                    List<string> style = attributes.Split(' ').ToList();
                    // Find with Contains uses the first token that mentions the property name
                    // anywhere in it.
                    string Attribute = style.Find(S => S.Contains("FontStyle"));
                    string _attrStr = null;
                    if (!string.IsNullOrEmpty(Attribute))
                    {
                        _attrStr = Attribute.Split('=')[1].Trim();
                        _inline.FontStyle = (FontStyle)new FontStyleConverter().ConvertFromString(_attrStr);
                    }
                    Attribute = style.Find(S => S.Contains("FontSize"));
                    if (!string.IsNullOrEmpty(Attribute))
                    {
                        _inline.FontSize = Convert.ToDouble(Attribute.Split('=')[1]);
                    }
                    Attribute = style.Find(S => S.Contains("FontWeight"));
                    if (!string.IsNullOrEmpty(Attribute))
                    {
                        _attrStr = Attribute.Split('=')[1].Trim();
                        _inline.FontWeight = (FontWeight)new FontWeightConverter()
                            .ConvertFromString(_attrStr);
                    }
                    Attribute = style.Find(S => S.Contains("FontFamily"));
                    if (!string.IsNullOrEmpty(Attribute))
                    {
                        _attrStr = Attribute.Split('=')[1].Trim();
                        _inline.FontFamily = (FontFamily)new FontFamilyConverter()
                            .ConvertFromString(_attrStr);
                    }
                    Attribute = style.Find(S => S.Contains("FontStretch"));
                    if (!string.IsNullOrEmpty(Attribute))
                    {
                        _attrStr = Attribute.Split('=')[1].Trim();
                        _inline.FontStretch = (FontStretch)new FontStretchConverter()
                            .ConvertFromString(_attrStr);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse or conversion error is logged and stops further styling; properties
                // already set stay on the run.
                Log(ex.Message, EnumCategory.Exception, EnumPriority.High);
            }
        }

        /// <summary>
        /// NCalc parses and evaluates the expression text, so "2 + 3" yields 5. Any failure returns
        /// null.
        /// </summary>
        public static object Evaluate(string expression)
        {
            NCalc.Expression oneExpression = null;
            try
            {
                oneExpression = new NCalc.Expression(expression);
                return oneExpression.Evaluate();
            }
            catch (Exception ex)
            {
                // The NCalc error text, when an expression object exists, is logged at high
                // priority, followed by the exception message at low priority.
                Log(string.Format("NCalc Error : {0}", oneExpression != null ? oneExpression.Error : null), EnumCategory.Exception, EnumPriority.High);
                Log(ex.Message, EnumCategory.Exception, EnumPriority.Low);
            }
            return null;
        }

        public static object ObjectDeepCopy(object _SingleObject, Type objectType)
        {
            // Serialization runs outside the try, so its exceptions reach the caller rather than
            // being logged.
            byte[] ba = CommonService.SerializeToBinary(_SingleObject);
            try
            {
                byte[] compressedByteArray;
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // leaveOpen keeps memoryStream usable after the zip stream closes. Closing
                    // flushes the gzip trailer, which must happen before ToArray reads the bytes.
                    using (GZipStream zipStream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                    {
                        zipStream.Write(ba, 0, ba.Length);
                        zipStream.Close();
                    }
                    compressedByteArray = memoryStream.ToArray();
                }
                byte[] _newBytes;
                using (MemoryStream compressedStream = new MemoryStream(compressedByteArray))
                {
                    using (GZipStream zipStream = new GZipStream(compressedStream, CompressionMode.Decompress, false))
                    {
                        //llegamos el tamaño al final menos 4 byte
                        byte[] newByteSize = new byte[4];
                        // The last four bytes of a gzip stream hold the uncompressed length. They
                        // are read first, and the position is then reset to 0 so decompression
                        // starts at the header.
                        compressedStream.Position = compressedStream.Length - 4;
                        compressedStream.Read(newByteSize, 0, 4); //aqui lee
                        //we need to go to the start of the array
                        compressedStream.Position = 0;
                        // The buffer is the stated length plus 100. A 1,000-byte payload gets a
                        // 1,100-byte buffer; reading stops after 1,000 bytes when Read returns 0,
                        // and the whole buffer, including 100 trailing zero bytes, goes to the
                        // deserializer.
                        _newBytes = new byte[BitConverter.ToInt32(newByteSize, 0) + 100];
                        int offset = 0;
                        int read;
                        // The loop repeats because one Read may return fewer bytes than requested.
                        while (offset < _newBytes.Length && (read = zipStream.Read(_newBytes, offset, _newBytes.Length - offset)) > 0)
                        {
                            offset += read;
                        }
                    }
                }
                return CommonService.DeserializeToObject(_newBytes, objectType);
            }
            catch (Exception ex)
            {
                // A failure is logged at low priority and the copy returns null.
                Log(ex.Message, EnumCategory.Exception, EnumPriority.Low);
            }
            return null;
        }
        public static void SocketTrace(string message)
        {
            // Tracing is skipped when the EnableSocketTrace setting is absent.
            if((ConfigurationManager.AppSettings["EnableSocketTrace"] ?? string.Empty).ToLower().Equals("true"))
            {
                // The trace file sits in the application's base directory. The setting is compared
                // after ToLower, so "True" also enables tracing.
                string filePath = AppDomain.CurrentDomain.BaseDirectory + "SocketTrace.txt";
                // A newline is written before each message so every entry starts on its own line;
                // a new file therefore begins with an empty line.
                File.AppendAllText(filePath, Environment.NewLine);
                File.AppendAllText(filePath, message);
            }
        }
        public static string GetDisplayName(string key, string resourceName = null)
        {
            try
            {
                if (m_resourceProvider == null)
                {
                    m_resourceProvider = UnityContainer.Resolve<IResourceProvider>();
                }
                // Without a resource name, the display-property set is used.
                if (resourceName != null)
                {
                    m_resourceProvider.Initialize(resourceName);
                }
                else
                {
                    m_resourceProvider.Initialize("Csrs.Resources.DisplayProperties");
                }
                string _data = m_resourceProvider.Get(key) as string;

                // A missing key gives an empty string, never null, so callers can bind the result
                // directly.
                if (_data == null)
                {
                    return string.Empty;
                }

                // Values can carry a unit after a "<Unit>" marker, and only the text before it is
                // returned. For example, "Length<Unit>mm" gives "Length".
                int unitIndex = _data.IndexOf("<Unit>");
                if (unitIndex == -1)
                {
                    return _data;
                }
                else
                {
                    return _data.Substring(0, unitIndex);
                }

            }
            catch (CsrsException csrsExp)
            {
                // After a CsrsException is handled, the method falls through to an empty string,
                // matching the missing-key case.
                ExceptionHandler.ProcessExceptions(csrsExp);
            }
            return string.Empty;
        }
        #endregion
    }
}
