using System;
using System.Windows;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// Base of the rule engine commands. Each command runs its native work in Execute and reports a
    /// failure through its error prefix and code (message id such as "RLC5010", looked up in the
    /// ExceptionMessages resources) plus an additional message.
    /// </summary>
    public abstract class ManagedRuleCommand : IDisposable
    {
        /// <summary>
        /// Runs the command; 0 is success, anything else is the error code. A command without
        /// native work of its own reports its current error code.
        /// </summary>
        public virtual int Execute()
        {
            return getErrCode();
        }

        protected abstract int getErrCode();

        protected abstract string getAddErrMsg();

        protected abstract string getErrPrefix();

        /// <summary>
        /// The message for the current error code: the resource text of prefix + code (4 digits),
        /// or the id itself when the resources hold no text for it, followed by the additional
        /// message.
        /// </summary>
        protected string ErrorText()
        {
            string id = getErrPrefix() + getErrCode().ToString("D4");
            string text = Csrs.Resources.ExceptionMessages.ResourceManager.GetString(id);
            if (string.IsNullOrEmpty(text))
                text = id;
            string add = getAddErrMsg();
            return string.IsNullOrEmpty(add) ? text : text + Environment.NewLine + add;
        }

        /// <summary>The additional message of the current error.</summary>
        public string AddErrMsg
        {
            get { return getAddErrMsg(); }
        }

        /// <summary>Shows the current error to the user.</summary>
        public void DisplayMessage()
        {
            MessageBox.Show(ErrorText(), getErrPrefix(), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        ~ManagedRuleCommand()
        {
            Dispose(false);
        }
    }
}
