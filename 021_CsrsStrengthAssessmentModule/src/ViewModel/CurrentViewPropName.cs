/*
 * Defines string constants, each equal to its own identifier, so code can name these view
 * properties without repeating literal strings.
 */
using System.Windows;
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public class CurrentViewPropName
    {
        public const string ShowFrameNumber = "ShowFrameNumber";
        public const string ShowXLocation = "ShowXLocation";
		public const string SelectedComponent = "SelectedComponent";
        /// <summary>
        /// Because these are const, their values are copied into any code that uses them at compile
        /// time.
        /// </summary>
        public const string LCIndex = "LCIndex";
        public const string ShowNodes = "ShowNodes";
    }
}
